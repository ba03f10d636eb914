/*
 * Turns each SceneData key into a card copied from the inactive template, adds it as a page of the
 * LevelSelect's page control, and starts on the user's current scene. Each frame only the centred
 * card is marked isNow; OnNext stores that card's key as the current scene and goes to ingame
 * through the Loading scene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The map cards of the level-select scene: one SceneButton a map, as pages of LevelSelect.pageSelect.</summary>
public class SceneSelect : MonoBehaviour
{
    public SceneButton card;
    public List<SceneButton> cards = new List<SceneButton>();
    SelectType1 pageSelect;

    void Start()
    {
        pageSelect = GetComponent<LevelSelect>().pageSelect;
        foreach (string key in Main.Sington().GetKeysBySchema("SceneData"))
        {
            SceneButton c = Instantiate(card.gameObject).GetComponent<SceneButton>();
            c.transform.SetParent(pageSelect.transform, false);
            c.gameObject.SetActive(true);
            c.LoadData(key);
            cards.Add(c);
            pageSelect.pages.Add(c.GetComponent<RectTransform>());
            // SetNowPage clamps to the pages added so far, which include this card.
            if (key == Main.Sington().GetUserData().nowScene) pageSelect.SetNowPage(cards.Count - 1);
        }
    }

    void Update()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            cards[i].isNow = i == pageSelect.nowPage;
        }
    }

    public void OnNext()
    {
        Main.Sington().GetUserData().nowScene = cards[pageSelect.nowPage].data.Key;
        Loading.LoadScene("ingame", "Loading");
    }
}
