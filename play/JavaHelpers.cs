// Plain stand-ins of the app's Java helper classes (a host, not rebuilt): calls that act are
// recorded in the log, getters answer the neutral value, billing answers unpaid.
using UnityEngine;

namespace Play
{
    public static class JavaHelpers
    {
        public static void Register()
        {
            AndroidJavaClass.Register(Property.BundleIdentifier + ".AppHelper", new AppHelper());
            AndroidJavaClass.Register(Property.BundleIdentifier + ".AnalyticsHelper", new AnalyticsHelper());
            AndroidJavaClass.Register(Property.BundleIdentifier + ".InAppBillingHelper", new InAppBillingHelper());
        }

        static void Record(string call) { Engine.Log("java: " + call); }

        public class AppHelper
        {
            public void goReview() { Record("goReview"); }
            public void goDeveloperSite() { Record("goDeveloperSite"); }
            public void setScreenLockMode(string mode) { Record("setScreenLockMode " + mode); }
            public void setShopMode(bool mode) { Record("setShopMode " + mode); }
            public void quit() { Record("quit"); }
            public void agecheck() { Record("agecheck"); }
            public string getScreenLockMode() { return "false"; }
            public int getSoundResume() { return 0; }
            public int isAdsRemoved() { return 0; }
            public int isDailyPresentEnable() { return 0; }
            public string getApplicationBootTime() { return ""; }
        }

        public class AnalyticsHelper
        {
            public void trackPageView(string page) { Record("trackPageView " + page); }
        }

        // Unpaid: a purchase request is recorded and nothing is delivered.
        public class InAppBillingHelper
        {
            public void requestMarket(int index) { Record("requestMarket " + index); }
        }
    }
}
