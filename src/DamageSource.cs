/// <summary>
/// What killed the player.
/// </summary>
public enum DamageSource
{
	Evil
}
