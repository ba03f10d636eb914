using UnityEngine;

/// <summary>A loader part turned between two angles by a percent value (0 = minAngle, 100 = maxAngle).</summary>
public class RotationItem : MonoBehaviour
{
    public Vector3 minAngle;
    public Vector3 maxAngle;
    public float percent;

    public void SetPercentValue(int value)
    {
        percent = value;
        transform.localEulerAngles = Vector3.Lerp(minAngle, maxAngle, value / 100f);
    }

    public float GetCurrentValuePercent()
    {
        return percent;
    }
}
