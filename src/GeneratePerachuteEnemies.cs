/*
 * Activates enemies placed in the scene once the player has come under attack: four on level 2,
 * twelve on level 3. Start polls every 4 seconds from the first frame. The first poll that finds
 * Global.attackOnPlayer set activates the group, cancels its own repeat and raises
 * Global.perachute. If a pause, attack or success flag is already set when Start runs, no polling
 * starts for this object.
 */
using UnityEngine;

public class GeneratePerachuteEnemies : MonoBehaviour {


	private int totalGenPoints;

	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;

	public GameObject enemy5;
	public GameObject enemy6;
	public GameObject enemy7;
	public GameObject enemy8;
	public GameObject enemy9;
	public GameObject enemy10;
	public GameObject enemy11;
	public GameObject enemy12;

	int selectedLevel;

	void Awake(){
		// Level comes from PlayerPrefs with 1 as the default; levels other than 2 and 3 start no
		// polling.
		selectedLevel=PlayerPrefs.GetInt("selectedLevel",1);
		totalGenPoints = 0;
	}

	void Start () {
		if (Global.isSucess || restart.isPause || Global.attack) {
			print ("paused !!!!");
			return;
		}
		if (selectedLevel == 2) {
			InvokeRepeating ("generatePerachuteEnemiees", 0, 4);
				} else if (selectedLevel == 3) {
			InvokeRepeating ("generatePerachuteEnemieesLevelthree", 0, 4);
				}
	}
	// Update is called once per frame
	void Update () {

	}

	void generatePerachuteEnemiees(){
		if(Global.attackOnPlayer){
			enemy1.SetActive(true);
			enemy2.SetActive(true);
			enemy3.SetActive(true);
			enemy4.SetActive(true);
			// Cancelling by name inside the call makes this activation happen once.
			CancelInvoke ("generatePerachuteEnemiees");
			Global.perachute=true;
		}
	}
	void generatePerachuteEnemieesLevelthree(){
		if(Global.attackOnPlayer){
			enemy1.SetActive(true);
			enemy2.SetActive(true);
			enemy3.SetActive(true);
			enemy4.SetActive(true);
			enemy5.SetActive(true);
			enemy6.SetActive(true);
			enemy7.SetActive(true);
			enemy8.SetActive(true);
			enemy9.SetActive(true);
			enemy10.SetActive(true);
			enemy11.SetActive(true);
			enemy12.SetActive(true);
			CancelInvoke ("generatePerachuteEnemieesLevelthree");
			Global.perachute=true;
		}
	}

}
