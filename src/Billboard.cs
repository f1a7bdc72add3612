using UnityEngine;

/// <summary>
/// Keeps its object turned as the main camera is.
/// </summary>
public class Billboard : MonoBehaviour
{
	private void Update()
	{
		base.transform.rotation = Camera.main.transform.rotation;
	}
}
