using UnityEngine;
using PathologicalGames;

public class SoundPool : MonoBehaviour {
    public static SpawnPool soundPool; //spawns the sounds that ControlGame.SpawnAudio plays

    /// <summary>
    /// soundPool is null until this Awake has run.
    /// </summary>
    void Awake()
    {
        soundPool = gameObject.AddComponent<SpawnPool>();
    }
}
