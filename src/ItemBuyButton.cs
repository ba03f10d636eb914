/*
 * Drives one shop tile for a wheel, paint or board item: LoadData stores the item record and draws
 * the tile locked or unlocked, and OnClick either applies an owned item or opens a purchase
 * dialog. The dialog is handed this object and the names BuyYes and SuccedWatchADs, which no code
 * in these files calls directly. Both unlock paths set data.isunlcok, redraw the tile and call
 * ChangeData, which posts a notification chosen by type.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;
public class ItemBuyButton : MonoBehaviour {

    public Image paintColor;
    public Image button;
    public Image carlock;
    public Text needmoney;
    public GDEItemData data;
    /// <summary>
    /// Picks the dialog question, the notification posted by ChangeData and how SetLock and
    /// SetUnLock style the icon.
    /// </summary>
    public ItemType type;

    public enum ItemType
    {
        wheel,paint,board
    }
    void Start()
    {

    }

    /// <summary>
    /// Must run before OnClick, BuyYes or SuccedWatchADs, since each of them reads data.
    /// </summary>
    public void LoadData(GDEItemData ndata)
    {
        data = ndata;
        if (data.isunlcok)
        {
            SetUnLock();
        }
        else
        {
            SetLock();
        }
    }

    public void OnClick()
    {
        InfoWindowsCtrl.ClearInfo();
        MasterAudio.PlaySound("Menu_Click01");
        if (data.isunlcok)
        {
            UITween.HideTween("Playmask");
            ChangeData();
        }
        else
        {
            UITween.ShowTween("Playmask");
            // Each branch passes data.money as the price and names the same two answer methods;
            // only the question text differs.
            if (type == ItemType.paint)
                InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna unlock this PAINT?", "BuyYes",false,string.Empty,true,data.money,"SuccedWatchADs");
            if (type == ItemType.wheel)
                InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna unlock this TYRE?", "BuyYes", false, string.Empty, true, data.money, "SuccedWatchADs");
            if (type == ItemType.board)
                InfoWindowsCtrl.AddInfo(this.gameObject, "Do you wanna unlock this breast board?", "BuyYes", false, string.Empty, true, data.money, "SuccedWatchADs");
        }


    }

    /// <summary>
    /// Unlocks without taking any cash, unlike BuyYes.
    /// </summary>
    void SuccedWatchADs()
    {
        data.isunlcok = true;
        UITween.HideTween("Playmask");
        SetUnLock();
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    private void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
        if (type == ItemType.board)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeBoard");
        }
    }

    void BuyYes()
    {
        // Deducts the price only when it is covered, e.g. 500 cash and a price of 300 leaves 200;
        // an exact match leaves 0 and still unlocks.
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            UITween.HideTween("Playmask");
            SetUnLock();
            ChangeData();
            MasterAudio.PlaySound("Buy");
        }
        else
        {
            // The shortage dialog names GoShop as its answer method.
            InfoWindowsCtrl.AddInfoGo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, string.Empty, false, 0, string.Empty);
        }
    }

    void GoShop()
    {
        ChangeScene.StartChange("Shop", 2);
    }

    private void SetLock()
    {
        // Multiplying a Color scales all four channels, so alpha is reset to 1 below; e.g. paint
        // (1, 0.4, 0.2, 1) becomes (0.5, 0.2, 0.1, 1), a darkened swatch.
        Color color = data.paintcolor*0.5f;
        if (type == ItemType.paint)
        {
            color.a = 1;
            paintColor.color = color;
        }
        if (type == ItemType.wheel)
        {
            // Wheels and boards drop the paint color and take mid grey (0.5, 0.5, 0.5, 1) as the
            // locked tint.
            color = Color.white * 0.5f;
            color.a = 1;
            paintColor.color = color;
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
        }
        if (type == ItemType.board)
        {
            color = Color.white * 0.5f;
            color.a = 1;
            paintColor.color = color;
            paintColor.SetNativeSize();
        }

        color = Color.white * 0.5f;
        color.a = 1;
        button.color = color; 
        carlock.gameObject.SetActive(true);
        needmoney.text = "" + data.money;
    }

    private void SetUnLock()
    {
        // Paint keeps its own color; wheel and board overwrite it with white below, so their
        // sprite shows untinted.
        paintColor.color = data.paintcolor;
        if (type == ItemType.wheel)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
            paintColor.color = Color.white;
        }
        if (type == ItemType.board)
        {
            paintColor.sprite = Resources.Load<Sprite>("Icon/Installed");
            paintColor.SetNativeSize();
            paintColor.color = Color.white;
        }
        button.color = Color.white;
        carlock.gameObject.SetActive(false);
    }
}
