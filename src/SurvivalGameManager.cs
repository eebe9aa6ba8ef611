/*
 * Game manager for survival mode, kept as a single instance across scenes and using a 14-wide
 * board. Its FirstTimePlay override also keeps ListStone, a list of int lists that is saved with
 * the same two-level JSON scheme as the board. Unlike the base version, it does not set the shared
 * time or login values.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurvivalGameManager : GameManager {
    public static SurvivalGameManager instance;
    public List<List<int>> ListStone;
    const string listStoneKey = "List Stone";
    void Awake()
    {
        if(instance != null)
            Destroy(this.gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        size = 14;
        mapKey = "SurvivalMap";
        FirstTimePlay("FirstSurvival2222222");
    }
    #region common function
    public override void FirstTimePlay(string key)
    {
        _key = key;
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 0);
            best = 0;
            score = 0;
            map = new List<List<BoxColor>>();
            // A first run starts with no stone rows, so the saved Items array is empty.
            ListStone = new List<List<int>>();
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
            // coin is shared by every mode, so the saved balance is kept.
            coin = GetCoin();
            // Every value is written at once, so the next launch takes the load path with all keys
            // present.
            SetListStone();
            SetMap();
            SetBest();
            SetCoin();
            SetScore();
        }
        else
        {
            best = GetBest();
            map = GetMap();
            coin = GetCoin();
            score = GetScore();
            ListStone = GetListStone();
        }
    }
    #endregion
    #region Survival function
    public void SetListStone()
    {
        List<string> json = new List<string>();
        for(int i = 0; i < ListStone.Count; i++)
        {
            json.Add(JsonHelper.ToJson(ListStone[i]));
        }
        // This key is fixed and has no _key prefix, so only one stone list is stored.
        PlayerPrefs.SetString(listStoneKey, JsonHelper.ToJson(json));
    }

    public List<List<int>> GetListStone()
    {
        List<List<int>> rows = new List<List<int>>();
        // Mirrors SetListStone: the outer Items array holds one JSON string per row, and each
        // string is parsed into ints.
        List<string> json = JsonHelper.FromJson<string>(PlayerPrefs.GetString(listStoneKey));
        for (int i = 0; i < json.Count; i++)
        {
            rows.Add(JsonHelper.FromJson<int>(json[i]));
        }
        return rows;
    }
      #endregion 
}
