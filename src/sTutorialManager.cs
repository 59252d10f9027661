/*
 * Drives tutorial progress through persistent flags that are read and set through Data. The Check
 * methods advance stages by setting flags when game conditions hold, and choose the next dialog
 * through the static m_DialogMsaNext. Initialize fills one sTutorialObject per ADVANCE slot, each
 * given a start flag, an end flag and a field, and Update ticks every filled slot each frame, so
 * nothing runs until Initialize has been called. GetProcess turns the flag set into a single
 * progress index.
 */
using UnityEngine;

public class sTutorialManager : MonoBehaviour {

  /// <summary>
  /// Each value indexes m_TutorialObject, and NUM sizes it. The END slot gets an object in
  /// Initialize but no Set call.
  /// </summary>
  public enum ADVANCE { 

    MAIN_TO_CAVE,
    BRANCH_TO_CAVE,
    CAVE_BLOCK_FIRST,
    CAVE_BLOCK_0,
    CAVE_BLOCK_1,
    CAVE_BLOCK_2,
    CAVE_BLOCK_3,
    CAVE_BLOCK_4,
    CAVE_BLOCK_5,
    CAVE_BLOCK_6,
    FISHING_BRANCH,
    FISHING_MAIN,
    FISHING,
    INSECT_BRANCH,
    INSECT_MAIN,
    INSECT,
    EXCAVATION_TO_CAVE,
    EXCAVATION_TO_BRANCH,
    EXCAVATION_BLOCK_0,
    EXCAVATION_BLOCK_1,
    EXCAVATION_BLOCK_2,
    EXCAVATION_BLOCK_3,
    EXCAVATION_BLOCK_4,
    EXCAVATION_BLOCK_5,
    EXCAVATION_BLOCK_6,
    DINOSAUR_MASTER,
    END,
    NUM,
  }

  /// <summary>
  /// The value order matters because GetProcess returns the highest set index and both loops stop
  /// at NUM, so inserting a value in the middle shifts every later result.
  /// </summary>
  public enum FLAG {

    NONE,
    BLOCK_FIRST,
    BLOCK_FIRST_END,
    BLOCK_0,
    BLOCK_1,
    BLOCK_2,
    BLOCK_3,
    BLOCK_4,
    BLOCK_5,
    BLOCK_6,
    BLOCK_BREAK_0,
    BLOCK_BREAK_1,
    BLOCK_BREAK_2,
    BLOCK_BREAK_3,
    BLOCK_BREAK_4,
    BLOCK_BREAK_5,
    BLOCK_BREAK_6,
    FISHING_START,
    FISHING_END,
    INSECT_START,
    INSECT_END,
    EXCAVATION_START,
    EXCAVATION_END,
    EXCAVATION_BLOCK_0,
    EXCAVATION_BLOCK_1,
    EXCAVATION_BLOCK_2,
    EXCAVATION_BLOCK_3,
    EXCAVATION_BLOCK_4,
    EXCAVATION_BLOCK_5,
    EXCAVATION_BLOCK_6,
    DINOSAUR_SAMON_START,
    DINOSAUR_SAMON_END,
    DINOSAUR_MASTER_START,
    DINOSAUR_MASTER_END,
    END,

    NUM,
  }

  /// <summary>
  /// All slots are null until Initialize replaces them.
  /// </summary>
  private sTutorialObject[] m_TutorialObject = new sTutorialObject[(int)ADVANCE.NUM];//　解放用のイベントリスト
  /// <summary>
  /// Static fields keep their values across scene loads for the rest of the session.
  /// </summary>
  public static int m_DialogMessage = -1;//    session保存用
  /// <summary>
  /// Holds a TUTMSG value chosen by CheckFishing or CheckInsect. It starts at -1, and
  /// CheckDinosaurMaster sets it back to -1.
  /// </summary>
  public static int m_DialogMsaNext = -1;//    session保存用


  //********************************
  // Event
  //********************************
  // 開始
  void Start ()
  {
    // In non-release builds, logs every flag from NONE up to the last value before NUM at startup.
    if(!Property.release)
    {
      for(int i=0;i<(int)sTutorialManager.FLAG.NUM;++i)
      {
        Debug.Log("TutorialFlag " + (sTutorialManager.FLAG)i + " " + Data.GetTutorialFlag((sTutorialManager.FLAG)i));
      }
    }
  }
  public void SetActive(bool active)
  {
    gameObject.active = active;
  }


