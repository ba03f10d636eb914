using UnityEngine;

/// <summary>Whether the player drives this vehicle, handed to its car controller.</summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse
    {
        get { return GetComponent<RCCCarControllerV2>().canControl; }
        set { GetComponent<RCCCarControllerV2>().canControl = value; }
    }
}
