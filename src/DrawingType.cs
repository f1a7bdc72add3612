/// <summary>
/// The kinds of drawing, each drawn by its own Drawing class.
/// </summary>
public enum DrawingType
{
	Egg,
	Ice,
	Rain,
	Key,
	Pickaxe
}
