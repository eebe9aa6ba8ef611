/*
 * HUD for the classic and survival modes. It shows best and score from ControlGame and switches
 * between the classic and survival mode images. Display refreshes all three, and the score digits
 * are spaced the same way as on the casual HUD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIClassicAndSurvival : MonoBehaviour {
    public static UIClassicAndSurvival instance;
    public Text bestText, scoreText;
    public Image classic, survival;
    public bool isDisplay;
    void Awake()
    {
        if (instance != null)
            Destroy(this.gameObject);
        else
            instance = this;
        isDisplay = false;
    }

    public void DisplayBest()
    {
        bestText.text = ControlGame.instance.best.ToString();
    }

    public IEnumerator DisplayScore()
    {
        scoreText.text = "";
        int temp = ControlGame.instance.score;
        // Works from the lowest digit; for example, score 42 becomes "4 2", and single digits skip
        // the loop.
        while (temp / 10 > 0)
        {
            scoreText.text = " " + temp % 10 + scoreText.text;
            temp /= 10;
        }
        scoreText.text = temp + scoreText.text;
        if (!isDisplay)
        {
            isDisplay = true;
            isDisplay = false;
        }
        yield return null;
    }
    public void DisplayMode()
    {
        // Any other mode, such as Casual, leaves both images as they were.
        switch (ControlGame.instance.gameMode)
        {
            case GameMode.Classic:
                {
                    classic.gameObject.SetActive(true);
                    survival.gameObject.SetActive(false);
                }
                break;
            case GameMode.Survival:
                {
                    classic.gameObject.SetActive(false);
                    survival.gameObject.SetActive(true);
                }
                break;
            default:break;
        }
    }
    public void Display()
    {
        DisplayBest();
        DisplayMode();
        StartCoroutine(DisplayScore());
    }
}
