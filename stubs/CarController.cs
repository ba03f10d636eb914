// Stand-in for the Realistic Car Controller asset: the car's control switches only, no car physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl;
    public bool controlByOther;
}
