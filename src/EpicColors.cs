/*
 * Fixed colours given as RGB with full alpha, each a read-only static field created once when the
 * class is first used.
 */
using UnityEngine;

/// <summary>
/// The game's palette.
/// </summary>
public static class EpicColors
{
	public static readonly Color DarkGray = new Color(0.25f, 0.25f, 0.25f);

	public static readonly Color LightGreen = new Color(0.6f, 0.9f, 0.5f);

	public static readonly Color DamageRed = new Color(0.85f, 0.1f, 0.1f);

	public static readonly Color PowerBlue = new Color(0.3f, 0.6f, 1f);

	public static readonly Color Yellow = new Color(1f, 0.85f, 0.1f);

	public static readonly Color Brown = new Color(0.5f, 0.3f, 0.1f);
}
