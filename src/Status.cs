/*
 * Holds an object's hit points, 100 at the start.
 */
using UnityEngine;

public class Status : MonoBehaviour {

	public float hp = 100f;
}
