using UnityEngine;

/// <summary>Counts the level's missions: the MissionNodes under it, and how many are done.</summary>
public class InGameMission : MonoBehaviour
{
    public int nowmMissionNumber;
    public int allMissionNumber;

    void Awake()
    {
        allMissionNumber = GetComponentsInChildren<MissionNode>(true).Length;
    }
}
