using System.Collections.Generic;

/// <summary>
/// A line as it is saved.
/// </summary>
public struct LineData
{
	public List<Vector3Data> points;

	public bool simplified;

	public int zIndex;

	public Vector4Data color;

	public float thickness;
}
