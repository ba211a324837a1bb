using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// Entry to the game data: reads the data file once and hands out its items.
/// </summary>
public class Main : MonoBehaviour
{
    static Main main;

    GDEUserDataData userData;

    /// <summary>
    /// Made on first use and kept across scene loads; made again after it has been destroyed.
    /// </summary>
    public static Main Sington()
    {
        if (main == null)
        {
            GameObject mainObject = new GameObject("Main");
            DontDestroyOnLoad(mainObject);
            main = mainObject.AddComponent<Main>();
        }
        return main;
    }

    void Awake()
    {
        GDEDataManager.Init("gde_data");
    }

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    /// <summary>
    /// The player's progress; loaded once and then kept, so every caller changes the same object.
    /// </summary>
    public GDEUserDataData GetUserData()
    {
        if (userData == null)
        {
            DictionaryExtensions.TryGetCustom<string, object, GDEUserDataData>(GetGameDate(), "UserData", out userData);
        }
        return userData;
    }

    /// <summary>
    /// The keys of a schema's items in the order of the data file.
    /// </summary>
    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllKeysBySchema(schema, out keys);
        return keys;
    }

    /// <summary>
    /// The level-th level from 0, or null when there is no such level.
    /// </summary>
    public GDESheet1Data GetNowLevelData(int level)
    {
        List<string> levelKeys = GetKeysBySchema("Sheet1");
        if (level < 0 || level >= levelKeys.Count)
        {
            return null;
        }
        GDESheet1Data levelData;
        DictionaryExtensions.TryGetCustom<string, object, GDESheet1Data>(GetGameDate(), levelKeys[level], out levelData);
        return levelData;
    }
}
