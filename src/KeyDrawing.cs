/*
 * Sets up a yellow key tool: Awake sets its tool type, drawing type and handle origin, and
 * NewDrawingOfThisType names each new instance by the localised type name.
 */
using UnityEngine;

public class KeyDrawing : ToolDrawing
{
	public override void Awake()
	{
		base.Awake();
		toolType = ToolType.Key;
		drawingType = DrawingType.Key;
		_handleOrigin = new Vector2(0.1f, 0.5f);
	}

	public override void Start()
	{
		base.Start();
		_lineColor = EpicColors.Yellow;
	}

	public override Drawing NewDrawingOfThisType()
	{
		GameObject obj = new GameObject();
		KeyDrawing keyDrawing = obj.AddComponent<KeyDrawing>();
		keyDrawing.gameObject.name = Localization.Get(drawingType.ToString());
		return keyDrawing;
	}
}
