/// <summary>
/// The stages of a completed egg.
/// </summary>
public enum EggState
{
	None,
	Shaking,
	Hatching,
	HatchFinished,
	Eatting
}
