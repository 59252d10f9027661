/*
 * Runs the game's top-level flow as a per-frame state machine, driving title, opening, save
 * loading, field building, entrance warps, the dinosaur-summon sequence, cave-unlock camera scenes
 * and the menu pause. Update runs the handler for the current STATE, and handlers request their
 * successor through ReqNextState; the request is only applied at the end of that Update, so each
 * accepted request moves the machine one step per frame. All state and manager references are
 * static, filled once in Awake and handed out through static getters, so other classes share one
 * instance of each. Field changes always pass through FILED_BUILD_00 to FILED_BUILD_04, which
 * consume the m_Next* fields staged by INIT_START, LOAD or ENTRANCE_03.
 */
using UnityEngine;

public class sGameManager : MonoBehaviour
{
    /// <summary>
    /// Records how the session was entered so that FILED_BUILD_02 and FILED_BUILD_04 can pick the
    /// player's restart pose and the first state after the build; NONE marks an ordinary field
    /// change.
    /// </summary>
    private enum INITIALIZE_KIND
    {
        NONE = 0,
        INIT_START,
        RESUME_START,

        NUM
    };

    /// <summary>
    /// States run by Update; NUM doubles as the "no state" marker for m_ReqState and m_OldState.
    /// UI_SHOP, UI_ITEM, UI_COLLECTION and UI_HELP have no case in Update, so the machine idles in
    /// them until some request moves it on.
    /// </summary>
    public enum STATE
    {
        INIT = 0,
        TITLE,
        OPENING,
        CHECK,
        INIT_START,
        LOAD,
        RESUME_START_00,
        RESUME_START_01,
        GAME,
        SAMON_DINOSAUR_00,
        SAMON_DINOSAUR_01,
        SAMON_DINOSAUR_02,
        CAVE_UNLOCK_00,
        CAVE_UNLOCK_01,
        CAVE_UNLOCK_02,
        CAVE_UNLOCK_03,
        CAVE_UNLOCK_END_00,
        CAVE_UNLOCK_END_01,
        CAVE_UNLOCK_END_02,
        GET_INSECT,
        GET_FISH,
        GET_PRECIOUS,
        GET_FOSSIL,
        ENTRANCE_00,
        ENTRANCE_01,
        ENTRANCE_02,
        ENTRANCE_03,
        FILED_BUILD_00,
        FILED_BUILD_01,
        FILED_BUILD_02,
        FILED_BUILD_03,
        FILED_BUILD_04,
        UI_MENU,
        UI_SHOP,
        UI_ITEM,
        UI_COLLECTION,
        UI_HELP,
        UI_DIALOG,

        NUM
    };

    /// <summary>
    /// Current state; it starts at INIT so the first Update moves straight to TITLE.
    /// </summary>
    private static STATE m_State = STATE.INIT;
    /// <summary>
    /// Pending state request; NUM means none is pending, and ReqNextState refuses a new one until
    /// Update applies this one.
    /// </summary>
    private static STATE m_ReqState = STATE.NUM;
    /// <summary>
    /// State that was left by the last applied request; UI_DIALOG returns here once no dialog is
    /// open.
    /// </summary>
    private static STATE m_OldState = STATE.NUM;

    /// <summary>
    /// Spawn point used for a fresh game and for the one-time redirect to the main field in
    /// ExecLoad.
    /// </summary>
    static Vector3 m_HousePosition = new Vector3(250.0f, 0.6138f, -10.0f);
    /// <summary>
    /// Position the player is moved to once, when the tutorial flags show the master step has
    /// started but not ended (see ExecFiledBuild01).
    /// </summary>
    static Vector3 m_DinosaurPosition = new Vector3(28.17289f, 23.57184f, -9.64815f);

    /// <summary>
    /// Set to INIT_START after the opening or RESUME_START after loading, and cleared back to NONE
    /// in ExecFiledBuild04 once the first post-build state is accepted.
    /// </summary>
    private static INITIALIZE_KIND m_InitializeKind = INITIALIZE_KIND.NONE;

    /// <summary>
    /// Seconds accumulated in CAVE_UNLOCK_03; reset to 0 when the 2-second pause ends so the next
    /// unlock starts from zero.
    /// </summary>
    private static float m_WaitTime = 0.0f;

    // ダイナソー処理.
    static sDinosaurManager m_DinosaurManager = null;

    // フィッシュ処理.
    static sFishManager m_FishManager = null;

    // インセクト処理.
    static sInsectManager m_InsectManager = null;

    // カメラ処理.
    static sCameraManager m_CameraManager = null;

    // ライティング処理.
    static sLightManager m_LightManager = null;

    //環境音処理.
    static sEnvSoundManager m_EnvSoundManager = null;

    // エントランス処理.
    static sEntranceManager m_EntranceManager = null;

    // チュートリアル処理.
    static sTutorialManager m_TutorialManager = null;

    // フィールド処理.
    static sFiledManager m_FiledManager = null;

    // アイテム処理.
    static sItemManager m_ItemManager = null;

    // やじるし処理.
    static sArrow m_Arrow = null;
    
    /// <summary>
    /// Fishing float and rod are found by tag in Awake and disabled there; the game only exposes
    /// them through GetFishingFloat and GetFishingRod.
    /// </summary>
    static sFishingFloat m_FishFloat = null;
    static sFishingRod m_FishRod = null;

    // 現在のフィールド.
    static sFiledManager.FILED_KIND m_NowFiledKind = sFiledManager.FILED_KIND.NONE;

    // 移動位置.
    static sFiledManager.FILED_KIND m_NextFiledKind = sFiledManager.FILED_KIND.NONE;
    /// <summary>
    /// Destination staged for the next field build; INIT_START, LOAD and ENTRANCE_03 write these
    /// and ExecFiledBuild00 to 02 read them.
    /// </summary>
    static Vector3 m_NextPosition = Vector3.zero;
    static Vector3 m_NextDirection = m_FirstDirection;
    /// <summary>
    /// -1 is staged whenever the destination is the main field or the summon field.
    /// </summary>
    static int m_NextCaveNumber = -1;
    /// <summary>
    /// Branch of the field that was actually built, read back from the field manager after
    /// creation; it selects the cave BGM in ExecFiledBuild03.
    /// </summary>
    static sFiledManager.BRANCH_NUMBER m_NowBranchNumber = sFiledManager.BRANCH_NUMBER.NONE;
    static sFiledManager.BRANCH_NUMBER m_NextBranchNumber = sFiledManager.BRANCH_NUMBER.NONE;

    // プレイヤー.
    static KumaControl m_KumaControl = null;

    // 特別な動き: ダイナソー誘き寄せ.
    static DinosaurParam.ID m_SamonDinoInFlag = DinosaurParam.ID.NONE;
    /// <summary>
    /// Summon controller fetched from the field manager when SAMON_DINOSAUR_00 starts;
    /// SAMON_DINOSAUR_01 polls it until it reports the end.
    /// </summary>
    static sSamonDinosaur m_SamonDinosaur = null;

    // 摸索用変数.
    private static Vector3 m_FirstDirection = new Vector3(0.0f, 180.0f, 0.0f);

    // GUI.
    private static GUIController m_GUICamera = null;
    /// <summary>
    /// Cave chosen by ReqCaveUnLock; the CAVE_UNLOCK states map it to an entrance object, and
    /// ExecCaveUnLockEnd02 uses it again for SetFirstCave.
    /// </summary>
    private static CaveExcavationParam.KIND m_CaveUnLockKind = CaveExcavationParam.KIND.NONE;
    /// <summary>
    /// Opening panel; it is hidden in Awake, shown only on a first run, and destroyed either in
    /// ExecCheck or when the opening finishes.
    /// </summary>
    private static sOpeningManeger m_Opening = null;


