/*
 * Shows the player's money in a Text, refreshing it at start and then every half second from user
 * data, and opens the shop scene on request. A static helper inserts a separator into the integer
 * part of a number string.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
    public Text text;

    // Use this for initialization
    private void Start()
    {
        FreashCoins();
        // The method is called by name, so the string must match the method.
        InvokeRepeating("FreashCoins", 0.01f, 0.5f);
    }

    private void FreashCoins()
    {
        text.text = "" + Main.Sington().GetUserData().money;
    }

    public void OnShop()
    {
        ChangeScene.StartChange("Shop", 2f);
    }


    /// <summary>
    /// 分割字符串为每三个字符添加逗号
    /// </summary>
    /// <param name="targetString"></param>
    /// <param name="targetSeparatedCount"></param>
    /// <param name="targetSeparatedString"></param>
    /// <returns></returns>
    public static string ToSeparatedNumber(string targetString, int targetSeparatedCount = 3,
        string targetSeparatedString = ",")
    {
        string tempString = targetString;
        int tempCount = 0;

        // Only the digits before the last '.' are grouped. Inserting from right to left keeps
        // earlier indexes valid: "1234567.89" becomes "1,234,567.89", and the i != 0 check stops a
        // leading comma on "123456".
        int lastPointIndex = targetString.LastIndexOf(".");
        if (lastPointIndex == -1)
        {
            lastPointIndex = targetString.Length;
        }

        for (int i = lastPointIndex - 1; i >= 0; i--)
        {
            tempCount += 1;
            if (tempCount % targetSeparatedCount == 0 && tempCount != 0 && i != 0)
            {
                tempString = tempString.Insert(i, targetSeparatedString);
            }
        }
        return tempString;
    }
}
