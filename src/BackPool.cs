/*
 * Adds a SpawnPool on Awake and shares it through a static field.
 */
using UnityEngine;
using PathologicalGames;

public class BackPool : MonoBehaviour
{
    public static SpawnPool Pool;

    private void Awake()
    {
        Pool = gameObject.AddComponent<SpawnPool>();
    }

}
