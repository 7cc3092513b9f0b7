using UnityEngine;

public class HitToPlayer : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			GameController.hitedTime = Time.time;
			Global.attackOnPlayer = true;
		}
	}
}
