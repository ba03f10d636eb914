using UnityEngine;

/// <summary>The truck's cargo animation; isOpen while the cargo door is open.</summary>
public class TruckAni : MonoBehaviour
{
    public bool isOpen;
}
