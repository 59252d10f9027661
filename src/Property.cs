/// <summary>
/// Holds global build and game settings as static fields, and the static constructor runs init
/// before first use. In release builds init overrides the field defaults: the save version becomes
/// "9999", the language follows the device, LanguageIndex is 0, and every free and max flag is off.
/// enBinary swaps BundleIdentifier for enIdentifier. SaveVersion appends an underscore to form a
/// key prefix, such as "9999_".
/// </summary>
public static class Property
{
    public static string BundleIdentifier = "jp.brarovik.excavation";
    public static bool enBinary = false;
    public static string enIdentifier = "jp.brarovik.enexcavation";
	public static string SAVE_VERSION = "31";
    public static bool release = true;

    public static UnityEngine.SystemLanguage language = UnityEngine.SystemLanguage.Japanese;
    public static UnityEngine.SystemLanguage targetLanguage = UnityEngine.SystemLanguage.Japanese;
    public static int LanguageIndex;
    public static bool analytics = true;
    public static int soundResume = 0;

    public static bool caveFree = false;
    public static bool excavationFree = false;
    public static bool dinosaurFree = false;
    public static bool allFree = false;

    public static bool fishMax = false;
    public static bool insectMax = false;

	public static string SaveVersion()
	{
		return SAVE_VERSION + "_";
	}
    static Property()
    {
        init();
    }


    public static void init()
    {
        if (release)
        {
            SAVE_VERSION = "9999";
            language = UnityEngine.Application.systemLanguage;
            LanguageIndex = 0;
            analytics = true;
            soundResume = 0;

            caveFree = false;
            excavationFree = false;
            dinosaurFree = false;
            allFree = false;

            fishMax = false;
            insectMax = false;

            if (enBinary)
            {
                BundleIdentifier = enIdentifier;
            }
           
            
        }
    }

}
