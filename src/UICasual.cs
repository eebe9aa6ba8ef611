/*
 * Casual-mode HUD. It shows level, target, coins, score and best from ControlGame and the
 * managers, and item prices from ControlItem. Start hides the coin features when the start screen
 * turns coins off, and hides the leaderboard buttons when leaderboards are disabled. Update shows
 * the video button only while a rewarded ad is ready. A watched ad leads to AddRewardCoin, and
 * Display refreshes every field.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UICasual : MonoBehaviour {
    public static UICasual instance;
    public Text levelText, targetText, coinText, scoreText, bestText;
    public Button ShowVideo, leaderBoard, leaderBoard2;
    public GameObject item, rewardCoin, pauseMenu;
    public Image target, CoinImage;
    public Text coinBreak, coinChange1, coinChange9;
    public bool isDisplay;
    void Awake()
    {
        if (instance != null)
            Destroy(this.gameObject);
        else
            instance = this;
    }
	// Use this for initialization
	void Start () {
        coinBreak.text = ControlItem.instance.coinItemBreak.ToString();
        coinChange1.text = ControlItem.instance.coinItemChange1.ToString();
        coinChange9.text = ControlItem.instance.coinItemChange9.ToString();
        rewardCoin.SetActive(false);
        pauseMenu.SetActive(false);
        // With coins off, the coin icon, item bar and reward pop-up are hidden, and the level,
        // target and score are moved to fixed positions for that layout.
        if (!UIStart.instance.isUseCoin)
        {
            CoinImage.gameObject.SetActive(false);
            levelText.rectTransform.localPosition = new Vector3(-15.5f, 0f);
            target.rectTransform.localPosition = new Vector3(24f, 12f);
            scoreText.rectTransform.localPosition = new Vector3(110f, 625.5f);
            rewardCoin.SetActive(false);
            item.SetActive(false);
        }
        if(!ControlGame.instance.leaderBoard.GetComponent<TestGameServices>().isUseLeaderBoard)
        {
            leaderBoard.gameObject.SetActive(false);
            leaderBoard2.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // This check runs every frame, so the button follows ad availability without further
        // calls.
        if (ManagerAds.Ins.IsRewardVideoAvailable())
        {
            ShowVideo.gameObject.SetActive(true);
        }
        else
            ShowVideo.gameObject.SetActive(false);
    }

    public void Show()
    {
        // The callback receives a flag from the ad; only true starts the coin reward.
        ManagerAds.Ins.ShowRewardedVideo((bool isWatched) =>
        {
            if (isWatched)
                StartCoroutine(AddRewardCoin());
        });
    }

    /// <summary>
    /// Shows the reward pop-up for half a second, then adds 10 coins, saves the balance and shows it.
    /// </summary>
    public IEnumerator AddRewardCoin()
    {
        rewardCoin.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        rewardCoin.SetActive(false);
        GameManager.coin += 10;
        GameManager.SetCoin();
        DisplayCoin();
    }

    public IEnumerator DisplayScore()
    {
        scoreText.text = "";
        int temp = ControlGame.instance.score;
        // Builds the score one digit at a time from the lowest digit, with a space between digits.
        // For example, 305 becomes "3 0 5"; a score of 0 skips the loop and shows "0".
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
        // All text is set before this single yield, so the coroutine finishes on its next step.
        yield return null;
    }

    public void DisplayBest()
    {
        bestText.text = ControlGame.instance.best.ToString();
    }

    public void DisplayCoin()
    {
        coinText.text = GameManager.coin.ToString();
    }

    public void DisplayTarget()
    {
        targetText.text = ControlGame.instance.target.ToString();
    }

    public void DisplayLevel()
    {
        // Level comes from the casual manager, not from ControlGame.
        levelText.text = CasualGameManager.instance.level.ToString();
    }

    public void Display()
    {
        DisplayBest();
        DisplayLevel();
        DisplayCoin();
        StartCoroutine(DisplayScore());
        DisplayTarget();
    }
}
