/*
 * Shows the title screen: a full-screen background with three image buttons styled by the skin's
 * custom styles, and an exit confirmation that replaces them after Escape. An ad is loaded and
 * shown on Start and shown again on Escape. isExit is the only state, and it switches OnGUI
 * between the menu and the confirmation.
 */
using UnityEngine;

public class FirstSceneScript : MonoBehaviour {
	public GUISkin skin;
	public Texture backgroung;
	public Texture playButton;
	public Texture moreButton;
	public Texture btnExit;

	private bool isExit;
	
	public void StartApptInitialize()
	{
		StartAppWrapper.loadAd();
	}
	
	public void ShowStartApp()
	{
		// Each show is followed by a load, so another ad is fetched for the next show.
		StartAppWrapper.showAd();
		
		StartAppWrapper.loadAd();
	}

	void Start ()
	{
		StartApptInitialize();

		ShowStartApp();

	}
	
	// Update is called once per frame
	void Update () 
	{

		if (Input.GetKeyDown (KeyCode.Escape)) {

			ShowStartApp();
			isExit=true;
			return;
		}


	}
	
	void OnGUI()
	{


		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),backgroung);
		if (!isExit) {



		// Button rects are fractions of the screen size, so the layout scales with resolution;
		// this one loads scene index 1.
		if (GUI.Button (
				new Rect(Screen.width*0.1f, Screen.height*0.4f, Screen.width*0.2f, Screen.height*0.1f), 
				string.Empty, skin.customStyles [0])) {
			Application.LoadLevel(1);
		}


			if (GUI.Button (
				new Rect(Screen.width*0.1f, Screen.height*0.55f, Screen.width*0.2f, Screen.height*0.1f), 
				string.Empty, skin.customStyles [5])) {
				print ("Settings...");
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame");

			}
			if (GUI.Button (
				new Rect(Screen.width*0.1f, Screen.height*0.7f, Screen.width*0.2f, Screen.height*0.1f), 
				string.Empty, skin.customStyles [1])) {
				print ("More Games...");
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame");
			

			}

		}
			// Confirmation overlay: the left button quits the app, the right one clears isExit to
			// bring the menu back.
			if (isExit) {
				GUI.DrawTexture(new Rect(0,0,Screen.width*1, Screen.height*1-40),btnExit);
				if (GUI.Button (new Rect(Screen.width * 0.1f, Screen.height * 0.57f, Screen.width * 0.15f, Screen.height * 0.15f), string.Empty, skin.customStyles [3])) {
					Application.Quit();
				}

				if (GUI.Button (new Rect(Screen.width * 0.7f, Screen.height * 0.57f, Screen.width * 0.15f, Screen.height * 0.15f), string.Empty, skin.customStyles [4])) {
					isExit=false;

				}

		}
	}
}
