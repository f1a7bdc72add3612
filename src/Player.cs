/*
 * Keeps the latest awakened Player in instance; Die sets dead, ignoring the source.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public static Player instance;

	public bool dead;

	private void Awake()
	{
		instance = this;
	}

	public void Die(DamageSource source)
	{
		dead = true;
	}
}
