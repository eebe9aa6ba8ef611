/*
 * Singleton game manager for classic mode: the first instance is kept across scenes, and it uses a
 * 14-wide board whose saved data it loads or creates.
 */
using UnityEngine;

public class ClassicGameManager : GameManager {
    public static ClassicGameManager instance;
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
        mapKey = "ClassicMap";
        FirstTimePlay("FirstClassic2222222");
    }
}
