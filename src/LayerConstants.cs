/// <summary>
/// Layer numbers of the scene's objects.
/// </summary>
public static class LayerConstants
{
	public const int Default = 0;

	public const int DrawOnTop = 8;

	public const int Terrain = 9;

	public const int NoDraw = 10;
}
