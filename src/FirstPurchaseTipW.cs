/*
 * Grants a one-time purchase reward when the tip is hidden or its item animation finishes: coins
 * go to the user data, ads may be switched off, and two notifications are posted. Start registers
 * GetReward on OnHide, so both paths reach the same method, and the hasGetReward flag makes every
 * call after the first return early.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstPurchaseTipW : ItemsTipW
{
    public GameObject[] particl;
    private bool hasGetReward = false;
    public int coinNumber = 100000;
    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();
    public bool removeAd = true;

    protected override void Start()
    {
        OnHide.AddListener(GetReward);
        base.Start();
    }

    protected override void PlayItemAnim()
    {
        // Particle objects are hidden before the base animation starts.
        for (int i = 0; i < particl.Length; i++)
        {
            particl[i].SetActive(false);
        }
        base.PlayItemAnim();
    }
    protected override void PlayItemAnimFinish()
    {
        Debug.Log("get reward start----->" + Time.realtimeSinceStartup);
        GetReward();
        Debug.Log("play animation finish----->" + Time.realtimeSinceStartup);
        base.PlayItemAnimFinish();
    }

    public void GetReward()
    {
        // Set before any reward is granted, so a second call from the hide or animation path adds
        // no coins.
        if (hasGetReward)
        {
            return;
        }
        hasGetReward = true;
        // A zero or negative coinNumber grants no coins.
        if (coinNumber > 0)
        {
            Main.Sington().GetUserData().money += coinNumber;
        }
        if (removeAd)
        {
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        }
        // Posted only after money and ad state have changed.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPage");
        NotificationCenter.DefaultCenter.PostNotification(this, "PurchaseRewardEvent");
    }

    private void OnDestroy()
    {
        base.DestroyWidget();
    }
}
