/// <summary>
/// The plane a line's band lies in: across the stroke in x-y, or along z.
/// </summary>
public enum LineMeshType
{
	XY,
	XZ
}
