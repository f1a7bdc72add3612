using UnityEngine;

/// <summary>
/// Animates a drawing's shape through its animator.
/// </summary>
public class Distortion : MonoBehaviour
{
	public Animator animator;

	private void Awake()
	{
		animator = base.gameObject.AddComponent<Animator>();
	}
}
