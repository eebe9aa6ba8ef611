/*
 * Coroutine that returns an active effect to EffectPool three seconds after it starts; if the
 * object is inactive, nothing happens.
 */
using UnityEngine;
using System.Collections;

public class DespawnEffect : MonoBehaviour {

    public IEnumerator Despawn()
    {
        if (gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(3.0f);
            EffectPool.Pool.Despawn(transform);
        }  
    }
}
