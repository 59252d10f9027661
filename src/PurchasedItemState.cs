/*
 * Keeps the count of purchased fever candies and the unlock state of four speakers in static
 * fields. These are mirrored to PlayerPrefs under keys prefixed by Property.SaveVersion(), such as
 * "9999_shopSpeaker2" for BR in release builds. init loads them, and every change writes all
 * values and saves at once.
 */
using UnityEngine;

public static class PurchasedItemState
{
    public const int MAX_SPEAKER = 4;
    public enum Speaker { FR, FL, BR, BL }; // Front Right, Front Left, Back Right, Back Left

    private static int feverCandyNum = 0;
    /// <summary>
    /// Indexed by the Speaker enum cast to int, 0 through 3, which matches MAX_SPEAKER.
    /// </summary>
    private static int[] unlockedSpeaker = new int[MAX_SPEAKER];
    
    public static void init()
    {
        load();
    }
    
    /// <summary>
    /// Clears only the stored values; the in-memory counts keep their values until load runs again.
    /// </summary>
    public static void reset()
    {
        PlayerPrefs.SetInt(Property.SaveVersion() + "shopFeverCandy", 0);
        for (int i = 0; i < MAX_SPEAKER; ++i) PlayerPrefs.SetInt(Property.SaveVersion() + "shopSpeaker" + i, 0);
        PlayerPrefs.Save();
    }
    public static void save()
    {
        
        PlayerPrefs.SetInt(Property.SaveVersion() + "shopFeverCandy", feverCandyNum);
        for (int i = 0; i < MAX_SPEAKER; ++i) PlayerPrefs.SetInt(Property.SaveVersion() + "shopSpeaker" + i, unlockedSpeaker[i]);
        PlayerPrefs.Save();
    }
    public static void load()
    {
        feverCandyNum = PlayerPrefs.GetInt(Property.SaveVersion() + "shopFeverCandy", 0);
        for (int i = 0; i < MAX_SPEAKER; ++i) unlockedSpeaker[i] = PlayerPrefs.GetInt(Property.SaveVersion() + "shopSpeaker" + i,0);
    }

    public static void addFeverCandyNum(int num)
    {
        feverCandyNum += num;
        save();
    }
    public static void subFeverCandyNum()
    {
        // Floors at zero, so spending with no candy left changes nothing except for the save.
        feverCandyNum--;
        if (feverCandyNum < 0) feverCandyNum = 0;
        save();
    }

    public static int getFeverCandyNum()
    {
        return feverCandyNum;
    }

    public static void setSpeakerState(Speaker spType, int val)
    {
        unlockedSpeaker[(int)spType] = val;
        save();
             

    }
    public static int getSpeakerState(Speaker spType)
    {
        return unlockedSpeaker[(int)spType];
    }
};
