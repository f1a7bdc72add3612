/// <summary>
/// A colour as it is saved.
/// </summary>
public struct Vector4Data
{
	public float x;

	public float y;

	public float z;

	public float w;

	public Vector4Data(float x, float y, float z, float w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}
}
