/*
 * Runs the garage screen where the player browses cars, buys or upgrades them and picks paint,
 * wheels and boards. Start loads every "Car" record from the game data, spawns a preview model for
 * each, selects the user's saved car and hooks up notifications and the reward-ad button. Every
 * browse, purchase or upgrade changes nowCar or the car record and then calls FreashPage, which
 * redraws arrows, lock overlay, item lists, stat bars and prices from that car. Real-money buys go
 * through SDKManager.BillItem and return in BuySucceeded, and swipes are read each frame in
 * TouchMove.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using GameDataEditor;

public class Garage : SDKComponent
{
    /// <summary>
    /// Set in Awake so other scripts can reach the live garage without a reference.
    /// </summary>
    public static Garage instanse = null;


    /// <summary>
    /// Filled in Start in the order of the schema keys; carShows uses the same index order.
    /// </summary>
    public List<GDECarData> cars = new List<GDECarData>();

    public List<GameObject> carShows = new List<GameObject>();
    
    /// <summary>
    /// Index into both cars and carShows; every page redraw reads from cars[nowCar].
    /// </summary>
    public int nowCar =0;

    public Transform busSpace;
    public Transform ccamera;
    public GameObject rightButton;
    public GameObject leftButton;

    public Text carNeedMoney;

    public ItemListCtrl paints;
    public ItemListCtrl wheels;
    public ItemListCtrl borads;

    public ImageSlot speedImageSlot;
    public ImageSlot handingImageSlot;
    public float maxSpeedValue = 70;
    public float maxHandingValue = 60;

    public Image speedImage;
    public Image handleImage;
    public Image speedCurrentImage;
    public Image handleCurrentImage;
    public Image levelFill;

    public Text upDateNeedMoney;
    public Text fullDateNeedMoney;

    /// <summary>
    /// Tracks whether the "CarLock" overlay is shown, so FreashPage only tweens it when the lock
    /// state changes.
    /// </summary>
    private bool isnowPageLock = false;

    string buyType = string.Empty;
    public GameObject daily;
    public Text nowCarIndex_text;
    int curPage = 1;

    public RewardWatchAdButton upgradeReward;
    void Awake()
    {
        instanse = this;
    }


    // Use this for initialization
    void Start()
    {
        // One record per key; TryGetCustom fills d from the shared data dictionary.
        List<string> all = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < all.Count; i++)
        {
            GDECarData d;
            GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom(all[i],out d);
            cars.Add(d);
        }

        for(int i =0;i<cars.Count;i++)
        {
            // The prefab path comes from the car's toshow field under Resources/ShowBus.
            GameObject go = Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)) as GameObject;
            go.transform.SetParent(busSpace, false);
            carShows.Add(go);

            //获取用户当前车辆
            if (cars[i].Key == Main.Sington().GetUserData().nowcar)
            {
                // If no key matches the user's saved car, nowCar stays 0 and the first car is
                // shown.
                nowCar = i;
            }
        }
        
        // Must run after both lists are built, since it indexes carShows[nowCar].
        FreashPage();
        PaintClick();

        // NotificationCenter calls the method with the same name on this component, so these
        // strings must match ChangeColor, ChangeWheel and ChangeBoard.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");

        if(DailyBonusCtrl.IsGot()==false)
        {
            daily.SetActive(true);
        }

        if (upgradeReward != null)
        {
            // A finished reward ad grants one upgrade level with no cash cost.
            upgradeReward.finishWatchAdAction = SuccessFullyUpgradeCars;
            upgradeReward.availableActionButton = OnClickWatchVideo;
        }
    }

    public void Play()
    {
        // Saves the selected car's key so it is the user's car for the level about to load.
        Main.Sington().GetUserData().nowcar = GetNowCar().Key;
        ChangeScene.StartChange("LevelSelect", 2f);
    }

    void ChangeColor(NotificationCenter.Notification note)
    {
        // The sender must be an ItemBuyButton; its data becomes the current car's paint.
        ItemBuyButton itemButton = (ItemBuyButton)note.sender;
        GetNowCar().nowpaint = itemButton.data;

        // Tells listeners to redraw the bus with the new paint or wheels.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Paint");
    }

    void ChangeWheel(NotificationCenter.Notification note)
    {
        ItemBuyButton itemButton = (ItemBuyButton)note.sender;
        GetNowCar().nowwheel = itemButton.data;

        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
    }

    void ChangeBoard(NotificationCenter.Notification note)
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        DarkTonic.MasterAudio.MasterAudio.PlaySound("WheelUpdate");
    }

    public GDECarData GetNowCar()
    {
        return cars[nowCar];
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    void FreashPage()
    {
        nowCarIndex_text.text = (nowCar + 1).ToString();
        if (nowCar == 0)
        {
            // The arrows go grey at each end of the list: left at index 0, right at the last car.
            leftButton.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            leftButton.GetComponent<Image>().color = Color.white;
        }

        if (nowCar == (cars.Count - 1))
        {
            rightButton.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            rightButton.GetComponent<Image>().color = Color.white;
        }

        // Hides every preview, then shows only the selected one.
        for (int i = 0; i < carShows.Count; i++)
        {
            carShows[i].SetActive(false);
        }
        carShows[nowCar].SetActive(true);

        if (cars[nowCar].isunlcok)
        {
            if (isnowPageLock)
            {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        }
        else
        {
            if (isnowPageLock == false)
            {
                UITween.ShowTween("CarLock");
                UITween.HideTween("Playmask");
                isnowPageLock = true;
            }
        }


        paints.CreatList(cars[nowCar].paint_list);
        wheels.CreatList(cars[nowCar].wheel_list);
        borads.CreatList(cars[nowCar].borad_list);


        upDateNeedMoney.text = "" + cars[nowCar].upDateMoney;
        fullDateNeedMoney.text = "$0.99";


        // Level 5 is the upgrade cap, so the button is hidden from then on.
        if (cars[nowCar].nowLevel >= 5)
        {
            UITween.HideTween("UpgradeButton");
        }
        else
        {
            UITween.ShowTween("UpgradeButton");
        }

        // The current-level bars come from base plus level times step, the current-bar images from
        // the level-5 value, and both are divided by 100. Example: speed 40, speedAdd 4, level 2
        // gives 48 and 0.48, and level 5 gives 60 and 0.60.
        float newSpeed = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float newCurrentSpeed = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;

        float newHandl = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float newCurrentHandl = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;

        print(newSpeed);
        print(newCurrentSpeed);

        speedImage.fillAmount = newSpeed / 100f;
        handleImage.fillAmount = newHandl / 100f;

        speedCurrentImage.fillAmount = newCurrentSpeed / 100f;
        handleCurrentImage.fillAmount = newCurrentHandl / 100f;
        // Example: level 2 fills 2/5 = 0.4 of the level bar.
        levelFill.fillAmount = cars[nowCar].nowLevel/5f;

        carNeedMoney.text = "" +  cars[nowCar].money;

        // Looked up by object name on every redraw, so a UI object with that exact name must exist
        // in the scene.
        GameObject.Find("CarNeedRealMoneyText").GetComponent<Text>().text = "$" + GetNowCar().buycarneedrealmoney;

    }

    public void OnFullUpdate()
    {
        Debug.Log(GetNowCar().fullUpdatekey);
        buyType = "FullUpdate";
        // The result comes back through BuySucceeded.
        SDKManager.Instance().BillItem(this, GetNowCar().fullUpdatekey);
    }

    public void OnClickUpdate()
    {
        UpgradeYes();
    }

    void UpgradeYes()
    {
        // Cash is checked and deducted before the level rises. With too little cash, an info
        // window offers to open the shop.
        if (Main.Sington().GetUserData().money >= cars[nowCar].upDateMoney)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].upDateMoney;
            cars[nowCar].nowLevel++;
            FreashPage();

            DarkTonic.MasterAudio.MasterAudio.PlaySound("upgrade");
        }
        else
        {
            // The last argument names GoShop, the method below that loads the Shop scene.
            InfoWindowsCtrl.AddInfoGo(gameObject,
                "Not enough cash!\nDo you want to buy some?", 
                "GoShop");
        }
    }

    public void BuyCar()
    {

        //是否买新车
        BuyCarYes();
    }

    void BuyCarYes()
    {
        // Same pattern as an upgrade: check cash, deduct, unlock and redraw.
        if (Main.Sington().GetUserData().money >= cars[nowCar].money)
        {
            Main.Sington().GetUserData().money -= cars[nowCar].money;
            cars[nowCar].isunlcok = true;
            FreashPage();

            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        }
        else
        {
            InfoWindowsCtrl.AddInfoGo(gameObject,
                "Not enough cash!\nDo you want to buy some?",
                "GoShop");
        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }

    public void OnLeft()
    {
        InfoWindowsCtrl.ClearInfo();

        // The index is clamped at 0, so pressing left on the first car only redraws.
        nowCar--;
        if(nowCar<0)
        {
            nowCar = 0;
        }
        FreashPage();

        InfoWindowsCtrl.ClearInfo();
    }

    public void OnRight()
    {
        InfoWindowsCtrl.ClearInfo();

        nowCar++;
        // The index is clamped at the last car in the same way.
        if(nowCar==cars.Count)
        {
            nowCar--;
        }
        FreashPage();

        InfoWindowsCtrl.ClearInfo();
    }

    public void OnMoveBtn()
    {
        // Arms swipe detection for TouchMove. One swipe changes at most one car before it must be
        // armed again.
        flag = true;
    }

    public void PaintClick()
    {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");
        ChangeImage.ChangeImageState("Garage", "paint");

        InfoWindowsCtrl.ClearInfo();
    }
    public void WheelClick()
    {
        InfoWindowsCtrl.ClearInfo();

        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("UpgradeBanner");
        ChangeImage.ChangeImageState("Garage", "wheel");
    }
    public void UpgradeClick()
    {
        InfoWindowsCtrl.ClearInfo();

        UITween.HideTween("PaintBanner");
        UITween.ShowTween("UpgradeBanner");
        UITween.HideTween("WheelBanner");
        ChangeImage.ChangeImageState("Garage", "upgrade");
    }
    public void BoardClick()
    {
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BoardBanner");

        InfoWindowsCtrl.ClearInfo();
    }

    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, GetNowCar().buycarkeykey);
    }
    public override void BuySucceeded()
    {

        // Which purchase succeeded is decided by the lock state. On a locked car it unlocks the
        // car, and on an unlocked car it counts as the full upgrade.
        if(GetNowCar().isunlcok==false)
        {
            GetNowCar().isunlcok = true;
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        }
        else
        {
            SuccessFullyUpgradeCars();
        }

        
        FreashPage();
    }

    private void SuccessFullyUpgradeCars()
    {
        // Shared by the reward ad and real-money upgrades; it does not charge cash.
        GetNowCar().nowLevel++;
        FreashPage();

        DarkTonic.MasterAudio.MasterAudio.PlaySound("upgrade");
    }

    void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    bool flag = false;
    Vector3 lastTouchPos;
    bool isMove = false;

    private void Update()
    {
        TouchMove();
    }

    void TouchMove()
    {
        if (flag)
        {
            if (Input.GetMouseButtonDown(0))
            {
                lastTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }

            // The pointer moved in world space since the press. A positive x means it moved left,
            // which goes to the previous car.
            Vector3 sub = lastTouchPos - Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // More than 0.5 world units counts as a swipe; the flag is cleared first so only one
            // car changes.
            if (sub.x > 0.5f)
            {
                flag = false;
                OnLeft();
            }
            else if (sub.x < -0.5f)
            {
                flag = false;
                OnRight();
            }
        }

        // Releasing the button disarms the swipe whether or not it moved a car.
        if (Input.GetMouseButtonUp(0))
        {
            flag = false;
        }
    }

    public void ShakeUnlockButtons()
    {
        UITween.SetTweenShow("ShakeUnlockButtons");
        UITween.ShowTween("ShakeUnlockButtons");
    }
}
