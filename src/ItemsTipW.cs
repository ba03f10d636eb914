using UnityEngine;
using UnityEngine.Events;

/// <summary>A pop-up that plays its item animation on start; closing it invokes OnHide.</summary>
public class ItemsTipW : MonoBehaviour
{
    public UnityEvent OnHide = new UnityEvent();
    public float itemAnimTime = 1f;

    protected virtual void Start()
    {
        PlayItemAnim();
    }

    protected virtual void PlayItemAnim()
    {
        Invoke("PlayItemAnimFinish", itemAnimTime);
    }

    protected virtual void PlayItemAnimFinish()
    {
    }

    public void Close()
    {
        OnHide.Invoke();
        DestroyWidget();
    }

    public void DestroyWidget()
    {
        Destroy(gameObject);
    }
}
