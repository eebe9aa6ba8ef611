using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Casual save store: a 10x10 board plus the current level.
/// </summary>
public class CasualGameManager : GameManager {
    public static CasualGameManager instance;
    public int level;
    const string levelKey = "Level";
    void Awake()
    {
        if(instance != null)
            Destroy(this.gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        size = 10;
        mapKey = "CasualMap";
        // This key marks that save data exists. A new string makes the next launch a first run and
        // overwrites this mode's saved values.
        FirstTimePlay("FirstCasual2222222");
    }
    #region common function
    /// <summary>
    /// Unlike the base, it also seeds level 1 and leaves the time and login flag untouched.
    /// </summary>
    public override void FirstTimePlay(string key)
    {
        _key = key;
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 0);
            best = 0;
            score = 0;
            map = new List<List<BoxColor>>();
            for(int i = 0; i < size; i++)
            {
                map.Add(new List<BoxColor>());
            }
            for (int i = 0; i < map.Count; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    map[i].Add(BoxColor.Space);
                }
            }
            // coin is shared by every mode, so a first run here keeps the saved balance.
            coin = GetCoin();
            level = 1;
            SetLevel();
            SetMap();
            SetBest();
            SetCoin();
            SetScore();
        }
        else
        {
            level = GetLevel();
            best = GetBest();
            map = GetMap();
            coin = GetCoin();
            score = GetScore();
        }
    }
    #endregion
    #region casual function

    public void SetLevel()
    {
        PlayerPrefs.SetInt(levelKey, level);
    }

    /// <summary>
    /// The level key has no mode prefix.
    /// </summary>
    public int GetLevel()
    {
        return PlayerPrefs.GetInt(levelKey);
    }
    #endregion
}
