using UnityEngine;

/// <summary>
/// A nest an egg can lie in.
/// </summary>
public class Nest : MonoBehaviour
{
	public bool occupied;

	public void BurnUp()
	{
		Destroy(base.gameObject);
	}
}
