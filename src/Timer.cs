/*
 * Counts the level's time down each frame and ends the level based on the objects tagged "stag".
 * If none remain while time is left, or when time runs out, the next level is unlocked and the
 * success scene loads. If some remain at zero, the game over scene loads. Below six seconds the
 * label turns red and blinks through the ShowTime/HideTime pair.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Timer : MonoBehaviour
{
	[HideInInspector]
	public float targetTime;

	public GUIStyle style;

	private bool showLabel;

	public Timer()
	{
		targetTime = 30f;
		showLabel = true;
	}

	public virtual void Start()
	{
		guiText.fontStyle = FontStyle.BoldAndItalic;
		// Starts the half-second show/hide cycle, in which each method schedules the other.
		Invoke("ShowTime", 0.5f);
	}

	public virtual void Update()
	{
		targetTime -= Time.deltaTime;
		if (!(targetTime > 6f))
		{
			style.normal.textColor = Color.red;
		}
		if (targetTime > 0f)
		{
			GameObject[] stags = GameObject.FindGameObjectsWithTag("stag");
			if (stags.Length > 0)
			{
				return;
			}
			int selectedLevel = PlayerPrefs.GetInt("selectedLevel", 1);
			int unlockLevel = PlayerPrefs.GetInt("unlockLevel", 1);
			// Only clearing the highest unlocked level raises it: selected 3 with unlock 3 stores
			// 4, while selected 2 with unlock 3 leaves it unchanged.
			if (selectedLevel == unlockLevel)
			{
				PlayerPrefs.SetInt("unlockLevel", selectedLevel + 1);
				PlayerPrefs.Save();
			}
			Application.LoadLevel("SuccessScene");
		}
		if (!(targetTime > 0f))
		{
			timerEnded();
		}
	}

	private void ShowTime()
	{
		showLabel = true;
		Invoke("HideTime", 0.5f);
	}

	private void HideTime()
	{
		if (targetTime <= 6f)
		{
			showLabel = false;
		}
		Invoke("ShowTime", 0.5f);
	}

	public virtual void timerEnded()
	{
		GameObject[] stags = GameObject.FindGameObjectsWithTag("stag");
		if (stags.Length > 0)
		{
			Application.LoadLevel("GameOverScene");
			return;
		}
		int selectedLevel = PlayerPrefs.GetInt("selectedLevel", 1);
		int unlockLevel = PlayerPrefs.GetInt("unlockLevel", 1);
		if (selectedLevel == unlockLevel)
		{
			PlayerPrefs.SetInt("unlockLevel", selectedLevel + 1);
			PlayerPrefs.Save();
		}
		Application.LoadLevel("SuccessScene");
	}

	public virtual void OnGUI()
	{
		if (showLabel)
		{
			GUI.Label(new Rect(Screen.width / 2, 50f, 150f, 100f), "Time Left: " + UnityBuiltins.parseInt(targetTime), style);
		}
	}
}
