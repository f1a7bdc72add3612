/// <summary>
/// A drawing put on the world.
/// </summary>
public abstract class WorldDrawing : Drawing
{
}
