/*
 * Moves this object along the children of spawnPoints. Each frame it faces the current target,
 * steps forward, and switches to the next target once within 1 unit, wrapping at the end.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class followWayPoint : MonoBehaviour
{
	public Transform spawnPoints;

	private UnityScript.Lang.Array waypoint;

	private float mesafe;

	private int sayac;

	public int hiz;

	public Vector3 hi;

	public followWayPoint()
	{
		hi = Vector3.forward;
	}

	public virtual void Start()
	{
		waypoint = new UnityScript.Lang.Array();
		foreach (Transform point in spawnPoints)
		{
			waypoint.Add(point);
		}
	}

	public virtual void Update()
	{
		Transform[] array = spawnPoints.GetComponentsInChildren<Transform>();
		mesafe = Vector3.Distance(transform.position, array[sayac].position);
		transform.LookAt(array[sayac].position);
		// Translate works in local space after LookAt, so each frame this steps toward the target
		// by hi divided by hiz, e.g. 0.2 units for hiz 5.
		transform.Translate(hi / hiz);
		if (!(mesafe > 1f))
		{
			sayac++;
		}
		if (sayac >= array.Length)
		{
			sayac = 0;
		}
	}
}
