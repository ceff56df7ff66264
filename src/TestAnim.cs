/*
 * Each frame pushes value into the animator's "switch" integer parameter.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour
{
	public Animator animator;

	public int value = 1;

	private void Start()
	{
	}

	private void Update()
	{
		animator.SetInteger("switch", value);
	}
}
