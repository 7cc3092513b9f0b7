/*
 * Covers the screen with playerHited for hitedTextureShowRation seconds after the static hitedTime
 * stamp, which other scripts set on a hit; starting at -2 keeps it hidden at load, since -2 + 0.5
 * is below zero.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

	public Texture2D playerHited;
	public float hitedTextureShowRation = 0.5f;
	public static float hitedTime = -2;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnGUI(){
		if (hitedTime + hitedTextureShowRation >= Time.time) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), playerHited);
				}
	}
}
