using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class AddCoin : MonoBehaviour {
    int coin;
    public GameObject Content;
    public GameObject Gift;
    public AudioClip clickDailyReward;
    /// <summary>
    /// The int Random.Range excludes 14, so the reward is 70 to 130 coins in steps of 10.
    /// </summary>
    void Awake () {
        coin = UnityEngine.Random.Range(7, 14) * 10;
        GetComponentInChildren<Text>().text = coin.ToString();
    }
	
    /// <summary>
    /// vt is this gift's index among Content's children. Saving the claim time restarts the daily
    /// countdown that UIStart checks.
    /// </summary>
    public void UpdateTime(int vt)
    {
        ControlGame.instance.SpawnAudio(clickDailyReward);
        UIStart.instance.rewardVT = vt;
        GameManager.time = DateTime.Now;
        GameManager.SetTime();
        GameManager.coin += coin;
        GameManager.SetCoin();
        StartCoroutine(TurnOff());
    }

    /// <summary>
    /// All gift buttons, the claimed one too, are disabled at once so no second gift can be claimed.
    /// The others are then hidden 0.47 s apart before the panel closes.
    /// </summary>
    public IEnumerator TurnOff()
    {
        for (int i = 0; i < Content.transform.childCount; i++)
        {
            Content.transform.GetChild(i).GetComponentInChildren<Image>().gameObject.GetComponentInChildren<Button>().enabled = false;
        }
        for (int i = 0; i < Content.transform.childCount; i++)
        {
            if (i != UIStart.instance.rewardVT)
            {
                yield return new WaitForSeconds(0.47f);
                Content.transform.GetChild(i).GetComponentInChildren<Image>().gameObject.GetComponentInChildren<Button>().gameObject.SetActive(false);
            }
        }
        Gift.SetActive(false);
    }
}
