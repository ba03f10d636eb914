/*
 * Fills a row of ItemBuyButton tiles from item records, either by cloning the template copyobj
 * into plane or, with no template, by loading the records into buttons already gathered in
 * itemButtonList.
 */
using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;
using System;

public class ItemListCtrl : MonoBehaviour {

    public RectTransform plane;
    public GameObject copyobj;
    public List<GameObject> list = new List<GameObject>();
    public Vector3 itemSize = Vector2.one * 100;
    public List<ItemBuyButton> itemButtonList = new List<ItemBuyButton>();
    void Start()
    {
        if (copyobj != null)
        {
            copyobj.SetActive(false);
        }
    }

    public void CreatList(List<GDEItemData> datas)
    {
        if (copyobj != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
            list = new List<GameObject>();

            // Panel width is count times itemSize.x, e.g. 4 items at the default 100 gives 400,
            // while tiles are placed 63 apart from x = 50, so the third tile sits at 176.
            plane.sizeDelta = new Vector2(datas.Count * itemSize.x, itemSize.y);
            for (int i = 0; i < datas.Count; i++)
            {
                GameObject aitem = Instantiate(copyobj);
                aitem.transform.SetParent(plane);
                aitem.transform.localScale = Vector3.one;
                aitem.SetActive(true);
                aitem.GetComponent<RectTransform>().anchoredPosition = new Vector2(50 + (i) * 63, 0);
                aitem.GetComponent<ItemBuyButton>().LoadData(datas[i]);
                list.Add(aitem);
            }
        }
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                // Needs itemButtonList to hold at least as many buttons as datas; extra buttons
                // are left as they were.
                itemButtonList[i].LoadData(datas[i]);
            }

        }
    }

    [ContextMenu("GetChildrenItemList")]
    public void GetChildrenItemList()
    {
        itemButtonList.Clear();
        itemButtonList.AddRange(this.gameObject.GetComponentsInChildren<ItemBuyButton>());
        // Ordering by sibling index lets button i match datas[i] in CreatList.
        itemButtonList.Sort(delegate (ItemBuyButton a, ItemBuyButton b)
        {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }
}
