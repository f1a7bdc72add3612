/// <summary>
/// How a dying DrawingMesh changes its vertices while its colour fades.
/// </summary>
public enum LineDeaths
{
	None,
	SuckTowardsPoint,
	Melt
}
