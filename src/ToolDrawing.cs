using UnityEngine;

/// <summary>
/// A drawing the player holds as a tool by its handle.
/// </summary>
public abstract class ToolDrawing : Drawing
{
	public ToolType toolType;

	public Distortion distortion;

	/// <summary>
	/// Where the handle is, as fractions of the drawing's bounds.
	/// </summary>
	protected Vector2 _handleOrigin;

	public override void Awake()
	{
		base.Awake();
		distortion = base.gameObject.AddComponent<Distortion>();
	}

	/// <summary>
	/// Moves the drawing's origin to its handle; the lines shift back by as much, so the drawing stays
	/// where it was drawn.
	/// </summary>
	public override void Complete()
	{
		base.Complete();
		Vector3 handle = new Vector3(bounds.xMin + bounds.width * _handleOrigin.x, bounds.yMin + bounds.height * _handleOrigin.y, 0f);
		base.transform.position += handle;
		foreach (Line line in lines)
		{
			line.LoadVector3List(line.abstractPoints.ConvertAll(point => point - handle));
		}
		bounds = Rect.MinMaxRect(bounds.xMin - handle.x, bounds.yMin - handle.y, bounds.xMax - handle.x, bounds.yMax - handle.y);
	}

	public virtual void PlayInteractAnimation()
	{
	}
}
