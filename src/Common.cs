/*
 * Vibrates only when the saved vibrate setting is enabled, and unloads unused assets before a full
 * garbage collection.
 */
using UnityEngine;

public static class Common
{
  /**
    バイブ
   */
  public static void Vibrate()
  {
    bool enable = Data.GetVibrateEnable();

    if( enable )
    {
      Handheld.Vibrate();
    }
  }

  /**
    ガベージコレクション
   */
  public static void GarbageCollection()
  {
    Resources.UnloadUnusedAssets();
    System.GC.Collect(System.GC.MaxGeneration);
  }
}
