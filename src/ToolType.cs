/// <summary>
/// The tools a ToolDrawing can be.
/// </summary>
public enum ToolType
{
	Key,
	Pickaxe
}
