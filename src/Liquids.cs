// Stand-in for the game's liquid simulation: ink lies at spots the scene sets, and a bounds refresh
// is only counted.
using System.Collections.Generic;
using UnityEngine;

public class Liquids : MonoBehaviour
{
	public static Liquids instance;

	public List<Vector3> inkSpots = new List<Vector3>();

	public int boundsUpdates;

	private float? _boundsUpdateDelay;

	private void Awake()
	{
		instance = this;
	}

	public bool IsInk(Vector3 point, float radius)
	{
		return inkSpots.Exists(spot => Vector3.Distance(spot, point) <= radius);
	}

	/// <summary>
	/// Refreshes the liquid bounds after the delay; an earlier request still pending is kept unless
	/// replace.
	/// </summary>
	public void RequestBoundsUpdate(float delay, bool replace)
	{
		if (replace || !_boundsUpdateDelay.HasValue)
		{
			_boundsUpdateDelay = delay;
		}
	}

	private void Update()
	{
		if (_boundsUpdateDelay.HasValue)
		{
			_boundsUpdateDelay -= Time.deltaTime;
			if (_boundsUpdateDelay <= 0f)
			{
				_boundsUpdateDelay = null;
				boundsUpdates++;
			}
		}
	}
}
