// Stand-in for the EasyMobile plug-in (ads, game services, purchasing, notifications, native UI):
// plain replacement so the game's code runs here.
using System;
using System.Collections.Generic;

namespace EasyMobile
{
    public enum BannerAdPosition { Bottom }
    public enum RewardedAdNetwork { None }
    public enum InterstitialAdNetwork { None }
    public enum AdLocation { Default }

    public static class Advertising
    {
        public static bool IsBannerShowing { get; private set; }
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;

        public static void ShowBannerAd(BannerAdPosition position)
        {
            IsBannerShowing = true;
        }

        public static void HideBannerAd()
        {
            IsBannerShowing = false;
        }

        /// <summary>
        /// Ready whenever the device reports some network reachability, with no ad loaded, whereas
        /// EasyMobile reports an ad ready only once one has loaded.
        /// </summary>
        public static bool IsRewardedAdReady()
        {
            return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;
        }

        public static bool IsInterstitialAdReady()
        {
            return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;
        }

        /// <summary>
        /// Nothing is displayed: the completion event fires at once with network None, so a player
        /// never skips or closes an ad early here.
        /// </summary>
        public static void ShowRewardedAd()
        {
            if (!IsRewardedAdReady())
            {
                return;
            }
            UnityEngine.Debug.Log("rewarded ad shown");
            var handler = RewardedAdCompleted;
            if (handler != null)
            {
                handler(RewardedAdNetwork.None, AdLocation.Default);
            }
        }

        public static void ShowInterstitialAd()
        {
            if (!IsInterstitialAdReady())
            {
                return;
            }
            UnityEngine.Debug.Log("interstitial ad shown");
            var handler = InterstitialAdCompleted;
            if (handler != null)
            {
                handler(InterstitialAdNetwork.None, AdLocation.Default);
            }
        }

        // Host side: tests start each scene from a clean plug-in state.
        public static void Reset()
        {
            RewardedAdCompleted = null;
            InterstitialAdCompleted = null;
            IsBannerShowing = false;
        }
    }

    public static class GameServices
    {
        static bool loggedIn;
        // The game reports only new bests, so the latest report is the board's best.
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static event Action UserLoginSucceeded;

        public static bool IsInitialized()
        {
            return loggedIn;
        }

        /// <summary>
        /// Login always succeeds at once and raises the event before returning, unlike the real
        /// Init, which authenticates with the platform's game service and may fail.
        /// </summary>
        public static void Init()
        {
            loggedIn = true;
            UnityEngine.Debug.Log("game services: logged in");
            var handler = UserLoginSucceeded;
            if (handler != null)
            {
                handler();
            }
        }

        public static void ReportScore(long score, string leaderboardName, Action<bool> callback)
        {
            if (!loggedIn)
            {
                if (callback != null)
                {
                    callback(false);
                }
                return;
            }
            Scores[leaderboardName] = score;
            UnityEngine.Debug.Log("report score: " + leaderboardName + " = " + score);
            if (callback != null)
            {
                callback(true);
            }
        }

        public static void ShowLeaderboardUI()
        {
            UnityEngine.Debug.Log(loggedIn ? "leaderboard UI: all" : "not logged in");
        }

        public static void ShowLeaderboardUI(string name)
        {
            UnityEngine.Debug.Log(loggedIn ? "leaderboard UI: " + name : "not logged in");
        }

        public static void ShowAchievementsUI()
        {
            UnityEngine.Debug.Log(loggedIn ? "achievements UI" : "not logged in");
        }

        public static void Reset()
        {
            loggedIn = false;
            Scores.Clear();
            UserLoginSucceeded = null;
        }
    }

    public static class InAppPurchasing
    {
        public static event Action RestoreCompleted;
        public static event Action RestoreFailed;

        // Nothing is ever bought here, so there is nothing to restore.
        public static void RestorePurchases()
        {
            UnityEngine.Debug.Log("restore purchases: nothing to restore");
            var handler = RestoreFailed;
            if (handler != null)
            {
                handler();
            }
        }

        public static void Reset()
        {
            RestoreCompleted = null;
            RestoreFailed = null;
        }
    }

    public static class Notifications
    {
        public static readonly List<KeyValuePair<DateTime, NotificationContent>> Pending =
            new List<KeyValuePair<DateTime, NotificationContent>>();

        public static bool IsInitialized()
        {
            return true;
        }

        public static void ScheduleLocalNotification(DateTime fireTime, NotificationContent content)
        {
            Pending.Add(new KeyValuePair<DateTime, NotificationContent>(fireTime, content));
        }

        public static void CancelAllPendingLocalNotifications()
        {
            Pending.Clear();
        }
    }

    public class NotificationContent
    {
        public string title;
        public string body;
        public string categoryId;
    }

    public static class NativeUI
    {
        public class AlertPopup
        {
            public string Title;
            public string Message;
        }

        /// <summary>
        /// Only logs; no native dialog appears and no button press is ever reported.
        /// </summary>
        public static AlertPopup Alert(string title, string message)
        {
            UnityEngine.Debug.Log("alert: " + title + ": " + message);
            return new AlertPopup { Title = title, Message = message };
        }
    }
}