  // データセーブ
  public void DataSave()
  {
  
  }
  // データロード
  public void DataLoad()
  {
  
  }
  // チュートリアル終わったか？
  public bool IsComplete()
  {
    // Any nonzero END value counts as complete, whereas most other checks compare against exactly
    // 1.
    if(Data.GetTutorialFlag(sTutorialManager.FLAG.END) == 0){ return false; }
    return true;
  }


  //********************************
  // MonoBehaviour
  //********************************
  void Update () 
  {
    // Slots that are still null are skipped, so this loop does nothing before Initialize.
    for( int i=0; i < m_TutorialObject.Length ; i++ )
    {
      if( m_TutorialObject[i] != null )
      {
        m_TutorialObject[i].Update();
      }
    }
  }


  //********************************
  // チュートリアル
  //********************************
  public void CheckEntrance(string entBase)
  {
  
  }
  public void CheckCaveBlockBreak(int index)
  {
    // Returns without effect when no field manager exists or when the current field is not
    // CAVE_A_00.
    sFiledManager flMgr = sGameManager.GetFiledManager();
    if(flMgr == null) { return; }

    if( flMgr.GetFiled() == sFiledManager.FILED_KIND.CAVE_A_00 )
    {
      if(
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_0) == 0 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_1) == 0 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_2) == 0 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_3) == 0 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_4) == 0 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_5) == 0 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_6) == 0 
      )
      {
      }

      // ブロック壊し判定
      if(index == 0) {
        Data.SetTutorialFlag(FLAG.BLOCK_BREAK_0);
        Data.SetTutorialFlag(FLAG.FISHING_START);
      }
      if(index == 1) {
        Data.SetTutorialFlag(FLAG.BLOCK_BREAK_1);
        Data.SetTutorialFlag(FLAG.FISHING_START);
      }
      if(index == 2) {
        Data.SetTutorialFlag(FLAG.BLOCK_BREAK_2);
        Data.SetTutorialFlag(FLAG.FISHING_START);
      }
      if(index == 3) {
        Data.SetTutorialFlag(FLAG.BLOCK_BREAK_3);
        Data.SetTutorialFlag(FLAG.FISHING_START);
      }
      if(index == 4) {
        Data.SetTutorialFlag(FLAG.BLOCK_BREAK_4);
        Data.SetTutorialFlag(FLAG.FISHING_START);
      }
      if(index == 5) {
        Data.SetTutorialFlag(FLAG.BLOCK_BREAK_5);
        Data.SetTutorialFlag(FLAG.FISHING_START);
      }
      if(index == 6) {
        Data.SetTutorialFlag(FLAG.BLOCK_BREAK_6);
        Data.SetTutorialFlag(FLAG.FISHING_START);
      }

      // Once all seven break flags equal 1, every flag from FISHING_START through
      // DINOSAUR_SAMON_START is set at once, which marks the fishing, insect and excavation stages
      // as done. For example, breaking block 3 after blocks 0, 1, 2, 4, 5 and 6 triggers this.
      if(
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_0) == 1 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_1) == 1 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_2) == 1 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_3) == 1 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_4) == 1 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_5) == 1 &&
        Data.GetTutorialFlag(FLAG.BLOCK_BREAK_6) == 1
      )
      {
        // ブロックバグ対応
        Data.SetTutorialFlag(FLAG.FISHING_START);
        Data.SetTutorialFlag(FLAG.FISHING_END);
        Data.SetTutorialFlag(FLAG.INSECT_START);
        Data.SetTutorialFlag(FLAG.INSECT_END);
        Data.SetTutorialFlag(FLAG.EXCAVATION_START);
        Data.SetTutorialFlag(FLAG.EXCAVATION_END);
        Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_0);
        Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_1);
        Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_2);
        Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_3);
        Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_4);
        Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_5);
        Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_6);
        Data.SetTutorialFlag(FLAG.DINOSAUR_SAMON_START);
      }
    }
  }
  public void CheckFishing()
  {
    // Runs only between FISHING_START and FISHING_END; setting FISHING_END below makes later calls
    // return here, so the stomach bonus is added once.
    if( Data.GetTutorialFlag(FLAG.FISHING_START) == 0 ) { return; }
    if( Data.GetTutorialFlag(FLAG.FISHING_END) == 1 ) { return; }
    // At three or more fish the stage ends. With exactly one fish only the dialog is chosen, and
    // with zero or two fish m_DialogMsaNext is left unchanged.
    if( Data.GetFishCount() >= 3 )
    {
      // 魚を全解放
      sFishManager fshMgr = sGameManager.GetFishManger();
      if(fshMgr != null)
      {
        fshMgr.AllRelease();
      }
      // 満腹度加算
      PlayerStatus.AddStomach(10);
      // HungryPoint以上なら
      if(PlayerStatus.GetStomach() >= ParamMan.Get().GetLevelParam(PlayerStatus.GetLevel()).HungryPoint)
      {
        // 次のダイアログを決定
        sTutorialManager.m_DialogMsaNext = (int)TUTMSG.DIALOG_NOTHUNGRY;
      }

      // Opens the insect stage before closing fishing.
      Data.SetTutorialFlag(FLAG.INSECT_START);
      Data.SetTutorialFlag(FLAG.FISHING_END);
    }
    else if( Data.GetFishCount() == 1 )
    {
      // 1匹釣った時次のダイアログを決定
      sTutorialManager.m_DialogMsaNext = (int)TUTMSG.DIALOG_GETFISH;
    }

  }
  public void CheckInsect()
  {
    // The insect stage ends on the first insect caught, then opens excavation and sets all seven
    // EXCAVATION_BLOCK flags.
    if( Data.GetTutorialFlag(FLAG.INSECT_START) == 0 ) { return; }
    if( Data.GetTutorialFlag(FLAG.INSECT_END) == 1 ) { return; }
    if( Data.GetInsectCount() >= 1 )
    {
      // 虫削除
      sInsectManager insMgr = sGameManager.GetInsectManger();
      if(insMgr != null)
      {
        insMgr.AllRelease();
      }
      // 次のダイアログを決定
      sTutorialManager.m_DialogMsaNext = (int)TUTMSG.DIALOG_GETINSECT;

      Data.SetTutorialFlag(FLAG.INSECT_END);
      Data.SetTutorialFlag(FLAG.EXCAVATION_START);
      Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_0);
      Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_1);
      Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_2);
      Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_3);
      Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_4);
      Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_5);
      Data.SetTutorialFlag(FLAG.EXCAVATION_BLOCK_6);
    }
  }
  public void CheckDinosaurMaster()
  {
    // Both the DINOSAUR_MASTER_START and DINOSAUR_MASTER_END flags must be nonzero, and END must
    // still be unset.
    if( Data.GetTutorialFlag(FLAG.DINOSAUR_MASTER_START) == 0 ) { return; }
    if( Data.GetTutorialFlag(FLAG.DINOSAUR_MASTER_END) == 0 ) { return; }
    if(IsComplete()) { return; }

    // When the panel call returns false, END stays unset, so the next call tries again.
    if(!GUIController.callTutorialPanel())
    {
      return;
    }

    // Clears any pending dialog before the field is refilled.
    sTutorialManager.m_DialogMsaNext = -1;

    // 魚と虫を全生成
    sFishManager fshMgr = sGameManager.GetFishManger();
    sInsectManager insMgr = sGameManager.GetInsectManger();
    if(fshMgr != null)
    {
      fshMgr.FullArrangement();
    }
    if(insMgr != null)
    {
      insMgr.FullArrangement();
    }
    // END is set last, so returns before this point leave the finish step repeatable and later
    // IsComplete calls report true.
    Data.SetTutorialFlag(FLAG.END);
  }
  public void Initialize()
  {
    // チュートリアルリストを全初期化
    for( int i = 0; i < m_TutorialObject.Length; i++ )
    {
      // Fresh objects replace any earlier ones, so calling Initialize again discards their state.
      m_TutorialObject[i] = new sTutorialObject();
    }

    // Each call passes a start flag, an end flag, a block index or entrance name, and a field
    // kind.
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_FIRST].SetCheckCaveBlockBreak(FLAG.BLOCK_FIRST        , FLAG.FISHING_START ,  0 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.MAIN_TO_CAVE].SetCheckEntrance(FLAG.BLOCK_FIRST        , FLAG.FISHING_START , "Entrance010" , sFiledManager.FILED_KIND.CAVE_BRANCH );
    m_TutorialObject[(int)ADVANCE.BRANCH_TO_CAVE].SetCheckEntrance(FLAG.BLOCK_FIRST        , FLAG.FISHING_START , "Entrance000" , sFiledManager.FILED_KIND.MAIN        );
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_0].SetCheckCaveBlockBreak(FLAG.BLOCK_0            , FLAG.FISHING_START ,  0 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_1].SetCheckCaveBlockBreak(FLAG.BLOCK_1            , FLAG.FISHING_START ,  1 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_2].SetCheckCaveBlockBreak(FLAG.BLOCK_2            , FLAG.FISHING_START ,  2 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_3].SetCheckCaveBlockBreak(FLAG.BLOCK_3            , FLAG.FISHING_START ,  3 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_4].SetCheckCaveBlockBreak(FLAG.BLOCK_4            , FLAG.FISHING_START ,  4 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_5].SetCheckCaveBlockBreak(FLAG.BLOCK_5            , FLAG.FISHING_START ,  5 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.CAVE_BLOCK_6].SetCheckCaveBlockBreak(FLAG.BLOCK_6            , FLAG.FISHING_START ,  6 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.FISHING_BRANCH].SetCheckEntrance(FLAG.FISHING_START , FLAG.FISHING_END   , "Entrance014" , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.FISHING_MAIN].SetCheckEntrance(FLAG.FISHING_START , FLAG.FISHING_END   , "Entrance005" , sFiledManager.FILED_KIND.CAVE_BRANCH );
    m_TutorialObject[(int)ADVANCE.FISHING].SetCheckFishing(FLAG.FISHING_START , FLAG.FISHING_END   , sFiledManager.FILED_KIND.MAIN        );
    m_TutorialObject[(int)ADVANCE.INSECT_BRANCH].SetCheckEntrance(FLAG.INSECT_START  , FLAG.INSECT_END    , "Entrance014" , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.INSECT_MAIN].SetCheckEntrance(FLAG.INSECT_START  , FLAG.INSECT_END    , "Entrance005" , sFiledManager.FILED_KIND.CAVE_BRANCH );
    m_TutorialObject[(int)ADVANCE.INSECT].SetCheckInsect(FLAG.INSECT_START  , FLAG.INSECT_END    , sFiledManager.FILED_KIND.MAIN        );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_TO_BRANCH].SetCheckEntrance(FLAG.EXCAVATION_START ,FLAG.EXCAVATION_END , "Entrance010" , sFiledManager.FILED_KIND.CAVE_BRANCH );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_TO_CAVE].SetCheckEntrance(FLAG.EXCAVATION_START ,FLAG.EXCAVATION_END , "Entrance000" , sFiledManager.FILED_KIND.MAIN        );
    // Each excavation slot's second flag is the BLOCK_BREAK flag that CheckCaveBlockBreak sets for
    // the same index.
    m_TutorialObject[(int)ADVANCE.EXCAVATION_BLOCK_0].SetCheckCaveBlockBreak(FLAG.EXCAVATION_BLOCK_0     ,FLAG.BLOCK_BREAK_0 , 0 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_BLOCK_1].SetCheckCaveBlockBreak(FLAG.EXCAVATION_BLOCK_1     ,FLAG.BLOCK_BREAK_1 , 1 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_BLOCK_2].SetCheckCaveBlockBreak(FLAG.EXCAVATION_BLOCK_2     ,FLAG.BLOCK_BREAK_2 , 2 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_BLOCK_3].SetCheckCaveBlockBreak(FLAG.EXCAVATION_BLOCK_3     ,FLAG.BLOCK_BREAK_3 , 3 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_BLOCK_4].SetCheckCaveBlockBreak(FLAG.EXCAVATION_BLOCK_4     ,FLAG.BLOCK_BREAK_4 , 4 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_BLOCK_5].SetCheckCaveBlockBreak(FLAG.EXCAVATION_BLOCK_5     ,FLAG.BLOCK_BREAK_5 , 5 , sFiledManager.FILED_KIND.CAVE_A_00   );
    m_TutorialObject[(int)ADVANCE.EXCAVATION_BLOCK_6].SetCheckCaveBlockBreak(FLAG.EXCAVATION_BLOCK_6     ,FLAG.BLOCK_BREAK_6 , 6 , sFiledManager.FILED_KIND.CAVE_A_00   );
    // This is the only slot paired with FILED_KIND.NONE, and it closes on the END flag.
    m_TutorialObject[(int)ADVANCE.DINOSAUR_MASTER].SetCheckDinosaruMaster(FLAG.DINOSAUR_MASTER_START , FLAG.END , sFiledManager.FILED_KIND.NONE        );

  }

  public int GetProcess()
  {
    int process = 0;
    // Keeps the highest index whose flag equals exactly 1 and returns 0 when none do; for example,
    // with BLOCK_0 (3) and FISHING_START (17) set, the result is 17.
    for( int i = 0; i < (int)FLAG.NUM; i++ )
    {
      if(Data.GetTutorialFlag((FLAG)i)==1)
      {
        process = i;
      }
    }

    return process;
  }
}
