using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A named panel that tweens in (scale 1) or out (scale 0). Every UITween of a name moves together.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public bool isShow;
    public float duration = 0.3f;

    void Awake()
    {
        if (!isShow) transform.localScale = Vector3.zero;
    }

    public static void ShowTween(string name)
    {
        foreach (var t in Named(name).Where(t => !t.isShow)) t.Play(true);
    }

    public static void HideTween(string name)
    {
        foreach (var t in Named(name).Where(t => t.isShow)) t.Play(false);
    }

    /// <summary>Puts the panels at the start of their show tween, so the next ShowTween plays again.</summary>
    public static void SetTweenShow(string name)
    {
        foreach (var t in Named(name))
        {
            t.transform.DOKill();
            t.transform.localScale = Vector3.zero;
            t.isShow = false;
        }
    }

    static UITween[] Named(string name)
    {
        return FindObjectsOfType<UITween>().Where(t => t.tweenName == name).ToArray();
    }

    void Play(bool show)
    {
        isShow = show;
        transform.DOKill();
        transform.DOScale(show ? Vector3.one : Vector3.zero, duration);
    }
}
