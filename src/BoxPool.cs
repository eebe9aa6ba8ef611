/*
 * Adds a SpawnPool on Awake and shares it through a static field.
 */
using UnityEngine;
using PathologicalGames;

public class BoxPool : MonoBehaviour
{

    public static SpawnPool Pool;

    private void Awake()
    {

        Pool = gameObject.AddComponent<SpawnPool>();

    }

}