    /// <summary>
    /// Going to the background is handled like quitting, so the save and the tracking calls in
    /// OnApplicationQuit also run on pause; resuming does nothing here.
    /// </summary>
    void OnApplicationPause(bool iPause)
    {
        if (iPause == true)
        {
            OnApplicationQuit();
        }
    }

    /// <summary>
    /// Saves first and then reports progress through Native.TrackPageView as short prefixed paths,
    /// one call each for level, dinosaur, fish and insect ratios, plus tutorial progress when a
    /// tutorial manager exists.
    /// </summary>
    void OnApplicationQuit()
    {
        Save();
        // Counters for the collection totals; GUIController.GetFishCollect and GetInsectCollect
        // fill the fish and insect ones through ref.
        int m_Dino  = 0;
        int m_Fish  = 0;
        int m_Insec = 0;
        float m_Ratio;

        string m_Str = string.Empty;
        
        //レベル
        m_Str = "/L/" + Data.GetPlayerLevel();
        Native.TrackPageView(m_Str);
        
        for(int i=0; i<ParamMan.Get().DinosaurPrm.Length; i++){
            m_Dino += Data.GetDinosaurRevival(i);
        }
        // The ratio is computed in integer arithmetic before being stored as a float, so it is a
        // whole percentage rounded down; for example 3 revived dinosaurs out of 7 gives 300 / 7 =
        // 42.
        m_Ratio = m_Dino * 100 / ParamMan.Get().DinosaurPrm.Length;
        m_Str = "/D/" + m_Ratio;
        Native.TrackPageView(m_Str);
        
        // Fish and insect ratios follow the same integer pattern, dividing the collected count
        // times 100 by the length of the matching parameter table.
        GUIController.GetFishCollect( ref m_Fish);
        m_Ratio = m_Fish * 100 / ParamMan.Get().FishPrm.Length;
        m_Str = "/F/" + m_Ratio;
        Native.TrackPageView(m_Str);
        
        GUIController.GetInsectCollect( ref m_Insec);
        m_Ratio = m_Insec * 100 / ParamMan.Get().InsectPrm.Length;
        m_Str = "/I/" + m_Ratio;
        Native.TrackPageView(m_Str);
        
        //チュートリアルの進行度.
        if(m_TutorialManager != null){
            // Tutorial progress is sent as the raw value from GetProcess rather than as a
            // percentage.
            int m_Tutorial = m_TutorialManager.GetProcess();
            m_Str = "/T/" + m_Tutorial;
            Native.TrackPageView(m_Str);
        }
    }

    /// <summary>
    /// サウンドの一時停止.
    /// </summary>
    public void SoundPause(string flag)
    {
        // Only the exact string "true" pauses; any other value, including null, unpauses the
        // listener and restores full volume.
        if (flag == "true")
        {
            AudioListener.pause = true;
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.pause = false;
            AudioListener.volume = 1f;
        }
    }

    /// <summary>
    /// Caches every manager once per scene load into the static fields. Objects looked up without a
    /// null test (dinosaur, fish, insect, camera, light, entrance and tutorial managers, and the
    /// fishing float and rod) must exist in the scene for Awake to finish.
    /// </summary>
    void Awake()
    {
        GameObject m_GameObject = null;

        m_GameObject = GameObject.Find("DinosaurManager");
        m_DinosaurManager = m_GameObject.GetComponent<sDinosaurManager>();

        m_GameObject = GameObject.Find("FishManager");
        m_FishManager = m_GameObject.GetComponent<sFishManager>();

        m_GameObject = GameObject.Find("InsectManager");
        m_InsectManager = m_GameObject.GetComponent<sInsectManager>();

        m_GameObject = GameObject.Find("CameraManager");
        m_CameraManager = m_GameObject.GetComponent<sCameraManager>();

        m_GameObject = GameObject.Find("LightManager");
        m_LightManager = m_GameObject.GetComponent<sLightManager>();
        
        m_GameObject = GameObject.Find("EnvSoundManager");
        if (m_GameObject) { m_EnvSoundManager = m_GameObject.GetComponent<sEnvSoundManager>(); }

        m_GameObject = GameObject.Find("EntranceManager");
        m_EntranceManager = m_GameObject.GetComponent<sEntranceManager>();

        m_GameObject = GameObject.Find("TutorialManager");
        m_TutorialManager = m_GameObject.GetComponent<sTutorialManager>();

        // The float and rod are found by tag rather than by name; both are left disabled until
        // fishing code enables them.
        m_GameObject = GameObject.FindGameObjectWithTag("FishingFloat");
        m_FishFloat = m_GameObject.GetComponent<sFishingFloat>();

        m_GameObject = GameObject.FindGameObjectWithTag("FishingRod");
        m_FishRod = m_GameObject.GetComponent<sFishingRod>();

        // The player is optional here, but CHECK and every later state call m_KumaControl without
        // a test, so play cannot proceed without it.
        m_GameObject = GameObject.FindWithTag("Player");
        if (m_GameObject)
        {
            m_KumaControl = m_GameObject.GetComponent<KumaControl>();
        }

        m_GameObject = GameObject.Find("FiledManager");
        if (m_GameObject) { m_FiledManager = m_GameObject.GetComponent<sFiledManager>(); }

        m_GameObject = GameObject.Find("ItemManager");
        if (m_GameObject) { m_ItemManager = m_GameObject.GetComponent<sItemManager>(); }

        m_GameObject = GameObject.Find("Arrow");
        if (m_GameObject) { m_Arrow = m_GameObject.GetComponent<sArrow>(); }

        m_GameObject = GameObject.Find("GUICamera");
        if (m_GameObject) { m_GUICamera = m_GameObject.GetComponent<GUIController>(); }

        m_GameObject = GameObject.Find("GUIOpeningPanel");
        if (m_GameObject)
        {
            m_Opening = m_GameObject.GetComponent<sOpeningManeger>();
            // The opening panel starts hidden; ExecCheck re-enables it only when no game has been
            // started yet.
            m_Opening.gameObject.SetActiveRecursively(false);
        }

        // The float is initialized before it is disabled, so later SetEnable(true) calls start
        // from a known state.
        if (m_FishFloat)
        {
            m_FishFloat.Initialize();
            m_FishFloat.SetEnable(false);
        }

        if (m_FishRod)
        {
            m_FishRod.SetEnable(false, null);
        }

        // All managers start inactive and are only switched on in ExecFiledBuild02, after the
        // first field has been built.
        SetActiveManager(false);
        SetMainActiveManager(false);

        // Data is initialized here, before any state handler runs, so ExecCheck can already read
        // GetGameInitialize.
        Data.Initialize();
        Data.SetInstall();
    }

