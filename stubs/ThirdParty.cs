// Stand-ins for the smaller third-party plug-ins the game calls (AppLovin mediation, IGAWorks
// Adbrix/LiveOps, DOTween): plain replacements that only log, so the game's code runs here.
using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public static class AppLovin
    {
        /// <summary>
        /// Only logs, whereas the real AppLovin mediation Initialize starts the AppLovin SDK.
        /// </summary>
        public static void Initialize()
        {
            UnityEngine.Debug.Log("AppLovin initialized");
        }
    }
}

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public static readonly List<string> Calls = new List<string>();

        static void record(string s)
        {
            Calls.Add(s);
            UnityEngine.Debug.Log("igaworks: " + s);
        }

        public static void InitPlugin()
        {
            record("InitPlugin");
        }

        public static class Common
        {
            public static void setUserId(string userId)
            {
                record("setUserId " + userId);
            }
        }

        public static class LiveOps
        {
            public static void requestPopupResource()
            {
                record("requestPopupResource");
            }

            public static void showPopUp(string name)
            {
                record("showPopUp " + name);
            }
        }

        public static class Adbrix
        {
            public static void purchase(string orderId, string productId, string productName, double price, int quantity, string currency, string category)
            {
                record("purchase " + orderId + " " + productId + " " + productName + " " + price + " " + quantity + " " + currency + " " + category);
            }

            public static void firstTimeExperience(string name)
            {
                record("firstTimeExperience " + name);
            }

            public static void retention(string name)
            {
                record("retention " + name);
            }
        }
    }
}

public static class LiveOpsPluginIOS
{
    public static void LiveOpsPopupShowPopups(string name)
    {
        UnityEngine.Debug.Log("LiveOps iOS: show popups " + name);
    }
}

namespace DG.Tweening
{
    // The game only names the namespace.
    public static class DOTween
    {
    }
}
