using DG.Tweening;
using UnityEngine;

/// <summary>
/// Fades the screen to the given alpha and sends method to target once it is covered. The fade picture is
/// art the scenes here do not hold, so only its timing is kept.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    public static void DoFade(float alpha, GameObject target, string method, float fadeTime)
    {
        DOVirtual.DelayedCall(fadeTime, () =>
        {
            if (target != null) target.SendMessage(method);
        });
    }
}
