/*
 * Base class for the per-mode game managers; it keeps their state in PlayerPrefs. FirstTimePlay
 * either writes defaults, when the mode's marker key is missing, or loads the saved best, score
 * and board. Subclasses must set size and mapKey before calling it. Per-mode values are stored
 * under _key plus a suffix, while coin, login and time are static and shared under fixed keys.
 * Boards are stored as nested JSON text through JsonHelper.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour {
    public List<List<BoxColor>> map;
    public int best;
    static public int coin;
    public int score;
    public static int isLogin;
    public static DateTime time;
    protected const string timeKey = "Time";
    protected const string bestKey = "Best";
    protected const string loginKey = "Login";
    protected string mapKey;
    protected const string coinKey = "Coin";
    protected const string scoreKey = "Score";
    /// <summary>
    /// Set by FirstTimePlay. The score, best and map accessors build their keys from it, so they
    /// must not run before it is set.
    /// </summary>
    public string _key;
    public int size;
    #region initialize game manager
    public virtual void FirstTimePlay(string key)
    {
        _key = key;
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 0);
            isLogin = 0;
            best = 0;
            coin = GetCoin();
            score = 0;
            // A first run seeds the gift time far in the past, so the start screen's day check
            // sees at least one day and can offer the gift.
            time = new DateTime(2019, 1, 1, 0, 0, 0);
            map = new List<List<BoxColor>>();
            // Builds a size-by-size grid of Space cells; for example, size 14 gives 14 rows of 14.
            for (int i = 0; i < size; i++)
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
            SetTime();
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
            isLogin = CheckLogin();
        }
    }
    #endregion
    public static void Login()
    {
        isLogin = 1;
        PlayerPrefs.SetInt(loginKey, isLogin);
    }

    public static int CheckLogin()
    {
        return PlayerPrefs.GetInt(loginKey);
    }
    public static void SetTime()
    {
        // Time is stored as six ints to the second, so milliseconds are lost. GetTime rebuilds the
        // value from the same six keys.
        PlayerPrefs.SetInt(timeKey + "year", time.Year);
        PlayerPrefs.SetInt(timeKey + "month", time.Month);
        PlayerPrefs.SetInt(timeKey + "day", time.Day);
        PlayerPrefs.SetInt(timeKey + "hour", time.Hour);
        PlayerPrefs.SetInt(timeKey + "minute", time.Minute);
        PlayerPrefs.SetInt(timeKey + "second", time.Second);
    }

    public static DateTime GetTime()
    {
        int year = PlayerPrefs.GetInt(timeKey + "year");
        int month = PlayerPrefs.GetInt(timeKey + "month");
        int day = PlayerPrefs.GetInt(timeKey + "day");
        int hour = PlayerPrefs.GetInt(timeKey + "hour");
        int minute = PlayerPrefs.GetInt(timeKey + "minute");
        int second = PlayerPrefs.GetInt(timeKey + "second");
        // If nothing was saved, every part reads 0, and DateTime throws on month 0, so SetTime
        // must have run first.
        return new DateTime(year, month, day, hour, minute, second);
    }

    public void SetScore()
    {
        PlayerPrefs.SetInt(_key + scoreKey, score);
    }

    public int GetScore()
    {
        return PlayerPrefs.GetInt(_key + scoreKey);
    }

    /// <summary>
    /// Static because one coin balance under a single key is shared by every mode.
    /// </summary>
    public static void SetCoin()
    {
        PlayerPrefs.SetInt(coinKey, coin);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt(coinKey);
    }

    public void SetBest()
    {
        PlayerPrefs.SetInt(_key + bestKey, best);
    }

    public int GetBest()
    {
        return PlayerPrefs.GetInt(_key + bestKey);
    }

    public void SetMap()
    {
        // Each row is serialized to its own JSON string and the list of strings is wrapped again,
        // because JsonUtility cannot serialize a nested list directly.
        List<string> json = new List<string>();
        for(int i = 0; i < map.Count; i++)
        {
            json.Add(JsonHelper.ToJson(map[i]));
        }
        PlayerPrefs.SetString(_key + mapKey, JsonHelper.ToJson(json));
    }

    public List<List<BoxColor>> GetMap()
    {
        List<List<BoxColor>> rows = new List<List<BoxColor>>();
        // Reverses SetMap: it unwraps the list of row strings, then parses each row into BoxColor
        // values.
        List<string> json = JsonHelper.FromJson<string>(PlayerPrefs.GetString(_key + mapKey));
        for(int i = 0; i < json.Count; i++)
        {
            rows.Add(JsonHelper.FromJson<BoxColor>(json[i]));
        }
        return rows;
    }
}
