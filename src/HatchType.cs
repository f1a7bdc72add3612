/// <summary>
/// What comes out of a hatching egg.
/// </summary>
public enum HatchType
{
	Bird,
	FatBird,
	BlueDragon,
	RedDragon
}
