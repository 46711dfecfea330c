/*
 * Each time it is enabled, it reactivates every object in MissionInUse.
 */
using UnityEngine;

[System.Serializable]
public class MissionManager : MonoBehaviour 
{
    public GameObject[] MissionInUse;

    public void OnEnable()
    {
        for (int i = 0; i < MissionInUse.Length; i++)
        {
            MissionInUse[i].SetActive(true);
        }
    }
}