    /// <summary>
    /// Sound and queued GUI messages are advanced every frame whatever the state, so they keep
    /// running during fades, builds and menus.
    /// </summary>
    void Update()
    {
        SoundManager.Update();
        GUIMessageManager.GetInstance().Exec();

        // Exactly one handler runs per frame. ExecInit and ExecTitle assign m_State directly,
        // while the other handlers go through ReqNextState, whose request is applied below.
        switch (m_State)
        {
            case STATE.INIT:
                ExecInit();
                break;
            case STATE.TITLE:
                ExecTitle();
                break;
            case STATE.OPENING:
                ExecOpening();
                break;
            case STATE.CHECK:
                ExecCheck();
                break;
            case STATE.INIT_START:
                ExecInitStart();
                break;
            case STATE.LOAD:
                ExecLoad();
                break;
            case STATE.RESUME_START_00:
                ExecResumeStart00();
                break;
            case STATE.RESUME_START_01:
                ExecResumeStart01();
                break;
            case STATE.GAME:
                ExecGame();
                break;
            case STATE.SAMON_DINOSAUR_00:
                ExecSamonDinosaur00();
                break;
            case STATE.SAMON_DINOSAUR_01:
                ExecSamonDinosaur01();
                break;
            case STATE.SAMON_DINOSAUR_02:
                ExecSamonDinosaur02();
                break;
            case STATE.CAVE_UNLOCK_00:
                ExecCaveUnLock00();
                break;
            case STATE.CAVE_UNLOCK_01:
                ExecCaveUnLock01();
                break;
            case STATE.CAVE_UNLOCK_02:
                ExecCaveUnLock02();
                break;
            case STATE.CAVE_UNLOCK_03:
                ExecCaveUnLock03();
                break;
            case STATE.CAVE_UNLOCK_END_00:
                ExecCaveUnLockEnd00();
                break;
            case STATE.CAVE_UNLOCK_END_01:
                ExecCaveUnLockEnd01();
                break;
            case STATE.CAVE_UNLOCK_END_02:
                ExecCaveUnLockEnd02();
                break;
            case STATE.GET_INSECT:
                ExecGetInsect();
                break;
            case STATE.GET_FISH:
                ExecGetFish();
                break;
            case STATE.GET_PRECIOUS:
                ExecGetPrecious();
                break;
            case STATE.GET_FOSSIL:
                ExecGetFossil();
                break;
            case STATE.ENTRANCE_00:
                ExecEntrance00();
                break;
            case STATE.ENTRANCE_01:
                ExecEntrance01();
                break;
            case STATE.ENTRANCE_02:
                ExecEntrance02();
                break;
            case STATE.ENTRANCE_03:
                ExecEntrance03();
                break;
            case STATE.FILED_BUILD_00:
                ExecFiledBuild00();
                break;
            case STATE.FILED_BUILD_01:
                ExecFiledBuild01();
                break;
            case STATE.FILED_BUILD_02:
                ExecFiledBuild02();
                break;
            case STATE.FILED_BUILD_03:
                ExecFiledBuild03();
                break;
            case STATE.FILED_BUILD_04:
                ExecFiledBuild04();
                break;
            case STATE.UI_MENU:
                break;
            case STATE.UI_DIALOG:
                // UI_DIALOG writes m_ReqState directly because ReqNextState refuses every request
                // while the state is UI_DIALOG; once both dialog kinds are closed the machine goes
                // back to the state that opened the dialog.
                if (GUIController.IsOpenDialog() == false && GUIController.IsOpenMsgDialog() == false)
                {
                    m_ReqState = m_OldState;
                }
                break;
        }

        // Applying the request here, after the handler, means the new state's handler first runs
        // on the next frame. m_OldState only records transitions made through m_ReqState, so the
        // direct INIT to TITLE and TITLE to CHECK moves leave it at NUM.
        if (m_ReqState != STATE.NUM)
        {
            m_OldState = m_State;

            m_State = m_ReqState;
            m_ReqState = STATE.NUM;
        }
    }

    /// <summary>
    /// Passes true to Data.Save only while the field manager reports the main field, and false
    /// everywhere else, including when there is no field manager.
    /// </summary>
    private static void Save()
    {
        if (m_FiledManager != null && m_FiledManager.GetFiled() == sFiledManager.FILED_KIND.MAIN)
        {
            Data.Save(true);
        }
        else
        {
            Data.Save(false);
        }
    }

    /// <summary>
    /// 初期化ステート.
    /// </summary>
    private static void ExecInit()
    {
        // INIT lasts one frame and then hands over to TITLE without going through ReqNextState.
        m_State = STATE.TITLE;
    }

    /// <summary>
    /// タイトルステート.
    /// </summary>
    private static void ExecTitle()
    {
        // Polled every frame until the title manager reports that the title has ended.
        if (sTitleManager.isTitleEnd() == false)
        {
            return;
        }

        m_State = STATE.CHECK;
    }

    /// <summary>
    /// チュートリアルチェックステート.
    /// </summary>
    private static void ExecCheck()
    {
        // The player and the entrance manager are initialized once here, before either start path;
        // a failed entrance initialization is only logged in non-release builds and does not stop
        // the flow.
        m_KumaControl.Initialize();
        if (m_EntranceManager.Initialize() == false)
        {
            if (Property.release == false)
                Debug.LogError("EntranceManager.Initialize() Error");
        }
        
        // A value of 0 from GetGameInitialize selects the first-run path, which shows the opening
        // and then starts a new game. Any other value destroys the opening panel and loads the
        // save, marking the start as RESUME_START.
        if(Data.GetGameInitialize() == 0){
            m_Opening.gameObject.SetActiveRecursively(true);
            GUIController.FadeIn();
            ReqNextState(STATE.OPENING);
        }
        else{
            Destroy(m_Opening.gameObject);
            m_InitializeKind = INITIALIZE_KIND.RESUME_START;
            ReqNextState(STATE.LOAD);
        }
        
        // This runs after the request is queued, but before the requested state's handler, because
        // that handler only runs next frame.
        m_TutorialManager.Initialize();
    }
    
    /// <summary>
    /// オープニングステート.
    /// </summary>
    private static void ExecOpening()
    {
        // Polled every frame until the opening panel reports that it has finished.
        if(m_Opening.isOpeningEnd() == false){
            return;
        }
        
        // The panel is destroyed and the reference is cleared, so nothing later touches the
        // opening again.
        Destroy(m_Opening.gameObject);
        m_Opening = null;
        m_InitializeKind = INITIALIZE_KIND.INIT_START;
        ReqNextState( STATE.INIT_START );
    }

    /// <summary>
    /// 初期ゲーム開始ステート.
    /// </summary>
    private static void ExecInitStart()
    {
        // Data is cleared before PlayerStatus.DataLoad, so the player status is read from fresh
        // data. The destination is then the first cave floor of branch A at the house spawn point.
        Data.Clear();
        PlayerStatus.DataLoad();
        
        m_NextFiledKind = sFiledManager.FILED_KIND.CAVE_A_00;
        m_NextCaveNumber = 0;
        m_NextBranchNumber = sFiledManager.BRANCH_NUMBER.CAVE_A;
        m_NextPosition = m_HousePosition;
        m_NextDirection = m_FirstDirection;
        
        ReqNextState( STATE.FILED_BUILD_00 );
    }
    
