using UnityEngine;

public class EnemyFireControl : MonoBehaviour {

	public GameObject enemyFire;

	public Status status;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (status.hp <= 0) {
			return;
		}
		if (restart.isPause || Global.attack || Global.isSucess) {
			enemyFire.SetActive(false);
				} else if (Global.attackOnPlayer) {
			enemyFire.SetActive(true);
				} else {
			enemyFire.SetActive(false);		
				}
	}
}
