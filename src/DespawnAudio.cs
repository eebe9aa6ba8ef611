/*
 * Returns a pooled sound object to SoundPool once its clip has played. Update starts one wait per
 * activation, and isWait is cleared after the despawn so the next spawn schedules again.
 */
using UnityEngine;
using System.Collections;

public class DespawnAudio : MonoBehaviour {
    bool isWait;

    void Start()
    {
        isWait = false;		
	}
	

	void Update () {
        if(gameObject.activeInHierarchy && !isWait)
        {
            StartCoroutine(Despawn());
            isWait = true;
        }
	}

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(this.GetComponent<AudioSource>().clip.length);
        SoundPool.soundPool.Despawn(transform);
        isWait = false;
    }
}
