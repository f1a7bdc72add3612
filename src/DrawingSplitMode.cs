/// <summary>
/// How a drawing splits its lines.
/// </summary>
public enum DrawingSplitMode
{
	None
}
