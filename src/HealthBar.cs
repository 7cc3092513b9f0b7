/*
 * Draws a bar whose width, healthBarLength, is the player's remaining energy, and drains it every
 * frame while the player is under attack and no pause, attack, success or gun-selection flag is
 * set. When the width falls below zero while stag-tagged objects remain, curHealth becomes zero,
 * Global.attack is set and an ad may be shown. With none left and the width above zero,
 * Global.isSucess is set instead.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {

	public Texture2D bgImage;
	public Texture2D fgImage;
	public GUISkin sking;
	
	public static int maxHealth=100;
	
	public static float curHealth = 100;
	public float healthBarLength ;

	private int selectedLevel;
	
	// Use this for initialization
	void Start ()
	{
		healthBarLength = 200f;
		InvokeRepeating ("playEnergySound", 0, 1);

		AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
		AdBuddizBinding.CacheAds();
	}

	// Update is called once per frame
	void Update (){

		if (restart.isPause || Global.attack || Global.isSucess||Global.selectGuns) {
			return;
				}
				
		if (!Global.attackOnPlayer) {
			return;
				} 
		AddjustCurrentHealth(2);
	}
	
	void OnGUI(){
		// The group clips to 200 pixels wide, so the 1000-wide background box shows only as wide
		// as the full bar.
		GUI.BeginGroup (new Rect (0, 0,200, Screen.height*0.3f));
		GUI.Box (new Rect (0, 0, 1000, 32),string.Empty, sking.customStyles [0]);
		
		GUI.Box (new Rect (0, 0, healthBarLength, 32),string.Empty, sking.customStyles [1]);

		GUI.EndGroup ();
	}

	public GameObject EnergyLowsound;

	public void AddjustCurrentHealth(int adj){
	
		GameObject[] totalStag=GameObject.FindGameObjectsWithTag("stag");

		if (Global.attackOnPlayer) {
			selectedLevel=PlayerPrefs.GetInt("selectedLevel",1);

				if(selectedLevel==1){
					// Drain is per frame: at 0.1 a bar of 200 lasts 2000 frames, about 33 seconds
					// at 60 fps.
					healthBarLength -= 0.05f;
				}else if(selectedLevel==2){
					healthBarLength -= 0.1f;
				}else if(selectedLevel==3){
					healthBarLength -= 0.1f;
				}
				else {
					healthBarLength -= 0.05f;
				}

		}
		if (healthBarLength < 0 && totalStag.Length>0) {

			curHealth = 0;
			print ("health bar Zero ");
			isGameOver = true;
			Global.attack = true;
			if(!Global.adbuddzibool)
			{
				AdBuddizBinding.ShowAd();
			}
				} else if (healthBarLength > 0 && totalStag.Length <= 0) {
			Global.isSucess=true;
			print("Sucess ");
		}



		// Between 190 and 185 the low-energy sound restarts whenever it has stopped; at 0.05 per
		// frame that window spans about 100 frames.
		if (healthBarLength <= 190f&&healthBarLength>185f){
			print("energy low");
			if(!EnergyLowsound.audio.isPlaying)
				EnergyLowsound.audio.Play ();
		}

		if (curHealth > maxHealth)
						curHealth = maxHealth;
		if (maxHealth < 1)
						maxHealth = 1;
	
	
	}

	private bool isGameOver = false;
			 
	private void playEnergySound(){
		
		// Polled once a second; the first time the bar is in the low window it raises this
		// object's volume to 1 if lower, plays the sound and stops polling.
		if (healthBarLength <= 190f&&healthBarLength>185f){
			print("energy low");
			if(audio.volume<1){
				audio.volume = 1f;
				EnergyLowsound.audio.Play ();
			}
			CancelInvoke("playEnergySound");
		}
	}

	public Texture gameOver;

}
