/*
 * Has empty Start and Update methods and does no work.
 */
using UnityEngine;

public class BehaviourChaseCop : MonoBehaviour
{
	private AnimationManager manager;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
