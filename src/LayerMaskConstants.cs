/// <summary>
/// Layer masks for raycasts, one bit a layer.
/// </summary>
public static class LayerMaskConstants
{
	public const int Terrain = 1 << LayerConstants.Terrain;

	public const int NoDraw = 1 << LayerConstants.NoDraw;
}
