// Stands in for the Play Games sign-in, leaderboard and achievement service: sign-in succeeds as a
// local player, and each report or UI prints what the service would show.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("[leaderboard] signed in as local player");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[leaderboard] " + board + " " + score);
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("[achievement] " + achievementID + " " + progress);
            callback(true);
        }

        public void ShowLeaderboardUI() => Console.WriteLine("[leaderboard] shown");
        public void ShowAchievementsUI() => Console.WriteLine("[achievement] shown");
    }
}
