/*
 * Builds the level map at startup: it creates one LevelIcon per LevelData key, fills in level
 * number, stars and lock state from the saved record, then scrolls the map to the player's current
 * level and marks that icon as chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DG.Tweening;
using System.Collections.Generic;
using System;
using DarkTonic.MasterAudio;

public class LevelSelect : MonoBehaviour {

    public LevelListMaker maker;
    public SelectType1 pageSelect;
    public bool debugVersion;
    public RectTransform mapPanel;
    void Start()
    {
        if (ChangeScene.lastSceneName == "Garage")
        {
            Debug.Log("Showad");
        }
        List<string> allkeys = new List<string>();
        List<string> keys = Main.Sington().GetKeysBySchema("LevelData");
        foreach (var key in keys)
        {
            allkeys.Add(key);
        }


        List<GameObject> allobj = maker.MakeList(allkeys.Count);
        for (int i = 0; i < allobj.Count; i++)
        {
            GDELevelDataData data;
            Main.Sington().GetGameDate().TryGetCustom(allkeys[i], out data);
            // The first five characters of the key are dropped and the rest parsed as the level
            // number, so a key of five characters followed by 12 yields level 12.
            allobj[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            allobj[i].GetComponent<LevelIcon>().starCount = data.nowStars;
            if (!data.isunlcok)
            {
                allobj[i].GetComponent<LevelIcon>().SetLock();
            }else
            {
                allobj[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }
        FreshMapPosition();
        FreshMapPositionOver();
    }

    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }

    public void FreshMapPosition()
    {
        // nowlevel is 1-based, hence the minus one; negating the icon's position moves mapPanel so
        // the icon lands at the panel's origin, over 1.5 seconds.
        float x = -maker.list[Main.Sington().GetUserData().nowlevel - 1].GetComponent<RectTransform>().anchoredPosition.x;
        float y = -maker.list[Main.Sington().GetUserData().nowlevel - 1].GetComponent<RectTransform>().anchoredPosition.y;
        mapPanel.DOAnchorPos(new Vector2(x, y), 1.5f);
    }

    public void FreshMapPositionOver()
    {
        maker.list[Main.Sington().GetUserData().nowlevel - 1].GetComponent<LevelIcon>().SetChoosed();
    }
}
