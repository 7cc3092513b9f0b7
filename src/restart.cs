/*
 * Provides the in-game pause menu, a sound toggle and a restart button. Escape sets the static
 * isPause flag, and OnGUI then draws the menu until a button clears it. The sound button stops or
 * plays every AudioSource found in Awake, so sources created later are not affected.
 */
using System;
using UnityEngine;

[Serializable]
public class restart : MonoBehaviour
{
	public GUIStyle soundStyle;

	public GUIStyle restartStyle;

	public bool ses;

	public AudioSource[] allAudioSources;

	public Texture bgbox;

	public Texture a;

	public Texture resume;

	public Texture mainmenu;

	[NonSerialized]
	public static bool isPause;

	public restart()
	{
		ses = true;
	}

	public virtual void Awake()
	{
		allAudioSources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
	}

	public virtual void Start()
	{
		if (ses)
		{
			audio.loop = true;
			audio.Play();
		}
	}

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			isPause = true;
		}
	}

	public virtual void OnGUI()
	{
		if (isPause)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.55f), bgbox);
			if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.65f, Screen.width * 0.1f, Screen.height * 0.1f), mainmenu))
			{
				Application.LoadLevel("mainMenu");
				isPause = false;
			}
			if (GUI.Button(new Rect(Screen.width * 0.64f, Screen.height * 0.65f, Screen.width * 0.1f, Screen.height * 0.1f), a))
			{
				Application.LoadLevel(Application.loadedLevel);
				isPause = false;
			}
			if (GUI.Button(new Rect(Screen.width * 0.38f, Screen.height * 0.5f, Screen.width * 0.25f, Screen.height * 0.15f), resume))
			{
				isPause = false;
			}
		}
		// Everything after this is laid out on a 480 by 320 grid scaled to the screen; the pause
		// menu above uses screen fractions instead.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480f, Screen.height / 320f, 1f));
		if (GUI.Button(new Rect(430f, 50f, 32f, 32f), string.Empty, soundStyle))
		{
			if (ses)
			{
				ses = false;
				foreach (AudioSource source in allAudioSources)
				{
					source.Stop();
				}
			}
			else
			{
				foreach (AudioSource source in allAudioSources)
				{
					source.Play();
				}
				ses = true;
			}
		}
		if (GUI.Button(new Rect(380f, 50f, 32f, 32f), string.Empty, restartStyle))
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
