using UnityEngine;

/// <summary>The Help screen's choice of control type, kept in PlayerPrefs.</summary>
public class CtrlChoose : MonoBehaviour
{
    public static int GetButtonType(int defaultType)
    {
        return PlayerPrefs.GetInt("ButtonType", defaultType);
    }

    public void SetButtonType(int type)
    {
        PlayerPrefs.SetInt("ButtonType", type);
    }
}
