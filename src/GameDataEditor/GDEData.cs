/*
 * Wraps each data-editor record in a typed class: every property reads or writes one named field
 * through the base class's Get and Set, with the key string passed explicitly. Records link to one
 * another through GDEItemData values, as in a car's item lists and its current paint and wheel.
 * Properties with only a getter cannot be written through these classes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    // Data classes for the schemas in Resources/gde_data.json: UserData, LevelData, Car, Item, SceneData.
    public class GDEUserDataData : IGDEData
    {
        /// <summary>
        /// The key strings equal the property names, spellings such as isunlcok and borad_list
        /// included; a property renamed without its key still passes the old key.
        /// </summary>
        public int money { get => Get<int>("money"); set => Set("money", value); }
        public string nowcar { get => Get<string>("nowcar"); set => Set("nowcar", value); }
        public string nowScene { get => Get<string>("nowScene"); set => Set("nowScene", value); }
        public int nowlevel { get => Get<int>("nowlevel"); set => Set("nowlevel", value); }
    }

    public class GDELevelDataData : IGDEData
    {
        /// <summary>
        /// Level records are read-only here: stars and unlock state are never written through this
        /// class.
        /// </summary>
        public int nowStars => Get<int>("nowStars");
        public bool isunlcok => Get<bool>("isunlcok");
    }

    public class GDECarData : IGDEData
    {
        public string toshow => Get<string>("toshow");
        public bool isunlcok { get => Get<bool>("isunlcok"); set => Set("isunlcok", value); }
        public List<GDEItemData> paint_list => Get<List<GDEItemData>>("paint_list");
        public List<GDEItemData> wheel_list => Get<List<GDEItemData>>("wheel_list");
        public List<GDEItemData> borad_list => Get<List<GDEItemData>>("borad_list");
        public int upDateMoney => Get<int>("upDateMoney");
        public int nowLevel { get => Get<int>("nowLevel"); set => Set("nowLevel", value); }
        public float speed => Get<float>("speed");
        public float speedAdd => Get<float>("speedAdd");
        public float handl => Get<float>("handl");
        public float handlAdd => Get<float>("handlAdd");
        public int money => Get<int>("money");
        public string buycarneedrealmoney => Get<string>("buycarneedrealmoney");
        public string fullUpdatekey => Get<string>("fullUpdatekey");
        public string buycarkeykey => Get<string>("buycarkeykey");
        /// <summary>
        /// The current paint and wheel are stored as whole item records; there is no current-board
        /// property.
        /// </summary>
        public GDEItemData nowpaint { get => Get<GDEItemData>("nowpaint"); set => Set("nowpaint", value); }
        public GDEItemData nowwheel { get => Get<GDEItemData>("nowwheel"); set => Set("nowwheel", value); }
    }

    public class GDEItemData : IGDEData
    {
        public bool isunlcok { get => Get<bool>("isunlcok"); set => Set("isunlcok", value); }
        public int money => Get<int>("money");
        public Color paintcolor => Get<Color>("paintcolor");
        public string icon => Get<string>("icon");
    }

    public class GDESceneDataData : IGDEData
    {
        public string viewImage => Get<string>("viewImage");
        public int money => Get<int>("money");
        public string usd => Get<string>("usd");
        public string sceneShowName => Get<string>("sceneShowName");
        public bool isunlcok { get => Get<bool>("isunlcok"); set => Set("isunlcok", value); }
        public string paykey => Get<string>("paykey");
    }
}

