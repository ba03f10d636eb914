using System.Collections.Generic;
using UnityEngine;

/// <summary>One mission of a level. Completing it counts it done; extra data is kept by name.</summary>
public class MissionNode : MonoBehaviour
{
    public Dictionary<string, object> exData = new Dictionary<string, object>();

    public virtual void MissionInit()
    {
    }

    public virtual void MissionStart()
    {
    }

    public virtual void MissionComplete()
    {
        CarParkGameRule.single.ingameMission.nowmMissionNumber++;
    }

    public virtual void GetExData()
    {
    }

    public void RegisterValue<T>(T value, string name)
    {
        exData[name] = value;
    }
}
