// Stand-ins for outside services (not the real ones): Unity's Social API for the sign-in, the
// leaderboards and the achievements, which keeps what is reported in memory and prints it when its
// UI is shown; and the mobile ad network, whose banner shows and hides and whose rewarded video is
// always watched to the end. Each prints what it shows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Set by the host or a test: the sign-in fails.</summary>
        public static bool signInFails;
        public static LocalUser localUser { get; } = new LocalUser();
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        private static readonly HashSet<string> achievements = new HashSet<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback?.Invoke(true);
        }

        public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (progress >= 100) achievements.Add(achievementId);
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboards:");
            foreach (var score in scores) Console.WriteLine($"  {score.Key}: {score.Value}");
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("achievements:");
            foreach (string achievement in achievements) Console.WriteLine("  " + achievement);
        }

        public class LocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !signInFails;
                callback(authenticated);
            }
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private bool shown;

        public void Show()
        {
            if (!shown) Console.WriteLine("ad: banner shown");
            shown = true;
        }

        public void Hide()
        {
            if (shown) Console.WriteLine("ad: banner hidden");
            shown = false;
        }
    }

    public class RewardedAd
    {
        public event Action OnUserEarnedReward;

        public void Show()
        {
            Console.WriteLine("ad: rewarded video watched");
            OnUserEarnedReward?.Invoke();
        }
    }
}
