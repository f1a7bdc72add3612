using System.Collections.Generic;

/// <summary>
/// A drawing as it is saved: its kind, name and lines.
/// </summary>
public struct DrawingData
{
	public System.DateTime lastModified;

	public DrawingType type;

	public string name;

	public List<LineData> lines;
}
