using UnityEngine;
using UnityEngine.UI;

/// <summary>A tab image: shows its selected sprite while its group is in its state, the normal one otherwise.</summary>
public class ChangeImage : MonoBehaviour
{
    public string group;
    public string state;
    public Sprite selectedSprite;
    public Sprite normalSprite;

    public static void ChangeImageState(string group, string state)
    {
        foreach (var tab in FindObjectsOfType<ChangeImage>())
        {
            if (tab.group == group) tab.GetComponent<Image>().sprite = tab.state == state ? tab.selectedSprite : tab.normalSprite;
        }
    }
}
