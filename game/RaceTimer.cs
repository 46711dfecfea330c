/*
 * Measures race time from StartNow and refreshes the label each physics step while running. On
 * StopTimer it saves the lowest time per mode to PlayerPrefs in milliseconds.
 */
using System;
using UnityEngine;

[Serializable]
public class RaceTimer : MonoBehaviour
{
	public float timecount;

	private float starttime;

	private string timeCounter;

	public bool start;

	public int TimeMiliSec;

	public UILabel myTimerLabel;

	private int min;

	private int sec;

	private int fraction;

	public void Start()
	{
	}

	public void StartNow()
	{
		start = true;
		starttime = Time.time;
	}

	public void FixedUpdate()
	{
		if (start)
		{
			timecount = Time.time - starttime;
			// For 75.37 seconds this gives min 1, sec 15, fraction 3 (tenths), TimeMiliSec 75370
			// and the label "01:15:3".
			min = (int)Mathf.Floor(timecount / 60f);
			sec = (int)(timecount % 60f);
			fraction = (int)(timecount * 10f % 10f);
			TimeMiliSec = (int)(timecount * 1000f);
			timeCounter = $"{min:00}:{sec:00}:{fraction}";
			myTimerLabel.text = timeCounter;
		}
	}

	public void StopTimer()
	{
		start = false;
		if (GameManager.GameType == "Mission" || GameManager.GameType == "Multiplayer")
		{
			if (PlayerPrefs.HasKey("MissionTime"))
			{
				int missionTime = PlayerPrefs.GetInt("MissionTime");
				if (TimeMiliSec < missionTime)
				{
					PlayerPrefs.SetInt("MissionTime", TimeMiliSec);
				}
			}
			else
			{
				PlayerPrefs.SetInt("MissionTime", TimeMiliSec);
			}
		}
		else
		{
			int trialTime = PlayerPrefs.GetInt("TrialTime");
			// GetInt gives 0 for a missing key, so HasKey decides first-time saves; after that,
			// only a lower time replaces the record.
			if (!PlayerPrefs.HasKey("TrialTime") || TimeMiliSec < trialTime)
			{
				PlayerPrefs.SetInt("TrialTime", TimeMiliSec);
			}
		}
	}
}
