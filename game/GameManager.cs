using UnityEngine;

/// <summary>
/// The race setup, kept in static fields so it outlives the scene change: the menus write it before
/// a race loads, and the race scene reads it.
/// </summary>
[System.Serializable]
public class GameManager : MonoBehaviour {
	public static string GameType;
	public static string RaceTitle;
	public static string RaceDetail;
	public static int myBonus;
	public static bool RewardBluePrint;
	public static string BPDisplayName;
	public static string BPCarName;
	public static bool isGold;
	public static bool AlreadyPlayed;
	public static int MissionTime;
	public static string MissionTimeLabel;
	public static int DeliveryHealth;
	public static int MissionIndex;
	public static string MissionName;
	public static bool FromStory;
	public static int EnemyPR;
}
