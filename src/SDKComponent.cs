using UnityEngine;

/// <summary>A buyer the billing SDK reports a finished purchase to.</summary>
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }
}
