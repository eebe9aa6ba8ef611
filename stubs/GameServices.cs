// Stand-in for the Google Play Games services that the start screen calls: sign-in always
// succeeds, and each board keeps its highest submitted score in memory. No server is reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    public class GameServices
    {
        public static GameServices Instance = new GameServices();
        Dictionary<string, long> scores = new Dictionary<string, long>();

        public void LogIn(Action<bool> callback) => callback(true);

        public void SubmitScore(long score, string board, Action<bool> callback)
        {
            scores.TryGetValue(board, out long kept);
            scores[board] = Math.Max(kept, score);
            callback?.Invoke(true);
        }

        public void ShowLeaderboadsUI()
        {
            foreach (string board in new[] { LeaderboardNames.leaderboard_casual, LeaderboardNames.leaderboard_classic, LeaderboardNames.leaderboard_survival })
                Debug.Log(board + ": " + (scores.TryGetValue(board, out long score) ? score.ToString() : "no score"));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public static class LeaderboardNames
    {
        public const string leaderboard_casual = "leaderboard_casual";
        public const string leaderboard_classic = "leaderboard_classic";
        public const string leaderboard_survival = "leaderboard_survival";
    }
}