    /// <summary>
    /// ロードステート.
    /// </summary>
    private static void ExecLoad()
    {
        // Loads saved data, then stages the field, cave number and branch that the field manager
        // reports, and the saved player position.
        Data.Load();
        m_NextFiledKind = m_FiledManager.GetFiled();
        m_NextCaveNumber = m_FiledManager.GetCaveNumber();
        m_NextBranchNumber = m_FiledManager.GetBranchNumber();
        m_NextPosition = Data.GetPlayerPosition();
        m_NextDirection = m_FirstDirection;
        
        // One-time redirect: when the summon tutorial has ended but the master tutorial has not
        // begun, the load goes to the main field at the house instead and sets
        // DINOSAUR_MASTER_START. ExecFiledBuild01 then sees START set and END unset, moves the
        // player to m_DinosaurPosition and sets END, so the chain fires only once.
        if(Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_END) == 1 && Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_MASTER_START) == 0){
            m_NextFiledKind = sFiledManager.FILED_KIND.MAIN;
            m_NextCaveNumber = -1;
            m_NextBranchNumber = sFiledManager.BRANCH_NUMBER.NONE;
            m_NextPosition = m_HousePosition;
            m_NextDirection = m_FirstDirection;
            Data.SetTutorialFlag( sTutorialManager.FLAG.DINOSAUR_MASTER_START );
        }
        
        ReqNextState( STATE.FILED_BUILD_00 );
    }

    /// <summary>
    /// ゲーム終了.
    /// </summary>
    static void GameLeave()
    {
        // Takes input and movement away from the player and starts a fade-out; ENTRANCE_00 and
        // SAMON_DINOSAUR_02 wait for this fade to finish before moving on.
        m_KumaControl.SetUnControl( true );
        m_KumaControl.SetPause( true );

        GUIController.FadeOut();
        sMenuManager.SetTermMinimap();
    }

    /// <summary>
    /// ダイナソー誘い出し処理.
    /// </summary>
    static public bool ReqSamonDinosaur( DinosaurParam.ID id )
    {
        // Starts the entrance sequence directly, so the summon field is built by the same ENTRANCE
        // and FILED_BUILD path as a normal warp. If the request is refused (one already pending or
        // a dialog open), nothing is changed and false is returned.
        if( ReqNextState( STATE.ENTRANCE_00 ) == true )
        {
            // システムが無理やり、エントランス処理をさせる.
            m_SamonDinoInFlag = id;
            // While m_SamonDinoInFlag is not NONE, ENTRANCE_03 stages the summon field,
            // FILED_BUILD_02 leaves the player paused, and FILED_BUILD_04 enters
            // SAMON_DINOSAUR_00, which clears the flag.
            m_FiledManager.SetSamonDinosaurID( id );

            m_KumaControl.SetPause( true );
            m_KumaControl.SetUnControl( true );

            return true;
        }
        return false;
    }

    static public bool ReqCaveUnLock(CaveExcavationParam.KIND kind, int caveNumber)
    {
        // Acts only when onPressMapButton reports true. The cave kind is mapped to entrance
        // Entrance000 to Entrance004 for caves A to E; any other kind leaves m_Action null, so
        // neither the minimap target nor SetFirstCave is set, but the tutorial message is still
        // shown and true is still returned.
        if(GUIController.Get().onPressMapButton() == true){
            m_CaveUnLockKind = kind;
            sEntranceManager m_Entrance = GetEntranceManager();
            EntranceBase m_Action = null;
            if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_A){
                m_Action = m_Entrance.GetEntrance("Entrance000");
            }
            if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_B){
                m_Action = m_Entrance.GetEntrance("Entrance001");
            }
            if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_C){
                m_Action = m_Entrance.GetEntrance("Entrance002");
            }
            if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_D){
                m_Action = m_Entrance.GetEntrance("Entrance003");
            }
            if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_E){
                m_Action = m_Entrance.GetEntrance("Entrance004");
            }
                        
            if(m_Action != null){
                GUIController.SetMiniMapTarget( m_Action.gameObject );
                Data.SetFirstCave(m_CaveUnLockKind, caveNumber);
            }
            
            GUIController.SetTutorialMessageText((int)GUIController.TUTOBJ.MSGDLG_TEXT, (int)TUTMSG.DIALOG_NEXTCAVE); //チュートリアルメッセージ.
            
            return true;
        }
        return false;
    }

    /// <summary>
    /// プレイ中のステート.
    /// </summary>
    static void ExecGame()
    {
        // イベントコントロール.
        if (EventControl() == true)
        {
            // EventControl always returns false, so control always reaches the warp check.
            return;
        }

        // エントランスコントロール.
        if (m_EntranceManager.CheckWarp() == true)
        {
            // GameLeave runs only when ENTRANCE_00 is actually accepted; if another request is
            // already pending, the warp check is left for a later frame.
            if (ReqNextState(STATE.ENTRANCE_00) == true)
            {
                GameLeave();
            }
            return;
        }

        // プレイヤーコントロール.
        if (PlayerControl() == true)
        {
            // The return value of PlayerControl is not needed, because nothing follows it in this
            // state.
            return;
        }
    }

    /// <summary>
    /// 再ゲーム開始コールステート.
    /// </summary>
    static void ExecResumeStart00()
    {
        // One-frame pass-through, so that RESUME_START_01 begins on the frame after the field
        // build ends.
        ReqNextState(STATE.RESUME_START_01);
    }
    
    /// <summary>
    /// 再ゲーム開始待機ステート.
    /// </summary>
    static void ExecResumeStart01()
    {
        // Waits until the player reports IsSafety. Pause and control are restored only together
        // with an accepted move to GAME, which keeps the two in step.
        if (m_KumaControl.IsSafety() == true)
        {
            if (ReqNextState(STATE.GAME) == true)
            {
                m_KumaControl.SetPause(false);
                m_KumaControl.SetUnControl(false);
            }
        }
    }

    /// <summary>
    /// ダイナソー誘い出しステート.
    /// </summary>
    static void ExecSamonDinosaur00()
    {
        // The summon controller comes from the freshly built summon field; ReqStart is only called
        // once the move to SAMON_DINOSAUR_01 is accepted, so the sequence cannot start twice.
        m_SamonDinosaur = m_FiledManager.GetSamonDinosaur();

        if( ReqNextState( STATE.SAMON_DINOSAUR_01 ) == true )
        {
            m_SamonDinosaur.ReqStart();
        }
    }

    /// <summary>
    /// ダイナソー誘い出し終了ステート.
    /// </summary>
    static void ExecSamonDinosaur01()
    {
        // Polled each frame until the summon sequence reports that it has finished; GameLeave then
        // fades out toward SAMON_DINOSAUR_02.
        if( m_SamonDinosaur.IsEnd() == false )
        {
            return;
        }

        if( ReqNextState( STATE.SAMON_DINOSAUR_02 ) == true )
        {
            GameLeave();
        }
    }

    /// <summary>
    /// ダイナソー誘い出し終了ステート.
    /// </summary>
    static void ExecSamonDinosaur02()
    {
        // Waits for the fade-out to finish, restores the GUI camera's scale to 1 on every axis,
        // checks dinosaur completion and reloads the save through LOAD, which rebuilds the field.
        if( GUIController.IsFade() == false )
        {
			m_GUICamera.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );

            GUIController.CheckCompleteDino();
            ReqNextState( STATE.LOAD );
        }
    }

    /// <summary>
    /// 発掘場解放開始ステート.
    /// </summary>
    private static void ExecCaveUnLock00()
    {
        // CAVE_UNLOCK_00 only returns to GAME; the camera scene runs from CAVE_UNLOCK_01 onward.
        ReqNextState(STATE.GAME);
    }
    
    /// <summary>
    /// 発掘場解放開始ステート.
    /// </summary>
    static void ExecCaveUnLock01()
    {
        // Waits while a fade is running, then points the camera at the entrance chosen by
        // ReqCaveUnLock with the same A to E mapping and starts a fade-in. The fade-in call is
        // retried every frame until it returns true, and then the state advances.
        sCameraManager m_CameraManager = GetCameraManager();

        sEntranceManager m_Entrance = GetEntranceManager();
        EntranceBase m_Action = null;

        if( GUIController.IsFade() == true )
        {
            return;
        }

        if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_A){
            m_Action = m_Entrance.GetEntrance("Entrance000");
        }
        if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_B){
            m_Action = m_Entrance.GetEntrance("Entrance001");
        }
        if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_C){
            m_Action = m_Entrance.GetEntrance("Entrance002");
        }
        if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_D){
            m_Action = m_Entrance.GetEntrance("Entrance003");
        }
        if(m_CaveUnLockKind == CaveExcavationParam.KIND.CAVE_E){
            m_Action = m_Entrance.GetEntrance("Entrance004");
        }
        
        if(m_Action != null){
            m_CameraManager.SetMode( sCameraManager.MODE.CAVE_ENTRANCE, m_Action.gameObject );
            m_CameraManager.Apply();

            GUIController.SetMiniMapTarget( m_Action.gameObject );
        }

        if (GUIController.FadeIn() == false)
        {
            return;
        }

        ReqNextState( STATE.CAVE_UNLOCK_02 );
    }
    
    /// <summary>
    /// 発掘場解放開始ステート.
    /// </summary>
    static void ExecCaveUnLock02()
    {
        // Keeps applying the camera while the fade-in plays, and plays SE_70 once when the fade
        // has finished.
        sCameraManager m_Camera = GetCameraManager();
        if(m_Camera != null){
            m_Camera.Apply();
        }
        if( GUIController.IsFade() == true )
        {
            return;
        }

        // SE.
        SoundManager.PlaySE( "SE_70", 0.0f, SoundManager.g_VolumeSE, false );

        ReqNextState( STATE.CAVE_UNLOCK_03 );
    }
    
    /// <summary>
    /// 発掘場解放開始ステート.
    /// </summary>
    static void ExecCaveUnLock03()
    {
        // Accumulates frame time, so the pause holds for 2 seconds whatever the frame rate; at 60
        // frames per second that is about 120 frames.
        m_WaitTime = m_WaitTime + Time.deltaTime;
        if (m_WaitTime >= 2.0f)
        {
            m_WaitTime = 0.0f;
            ReqNextState(STATE.CAVE_UNLOCK_END_00);
        }
    }

    /// <summary>
    /// 発掘場解放終了ステート.
    /// </summary>
    static void ExecCaveUnLockEnd00()
    {
        // Starts the fade-out and moves on in the same frame; END_01 waits for the fade to finish.
        GUIController.FadeOut();
        ReqNextState(STATE.CAVE_UNLOCK_END_01);
    }

    /// <summary>
    /// 発掘場解放終了ステート.
    /// </summary>
    static void ExecCaveUnLockEnd01()
    {
        // Once the screen has faded out, the camera goes back to player mode before fading in, so
        // the change of view is hidden.
        if( GUIController.IsFade() == true )
        {
            return;
        }

        sCameraManager m_CameraManager = GetCameraManager();
        if( m_CameraManager != null )
        {
            m_CameraManager.SetMode( sCameraManager.MODE.PLAYER, null );
            m_CameraManager.Apply();
        }

        GUIController.FadeIn();

        ReqNextState( STATE.CAVE_UNLOCK_END_02 );
    }

    /// <summary>
    /// 発掘場解放終了ステート.
    /// </summary>
    static void ExecCaveUnLockEnd02()
    {
        // This state waits until the fade-in has finished. It then resets the
        // unlocked cave's first-cave value to 0 and releases the pause on the player and on
        // messages.
        if( GUIController.IsFade() == true )
        {
            return;
        }

        // The player's pause here is lifted, but SetUnControl is not touched in this path.
        Data.SetFirstCave(m_CaveUnLockKind, 0);

        m_KumaControl.SetPause( false );

        GUIMessageManager.SetPause( false );

        ReqNextState( STATE.GAME );
    }
    
    /// <summary>
    /// 昆虫ゲット制御
    /// </summary>
    static void ExecGetInsect()
    {
        // The GET_INSECT, GET_FISH, GET_PRECIOUS and GET_FOSSIL states each only send the machine
        // back to GAME on the next frame.
        ReqNextState(STATE.GAME);
    }

    /// <summary>
    /// 魚ゲット制御
    /// </summary>
    static void ExecGetFish()
    {
        ReqNextState(STATE.GAME);
    }

    /// <summary>
    /// 貴金属ゲット制御
    /// </summary>
    static void ExecGetPrecious()
    {
        ReqNextState(STATE.GAME);
    }

    /// <summary>
    /// 化石ゲット制御
    /// </summary>
    static void ExecGetFossil()
    {
        ReqNextState(STATE.GAME);
    }

    /// <summary>
    /// エントランス処理ステート.
    /// </summary>
    static void ExecEntrance00()
    {
        // Waits for the fade-out started by GameLeave, then stops all sound before the field
        // changes.
        if( GUIController.IsFade() == false )
        {
            SoundManager.StopAll();
            ReqNextState( STATE.ENTRANCE_01 );
        }
    }

    /// <summary>
    /// エントランス処理ステート.
    /// </summary>
    static void ExecEntrance01()
    {
        // Saves the current field before it is released, then locks Data; ExecFiledBuild02 unlocks
        // it again just before the next save.
        Save();
        Data.SetLock( true );
        if( m_SamonDinoInFlag != DinosaurParam.ID.NONE )
        {
            Data.SetLock( true );
        }

        ReqNextState( STATE.ENTRANCE_02 );
    }

    /// <summary>
    /// エントランス処理ステート.
    /// </summary>
    static void ExecEntrance02()
    {
        // マネージャー非アクティブ化.
        SetActiveManager( false );
        // Managers stay inactive while the field is torn down and rebuilt; ExecFiledBuild02 turns
        // them back on.
        SetMainActiveManager( false );

        ReqNextState( STATE.ENTRANCE_03 );
    }

    /// <summary>
    /// エントランス処理ステート.
    /// </summary>
    static void ExecEntrance03()
    {
        // A summon overrides any warp target: it stages the summon field and keeps the previous
        // position and direction. Otherwise GetWarp fills every m_Next* field through ref, and the
        // warp is cleared only when GetWarp returns true.
        if( m_SamonDinoInFlag != DinosaurParam.ID.NONE )
        {
            m_NextFiledKind = sFiledManager.FILED_KIND.SAMON_DINOSAUR;
            m_NextCaveNumber = -1;
            m_NextBranchNumber = sFiledManager.BRANCH_NUMBER.NONE;
        }
        else
        {
            if( m_EntranceManager.GetWarp( ref m_NextFiledKind, ref m_NextPosition, ref m_NextDirection, ref m_NextCaveNumber, ref m_NextBranchNumber ) == true )
            {
                m_EntranceManager.ClearWarp();
            }
        }

        ReqNextState( STATE.FILED_BUILD_00 );
    }

    // 世界環境作成処理.

    /// <summary>
    /// マップ環境作成処理ステート.
    /// </summary>
    static void ExecFiledBuild00()
    {
        // Fish and insects are only spawned automatically once the tutorial is complete.
        if( m_TutorialManager.IsComplete() == true )
        {
            m_FishManager.SetAutoCreate( true );
            m_InsectManager.SetAutoCreate( true );
        }
        else
        {
            m_FishManager.SetAutoCreate( false );
            m_InsectManager.SetAutoCreate( false );
        }

        // メイン画面以外に切り替わる場合は、ダイナソー等をクリア.
        if (m_NextFiledKind != m_NowFiledKind)
        {
            // Creatures are released only when the destination is not the main field; for example,
            // going from a cave to the main field keeps the creature managers' contents and only
            // releases the cave. The old field is released only when the field kind changes.
            if (m_NextFiledKind != sFiledManager.FILED_KIND.MAIN)
            {
                m_DinosaurManager.AllRelease();
                m_FishManager.AllRelease();
                m_InsectManager.AllRelease();
            }
            m_FiledManager.Release(m_NowFiledKind);
        }

        GUIController.ClearSignBoardFinger();

        ReqNextState( STATE.FILED_BUILD_01 );
    }

    /// <summary>
    /// マップ環境作成処理ステート.
    /// </summary>
    static void ExecFiledBuild01()
    {
        // Garbage is collected after the old field has been released and before the new one is
        // created.
        Common.GarbageCollection();

        // フィールドの作成.
        if (m_NextFiledKind != m_NowFiledKind)
        {
            // When the destination kind matches the current kind, no new field is created and the
            // existing one is reused; the steps below still run.
            m_FiledManager.Create(m_NextFiledKind, m_NextCaveNumber, m_NextBranchNumber);
        }

        // 恐竜初期化.
        if (m_DinosaurManager.Initialize() == false)
        {
            if (Property.release == false)
                Debug.LogError("DinosaurManager.Initialize() Error");
        }

        //ダイナソーデータの構築.
        CheckAssets(m_NextFiledKind);

        // 表示更新.
        m_NowFiledKind = m_FiledManager.GetFiled();
        // The current field kind and branch are read back from the field manager rather than
        // copied from the staged values, so later states follow what was actually built.
        m_NowBranchNumber = m_FiledManager.GetBranchNumber();

        //ダイナソーマスターのチュートリアル用.
        if(Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_MASTER_START) == 1
           && Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_MASTER_END) == 0){
            m_NextPosition = m_DinosaurPosition;
            Data.SetTutorialFlag( sTutorialManager.FLAG.DINOSAUR_MASTER_END );
        }

        // Navigation is turned off while the player is placed at the staged position;
        // ExecFiledBuild02 turns it back on, except in a summon.
        m_KumaControl.SetNavEnable( false );
        m_KumaControl.SetCenterUpDisable( false );
        m_KumaControl.NaviMeshClear( false );
        m_KumaControl.transform.position = m_NextPosition;
        // Entrances stay locked until ExecFiledBuild04 accepts the next state, so no warp can fire
        // while the field is still being built.
        m_EntranceManager.SetLock( true );

        ReqNextState( STATE.FILED_BUILD_02 );
    }

    /// <summary>
    /// マップ環境作成処理ステート.
    /// </summary>
    static void ExecFiledBuild02()
    {
        // InitEntrance enables only the entrances of the staged branch. The main-field managers
        // (dinosaur, fish, insect, environment sound) are only activated on the main field, and
        // the map button is only active there.
        SetActiveManager(true);
        InitEntrance(m_NextBranchNumber );
        sMenuManager.SetMapBtnGray( true );
        if( m_NowFiledKind == sFiledManager.FILED_KIND.MAIN )
        {
            m_CameraManager.SetMode( sCameraManager.MODE.PLAYER, m_KumaControl.gameObject );
            SetMainActiveManager( true );
            sMenuManager.SetMapBtnGray( false );

        }
        else if( m_NowFiledKind == sFiledManager.FILED_KIND.CAVE_BRANCH )
        {
            m_CameraManager.SetMode( sCameraManager.MODE.CAVE_BRANCH, m_KumaControl.gameObject );
            m_KumaControl.SetCenterUpDisable( true );
        }
        else if( m_NowFiledKind == sFiledManager.FILED_KIND.SAMON_DINOSAUR )
        {
            // On the summon field the camera follows the summon object, while every other field
            // follows the player.
            sSamonDinosaur m_SamonDinosaur = m_FiledManager.GetSamonDinosaur();
            m_CameraManager.SetMode( sCameraManager.MODE.SAMON_DINOSAUR, m_SamonDinosaur.gameObject );
            m_KumaControl.SetCenterUpDisable( true );
        }
        else
        {
            m_CameraManager.SetMode( sCameraManager.MODE.CAVE_FLOOR, m_KumaControl.gameObject );
            m_KumaControl.SetCenterUpDisable( true );
        }

        // Data is unlocked and then saved, so every field change ends with a save of the new
        // field.
        Data.SetLock( false );

        Save();

        // In a summon the player keeps the pause and no-control set by ReqSamonDinosaur. Otherwise
        // the player is turned to the staged direction and restarted: both start kinds restart in
        // GLAD_00 without unpausing, and an ordinary change unpauses and restarts in STAND.
        if( m_SamonDinoInFlag == DinosaurParam.ID.NONE )
        {
            m_KumaControl.SetNavEnable( true );
            m_KumaControl.transform.rotation = Quaternion.Euler( m_NextDirection );
            if (m_InitializeKind == INITIALIZE_KIND.INIT_START)
            {
                m_KumaControl.Restart( KumaControl.STATE.GLAD_00, false );
            }
            else if (m_InitializeKind == INITIALIZE_KIND.RESUME_START)
            {
                m_KumaControl.Restart( KumaControl.STATE.GLAD_00, false );
            }
            else
            {
                m_KumaControl.SetPause( false );
                m_KumaControl.Restart( KumaControl.STATE.STAND, true );
            }
        }

        ReqNextState( STATE.FILED_BUILD_03 );
    }

    /// <summary>
    /// マップ環境作成処理ステート.
    /// </summary>
    static void ExecFiledBuild03()
    {
        // The camera is applied on every frame that waits for the fade-in, so the view is correct
        // before the screen appears.
        m_CameraManager.Apply();

        GUIController.CheckStatus();

        // FadeIn is retried each frame until it returns true.
        if (GUIController.FadeIn() == false)
        {
            return;
        }

        // The main field fades to BGM_00. The summon field and branch fields keep whatever music
        // is playing. Cave floors pick BGM_01 to BGM_05 by branch A to E, and any other branch
        // falls back to BGM_00.
        if ( m_NowFiledKind == sFiledManager.FILED_KIND.MAIN )
        {
            SoundManager.FadeBGM( "BGM_00", 0.5f, SoundManager.g_VolumeBGM );
            ReqNextState( STATE.FILED_BUILD_04 );
        }
        else if ( m_NowFiledKind == sFiledManager.FILED_KIND.SAMON_DINOSAUR )
        {
            ReqNextState(STATE.FILED_BUILD_04);
        }
        else if ( m_NowFiledKind == sFiledManager.FILED_KIND.CAVE_BRANCH )
        {
            ReqNextState( STATE.FILED_BUILD_04 );
        }
        else
        {
            if (m_NowBranchNumber == sFiledManager.BRANCH_NUMBER.CAVE_A)
            {
                SoundManager.FadeBGM( "BGM_01", 0.5f, SoundManager.g_VolumeBGM );
            }
            else if( m_NowBranchNumber == sFiledManager.BRANCH_NUMBER.CAVE_B )
            {
                SoundManager.FadeBGM( "BGM_02", 0.5f, SoundManager.g_VolumeBGM );
            }
            else if( m_NowBranchNumber == sFiledManager.BRANCH_NUMBER.CAVE_C )
            {
                SoundManager.FadeBGM( "BGM_03", 0.5f, SoundManager.g_VolumeBGM );
            }
            else if( m_NowBranchNumber == sFiledManager.BRANCH_NUMBER.CAVE_D )
            {
                SoundManager.FadeBGM( "BGM_04", 0.5f, SoundManager.g_VolumeBGM );
            }
            else if( m_NowBranchNumber == sFiledManager.BRANCH_NUMBER.CAVE_E )
            {
                SoundManager.FadeBGM( "BGM_05", 0.5f, SoundManager.g_VolumeBGM );
            }
            else
            {
                SoundManager.FadeBGM( "BGM_00", 0.5f, SoundManager.g_VolumeBGM );
            }

            ReqNextState( STATE.FILED_BUILD_04 );
        }
    }

    /// <summary>
    /// マップ環境作成処理ステート.
    /// </summary>
    static void ExecFiledBuild04()
    {
        // next_state makes the cleanup below run only when one of the requests is accepted, so a
        // refused request is simply retried on the next frame.
        bool next_state = false;

        if( GUIController.IsFade() == true )
        {
            return;
        }

        // Order of precedence: a new or resumed game goes to RESUME_START_00, then a pending
        // summon goes to SAMON_DINOSAUR_00, and otherwise play continues in GAME with control
        // given back at once.
        if (m_InitializeKind == INITIALIZE_KIND.INIT_START)
        {
            if (ReqNextState(STATE.RESUME_START_00))
            {
                next_state = true;
            }
        }
        else if (m_InitializeKind == INITIALIZE_KIND.RESUME_START)
        {
            if( ReqNextState( STATE.RESUME_START_00 ) )
            {
                next_state = true;
            }
        }
        else if(m_SamonDinoInFlag != DinosaurParam.ID.NONE){
            if( ReqNextState( STATE.SAMON_DINOSAUR_00 ) ){
                next_state = true;
            }
        }
        else{
            if(ReqNextState(STATE.GAME)){
                next_state = true;

                m_KumaControl.SetUnControl( false );
            }
        }

        if( next_state == true )
        {
            // The start kind and the summon flag are single-use and are cleared here; entrances
            // are unlocked at the same time.
            m_SamonDinoInFlag = DinosaurParam.ID.NONE;
            m_InitializeKind = INITIALIZE_KIND.NONE;
            m_EntranceManager.SetLock( false );
        }
    }

    /// <summary>
    /// イベントコントロール.
    /// </summary>
    static private bool EventControl()
    {
        // レビュー誘導判定.
        if (Data.GetReView() == 0)
        {
            // The review prompt is shown at most once: it fires when no review flag is set and
            // dinosaur revival entry 4 reads 1, and SetReView is called before the prompt so it
            // cannot repeat.
            if (Data.GetDinosaurRevival(4) == 1)
            {
                Data.SetReView();

                Native.goReview();
            }
        }

        // Always false, so this never consumes the frame for ExecGame.
        return false;
    }

   /// <summary>
   /// プレイヤーコントロール.
   /// </summary>
    static bool PlayerControl()
    {
        // Touch input takes precedence over the mouse. Exactly one touch is passed to the player;
        // two or more touches give false and count as no touch. The left mouse button is checked
        // only when there are no touches.
        bool flg = false;

        Vector2 vpos = Vector3.zero;
        if (Input.touchCount > 0)
        {
            if (Input.touchCount == 1)
            {
                vpos = Input.GetTouch(0).position;
                flg = m_KumaControl.FieldTouch(vpos);
            }
        }
        else if (Input.GetMouseButton(0))
        {
            vpos.x = Input.mousePosition.x;
            vpos.y = Input.mousePosition.y;
            flg = m_KumaControl.FieldTouch(vpos);
        }

        // Any frame without a handled touch calls TouchNone, so the player is told when the input
        // stops.
        if (flg == false)
        {
            m_KumaControl.TouchNone();
        }

        return flg;
    }

    /// <summary>
    /// マネージャーのアクティブ化.
    /// </summary>
    static void SetMainActiveManager(bool active)
    {
        // Managers that only run on the main field; each is skipped if it was not found in Awake.
        if( m_DinosaurManager ) { m_DinosaurManager.SetActive( active ); }
        if( m_FishManager ) { m_FishManager.SetActive( active ); }
        if( m_InsectManager ) { m_InsectManager.SetActive( active ); }
        if (m_EnvSoundManager) { m_EnvSoundManager.SetActive(active); }
    }

    /// <summary>
    /// マネージャーのアクティブ化.
    /// </summary>
    static void SetActiveManager( bool active )
    {
        // Managers that are active on every field; ENTRANCE_02 turns them off and FILED_BUILD_02
        // turns them back on.
        if( m_CameraManager ) { m_CameraManager.SetActive( active ); }
        if( m_LightManager ) { m_LightManager.SetActive( active ); }
        if( m_EntranceManager ) { m_EntranceManager.SetActive( active ); }
        if( m_TutorialManager ) { m_TutorialManager.SetActive( active ); }
        if( m_ItemManager ) { m_ItemManager.SetActive( active ); }
        if( m_FiledManager ) { m_FiledManager.SetActive( active ); }
    }

    /// <summary>
    /// ポーズの設定.
    /// </summary>
    static void SetPauseManager( bool pause )
    {
        // Used by ChangeScene to freeze or resume the player and every manager while a menu is
        // shown; the player is called without a null test.
        m_KumaControl.SetPause( pause );

        if( m_DinosaurManager ) { m_DinosaurManager.SetPause( pause ); }
        if( m_FishManager ) { m_FishManager.SetPause( pause ); }
        if( m_InsectManager ) { m_InsectManager.SetPause( pause ); }
        if( m_ItemManager ) { m_ItemManager.SetPause( pause ); }
        if( m_EntranceManager ) { m_EntranceManager.SetPause( pause ); }
        if( m_FiledManager ) { m_FiledManager.SetPause( pause ); }
        if( m_CameraManager ) { m_CameraManager.SetPause( pause ); }
    }

    /// <summary>
    /// プレイヤー取得.
    /// </summary>
    static public KumaControl GetPlayer()
    {
        return m_KumaControl;
    }

    /// <summary>
    /// プレイヤーの頭部取得.
    /// </summary>
    static public Transform GetPlayerHead()
    {
        // Returns the child obj_a under the player's chr_null child, or null when the player or
        // either child is missing.
        Transform m_Base = null;
        if( m_KumaControl == null )
        {
            return null;
        }
        m_Base = m_KumaControl.transform.FindChild( "chr_null" );
        if( m_Base == null )
        {
            return null;
        }

        return m_Base.FindChild( "obj_a" );
    }

    /// <summary>
    /// プレイヤーの体部取得.
    /// </summary>
    static public Transform GetPlayerBody()
    {
        // Same lookup as GetPlayerHead but returns obj_b.
        Transform m_Base = null;
        if( m_KumaControl == null )
        {
            return null;
        }
        m_Base = m_KumaControl.transform.FindChild( "chr_null" );
        if( m_Base == null )
        {
            return null;
        }

        return m_Base.FindChild( "obj_b" );
    }

    /// <summary>
    /// フィッシュ取得.
    /// </summary>
    static public sFishManager GetFishManger()
    {
        return m_FishManager;
    }
    
    /// <summary>
    /// インセクト取得.
    /// </summary>
    static public sInsectManager GetInsectManger()
    {
        return m_InsectManager;
    }

    /// <summary>
    /// ダイナソー取得.
    /// </summary>
    static public sDinosaurManager GetDinosaurManger()
    {
        return m_DinosaurManager;
    }

    /// <summary>
    /// フィールド取得.
    /// </summary>
    static public sFiledManager GetFiledManager()
    {
        return m_FiledManager;
    }

    /// <summary>
    /// カメラマネージャー取得.
    /// </summary>
    static public sCameraManager GetCameraManager()
    {
        return m_CameraManager;
    }

    /// <summary>
    /// アイテムマネージャー取得.
    /// </summary>
    static public sItemManager GetItemManager()
    {
        return m_ItemManager;
    }

    /// <summary>
    /// エントランスマネージャー取得.
    /// </summary>
    static public sEntranceManager GetEntranceManager()
    {
        return m_EntranceManager;
    }

    /// <summary>
    /// チュートリアルマネージャー取得.
    /// </summary>
    static public sTutorialManager GetTutorialManager()
    {
        return m_TutorialManager;
    }

    /// <summary>
    /// 矢印取得.
    /// </summary>
    static public sArrow GetArrow()
    {
        return m_Arrow;
    }

    static public sFishingRod GetFishingRod()
    {
        return m_FishRod;
    }

    static public sFishingFloat GetFishingFloat()
    {
        return m_FishFloat;
    }

    /// <summary>
    /// プレイ中か？.
    /// </summary>
    static public bool IsGame()
    {
        // True only when the state is GAME, no request is pending and the player reports IsSafety.
        // For example, on the frame a warp queues ENTRANCE_00 this already returns false, although
        // the state is still GAME.
        if( m_State != STATE.GAME )
        {
            return false;
        }
        if( m_ReqState != STATE.NUM )
        {
            return false;
        }
        if( m_KumaControl.IsSafety() == false )
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// プレイ中か？.
    /// </summary>
    static bool IsGame( STATE state )
    {
        // Unlike the public overload, this checks the state passed in and ignores any pending
        // request.
        if( state != STATE.GAME )
        {
            return false;
        }
        if( m_KumaControl.IsSafety() == false )
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// メニュー遷移状態か.
    /// </summary>
    static public bool IsMenu( STATE state )
    {
        // True for the five menu states only; UI_DIALOG does not count as a menu.
        if (state == STATE.UI_COLLECTION ||
            state == STATE.UI_HELP ||
            state == STATE.UI_ITEM ||
            state == STATE.UI_MENU ||
            state == STATE.UI_SHOP)
        {
            return true;
        }

        return false;
    }

    static public void ChangeScene( int game )
    {
        // 0 resumes everything and returns to GAME; 1 pauses everything and parks the machine in
        // UI_MENU, whose Update case does nothing. Any other value only unpauses and requests no
        // state.
        if( game == 0 )
        {
            SetPauseManager( false );

            ReqNextState( STATE.GAME );
        }
        else if( game == 1 )
        {
            SetPauseManager( true );

            ReqNextState( STATE.UI_MENU );
        }
        else
        {
            SetPauseManager( false );
        }
    }

    static public void CheckAssets( sFiledManager.FILED_KIND filedKind )
    {
        // Does something only for the main field: it re-initializes and reloads insects, rebuilds
        // the dinosaur slots and reloads fish data.
        if( filedKind == sFiledManager.FILED_KIND.MAIN )
        {
            //掘り出し物インセクトの初期化状態.
            m_InsectManager.Initialize();
            m_InsectManager.DataLoad();

            // 恐竜は破棄.
            m_DinosaurManager.ReleaseSlot();
            m_DinosaurManager.LoadSlot(false);

            //魚のチェック.
            m_FishManager.DataLoad();
        }
    }

    /// <summary>
    /// ダイナソーチェック.
    /// </summary>
    static public void CheckDinosaur()
    {
        // Rebuilds the dinosaur slots only while the current field is the main field; here
        // LoadSlot is passed true, whereas CheckAssets passes false.
        if( m_NowFiledKind == sFiledManager.FILED_KIND.MAIN )
        {
            // 恐竜は破棄.
            m_DinosaurManager.ReleaseSlot();
            m_DinosaurManager.LoadSlot(true);
        }
    }

    static public STATE GetState()
    {
        return m_State;
    }

    static public STATE GetStateOld()
    {
        return m_OldState;
    }

    static public STATE GetStateReq()
    {
        return m_ReqState;
    }

    static public bool ReqNextState( STATE state )
    {
        // Rejects every request while a dialog state is current or requested, and also when
        // another request is already pending; the first accepted request in a frame wins and later
        // ones get false.
        if( m_State == STATE.UI_DIALOG || m_ReqState == STATE.UI_DIALOG )
        {
            return false;
        }

        if (m_ReqState != STATE.NUM)
        {
            return false;
        }

        m_ReqState = state;

        return true;
    }

    static bool InitEntrance( sFiledManager.BRANCH_NUMBER branch )
    {
        // Disables all 23 branch entrances first and then enables only the group of the given
        // branch (five each for A to C, four each for D and E). Any other branch, including NONE,
        // leaves all of them disabled. Always returns true.
        sEntranceManager m_Entrance = GetEntranceManager();

        m_Entrance.SetEnable( "Entrance005", false );
        m_Entrance.SetEnable( "Entrance010", false );
        m_Entrance.SetEnable( "Entrance011", false );
        m_Entrance.SetEnable( "Entrance012", false );
        m_Entrance.SetEnable( "Entrance013", false );
        m_Entrance.SetEnable( "Entrance006", false );
        m_Entrance.SetEnable( "Entrance018", false );
        m_Entrance.SetEnable( "Entrance019", false );
        m_Entrance.SetEnable( "Entrance020", false );
        m_Entrance.SetEnable( "Entrance021", false );
        m_Entrance.SetEnable( "Entrance007", false );
        m_Entrance.SetEnable( "Entrance026", false );
        m_Entrance.SetEnable( "Entrance027", false );
        m_Entrance.SetEnable( "Entrance028", false );
        m_Entrance.SetEnable( "Entrance029", false );
        m_Entrance.SetEnable( "Entrance008", false );
        m_Entrance.SetEnable( "Entrance034", false );
        m_Entrance.SetEnable( "Entrance035", false );
        m_Entrance.SetEnable( "Entrance036", false );
        m_Entrance.SetEnable( "Entrance009", false );
        m_Entrance.SetEnable( "Entrance040", false );
        m_Entrance.SetEnable( "Entrance041", false );
        m_Entrance.SetEnable( "Entrance042", false );

        if( branch == sFiledManager.BRANCH_NUMBER.CAVE_A )
        {
            m_Entrance.SetEnable( "Entrance005", true );
            m_Entrance.SetEnable( "Entrance010", true );
            m_Entrance.SetEnable( "Entrance011", true );
            m_Entrance.SetEnable( "Entrance012", true );
            m_Entrance.SetEnable( "Entrance013", true );
        }
        else if( branch == sFiledManager.BRANCH_NUMBER.CAVE_B )
        {
            m_Entrance.SetEnable( "Entrance006", true );
            m_Entrance.SetEnable( "Entrance018", true );
            m_Entrance.SetEnable( "Entrance019", true );
            m_Entrance.SetEnable( "Entrance020", true );
            m_Entrance.SetEnable( "Entrance021", true );
        }
        else if( branch == sFiledManager.BRANCH_NUMBER.CAVE_C )
        {
            m_Entrance.SetEnable( "Entrance007", true );
            m_Entrance.SetEnable( "Entrance026", true );
            m_Entrance.SetEnable( "Entrance027", true );
            m_Entrance.SetEnable( "Entrance028", true );
            m_Entrance.SetEnable( "Entrance029", true );
        }
        else if( branch == sFiledManager.BRANCH_NUMBER.CAVE_D )
        {
            m_Entrance.SetEnable( "Entrance008", true );
            m_Entrance.SetEnable( "Entrance034", true );
            m_Entrance.SetEnable( "Entrance035", true );
            m_Entrance.SetEnable( "Entrance036", true );
        }
        else if( branch == sFiledManager.BRANCH_NUMBER.CAVE_E )
        {
            m_Entrance.SetEnable( "Entrance009", true );
            m_Entrance.SetEnable( "Entrance040", true );
            m_Entrance.SetEnable( "Entrance041", true );
            m_Entrance.SetEnable( "Entrance042", true );
        }

        return true;
    }

    static public bool IsNowFiledKind()
    {
        // True only while the current field is the main field.
        return (m_NowFiledKind == sFiledManager.FILED_KIND.MAIN) ? true : false;
    }
}
