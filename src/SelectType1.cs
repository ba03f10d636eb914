using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Side-by-side pages; the current one is moved to the centre slot, the others beside it.</summary>
public class SelectType1 : MonoBehaviour
{
    public List<RectTransform> pages = new List<RectTransform>();
    public int nowPage;
    public float pageSpace = 300;
    public float moveSpeed = 1500;

    public void SetNowPage(int page)
    {
        nowPage = Math.Max(0, Math.Min(page, pages.Count - 1));
    }

    void Update()
    {
        for (int i = 0; i < pages.Count; i++)
        {
            Vector2 position = pages[i].anchoredPosition;
            position.x = Mathf.MoveTowards(position.x, (i - nowPage) * pageSpace, moveSpeed * Time.deltaTime);
            pages[i].anchoredPosition = position;
        }
    }
}
