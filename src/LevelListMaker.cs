using System.Collections.Generic;
using UnityEngine;

/// <summary>Makes the level icons from a template, each at its own place on the map.</summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject template;
    public Vector2[] positions;
    public List<GameObject> list = new List<GameObject>();

    public List<GameObject> MakeList(int count)
    {
        list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = Instantiate(template);
            icon.transform.SetParent(transform, false);
            icon.GetComponent<RectTransform>().anchoredPosition = positions[i];
            icon.SetActive(true);
            list.Add(icon);
        }
        return list;
    }
}
