using System;
using UnityEngine;

public class DailyBonusCtrl : MonoBehaviour
{
    /// <summary>Whether today's bonus was taken: the day it was last taken is kept in PlayerPrefs.</summary>
    public static bool IsGot()
    {
        return PlayerPrefs.GetString("DailyBonusDate") == DateTime.Now.ToString("yyyy-MM-dd");
    }
}
