/*
 * Copies a point's three floats into a plain struct for saving and back again, through ToVector3
 * and the ToVector3Data extension on Vector3.
 */
using UnityEngine;

/// <summary>
/// A point as it is saved.
/// </summary>
public struct Vector3Data
{
	public float x;

	public float y;

	public float z;

	public Vector3Data(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public Vector3 ToVector3()
	{
		return new Vector3(x, y, z);
	}
}

public static class Vector3DataExtensions
{
	public static Vector3Data ToVector3Data(this Vector3 vector)
	{
		return new Vector3Data(vector.x, vector.y, vector.z);
	}
}
