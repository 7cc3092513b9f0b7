/*
 * Walks an object around its patrol points in a loop at patrolWalkSpeed units a second, snapping
 * onto a point once it is within one frame's step and then heading for the next, after starting
 * one randomly chosen walk clip.
 */
using UnityEngine;

public class PatrolBehavior : MonoBehaviour {

	public Transform[] patrolPoints;

	public AnimationClip[] patrolWalkAnimationList;

	public float patrolWalkSpeed;

	int currentPoint;

	void Start () {
		animation.Play (patrolWalkAnimationList [Random.Range (0, patrolWalkAnimationList.Length)].name, PlayMode.StopAll);
	}

	void Update () {
		Vector3 target = patrolPoints [currentPoint].position;
		float step = patrolWalkSpeed * Time.deltaTime;

		if (Vector3.Distance (transform.position, target) <= step) {
			transform.position = target;
			currentPoint = (currentPoint + 1) % patrolPoints.Length;
		} else {
			transform.LookAt (target);
			transform.Translate (Vector3.forward * step);
		}
	}
}
