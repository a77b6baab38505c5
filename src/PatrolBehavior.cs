/*
 * Walks its object around patrolPoints in a loop at patrolWalkSpeed units per second, facing the
 * current target and cross-fading one walk clip picked at random in Start. When the target is
 * within one frame's step, the object snaps onto it and moves on to the next point, wrapping back
 * to the first.
 */
using UnityEngine;

public class PatrolBehavior : MonoBehaviour {

	public Transform[] patrolPoints;
	public AnimationClip[] patrolWalkAnimationList;
	public float patrolWalkSpeed = 1.0f;
	private AnimationClip walkAnimation;
	private int currentPoint = 0;

	// Use this for initialization
	void Start () {
		walkAnimation = patrolWalkAnimationList [Random.Range (0, patrolWalkAnimationList.Length)];
	}

	// Update is called once per frame
	void Update () {
		if (patrolPoints.Length == 0) {
			return;
		}
		Vector3 dir = patrolPoints [currentPoint].position - transform.position;
		float step = patrolWalkSpeed * Time.deltaTime;
		if (dir.magnitude <= step) {
			transform.position = patrolPoints [currentPoint].position;
			currentPoint = (currentPoint + 1) % patrolPoints.Length;
		} else {
			transform.forward = dir;
			dir.Normalize ();
			transform.position = transform.position + dir * step;
		}
		animation.CrossFade (walkAnimation.name);
	}
}
