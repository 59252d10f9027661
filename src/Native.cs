/*
 * Bridges to Android Java helper classes named under Property.BundleIdentifier, calling their
 * static methods through AndroidJavaClass. The calls cover purchases, analytics, store links,
 * screen lock, ad and present status, boot time and quitting. Every method first checks
 * Property.release and, when it is false, returns without touching Java. Queries then return fixed
 * defaults: lock on, sound resume 0, ads removed, daily present enabled, and boot time
 * DateTime.MinValue.
 */
using System;
using UnityEngine;

public static class Native
{
	/// <summary>
	/// Set by GetApplicationBootTime. It is true only after a successful parse or in non-release
	/// builds, and false after an empty or unparseable reply.
	/// </summary>
	private static bool isNativeTimeReceived;

	public static void ShowIndicator()
	{
		if (!Property.release)	return;
	}

	public static void HideIndicator()
	{
		if (!Property.release)	return;
	}

	public static void RequestPurchase(int index)
	{
        if (!Property.release) return;

        // A new AndroidJavaClass is created on each call, and nothing is cached between calls.
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".InAppBillingHelper");
        pluginClass.CallStatic("requestMarket", index);
    }

	public static void TrackPageView(string page)
	{
		if (!Property.release) return;
        // Property.analytics can switch analytics off separately, even in release builds.
        if (!Property.analytics) return;
	    
	    var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AnalyticsHelper");
        pluginClass.CallStatic("trackPageView", page);
	}

	public static void goReview()
	{
        if (!Property.release) return;
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        if (pluginClass != null)
        {
            pluginClass.CallStatic("goReview");
        }
	}

    public static void goDeveloperSite()
    {
        if (!Property.release) return;
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        if (pluginClass != null)
        {

            pluginClass.CallStatic("goDeveloperSite");
        }
    }

	public static bool getScreenLockMode()
	{
        if (!Property.release) return true;
        bool lockFlag = true;
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        if (pluginClass != null)
        {
            string ret = pluginClass.CallStatic<string>("getScreenLockMode");
            // The Java side reports the mode as text, so only the exact string "true" counts as
            // locked; any other value means unlocked.
            lockFlag = ret.Equals("true");
        }

        return lockFlag;
	}

	public static void setScreenLockMode(bool flag)
	{
        if (!Property.release) return;
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        if (pluginClass != null)
        {
            // The flag goes over as "true" or "false" text, the same form getScreenLockMode
            // compares against.
            pluginClass.CallStatic("setScreenLockMode", flag ? "true":"false");
        }
	}

    public static int getSoundResume()
    {
        if (!Property.release) return 0;
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        if (pluginClass != null)
        {
            int ret = pluginClass.CallStatic<int>("getSoundResume");
            return ret;
        }
        return 0;
    }


	public static bool IsAdsRemoved()
	{
        if (!Property.release) return true;
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        if (pluginClass != null)
        {
            // The helper answers with an integer in which 1 means removed; any other value,
            // including 0, means ads stay.
            int ret = pluginClass.CallStatic<int>("isAdsRemoved");
            return ret == 1;
        }
        return false;
	}

	public static void SetShopMenuButton(bool flag)
	{
        if (!Property.release) return;
	    var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        pluginClass.CallStatic("setShopMode", flag);
	}
	
	
	public static bool IsDailyPresentEnable()
	{
        if (!Property.release) return true;
	    var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        int ret = pluginClass.CallStatic<int>("isDailyPresentEnable");
        return ret == 1;
	}

	public static bool IsNativeTimeReceived()
	{
		return isNativeTimeReceived;
	}

	public static DateTime GetApplicationBootTime()
	{
        if (!Property.release)
        {
            isNativeTimeReceived = true;
            return DateTime.MinValue;
        }
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        
        // The boot time arrives as text and is read with DateTime.Parse under the current culture.
        string bootTimeText = pluginClass.CallStatic<string>("getApplicationBootTime");
        
        // Reset before parsing, so an empty or failed reply leaves the flag false even if an
        // earlier call succeeded.
        isNativeTimeReceived = false;
        
        if (bootTimeText != null && !bootTimeText.Equals(String.Empty))
        {
            
            try
            {
                DateTime bootTime = DateTime.Parse(bootTimeText);
                isNativeTimeReceived = true;
                return bootTime;
            }
            catch (Exception)
            {
                
                // An unparseable reply yields DateTime.MinValue with the flag left false.
                // Non-release builds return the same value but with the flag true.
                return DateTime.MinValue;
            }
        }                                                                                                                                        
        else
        {
            return DateTime.MinValue;
        }
	}

	public static void applicationQuit()
	{
        if (!Property.release) return;
	    var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        pluginClass.CallStatic("quit");
	}

    public static void agecheck()
    {
        if (!Property.release) return;
        var pluginClass = new AndroidJavaClass(Property.BundleIdentifier + ".AppHelper");
        pluginClass.CallStatic("agecheck");
        
    }

}
