/*
 * Turns this object to face the children of spawnPoints in turn, switching to the next one once
 * within 10 units and wrapping back to the start. It rotates the object but never moves it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class arrowWayPoint : MonoBehaviour
{
	public Transform spawnPoints;

	private UnityScript.Lang.Array waypoint;

	private float mesafe;

	private int sayac;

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
		// GetComponentsInChildren includes spawnPoints itself, so index 0 is the parent.
		Transform[] array = spawnPoints.GetComponentsInChildren<Transform>();
		mesafe = Vector3.Distance(transform.position, array[sayac].position);
		transform.LookAt(array[sayac].position);
		if (!(mesafe > 10f))
		{
			sayac++;
		}
		if (sayac >= array.Length)
		{
			sayac = 0;
		}
	}
}
