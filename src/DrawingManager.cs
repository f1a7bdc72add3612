using UnityEngine;

/// <summary>
/// Holds the drawing being drawn and the scene's shared objects and sounds; once the current drawing
/// is completed, the next stroke draws a new drawing of its kind.
/// </summary>
public class DrawingManager : MonoBehaviour
{
	public static DrawingManager instance;

	public GameObject eggEffectObject;

	public GameObject iceSteamObject;

	public AudioClip EggHatchSound;

	public AudioClip EggShakeSound;

	public AudioClip IceFreezeSound;

	public Drawing currentDrawing;

	private void Awake()
	{
		instance = this;
	}

	private void Update()
	{
		if (currentDrawing && currentDrawing.completed)
		{
			currentDrawing = currentDrawing.NewDrawingOfThisType();
		}
	}
}
