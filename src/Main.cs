/*
 * Holds the game-data access point, created on first use of Sington and kept across scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameDataEditor;
using System.Collections.Generic;

public class Main : MonoBehaviour
{
    private static Main mainSington;
    
    public int nowCoins;
    public GDELevelDataData level;
    
    /// <summary>
    /// Goods counts per level, 40 entries; GoodsNum indexes it directly.
    /// </summary>
    int[] goodsNum = {16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 
                      16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16 };

    public GameDataEditor.GDEUserDataData data;

    void Awake()
    {
        // Runs during AddComponent in Sington, so the data is loaded before the instance is
        // returned.
        GameDataEditor.GDEDataManager.Init("gde_data");
    }

    public Dictionary<string, object> GetGameDate()
    {
        return GameDataEditor.GDEDataManager.DataDictionary;
    }

    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> k;
        GameDataEditor.GDEDataManager.GetAllDataKeysBySchema(schemaName, out k);
        return k;
    }

    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        

        // The key is "level" plus the index, for example 3 gives "level3"; the result is also kept
        // in the level field.
        GetGameDate().TryGetCustom("level" + levelIndex, out level);
        return level;
    }

    [ContextMenu ("GetUserData")]
    public GDEUserDataData  GetUserData()
    {
        GetGameDate().TryGetCustom("UserData", out data);
        return data;
    }

    [ContextMenu("SaveUserData")]
    public void SaveUserData()
    {
        // Each field is assigned a different value through its setter and then set back, so the
        // stored values end unchanged.
        int money = data.money;
        data.money = 0;
        data.money = money;

        string nowcar = data.nowcar;
        data.nowcar = string.Empty;
        data.nowcar = nowcar;

        string nowscene = data.nowScene;
        data.nowScene = string.Empty;
        data.nowScene = nowscene;

        int nowlevel = data.nowlevel;
        data.nowlevel = 1;
        data.nowlevel = nowlevel;       
    }

    public int GetUserCarIndex()
    {
        GDEUserDataData d;
        GetGameDate().TryGetCustom("UserData", out d);

        // Reads the last character of the car key as a number and subtracts one, for example a key
        // ending in 3 gives index 2. Only a one-digit suffix is read.
        return int.Parse(GetUserData().nowcar.Substring(d.nowcar.Length - 1)) - 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static Main Sington()
    {
        if (mainSington == null)
        {
            GameObject go = new GameObject();
            go.name = "Main";
            DontDestroyOnLoad(go);
            mainSington = go.AddComponent<Main>();
            return mainSington;
        }
        else
        {
            return mainSington;
        }
    }

    public int GoodsNum(int level)
    {

        // Valid levels are 0 to 39; any other value throws IndexOutOfRangeException.
        return goodsNum[level];
    }

}
