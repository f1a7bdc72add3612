using UnityEngine;

/// <summary>
/// The effect placed around a completed egg.
/// </summary>
public class EggEffect : MonoBehaviour
{
	public EggDrawing egg;
}
