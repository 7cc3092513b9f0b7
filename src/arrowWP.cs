/*
 * Draws editor gizmos for a path: a green sphere at each child of this object and a yellow line
 * from it to the previous child.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class arrowWP : MonoBehaviour
{
	public Vector3 lastPos;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Transform componentInChildren = (Transform)gameObject.GetComponentInChildren(typeof(Transform));
		foreach (Transform point in componentInChildren)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawSphere(point.position, 1f);
			Gizmos.color = Color.yellow;
			// For the first child, lastPos still holds the last child from the previous draw, so
			// the lines close into a loop.
			Gizmos.DrawLine(point.position, lastPos);
			lastPos = point.position;
		}
	}
}
