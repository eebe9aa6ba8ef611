/*
 * Start-screen controller that decides whether the daily gift and the leaderboard button appear,
 * and that opens the leaderboard. Awake shows the gift only when coins are on and at least a full
 * day has passed since the saved gift time. ShowLeaderBoard signs in first if the player is not
 * logged in. A successful sign-in opens the board, submits each mode's best score and saves the
 * login flag.
 */
using UnityEngine;
using System;
using GooglePlayGames.BasicApi;
using UnityEngine.Events;
using GooglePlayGames;
using UnityEngine.UI;

public class UIStart : MonoBehaviour {
    public static UIStart instance;
    TimeSpan countDown;
    public GameObject Gift;
    public Button leaderBoard;
    public int rewardVT;
    public bool isUseCoin;
    void Awake()
    {
        if (instance != null)
            Destroy(this.gameObject);
        else
            instance = this;
        // Reads the saved time, so the time keys must already exist. For example, a gap of 30
        // hours gives Days = 1 and shows the gift, while 23 hours gives 0.
        countDown = DateTime.Now - GameManager.GetTime();
        if (!isUseCoin)
            Gift.SetActive(false);
        else
        {
            if (countDown.Days >= 1)
                Gift.SetActive(true);
            else
                Gift.SetActive(false);
        }
        if (!ControlGame.instance.leaderBoard.GetComponent<TestGameServices>().isUseLeaderBoard)
        {
            leaderBoard.gameObject.SetActive(false);
        }
    }

    public void ShowLeaderBoard()
    {
        // Any nonzero saved isLogin counts as logged in; the flag is read from prefs and not
        // checked with the service.
        if (GameManager.isLogin != 0)
            GameServices.Instance.ShowLeaderboadsUI();
        else
            GameServices.Instance.LogIn(LoginResult);
    }

    void LoginResult(bool success)
    {
        if (success)
        {
            GameServices.Instance.ShowLeaderboadsUI();
            // All three mode managers must exist here, because each one's saved best is read and
            // submitted.
            GameServices.Instance.SubmitScore(
                CasualGameManager.instance.GetBest(),
                LeaderboardNames.leaderboard_casual,
                null
            );
            GameServices.Instance.SubmitScore(
                ClassicGameManager.instance.GetBest(),
                LeaderboardNames.leaderboard_classic,
                null
            );
            GameServices.Instance.SubmitScore(
                SurvivalGameManager.instance.GetBest(),
                LeaderboardNames.leaderboard_survival,
                null
            );
            // The flag is saved only after a successful sign-in, so later calls open the board
            // directly.
            GameManager.Login();
        }
        else
        {

        }
    }
}
