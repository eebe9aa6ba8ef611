using UnityEngine;
using PathologicalGames;

public class EffectPool : MonoBehaviour {
    public static SpawnPool Pool; //instantiate effect use, replace instantiate

    /// <summary>
    /// Pool is null until this Awake has run.
    /// </summary>
    void Awake()
    {
        Pool = gameObject.AddComponent<SpawnPool>();	
	}
}
