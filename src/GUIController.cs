    /*
     * Drives the game's interface from one persistent Unity component: the status gauges, the
     * collection lists for dinosaurs, fish, insects and gems, the equipment and shop lists, help
     * pages, options, dialogs, screen fades and tutorial pointers. Awake keeps only the first
     * instance and copies its inspector references into static fields so that static helpers can
     * reach them. Menu handlers check the fade and dialog state, ask sMenuManager to boot a menu,
     * count the scene change through startMenu, build list rows once and then load textures; the
     * back handlers undo this through finishMenu and ReleaseListItem. A prize or dialog picture is
     * requested by setting the static s_prizeKind and s_prizeId, and Update applies that request
     * in SetPrizeImage. The gauges are redrawn only when PlayerStatus differs from cached static
     * copies.
     */
    using System;
// ゲーム中ゅＵＩ関連制御クラス
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// A single scene-surviving component. Most static members dereference sInstance or the static
/// copies made in Awake without a null check, so they must not run before Awake.
/// </summary>
public class GUIController : MonoBehaviour {
    // シングルトン
    static GUIController sInstance = null;
    /// <summary>
    /// Static copies of the inspector dialogs, made in Awake, so that static IsDialog, OpenDialog
    /// and OpenMessageDialog work without an instance reference.
    /// </summary>
    static EZGUI_Dialog m_Dialog = null;
    static EZGUI_Dialog m_DialogMsg = null;
    public GUISTATE state;
	/// <summary>
	/// Reference resolution. ResolutionAdjustment compares the screen aspect ratio with
	/// BasedResolution.x / BasedResolution.y to scale the GUI horizontally.
	/// </summary>
	public Vector2 BasedResolution;		// 制作時の解像度
    /// <summary>
    /// Toggled by each ResolutionAdjustment call. The scaling runs only on calls that find this
    /// false.
    /// </summary>
    bool		mIsAdjustExecute;
    /// <summary>
    /// Parameter tables used by the list builders and texture loaders. Static helpers use
    /// ParamMan.Get() for the same kind of data.
    /// </summary>
    [SerializeField] public sParameterManager ParameterManager;
    
	public EZGUI_Dialog Dialog;
	public EZGUI_Dialog DialogMsg;
	
	public Material LocalizeMaterial;
	public Material HelpMaterial;
	public Material UraMaterial;
	public Material MenuBGMaterial;
	public Material TutPanelMaterial;
	
    public UIPanelManager PanelManager;
	public UIScrollList HelpScrollList;
	public UIScrollList[] HelpScrollLists;
    public GameObject BlankListItem;
    public GameObject FacePanel;
    public GameObject PrizeDetailPanel;
    public GameObject HelpPanel;
    public GameObject OptionPanel;
    public GameObject CollectionPanel;
    public GameObject FadeInPanel;
    public GameObject FadeOutPanel;

    public GameObject[]	HelpItem;
    /// <summary>
    /// Fixed at four slots, while the help loops run to HelpItem.Length. HelpItem must therefore
    /// hold at most four entries, or the index goes out of range.
    /// </summary>
    GameObject[] HelpItemPrefab = new GameObject[4];
    /// <summary>
    /// Holds the loaded help texture. A null value tells releaseHelpLocalizedMaterial that there is
    /// nothing to free.
    /// </summary>
    Texture2D HelpTexture2D = null;
    Texture2D CoinTexture2D = null;
	Texture2D MenuBGTexture2D = null;
	Texture2D TutPanelTexture2D = null;

    public GameObject DinoItemListPrefab;
    public UIScrollList DinoMenuScrollList;
    public GameObject FishItemListPrefab;
    public UIScrollList FishMenuScrollList;
    public UIScrollList InsectMenuScrollList;
    public GameObject[] GemLabelItemPrefab;
    public UIScrollList GemMenuScrollList;
    public GameObject EquipItemListPrefab;
    public UIScrollList EquipMenuScrollList;
    public GameObject ShopItemListPrefab;
    public UIScrollList ShopMenuScrollList;
    
    // Player Satatas
    public SpriteText   TextPlayerLevel;
    public SpriteText   TextPlayerExp;
    public UIProgressBar  GaugePlayerExp;
    public SpriteText   TextPlayerMoney;
    public SpriteText   TextPlayerStmach;
    public SpriteText   TextDinoCollectPer;
    public UIProgressBar GaugePlayerMoney;
    public UIProgressBar GaugePlayerStmach;
    public UIProgressBar GaugeDinoCollectPer;
    
    /// <summary>
    /// Static mirrors of the gauge fields, assigned in Awake. The static check*Gauge methods write
    /// through these.
    /// </summary>
    public static SpriteText   s_TextPlayerLevel;
    public static UIProgressBar  s_GaugePlayerExp;
    public static SpriteText   s_TextPlayerMoney;
    public static SpriteText   s_TextPlayerStmach;
    public static SpriteText   s_TextDinoCollectPer;
    public static UIProgressBar s_GaugePlayerMoney;
    public static UIProgressBar s_GaugePlayerStmach;
    public static UIProgressBar s_GaugeDinoCollectPer;

	public GameObject	EmotionEmptyStmach;
    public SpriteText   TextEmptyStmach;
    public static GameObject	s_EmotionEmptyStmach;

    public GameObject NewIconDino;
    private static GameObject s_NewIconDino;

    // 装備置き場
    int LastEquipNum;
    private Texture2D ImageOfEquipment;
    public UIButton   EquipImageFace;
    public UIButton   EquipImageMenu;

	float mLastHungryRate = 0.0f;
    // メッセージリスト
    private Stack mMessageList;
    GameObject  mMessage;
    
	// 獲得景品サムネイル関連
    public GameObject PrizeMessage;
	public GameObject PrizeMessageText;
 	
	public GameObject FeverMessage;
	
	public UIManager GUIManager; // ez gui manager
	
	// オプションGUI
	public UIStateToggleBtn  OptionSEButton;
	public UIStateToggleBtn  OptionBGMButton;
	public UIStateToggleBtn  OptionVibeButton;
	public UIStateToggleBtn  OptionWakeLockButton;
	
	// List Item Control
	ListItemDino[]  DinoListItemList;
	ListItemFish[]  FishListItemList;
	ListItemFish[]  InsectListItemList;
	ListItemFish[]  GemMenuListItemList;
	ListItemEquip[] EquipListItemList;
	ListItemShop[]  ShopListItemList;
	
	// Ending UI
	public bool isEnding = false;
	
	// Equipment Status
	public SpriteText TextEquipment;
	public SpriteText TextPlayerMoneyEquipMenu;
	public SpriteText TextEquipRemain;
	public SpriteText TextEquipName;
	public UIProgressBar GaugePlayerEquipHP;
	public UIProgressBar GaugeFaceEquipHP;
	
	// Dinosaur Equip Button
	public UIStateToggleBtn Slot01Button;
	public UIStateToggleBtn Slot02Button;
	public UIStateToggleBtn Slot03Button;
	
	// Tutorial Object
	public GameObject[] TutorialObjects;
	public GameObject TutoObjParent;
	
	static UIButton[] ChildrenButtons;
	
    public GameObject MapTargetCircle;
    
    public GameObject RateParent;
    public GameObject[] RateBase;
    public SpriteText[] RateLabel;
    public GameObject[] RateStar;
    public GameObject[] RateHeart;
    public SpriteText   RateCoinText;
    
    public UIButton DialogNormalBg;
    public UIButton[] DialogDinoMaps;
    public UIButton[] DialogItems;
    
    public static GameObject s_RateParent;
    public static GameObject[] s_RateBase;
    public static SpriteText[] s_RateLabel;
    public static GameObject[] s_RateStar;
    public static GameObject[] s_RateHeart;
    public static SpriteText   s_RateCoinText;
    
    public static UIButton   s_DialogNormalBg;
    public static UIButton[] s_DialogDinoMaps;
    public static UIButton[] s_DialogItems;
    
    GameObject[] ItemMenuIcons;
    
    // 購入用
    EquipmentParam.ID m_GetEquipNum;
    // 再生用
    DinosaurParam.ID m_RbDinoID;
    // 再生用タスク
    REBORNTASK      m_RebornTask;
    // 再生用タスク
    sGameManager.STATE   m_GameStateOld;

    //ムビプレカメラ
	private static GameObject ModelKuma = null;
	/// <summary>
	/// Per-slot models for the camera, sized by DinosaurParam.SlotMax. The slot passed to
	/// SetDinoObject or GetDinoObj must be below that size.
	/// </summary>
	private static GameObject[] ModelDino  = new GameObject[DinosaurParam.SlotMax];

	private static bool setKuma = false;
	private static bool[] setDino = new bool[DinosaurParam.SlotMax];
	
	/// <summary>
	/// Counts startMenu calls since the last finishMenu. finishMenu replays ChangeScene once per
	/// counted call and then resets the count to zero.
	/// </summary>
	static int m_RefMenuCount = 0;
    
    //コンプリート空白フィールド判定
    public bool AllFree = false;
    
    // EndingUI
    UIButton endButton;
	

    //リザルト景品獲得・ＵＩ/ダイアログ関連
	public float HungryMetorOffsetZ = 54f; //メータのｚ方向へのオフセット
	public float HungryMetorRotationRange = 108f; //ゲージの回転範囲
	public float HungryAnimationInterval = 2f;//スタミナゲージのアニメーションの更新間隔
	
	public bool showNormalEnd = true;

	/// <summary>
	/// Pending picture request. s_prizeKind equal to NUM means no kind is pending. s_prizeId equal
	/// to -1 means the request has already been applied or was cleared.
	/// </summary>
	public static int s_prizeId;
	public static ResourcesStrings.KIND s_prizeKind = ResourcesStrings.KIND.NUM;
	public static bool s_isPrizeGet;

	/// <summary>
	/// Last values written to the gauges. They start at -1 so that the first check of each gauge
	/// writes its text and value.
	/// </summary>
	private static int mPlayerLevel = -1;
	private static int mExp = -1;
	private static int mStomach = -1;
	private static int mMoney = -1;
	private static int mDinoCollect = -1;

	/// <summary>
	/// The texture shown in the prize or dialog image. It stays referenced after display until a
	/// new request or a (NUM, -1) request replaces it.
	/// </summary>
	private static Texture2D GetPrizeTexture = null;
	
    public UIButton   GetPrizeImage;
    public UIButton   CompFossilImage;
    public SpriteText GetPrizeNameText;
    public SpriteText GetPrizeSizeText;
    public UIButton   GetPrizeSizeCrown;
    public UIButton[] GetPrizeRate;
    public UIButton[] GetPrizeStmach;
    
    public UIButton   DialogPrizeImage;
    public SpriteText DialogPrizeNameText;
    public SpriteText DialogPrizeDescriptionText;
    public SpriteText[] DialogEquipMessageText;
    public UIButton[] DialogPrizeRate;
    public UIButton[] DialogPrizeStmach;
    
    
    public UIButton   CompMsgImage;
    public UIButton   CompMsgMaster;

    /// <summary>
    /// Dinosaur index from the last set-map tap. onPressDinoSlot01Button to onPressDinoSlot03Button
    /// write it into the chosen slot.
    /// </summary>
    int UISelectDinoKind = -1;
    /// <summary>
    /// One flag per TUTMSG value. A set flag makes SetTutorialMessageText skip that message. The
    /// flags are static, so they persist across instances; Awake resets them.
    /// </summary>
    static bool[] TutMsgFlag = new bool[(int)TUTMSG.NUM];
    
    // 昆虫・魚
    int m_InsectCntOld = -1;
    int m_FishCntOld = -1;

    //----------------------------------
    // public
    //----------------------------------
    /// <summary>
    /// GUIControllerシングルトンインスタンスを取得
    /// </summary>
    /// <returns>インスタンス</returns>
    public static GUIController Get() { return sInstance; }

    //----------------------------------
    // private
    //----------------------------------
    void Awake() {

    	// A duplicate from a reloaded scene removes itself, so the persistent original keeps
    	// control.
    	if( sInstance != null )
    	{
    		Destroy(gameObject);
    		return;
    	}
    	
    	GameObject obj;
    	
     	// Removes the MoreGames object unless both the device language and the target language are
     	// Japanese.
     	if(Property.language != SystemLanguage.Japanese || Property.targetLanguage!= SystemLanguage.Japanese ){
			obj = GameObject.Find("MoreGames"); 
			if (obj) Destroy(obj);
		}

		// On Awakeで処理するとScriptExecutionOrderが無効になっているので
		// テーブルを取得できない。よってスタートで実施する。
    	ChildrenButtons  = gameObject.GetComponentsInChildren<UIButton>();
    	// The instance is registered before the static copies below. DontDestroyOnLoad then keeps
    	// it and its child panels across scene loads.
    	sInstance = this;
    	DontDestroyOnLoad( gameObject );

    	loadLocalizedMaterial();
    	
		m_Dialog	 = Dialog;
		m_DialogMsg  = DialogMsg;
		
		s_RateParent = RateParent;
		s_RateBase = RateBase;
		s_RateLabel = RateLabel;
		s_RateStar = RateStar;
		s_RateHeart = RateHeart;
		s_RateCoinText = RateCoinText;
		
		s_DialogNormalBg = DialogNormalBg;
		s_DialogDinoMaps = DialogDinoMaps;
		s_DialogItems = DialogItems;

        s_NewIconDino = NewIconDino;
    	
     	s_TextPlayerLevel = TextPlayerLevel;
     	s_GaugePlayerExp = GaugePlayerExp;
     	s_TextPlayerMoney = TextPlayerMoney;
     	s_TextPlayerStmach = TextPlayerStmach;
     	s_TextDinoCollectPer = TextDinoCollectPer;
     	s_GaugePlayerMoney = GaugePlayerMoney;
     	s_GaugePlayerStmach = GaugePlayerStmach;
     	s_GaugeDinoCollectPer = GaugeDinoCollectPer;
     	
     	s_EmotionEmptyStmach = EmotionEmptyStmach;

        // Fills the equipment name, image, money text and HP gauge from the saved excavation
        // equipment before any menu opens.
        assignEquipState(Data.GetExcavationEquip());
        
        // プレイヤー格納
        GameObject modelKuma = GameObject.FindWithTag("Player");
		// Registers the tagged Player object as the camera target and marks it as set.
		SetKumaObject(modelKuma);
		
		// ディノソー格納
		SetDinoObject(0, null);
		SetDinoObject(1, null);
		SetDinoObject(2, null);
		
		// ラベル設定
		RateLabel[0].Text = GameString.GetString("Dialog_RateRareity");
		RateLabel[1].Text = GameString.GetString("Dialog_RateStmach");
		RateLabel[2].Text = GameString.GetString("Dialog_RatePrice");
		
		// チュートリアルオブジェ初期化
		for(int i = 0; i < TutorialObjects.Length; i++)
		{
			if(TutorialObjects[i] != null)
			{
				TutorialObjects[i].SetActiveRecursively(false);
			}
		}
		
	 	// Exp runs first because checkStomachGauge reads mPlayerLevel, which checkExpGauge sets.
	 	checkExpGauge();
		checkStomachGauge();
		checkDinoRatioGauge();
		checkMoneyNum();

        m_RbDinoID = DinosaurParam.ID.NONE;
        m_RebornTask = REBORNTASK.WAIT;
       
		// Clears every one-shot tutorial message flag, so a new instance shows each message again.
		for(int i = 0; i < (int)TUTMSG.NUM; i++)
			TutMsgFlag[i] = false;


        // Cached here but not read by the methods shown.
        ItemMenuIcons = GUIMessageManager.GetItemMenuIcons();
    }
    // 開始
    public void Start() {
        // The message stack exists only from Start on. SetMessage calls made before Start find it
        // unset.
        mMessageList = new Stack();
        
        TextEmptyStmach.Text = GameString.GetString("Face_EmptyHungry");
        
	 	// Repeats the gauge refresh. The cached values make this a no-op unless PlayerStatus
	 	// changed since Awake.
	 	checkExpGauge();
        checkStomachGauge();
        checkDinoRatioGauge();
        checkMoneyNum();
        
        // Shows or hides the new-dinosaur icon for the saved fossil progress.
        CheckFossilComp();
        
        // No list textures are loaded at start, so ReleaseListItem and the Release*Image methods
        // skip their work until a loader sets these flags.
        loadDino = false;
        loadFish = false;
        loadInsect = false;
        loadMetal = false;
        loadEquip = false;
        
        sMenuManager.SetMinimapActive(false);
    }

    /// <summary>
    /// Static entry point that refreshes all gauges and the new-dinosaur icon from PlayerStatus and
    /// the save data.
    /// </summary>
    public static void CheckStatus(){
    	checkExpGauge();
        checkStomachGauge();
        checkDinoRatioGauge();
        checkMoneyNum();
        CheckFossilComp();
    }


	/// <summary>
	/// 解像度変更によりパラメータを調節する
	/// </summary>
	void ResolutionAdjustment() {
		// Works only on alternate calls. For a 960x640 base (1.5) on a 1136x640 screen (1.775),
		// scale.x is 1.775 / 1.5 ≈ 1.183, and every child that has OnResolutionAdjustment receives
		// that factor.
		if(mIsAdjustExecute == false) {
		    Vector3 scale = new Vector3( 1, 1.0f, 1.0f );
			scale.x = ((float)Screen.width / (float)Screen.height) / (BasedResolution.x / BasedResolution.y) ;
		    transform.localScale = scale;
		    BroadcastMessage( "OnResolutionAdjustment", scale.x, SendMessageOptions.DontRequireReceiver );
		    mIsAdjustExecute = true;
		}
		else
			mIsAdjustExecute = false;
	}
    
	public void loadLocalizedMaterial(){
		// Loads the fixed texture path into LocalizeMaterial. The path does not depend on the
		// language settings.
		Texture2D tex = (Texture2D)Resources.Load("LocalizeResource/GUILocalizedJpMaterial", typeof(Texture2D));
		LocalizeMaterial.mainTexture = tex;
	}
	
	/// <summary>
	/// Loads the single help texture and the prefabs Help/Help1 to Help/HelpN, where N is
	/// HelpItem.Length.
	/// </summary>
	public void loadHelpLocalizedMaterial(){
		if(!Property.release)	Debug.Log ("Help Load");
		HelpTexture2D = (Texture2D)Resources.Load("LocalizeResource/GUIHelpJpMaterial", typeof(Texture2D));
		HelpMaterial.mainTexture = HelpTexture2D;
		for(int i=0; i<HelpItem.Length; i++){
			HelpItemPrefab[i] = (GameObject)Resources.Load("Help/Help"+(i+1), typeof(GameObject));
		}
	}
	
	public void releaseHelpLocalizedMaterial(){
		// Returns at once when nothing is loaded, so repeated calls from the back buttons and the
		// panel-hide callback are harmless.
		if(HelpTexture2D == null)	return;
		for (int i = 0;i < HelpScrollLists.Length;i++) {
	        for (int j = 0;j < HelpScrollLists[i].Count;j++) {
	            HelpScrollLists[i].RemoveItem(0, true);
	        }
	        // Removes the page rows, then drops the prefab references and the texture so they can
	        // be collected by Common.GarbageCollection.
	        HelpScrollLists[i].ClearList(true);
		}
		for(int i=0; i<HelpItem.Length; i++){
			HelpItemPrefab[i] = null;
		}
		HelpMaterial.mainTexture = null;
		HelpTexture2D = null;
		if(!Property.release)	Debug.Log ("Help Release");
	}
	
	public void loadHelpLocalizedMaterial(int page){
		// Page indices are zero-based and paths are one-based. Page 0 loads
		// "LocalizeResource/GUIHelpJp1Material" and prefabs "Help/Help1_1", "Help/Help1_2" and so
		// on.
		HelpTexture2D = (Texture2D)Resources.Load("LocalizeResource/GUIHelpJp"+(page + 1)+"Material", typeof(Texture2D));
		HelpMaterial.mainTexture = HelpTexture2D;
		for(int i=0; i<HelpItem.Length; i++){
			GameObject preload = (GameObject)Resources.Load("Help/Help"+(page + 1)+"_"+(i+1), typeof(GameObject));
			// Stops at the first missing prefab. Slots after that keep whatever they held before.
			if(preload != null){
				HelpItemPrefab[i] = preload;
			}else	break;
		}
		
		for(int i=0; i<HelpItem.Length; i++){
			if(HelpItemPrefab[i] != null){
				HelpScrollLists[page].AddItem((GameObject)Instantiate(HelpItemPrefab[i]));
			}
		}
		// A blank item follows the page items, and the list scrolls back to the top.
		HelpScrollLists[page].AddItem((GameObject)Instantiate(BlankListItem));
		HelpScrollLists[page].ScrollToItem(0, 0.0f);
	}

	public static void loadMenuBG(){
		// Static, so it uses sInstance's fields. The release counterpart only drops the
		// references.
		sInstance.MenuBGTexture2D = (Texture2D)Resources.Load("LocalizeResource/menu_bg", typeof(Texture2D));
		sInstance.MenuBGMaterial.mainTexture = sInstance.MenuBGTexture2D;
	}
	
	public static void releaseMenuBG(){
		sInstance.MenuBGTexture2D = null;
		sInstance.MenuBGMaterial.mainTexture = null;
	}

	public static void loadTutorialPanel(){
		// Loads the opening panel texture. callTutorialPanel calls this after booting TUT_PANEL.
		sInstance.TutPanelTexture2D = (Texture2D)Resources.Load("LocalizeResource/opening", typeof(Texture2D));
		sInstance.TutPanelMaterial.mainTexture = sInstance.TutPanelTexture2D;
	}
	
	public static void releaseTutorialPanel(){
		sInstance.TutPanelTexture2D = null;
		sInstance.TutPanelMaterial.mainTexture = null;
	}

	private GameObject GetMessageCoin(int kind)
    {
        return null;
    }
    

	public void onPressDinoReborn( ref POINTER_INFO ptr ){

		// Ignored while a fade plays or for any pointer event other than a tap.
		if( IsFade() )			return;
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)	return;
        // Starts only when no revival is in progress. FadeOut returns false during a fade, so a
        // second tap cannot start another revival.
        if( m_RebornTask == REBORNTASK.WAIT && FadeOut() )
        {
            UIButton obj = (UIButton)ptr.targetObj;
            // Data holds the dinosaur index written by assignAchieveDinoList. It is remembered for
            // finishMenu(2) and passed to the revival call at once.
            m_RbDinoID = (DinosaurParam.ID)obj.Data;
            m_RebornTask = REBORNTASK.FADEOUT0;
        	// Hides the minimap target circle before the dinosaur is revived.
        	SetMiniMapTarget(null);
        	sGameManager.GetDinosaurManger().DinosaurRevival((DinosaurParam.ID)obj.Data);
        }
		// The sound plays on any tap that passes the first two checks, even when no revival
		// started.
		playEnterSE();
	}

	public void onPressDinoSetMap( ref POINTER_INFO ptr ){
		if( IsFade() )			return;
        if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )	return;
        UIButton obj = (UIButton)ptr.targetObj;
        // Queues the dinosaur picture first. SetPrizeImage then fills the dialog's name, image and
        // map background on the next Update.
        SetPrizeImageID(false, ResourcesStrings.KIND.DINO, (int)obj.Data);
        
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, "Dino", "Dino Description." );
		// Remembers the dinosaur so that the slot buttons in this dialog can assign it.
		UISelectDinoKind = (int)obj.Data;
		
		playEnterSE();
	}
	
	// ----------------------------
	// 図鑑リストアイテム関数
	// ----------------------------
	public void onPressFishItem( ref POINTER_INFO ptr ){

		if( IsFade() )			return;
        if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )	return;
		// Collection taps are ignored while a dialog is up, so a second tap cannot replace the
		// open dialog's content.
		if(IsDialog())			return;

        // Data is the fish id, row * 3 + column, set in DeployCollectionListItemFish.
        UIButton obj = (UIButton)ptr.targetObj;
		SetPrizeImageID(false, ResourcesStrings.KIND.FISH, (int)obj.Data);
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, "Fish Name", "Fish Description.");
		
		playEnterSE();
	}

	public void onPressInsectItem( ref POINTER_INFO ptr ){
		
		if( IsFade() )			return;
        if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )	return;
		if(IsDialog())			return;

        UIButton obj = (UIButton)ptr.targetObj;
		SetPrizeImageID(false, ResourcesStrings.KIND.INSECT, (int)obj.Data);
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, "Insect Name", "Insect Description." );
		
		playEnterSE();
	}
	
	public void onPressGemItem( ref POINTER_INFO ptr ){

		if( IsFade() )			return;
        if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )	return;
		if(IsDialog())			return;

        UIButton obj = (UIButton)ptr.targetObj;
		SetPrizeImageID(false, ResourcesStrings.KIND.METAL, (int)obj.Data);
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, "Gem Name", "Gem Description." );
		
		playEnterSE();
	}

    private void DeployCollectionListItem() {
    }
    private void DeployCollectionListItemDino() {
    	// Builds rows once. Later calls return until ReleaseListItem sets the array back to null.
    	if(DinoListItemList != null)  	return;
    	int count_i = 0;
        // ディノリスト群
        DinoListItemList = new ListItemDino[ParameterManager.DinosaurPrm.Length];
        for (int i = 0; i < ParameterManager.DinosaurPrm.Length; i++ )
		{
			GameObject listItem = (GameObject)Instantiate(DinoItemListPrefab);
			ListItemDino smp = listItem.GetComponent<ListItemDino>();
			
			UIButton thbObjt = smp.thumb_u;
			thbObjt.renderer.material.SetTextureScale("_MainTex", new Vector2( 1.0f, 1.0f ));	// 使わなくとも一応
			// コンテナ追加
        	listItem.GetComponent<UIListItemContainer>().MakeChild(thbObjt.gameObject);
        	DinoListItemList[count_i] = smp;
            count_i++;
            
        	DinoMenuScrollList.AddItem(listItem);
		}
    }
    
    private void DeployCollectionListItemFish() {
    	int count_i = 0;
    	if(FishListItemList != null)  	return;
        // 魚リスト群
        FishListItemList = new ListItemFish[ParameterManager.FishPrm.Length/3];
        // 三匹で一つ
        for (int i = 0; i < ParameterManager.FishPrm.Length/3; i++)
        {
			GameObject listItem = (GameObject)Instantiate(FishItemListPrefab);
			ListItemFish smp = listItem.GetComponent<ListItemFish>();

            //UIButtonに魚の始点終点を格納するように記述しておく
            for (int j = 0; j < 3; j++) {        //全長

				UIButton thbObj = smp.thumb_u[j];
				// コールバック追加
	            thbObj.SetInputDelegate( onPressFishItem );
	            // Data is set before the bound check. For row 2, column 1 it is 7, which
	            // onPressFishItem uses as the fish id.
	            thbObj.Data = (i*3)+j;		// 魚のタグ
	            
	            if((i*3)+j >= ParameterManager.FishPrm.Length)	break;
	            thbObj.renderer.material.SetTextureScale("_MainTex", new Vector2( 1.0f, 1.0f ));	// 使わなくとも一応
	            
	            // コンテナ追加
	        	listItem.GetComponent<UIListItemContainer>().MakeChild(thbObj.gameObject);
            }
            FishListItemList[count_i] = smp;
            count_i++;
            FishMenuScrollList.AddItem(listItem);
        }
    }
    private void DeployCollectionListItemInsect() {
    	int count_i = 0;
    	if(InsectListItemList != null)  	return;
    	// 魚リスト群
        InsectListItemList = new ListItemFish[ParameterManager.InsectPrm.Length/3];
        // 三匹で一つ
        for (int i = 0; i < ParameterManager.InsectPrm.Length/3; i++)
        {
			GameObject listItem = (GameObject)Instantiate(FishItemListPrefab);
			ListItemFish smp = listItem.GetComponent<ListItemFish>();

            //UIButtonに魚の始点終点を格納するように記述しておく
            for (int j = 0; j < 3; j++) {        //全長

				UIButton thbObj = smp.thumb_u[j];
				// コールバック追加
	            thbObj.SetInputDelegate( onPressInsectItem );
	            thbObj.Data = (i*3)+j;		// 魚の番号
	            
	            if((i*3)+j >= ParameterManager.InsectPrm.Length)	break;
	            
	            thbObj.renderer.material.SetTextureScale("_MainTex", new Vector2( 1.0f, 1.0f ));	// 使わなくとも一応

		        // コンテナ追加
		        listItem.GetComponent<UIListItemContainer>().MakeChild(thbObj.gameObject);
            }
            InsectListItemList[count_i] = smp;
            count_i++;
            InsectMenuScrollList.AddItem(listItem);
        }
    }

    private void DeployCollectionListItemGem() {
    	int count_i = 0;
    	if(GemMenuListItemList != null)  	return;
    	// 魚リスト群
        GemMenuListItemList = new ListItemFish[ParameterManager.PreciousMetalsPrm.Length/3];
        // 三匹で一つ
        for (int i = 0; i < ParameterManager.PreciousMetalsPrm.Length/3; i++)
        {
        	// 石のジャンル別の名前
        	if(i == 0)
        	{
				GameObject gemItemT  = (GameObject)Instantiate(GemLabelItemPrefab[0]);
				GemMenuScrollList.AddItem(gemItemT);
        	}else if(i == ParameterManager.PreciousMetalsPrm.Length/3/2)
        	{
				GameObject gemItemT = (GameObject)Instantiate(GemLabelItemPrefab[1]);
				GemMenuScrollList.AddItem(gemItemT);
        	}
        	
			GameObject listItem = (GameObject)Instantiate(FishItemListPrefab);
			ListItemFish smp = listItem.GetComponent<ListItemFish>();

            //UIButtonに魚の始点終点を格納するように記述しておく
            for (int j = 0; j < 3; j++) {        //全長

				UIButton thbObjT = smp.thumb_u[j];
				// コールバック追加
	            thbObjT.SetInputDelegate( onPressGemItem );
	            // Data is the gem index that onPressGemItem passes as a METAL prize id.
	            thbObjT.Data = (i*3)+j;		// 石の核
	            if((i*3)+j >= ParameterManager.PreciousMetalsPrm.Length)	break;
	            
	            thbObjT.renderer.material.SetTextureScale("_MainTex", new Vector2( 1.0f, 1.0f ));	// 使わなくとも一応

		        // コンテナ追加
		        listItem.GetComponent<UIListItemContainer>().MakeChild(thbObjT.gameObject);
            }
            GemMenuListItemList[count_i] = smp;
            count_i++;
            GemMenuScrollList.AddItem(listItem);
        }
    }
    
	/// <summary>
	/// Builds one equipment row per EquipmentParam.ID (NUM, 7) to match the seven onPressEquip*
	/// handlers, so it assumes EquipmentPrm has exactly seven entries.
	/// </summary>
	private void DeployListItemEquip() {
		int count_i = 0;
    	// Built once per deployment, like the other lists.
    	if(EquipListItemList != null){
			return;
    	}

		EquipListItemList = new ListItemEquip[(int)EquipmentParam.ID.NUM];

		for(int i = 0; i < (int)EquipmentParam.ID.NUM; i++){
			GameObject listItem = (GameObject)Instantiate(EquipItemListPrefab);
			
			ListItemEquip smp = listItem.GetComponent<ListItemEquip>();
			UIButton thbObj = smp.thumbEquip; // ここは装備の画像

			thbObj.renderer.material.SetTextureScale("_MainTex", new Vector2( 1.0f, 1.0f ));

	        listItem.GetComponent<UIListItemContainer>().MakeChild(thbObj.gameObject);
	        EquipListItemList[count_i] = smp;
	        // Each row sets its own localized text as soon as it is created.
	        EquipListItemList[count_i].SettingLocalizeText();
	        count_i++;
            EquipMenuScrollList.AddItem(listItem);
		}
		
		// Called on the first row only, after all rows exist.
		EquipListItemList[0].CheckMaxRate();
	}
	
	private void DeployListItemShop(SellItemParam.SELLGROUPE groupe) {
		int count_i = 0;
		int count_j = 0;

        // count_i walks SellItemList and can move ahead of the row index i, because a three-item
        // row consumes three consecutive entries. count_j numbers the buttons across all rows and
        // is the Data passed to sMenuManager.onPressItemButton.
        if(ShopListItemList != null)  	return;
			
        ShopListItemList = new ListItemShop[ParameterManager.SellItemList.Length];
	 	for (int i = 0; i < ParameterManager.SellItemList.Length; i++)
		{
			// Stops once every entry is used. This can happen before i reaches the array length,
			// and the remaining rows stay null.
			if(count_i >= ParameterManager.SellItemList.Length)	break;
			// Entries whose RMPrice is -1 are skipped, and their row slot stays null.
			// LoadShopImage and ReleaseShopImage check for that.
			if(ParameterManager.SellItemList[count_i].RMPrice == -1){
				count_i++;
				continue;
			}
			GameObject listItem = (GameObject)Instantiate(ShopItemListPrefab);
			ListItemShop smp = listItem.GetComponent<ListItemShop>();
			
			// Entries of kind NUM take their heading from the sell entry itself. Other entries use
			// the item table name when the item is found.
			ItemParam it = ParameterManager.GetItemList((int)ParameterManager.SellItemList[count_i].ItemParamKind);
            
            if(ParameterManager.SellItemList[count_i].ItemParamKind == ItemParam.KIND.NUM){
            	smp.labelName.Text =  ParameterManager.SellItemList[count_i].Headers[Property.LanguageIndex];
            }else if(it != null){
            	smp.labelName.Text =  it.Names[Property.LanguageIndex];
            }
			smp.labelDetail.Text =  ParameterManager.SellItemList[count_i].Descriptions[Property.LanguageIndex];
            
            smp.groupe = ParameterManager.SellItemList[count_i].Groupe;
            // itemid is the entry index at the start of the row. LoadShopImage uses it to find the
            // row's texture.
            smp.itemid = count_i;

            switch(ParameterManager.SellItemList[count_i].Groupe){
	            // Weapon and single-item rows use only the middle button, index 1. They consume
	            // one entry and one button number.
	            case SellItemParam.SELLGROUPE.WEAPON:
	            case SellItemParam.SELLGROUPE.ITEM_ONCE:
		            UIButton thbObj1 = smp.thumbItem[1];
		            thbObj1.SetInputDelegate( sMenuManager.onPressItemButton );
		            thbObj1.Data = count_j;
			        
			        thbObj1.renderer.material.SetTextureScale("_MainTex", new Vector2( 1.0f, 1.0f ));	// 使わなくとも一応
			        
			        smp.SetItemCount(1);
					smp.labelItemName[1].Text = ParameterManager.SellItemList[count_i].Names[Property.LanguageIndex];

		            // コンテナ追加
		        	listItem.GetComponent<UIListItemContainer>().MakeChild(thbObj1.gameObject);
		        	count_i++;
					count_j++;
	            break;
	            case SellItemParam.SELLGROUPE.ITEM_THREE:
            	// The three quantities shown depend on the item kind. Kinds not listed keep the
            	// prefab's counts.
            	switch(ParameterManager.SellItemList[count_i].ItemParamKind){
	            	case ItemParam.KIND.SCATTER:
	            		smp.SetItemCountAll(3,9,18);
	            	break;
	            	case ItemParam.KIND.HONEY:
	            		smp.SetItemCountAll(3,9,18);
	            	break;
	            	case ItemParam.KIND.NUTRITIONAL_DRINK:
	            		smp.SetItemCountAll(1,3,11);
	            	break;
            	}
	             // For example, with entry 0 a single item and entries 1 to 3 a three-item row,
	             // row 0 gets button 0, and row 1 gets buttons 1, 2 and 3, named from entries 1, 2
	             // and 3.
	             for (int j = 0; j < 3; j++) {        //全長

					UIButton thbObj = smp.thumbItem[j];
					// コールバック追加
		            thbObj.SetInputDelegate( sMenuManager.onPressItemButton );
		            thbObj.Data = count_j;
			        
			        thbObj.renderer.material.SetTextureScale("_MainTex", new Vector2( 1.0f, 1.0f ));	// 使わなくとも一応

		            // コンテナ追加
		        	listItem.GetComponent<UIListItemContainer>().MakeChild(thbObj.gameObject);
		        	
		        	smp.labelItemName[j].Text = ParameterManager.SellItemList[count_i].Names[Property.LanguageIndex];
		        	
		        	count_i++;
					count_j++;
	             }

	            break;
             }
			// Rows are stored by loop index, so skipped entries leave gaps rather than shifting
			// later rows.
			ShopListItemList[i] = smp;
            ShopMenuScrollList.AddItem(listItem);
		}
	}
	
    public void ReleaseListItem() {
        // Each category is released only if its textures were loaded. The images go first, because
        // the Release*Image methods need the row arrays, and then the rows are removed and the
        // arrays set to null.
        if (loadDino) {
        	ReleaseDinoImage();
	        if (DinoListItemList != null) {
	            for (int i = DinoMenuScrollList.Count, j = 0; j < i; j++) {
	                DinoMenuScrollList.RemoveItem(0, true);
	            }
	            DinoMenuScrollList.ClearList(true);
	            for (int i = 0; i < DinoListItemList.Length; i++) {
                	if(DinoListItemList[i] != null){
                        DinoListItemList[i] = null;
                	}
 	            }
        		DinoListItemList = null;
	        }
        	loadDino = false;
    	}
    	
        if (loadFish) {
        	// ReleaseFishImage checks and clears loadFish itself, so it must run while the flag is
        	// still set.
        	ReleaseFishImage();
	        if (FishListItemList != null) {
	            for (int i = FishMenuScrollList.Count, j = 0; j < i; j++) {
	                FishMenuScrollList.RemoveItem(0, true);
	            }
	            FishMenuScrollList.ClearList(true);
	            for (int i = 0; i < FishListItemList.Length; i++) {
                	if(FishListItemList[i] != null){
                        FishListItemList[i] = null;
                	}
 	            }
        		FishListItemList = null;
	        }
	        loadFish = false;
        }
        
        if (loadInsect) {
        	ReleaseInsectImage();
	        if (InsectListItemList != null) {
	            for (int i = InsectMenuScrollList.Count, j = 0; j < i; j++) {
	                InsectMenuScrollList.RemoveItem(0, true);
	            }
	            InsectMenuScrollList.ClearList(true);
	            for (int i = 0; i < InsectListItemList.Length; i++) {
                	if(InsectListItemList[i] != null){
                        InsectListItemList[i] = null;
                	}
 	            }
        		InsectListItemList = null;
	        }
	        loadInsect = false;
        }
        
        if (loadMetal) {
        	ReleaseGemImage();
	        if (GemMenuListItemList != null) {
	            for (int i = GemMenuScrollList.Count, j = 0; j < i; j++) {
	                GemMenuScrollList.RemoveItem(0, true);
	            }
	            GemMenuScrollList.ClearList(true);
	            for (int i = 0; i < GemMenuListItemList.Length; i++) {
                	if(GemMenuListItemList[i] != null){
                        GemMenuListItemList[i] = null;
                	}
 	            }
        		GemMenuListItemList = null;
         	}
         	loadMetal = false;
		}
		
		// The shop and equipment rows also have their components destroyed before the array is
		// dropped.
		if (loadShop) {
			ReleaseShopImage();
	        if (ShopListItemList != null) {
	            for (int i = ShopMenuScrollList.Count, j = 0; j < i; j++) {
	                ShopMenuScrollList.RemoveItem(0, true);
	            }
	            ShopMenuScrollList.ClearList(true);
	            for (int i = 0; i < ShopListItemList.Length; i++) {
                	if(ShopListItemList[i] != null){
                        Destroy(ShopListItemList[i]);
                        ShopListItemList[i] = null;
                	}
                    ShopListItemList[i] = null;
 	            }
        		ShopListItemList = null;
        	}
			loadShop = false;
		}
		
        if (loadEquip) {
        	ReleaseEquipImage();
	        if (EquipListItemList != null) {
	            for (int i = EquipMenuScrollList.Count, j = 0; j < i; j++) {
	                EquipMenuScrollList.RemoveItem(0, true);
	            }
	            EquipMenuScrollList.ClearList(true);
	            for (int i = 0; i < EquipListItemList.Length; i++) {
	            	if(EquipListItemList[i] != null){
                        Destroy(EquipListItemList[i]);
                        EquipListItemList[i] = null;
	            	}
 	            }
        		EquipListItemList = null;
        	}
			loadEquip = false;
        }
        
        // ヘルプのメモリ解放
        releaseHelpLocalizedMaterial();
    }
    
	/// <summary>
	/// Set by the matching Load*Image and cleared by Release*Image or ReleaseListItem. Start also
	/// resets them, except the shop flag.
	/// </summary>
	private bool loadDino = false;		// テクスチャ実体が存在するか(存在する時は破棄を行う事)
	private bool loadFish = false;		// テクスチャ実体が存在するか(存在する時は破棄を行う事
	private bool loadInsect = false;	// テクスチャ実体が存在するか(存在する時は破棄を行う事
	private bool loadMetal = false;		// テクスチャ実体が存在するか(存在する時は破棄を行う事
	private bool loadEquip = false;		// テクスチャ実体が存在するか(存在する時は破棄を行う事
	private bool loadShop = false;		// テクスチャ実体が存在するか(存在する時は破棄を行う事
    public void LoadDanceImage() {
    }
    public void ReleaseDanceImage() {
    }
    public void LoadPrizeImage() {
    }
    public void ReleasePrizeImage() {
    }

	public void LoadDinoImage() {

		// Sets the flag first so that ReleaseListItem cleans up even if loading stops partway. Row
		// colours, labels and buttons are set before any textures.
		loadDino = true;
		assignAchieveDinoList();
		
		UIButton thbObj;
		Texture2D tx;
		string tipass = string.Empty ;
		
        for (int i = 0; i < ParameterManager.DinosaurPrm.Length; i++ ) {
            // Textures are cached on the parameter entries and loaded only when missing.
            // Release*Image sets them back to null.
            if (ParameterManager.DinosaurPrm[i].Texture == null) {
				tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.DINO, (int)ParameterManager.DinosaurPrm[i].Id);
                ParameterManager.DinosaurPrm[i].Texture = (Texture2D)Resources.Load(tipass);
            }
            if (ParameterManager.DinosaurPrm[i].Texture == null)  continue;
            // Without rows, only textures that are already cached or just loaded remain. Nothing
            // is drawn.
            if (DinoListItemList == null)  break;
            if (DinoListItemList[i] == null)  continue;
            
            thbObj = DinoListItemList[i].thumb_u;
            // Thumbnail size is pixels / 25, so a 250x200 texture makes a 10x8 button.
            thbObj.width = ParameterManager.DinosaurPrm[i].Texture.width/25.0f;
            thbObj.height = ParameterManager.DinosaurPrm[i].Texture.height/25.0f;
            thbObj.SetPixelToUV(ParameterManager.DinosaurPrm[i].Texture);
            thbObj.SetTexture(ParameterManager.DinosaurPrm[i].Texture);
            
			for(int j=0; j<DinoListItemList[i].item_u.Length; j++){
				if(DinoListItemList[i].item_u[j]==null){
					Debug.LogWarning("Bone Tex Object is null.");
					continue;
				}
   	            // Each fossil part shows its own texture once at least one part is owned, or when
   	            // allFree is set. Otherwise it shows sMenuManager's question-mark texture.
   	            FossilParam fossil = ParameterManager.FossilPrm[(int)ParameterManager.DinosaurPrm[i].FossilId[j]];
				if( fossil.Texture == null ){
					tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.FOSSILS, (int)ParameterManager.DinosaurPrm[i].FossilId[j]);
					fossil.Texture = (Texture2D)Resources.Load(tipass);
				}

				thbObj = DinoListItemList[i].item_u[j];
	            if( Data.GetFossilParts(ParameterManager.DinosaurPrm[i].FossilId[j]) >= 1 || Property.allFree == true ){
		            tx = fossil.Texture;
				}else{ // for Release
					tx = sMenuManager.sQuestion;
				}
	            thbObj.SetPixelToUV(tx);
	            thbObj.SetTexture(tx);
			}
        }
	}

	public void ReleaseDinoImage() {
		// Without rows there is nothing to clear. The cached textures are kept in that case.
		if(DinoListItemList == null) 	return;
		// チュートリアルの機能開放で使用しているオブジェからrootを奪う。
		SetTutorialObjectPos((int)TUTOBJ.NONE, null, Vector3.zero, 0);
		
        // Clears the thumbnail, every fossil part and the question card of each row, then drops
        // the cached dinosaur and fossil textures.
        for (int i = 0; i < ParameterManager.DinosaurPrm.Length; i++ ) {
            UIButton thb = DinoListItemList[i].thumb_u;
            thb.Hide(true);
            thb.SetPixelToUV(null);
            thb.SetTexture(null);
            thb.gameObject.SetActiveRecursively(false);     //必要
            for(int j=0; j<DinoListItemList[i].item_u.Length; j++){
				thb = DinoListItemList[i].item_u[j];
	            thb.SetPixelToUV(null);
	            thb.SetTexture(null);
	            thb.gameObject.SetActiveRecursively(false);     //必要
	            ParameterManager.FossilPrm[ (int)ParameterManager.DinosaurPrm[i].FossilId[j] ].Texture = null;
			}
			
            thb = DinoListItemList[i].thumb_q;
            thb.gameObject.SetActiveRecursively(false);     //必要
            ParameterManager.DinosaurPrm[i].Texture = null;

        }
    }
    // 達成情報表示
    public void assignAchieveDinoList(){

		// Revival counts decide whether a card is complete. A count above zero reveals the card
		// and its name and hides the question card's collider.
		int Bcnt = 0;
		int[] Stts = null;
		
		Data.GetDinosaurStatus(ref Bcnt, ref Stts);
		
		UIButton thb;
		bool isCanRevival = true;
    	for(int i = 0; i < ParameterManager.DinosaurPrm.Length; i++)
    	{
    		if(DinoListItemList == null) 						break;
    		if(DinoListItemList[i] == null)  break;
			// A revival count of zero or less makes the card incomplete.
			isCanRevival = ( Data.GetDinosaurRevival(i) <= 0 ) ? false : true;
			
			if(Property.allFree || isCanRevival == true)
			{
				// 完成カード
				thb = DinoListItemList[i].thumb_u;
				thb.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
				
				// 謎カード
				thb = DinoListItemList[i].thumb_q;
				thb.SetColor(new Color(0, 0, 0, 0));
				thb.gameObject.GetComponent<BoxCollider>().enabled = false;

				DinosaurParam dinop  = ParameterManager.GetDinosaurParam(i);
				DinoListItemList[i].label.Text = dinop.Names[Property.LanguageIndex];
				// A completed card gets a revive button only when allFree is set. Every completed
				// card gets the set-map button.
				if(Property.allFree){
					DinoListItemList[i].SetButtonOnReborn(true);
					thb = DinoListItemList[i].reborn[1];
					thb.SetInputDelegate( onPressDinoReborn );	// 大事なのはこれだけ
					thb.Data = i; // 恐竜
				}else{
					DinoListItemList[i].SetButtonOnReborn(false);
				}
				DinoListItemList[i].SetButtonOnSetmap(true);
				thb = DinoListItemList[i].setmap[1];
				thb.SetInputDelegate( onPressDinoSetMap );	// 大事なのはこれだけ
				thb.Data = i; // 恐竜
				
			}
			else  // 未完成(描画は不要)
			{
				thb = DinoListItemList[i].thumb_u;
				thb.SetColor(new Color(0, 0, 0, 0.6f));
				
				thb = DinoListItemList[i].thumb_q;
				thb.SetColor(new Color(255, 255, 255, 255));
				thb.gameObject.GetComponent<BoxCollider>().enabled = true;

				DinoListItemList[i].label.Text = GameString.GetString("Name_Empty");

				// An incomplete card can be revived as soon as its fossil is complete, and it has
				// no set-map button.
				if(Data.GetFossilComplete((DinosaurParam.ID)i) > 0 || Property.allFree == true )
				{
					DinoListItemList[i].SetButtonOnReborn(true);
					thb = DinoListItemList[i].reborn[1];
					thb.SetInputDelegate( onPressDinoReborn );	// 大事なのはこれだけ
					thb.Data = i; // 恐竜
				}
				else
				{
					DinoListItemList[i].SetButtonOnReborn(false);
				}
				DinoListItemList[i].SetButtonOnSetmap(false);
				
				// During the summon tutorial, the pointer goes to the first row's revive button.
				// The offset (3, 0.5, -0.5) ends up at a local position of (2, -0.5, -1.0) after
				// the finger shift in SetTutorialObjectPos.
				if( i == 0 && Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_START) == 1
						   && Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_END  ) == 0      )
				{
					Vector3 offsetPos = Vector3.zero;
					offsetPos.x += 3.0f;
					offsetPos.y += 0.5f;
					offsetPos.z -= 0.5f;
					SetTutorialObjectPos((int)TUTOBJ.FINGER, DinoListItemList[i].reborn[1].transform, offsetPos, 0);
				}
			}
    	}
    }

    public void LoadFishImage() {   //二重ロード可能性あり
    	// Can run again without releasing first. Textures that are already cached are reused
    	// rather than loaded twice.
    	loadFish = true;
        assignAchieveFishList();
        UIButton thbObj;
        int id;
        string tipass = string.Empty ;
        for (int i = 0; i < ParameterManager.FishPrm.Length/3; i++) {		//全長
            for(int j = 0; j < 3; j++){
                id = (i*3)+j;
                if(id >= ParameterManager.FishPrm.Length) break;
                if (ParameterManager.FishPrm[id].Texture == null) {
					tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.FISH, id);
                    ParameterManager.FishPrm[id].Texture = (Texture2D)Resources.Load(tipass);
                }
                thbObj = FishListItemList[i].thumb_u[j];
                // Fish, insect, gem and shop thumbnails use pixels / 30. A 300x150 texture makes a
                // 10x5 button.
                thbObj.width = ParameterManager.FishPrm[id].Texture.width/30.0f;
                thbObj.height = ParameterManager.FishPrm[id].Texture.height/30.0f;
	            thbObj.SetPixelToUV(ParameterManager.FishPrm[id].Texture);
	            thbObj.SetTexture(ParameterManager.FishPrm[id].Texture);
            }
        }
    }
    public void ReleaseFishImage() {
    	// Returns when nothing is loaded. The flag is cleared before the work, so a second call
    	// does nothing.
    	if(loadFish == false)	return;
    	loadFish = false;
        for (int i = 0; i < ParameterManager.FishPrm.Length/3; i++) {		//全長
            for(int j = 0; j < 3; j++){
                if( i*3+j >= ParameterManager.FishPrm.Length )  break;
                UIButton thb = FishListItemList[i].thumb_u[j];
	            thb.SetPixelToUV(null);
	            thb.SetTexture(null);
        	    thb.gameObject.SetActiveRecursively(false);     //必要
            	thb = FishListItemList[i].thumb_q[j];
            	thb.gameObject.SetActiveRecursively(false);     //必要
	            ParameterManager.FishPrm[(i*3)+j].Texture = null;
            }
        }
    }
    public void assignAchieveFishList() {
		UIButton thb;
        int id;
		bool isCanRevival = false;

    	for(int i = 0; i < ParameterManager.FishPrm.Length/3; i++)
    	{
    		for(int j = 0; j < 3; j++){
                id = (i*3)+j;
				bool eflag = false;
				int mprize = 0;
				// eflag reports whether the fish has been caught. The prize value is read but not
				// used here.
				Data.GetFishCollection(id, ref eflag, ref mprize);
				isCanRevival = eflag;
				if(Property.allFree || isCanRevival == true)
				{
					// 完成カード
					thb = FishListItemList[i].thumb_u[j];
					thb.SetColor(new Color(255, 255, 255, 255));
						
					// 謎カード
					thb = FishListItemList[i].thumb_q[j];
					thb.SetColor(new Color(0, 0, 0, 0));
					thb.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
				else  // 未完成(描画は不要)
				{
					thb = FishListItemList[i].thumb_u[j];
					thb.SetColor(new Color(0, 0, 0, 0.6f));
						
					thb = FishListItemList[i].thumb_q[j];
					thb.SetColor(new Color(255, 255, 255, 255));
					thb.gameObject.GetComponent<BoxCollider>().enabled = true;

				}
				// Labels show one-based numbers with three digits. Id 6 becomes "No.007". The name
				// is shown only in the dialog.
				FishListItemList[i].label[j].Text = string.Format("No.{0:000}", id+1) ;
			}
    	}
    }
    public void LoadInsectImage() {   //二重ロードの可能性あり
    	loadInsect = true;
        assignAchieveInsectList();
        UIButton thbObj;
        int id;
        string tipass = string.Empty ;
        for (int i = 0; i < ParameterManager.InsectPrm.Length/3; i++) {		//全長
            for(int j = 0; j < 3; j++){
                id = (i*3)+j;
                if(id >= ParameterManager.InsectPrm.Length) break;
                if (ParameterManager.InsectPrm[id].Texture == null) {
					tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.INSECT, id);
                    ParameterManager.InsectPrm[id].Texture = (Texture2D)Resources.Load( tipass );
                }
                thbObj = InsectListItemList[i].thumb_u[j];
                // Unlike the fish and gem loaders, a missing insect texture leaves the thumbnail
                // unchanged instead of being sized.
                if(ParameterManager.InsectPrm[id].Texture != null){
                    thbObj.width = ParameterManager.InsectPrm[id].Texture.width/30.0f;
                    thbObj.height = ParameterManager.InsectPrm[id].Texture.height/30.0f;
		            thbObj.SetPixelToUV(ParameterManager.InsectPrm[id].Texture);
		            thbObj.SetTexture(ParameterManager.InsectPrm[id].Texture);
                }
            }
        }
    }
    public void ReleaseInsectImage() {
    	if(loadInsect == false)	return;
    	loadInsect = false;
        for (int i = 0; i < ParameterManager.InsectPrm.Length/3; i++) {		//全長
            for(int j = 0; j < 3; j++){
                if( i*3+j >= ParameterManager.InsectPrm.Length )  break;
                UIButton thb = InsectListItemList[i].thumb_u[j];
	            thb.SetPixelToUV(null);
	            thb.SetTexture(null);
        	    thb.gameObject.SetActiveRecursively(false);     //必要
            	thb = InsectListItemList[i].thumb_q[j];
            	thb.gameObject.SetActiveRecursively(false);     //必要
	            ParameterManager.InsectPrm[(i*3)+j].Texture = null;
            }
        }
    }
    public void assignAchieveInsectList() {
		UIButton thb;
        int id;
		bool isCanRevival = false;

    	for(int i = 0; i < ParameterManager.InsectPrm.Length/3; i++)
    	{
    		for(int j = 0; j < 3; j++){
                id = (i*3)+j;
                if(id >= ParameterManager.InsectPrm.Length) break;
                
				bool eflag = false;
				int mprize = 0;
				Data.GetInsectCollection(id, ref eflag, ref mprize);
				
				isCanRevival = eflag;
				
				if(Property.allFree || isCanRevival == true)
				{
					// 完成カード
					thb = InsectListItemList[i].thumb_u[j];
					thb.SetColor(new Color(255, 255, 255, 255));
						
					// 謎カード
					thb = InsectListItemList[i].thumb_q[j];
					thb.SetColor(new Color(0, 0, 0, 0));
					thb.gameObject.GetComponent<BoxCollider>().enabled = false;
				}
				else  // 未完成(描画は不要)
				{
					thb = InsectListItemList[i].thumb_u[j];
					thb.SetColor(new Color(0, 0, 0, 0.6f));
						
					thb = InsectListItemList[i].thumb_q[j];
					thb.SetColor(new Color(255, 255, 255, 255));
					thb.gameObject.GetComponent<BoxCollider>().enabled = true;

				}
				InsectListItemList[i].label[j].Text = string.Format("No.{0:000}", id+1) ;
			}
    	}
    }

    public void LoadGemImage() {		//二重ロードの可能性あり
    	loadMetal = true;
    	assignAchieveGemList();
        UIButton thbObj;
        int id;
        string tipass = string.Empty ;

        for (int i = 0; i < ParameterManager.PreciousMetalsPrm.Length/3; i++) {
            for(int j = 0; j < 3; j++){
            	id = (i*3)+j;
                if(id >= ParameterManager.PreciousMetalsPrm.Length) break;
                if (ParameterManager.PreciousMetalsPrm[id].Texture == null) {
					tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.METAL, id);
                    ParameterManager.PreciousMetalsPrm[id].Texture = (Texture2D)Resources.Load(tipass);
                }
                thbObj = GemMenuListItemList[i].thumb_u[j];
                thbObj.width = ParameterManager.PreciousMetalsPrm[id].Texture.width/30.0f;
                thbObj.height = ParameterManager.PreciousMetalsPrm[id].Texture.height/30.0f;
	            thbObj.SetPixelToUV(ParameterManager.PreciousMetalsPrm[id].Texture);
	            thbObj.SetTexture(ParameterManager.PreciousMetalsPrm[id].Texture);
            }
        }
    }

    public void ReleaseGemImage() {
    	if(loadMetal == false)	return;
    	loadMetal = false;
        for (int i = 0; i < ParameterManager.PreciousMetalsPrm.Length/3; i++) {		//全長
            for(int j = 0; j < 3; j++){
            	if( i*3+j >= ParameterManager.PreciousMetalsPrm.Length )  break;
            	UIButton thb = GemMenuListItemList[i].thumb_u[j];
	            thb.SetPixelToUV(null);
	            thb.SetTexture(null);
        	    thb.gameObject.SetActiveRecursively(false);     //必要
            	thb = GemMenuListItemList[i].thumb_q[j];
            	thb.gameObject.SetActiveRecursively(false);     //必要
	            ParameterManager.PreciousMetalsPrm[(i*3)+j].Texture = null;
            }
        }
    }
    public void assignAchieveGemList() {
		UIButton thb;
        int id;
		bool isCanRevival = false;

    	for(int i = 0; i < ParameterManager.PreciousMetalsPrm.Length/3; i++)
    	{
    		for(int j = 0; j < 3; j++){
                id = (i*3)+j;
                if(id >= ParameterManager.PreciousMetalsPrm.Length) break;
                
				// A non-zero ore flag counts as found. Found gems show their name, and others show
				// the empty-name string.
				isCanRevival = (Data.GetOreFlag((PreciousMetalsParam.ID)id) == 0) ? false : true;
				
				if(Property.allFree || isCanRevival == true)
				{
					// 完成カード
					thb = GemMenuListItemList[i].thumb_u[j];
					thb.SetColor(new Color(255, 255, 255, 255));
					
					// 謎カード
					thb = GemMenuListItemList[i].thumb_q[j];
					thb.SetColor(new Color(0, 0, 0, 0));
					thb.gameObject.GetComponent<BoxCollider>().enabled = false;
					
					GemMenuListItemList[i].label[j].Text = ParameterManager.PreciousMetalsPrm[id].Names[Property.LanguageIndex] ;
				}
				else  // 未完成(描画は不要)
				{
					thb = GemMenuListItemList[i].thumb_u[j];
					thb.SetColor(new Color(0, 0, 0, 0.6f));
						
					thb = GemMenuListItemList[i].thumb_q[j];
					thb.SetColor(new Color(255, 255, 255, 255));
					thb.gameObject.GetComponent<BoxCollider>().enabled = true;
					
					GemMenuListItemList[i].label[j].Text = GameString.GetString("Name_Empty");
				}
			}
    	}
    }
    
    /****************************************/
	// 装備画像を取得
    /****************************************/
 	public void LoadEquipImage() {
    	// Textures are loaded for every EquipmentPrm entry and placed on the row with the same
    	// index.
    	loadEquip = true;
		assignAchieveEquipList();
		
		UIButton thbObj;
        int id;
        string tipass = string.Empty ;

        for (int i = 0; i < ParameterManager.EquipmentPrm.Length; i++) {		//全長
           	id = i;
            if (ParameterManager.EquipmentPrm[id].Texture == null) {
				tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EQUIP, id);
                ParameterManager.EquipmentPrm[id].Texture = (Texture2D)Resources.Load(tipass);
            }
            thbObj = EquipListItemList[i].thumbEquip;
 	        // Equipment thumbnails use pixels / 38.
 	        thbObj.width = ParameterManager.EquipmentPrm[id].Texture.width/38.0f;
  	        thbObj.height = ParameterManager.EquipmentPrm[id].Texture.height/38.0f;
            thbObj.SetPixelToUV(ParameterManager.EquipmentPrm[id].Texture);
            thbObj.SetTexture(ParameterManager.EquipmentPrm[id].Texture);
        }
    }
    
    public void ReleaseEquipImage() {
    	if(loadEquip == false)	return;
		loadEquip = false;
        // Drops every cached equipment texture, even for rows that are missing.
        for (int i = 0; i < (int)EquipmentParam.ID.NUM; i++) {
	        ParameterManager.EquipmentPrm[i].Texture = null;
	        if(EquipListItemList[i] == null)	continue;
	        UIButton thb = EquipListItemList[i].thumbEquip;
			thb.SetPixelToUV(null);
			thb.SetTexture(null);
        	thb.gameObject.SetActiveRecursively(false);     //必要
        	
        	thb = EquipListItemList[i].thumbEquip;
        	thb.gameObject.SetActiveRecursively(false);     //必要
        }
    }
    
    public void SetCurrentEquipImage(int kind){
    	string tipass = string.Empty;
    	// Loads before checking kind, so -1 also goes through the path lookup. A missing texture
    	// or a negative kind hides both equipment images by giving them zero size.
    	tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EQUIP, kind);
    	if(!Property.release)	Debug.Log(tipass);
    	ImageOfEquipment = (Texture2D)Resources.Load(tipass);
    	if(ImageOfEquipment == null || kind < 0)
    	{
    	
	    	UIButton thb = EquipImageFace;
	 	    thb.width = 0;
	  	    thb.height = 0;
	        thb.SetPixelToUV(null);
	        thb.SetTexture(null);
	        
	    	thb = EquipImageMenu;
	 	    thb.width = 0;
	  	    thb.height = 0;
    		thb.SetPixelToUV(null);
    		thb.SetTexture(null);
    		
    	}else{
    	
	    	UIButton thb = EquipImageFace;
	 	    // The face and menu images use pixels / 40, so a 160x120 texture gives 4x3. The
	 	    // animation is stopped and restarted so the pulse plays again on every change.
	 	    thb.width = ImageOfEquipment.width/40.0f;
	  	    thb.height = ImageOfEquipment.height/40.0f;
	        thb.SetPixelToUV(ImageOfEquipment);
	        thb.SetTexture(ImageOfEquipment);
	        
	        thb.animation.Stop();
	         thb.animation.Play("UIScaleUpDownOnce");
	         
	    	thb = EquipImageMenu;
	 	    thb.width = ImageOfEquipment.width/40.0f;
	  	    thb.height = ImageOfEquipment.height/40.0f;
    		thb.SetPixelToUV(ImageOfEquipment);
    		thb.SetTexture(ImageOfEquipment);
    		
    		thb.animation.Stop();
    		thb.animation.Play("UIScaleUpDownOnce");
    	}
    }

	public void assignEquipState(EquipmentParam.ID id){
		// Money is shown as "current / max". assignAchieveEquipList relies on this call to
		// overwrite its own money text.
		TextPlayerMoneyEquipMenu.Text = PlayerStatus.GetMoney().ToString() + " / "+ PlayerStatus.MoneyMax;
		// A real id shows that item. Without one, the wood rod is shown when the player holds it,
		// because the wood rod may have no excavation id. Otherwise the name and image are
		// cleared.
		if((int)id > -1){
    		TextEquipName.Text = ParameterManager.GetEquipParam((int)id).Names[Property.LanguageIndex];
    		SetCurrentEquipImage((int)id);
		}else if(Data.GetPlayerEquipment() == KumaControl.EQUIP_KIND.EXCAVATION_WOOD_ROD){
			TextEquipName.Text = ParameterManager.GetEquipParam((int)EquipmentParam.ID.WOOD_ROD).Names[Property.LanguageIndex];
			SetCurrentEquipImage((int)EquipmentParam.ID.WOOD_ROD);
    	}else{
    		TextEquipName.Text = string.Empty;
    		SetCurrentEquipImage(-1);
		}
		assignEquipHPGauge(id);
	}
	
	public void assignEquipHPGauge(EquipmentParam.ID id)
	{
		float ratio = 0.0f;
		
		// The two rods always show a full gauge. Other gear shows hit points over durability, for
		// example 30 / 120 = 0.25. No equipment shows 0.
		if(Data.GetPlayerEquipment() == KumaControl.EQUIP_KIND.EXCAVATION_WOOD_ROD || Data.GetPlayerEquipment() == KumaControl.EQUIP_KIND.FISHING_ROD)
		{
			ratio = 1.0f;
		}
		else if((int)id > -1)
		{
		    ratio = (float)Data.GetEquipHitPoint(id) / (float)ParameterManager.GetEquipParam((int)id).DurablePoint;
		}
		else
		{
			ratio = 0.0f;
		}
		
		// Either gauge may be unassigned and is then skipped.
		if(GaugeFaceEquipHP != null)
			GaugeFaceEquipHP.Value = ratio;
		if(GaugePlayerEquipHP != null)
			GaugePlayerEquipHP.Value = ratio;
	}
	
	public void assignAchieveEquipList() {
	
    	// This plain money text is replaced by assignEquipState with "current / max" a few steps
    	// later.
    	TextPlayerMoneyEquipMenu.Text = PlayerStatus.GetMoney().ToString();

    	TextEquipment.Text = GameString.GetString("Menu_EquipmentLabel");
    	TextEquipRemain.Text = GameString.GetString("Menu_EquipRemain");
    	TextEquipName.Text = string.Empty;

    	EquipmentParam.ID equipId = EquipmentParam.ID.NONE;

    	// The saved excavation equipment decides both the header and which row's equip button
    	// stays disabled.
    	equipId = Data.GetExcavationEquip();
    	assignEquipState(equipId);
    	
    	
		UIButton thbObj;
    	for (int i = 0; i < (int)EquipmentParam.ID.NUM ; i++) {
			thbObj = EquipListItemList[i].thumbEquip;
			thbObj.SetColor(new Color(255, 255, 255, 255));
			
			//ListItemで名前を取得する処理を入れる。
            EquipListItemList[i].labelName.Text = ParameterManager.GetEquipParam(i).Names[Property.LanguageIndex];
            
            // 装備はボタンを付与しておく
            UIButton smp = EquipListItemList[i].EquipmentBtn[1]; // ボタンはTextIn部分
           	if(smp != null){
            	// EZGUI calls the button's method by name on this script, so these strings must
            	// match the handler names for indices 0 to 6.
            	smp.scriptWithMethodToInvoke = this;
            	// 現在の装備以外の場合はボタンを活性化する
            	if(((i != (int)Data.GetExcavationEquip())
            	&&  Data.GetEquipCount((EquipmentParam.ID)i) > 0) || Property.allFree == true){
            		if(i == 0)	smp.methodToInvoke = "onPressEquipFishingRod";
            		if(i == 1)	smp.methodToInvoke = "onPressEquipWoodRod";
            		if(i == 2)	smp.methodToInvoke = "onPressEquipShovelLow";
            		if(i == 3)	smp.methodToInvoke = "onPressEquipShovelHigh";
            		if(i == 4)	smp.methodToInvoke = "onPressEquipPickAxLow";
            		if(i == 5)	smp.methodToInvoke = "onPressEquipPickAxHigh";
            		if(i == 6)	smp.methodToInvoke = "onPressEquipDrill";
        			EquipListItemList[i].SetBtnActive_Equipment(true);
            	}
            	else{
            		smp.methodToInvoke = string.Empty;
        			EquipListItemList[i].SetBtnActive_Equipment(false);
            	}
            }
            
         	SellItemParam selldata = ParamMan.Get().GetSellItemList((int)ParamMan.Get().GetEquipParam(i).SellItemKind);
         	// 釣竿と木製の鍬はボタンを非表示にする
         	if(selldata != null){

                // The buy button is hidden for the two rods. Otherwise it shows when the item has
                // a real-money price or when the coins cover its coin price.
                if(i == (int)EquipmentParam.ID.WOOD_ROD || i == (int)EquipmentParam.ID.FISHING_ROD){
	            	EquipListItemList[i].SetBtnActive_GetEquip(false);
                }else if(selldata.RMPrice > 0 || PlayerStatus.GetMoney() >= selldata.CoinPrice){
	            	EquipListItemList[i].SetBtnActive_GetEquip(true);
                }else{
	            	EquipListItemList[i].SetBtnActive_GetEquip(false);
                }
	            EquipListItemList[i].GetEquipBtn[1].SetInputDelegate( onPressGetEquip );
	            EquipListItemList[i].GetEquipBtn[1].Data = i;
	            
	            // 価格が-1この時だけ表示しない
	            if(selldata.CoinPrice < 0){
	            	EquipListItemList[i].Price.Text = GameString.GetString("CoinPriceNone");
	            }else{
	            	EquipListItemList[i].Price.Text = string.Format(GameString.GetString("CoinPrice"),selldata.CoinPrice);
	            }
         	}else{
                if(i == (int)EquipmentParam.ID.WOOD_ROD || i == (int)EquipmentParam.ID.FISHING_ROD){
	            	EquipListItemList[i].SetBtnActive_GetEquip(false);
	            }
            	EquipListItemList[i].Price.Text = GameString.GetString("CoinPriceNone");
         	}

			EquipListItemList[i].EquipCountText.Text = "x" + Data.GetEquipCount((EquipmentParam.ID)i);
            EquipListItemList[i].SettingEquipRate(i);
		}
    	// スクロールリストに反映
    	EquipMenuScrollList.UpdateCamera();
	}
	
	
	public void onPressEquipFishingRod(){
		if( IsFade() )		return;
		if(!Property.release)	Debug.Log("onPressEquipFishingRod");
		// マスタの内容を書き換え、マスタ反映関数を実行
	    KumaControl player = sGameManager.GetPlayer();
	    if(player != null)
        	player.Equipment(KumaControl.EQUIP_KIND.FISHING_ROD, true);

        Data.SetPlayerEquipment ( KumaControl.EQUIP_KIND.FISHING_ROD );
        // The fishing rod does not update the last excavation equipment, unlike the digging tools.
        Data.SetExcavationEquip( EquipmentParam.ID.FISHING_ROD );

 	    assignAchieveEquipList();
 	    playEnterSE();
 	    // 装備変更の通知
 	    string str = string.Format(GameString.GetString("Dialog_EquipChange"),ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.FISHING_ROD).Names[Property.LanguageIndex]);
 	    GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, str);
 	}
	public void onPressEquipWoodRod(){
		if( IsFade() )		return;
		if(!Property.release)	Debug.Log("onPressEquipWoodRod");
		// マスタの内容を書き換え、マスタ反映関数を実行
	    KumaControl player = sGameManager.GetPlayer();
	    if(player != null)
        	player.Equipment(KumaControl.EQUIP_KIND.EXCAVATION_WOOD_ROD, true);

        Data.SetPlayerEquipment ( KumaControl.EQUIP_KIND.EXCAVATION_WOOD_ROD );
        Data.SetExcavationEquip( EquipmentParam.ID.WOOD_ROD );
        Data.SetLastExcavationEquip( EquipmentParam.ID.WOOD_ROD ) ;

	 	assignAchieveEquipList();
 	    playEnterSE();
 	    // 装備変更の通知
 	    string str = string.Format(GameString.GetString("Dialog_EquipChange"),ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.WOOD_ROD).Names[Property.LanguageIndex]);
 	    GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, str);
 	}
	public void onPressEquipShovelLow(){
		if( IsFade() )		return;
		if(!Property.release)	Debug.Log("onPressEquipShovelLow");
		// マスタの内容を書き換え、マスタ反映関数を実行
	    KumaControl player = sGameManager.GetPlayer();
	    if(player != null)
        	player.Equipment(KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_LOW, true);

		Data.SetPlayerEquipment ( KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_LOW );
        Data.SetExcavationEquip( EquipmentParam.ID.SHOVEL_LOW );
        Data.SetLastExcavationEquip( EquipmentParam.ID.SHOVEL_LOW ) ;
        
        EquipmentParam ep = ParameterManager.GetEquipParam((int)EquipmentParam.ID.SHOVEL_LOW);
        // A tool picked with zero hit points is refilled to its full durability when equipped. The
        // two rods skip this step.
        if(ep != null && Data.GetEquipHitPoint(EquipmentParam.ID.SHOVEL_LOW) ==0){
        	Data.SetEquipHitPoint(EquipmentParam.ID.SHOVEL_LOW, ep.DurablePoint);
        }

 	    assignAchieveEquipList();
 	    playEnterSE();
 	    // 装備変更の通知
 	    string str = string.Format(GameString.GetString("Dialog_EquipChange"),ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.SHOVEL_LOW).Names[Property.LanguageIndex]);
 	    GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, str);
	}
	public void onPressEquipShovelHigh(){
		if( IsFade() )		return;
		if(!Property.release)	Debug.Log("onPressEquipShovelHigh");
		// マスタの内容を書き換え、マスタ反映関数を実行
	    KumaControl player = sGameManager.GetPlayer();
	    if(player != null)
        	player.Equipment(KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_HIGH, true);

		Data.SetPlayerEquipment ( KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_HIGH );
        Data.SetExcavationEquip( EquipmentParam.ID.SHOVEL_HIGH );
        Data.SetLastExcavationEquip( EquipmentParam.ID.SHOVEL_HIGH ) ;
        
        EquipmentParam ep = ParameterManager.GetEquipParam((int)EquipmentParam.ID.SHOVEL_HIGH);
        if(ep != null && Data.GetEquipHitPoint(EquipmentParam.ID.SHOVEL_HIGH) ==0){
        	Data.SetEquipHitPoint(EquipmentParam.ID.SHOVEL_HIGH, ep.DurablePoint);
        }

 	    assignAchieveEquipList();
 	    playEnterSE();
 	    // 装備変更の通知
 	    string str = string.Format(GameString.GetString("Dialog_EquipChange"),ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.SHOVEL_HIGH).Names[Property.LanguageIndex]);
 	    GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, str);
	}
	public void onPressEquipPickAxLow(){
		if( IsFade() )		return;
		if(!Property.release)	Debug.Log("onPressEquipPickAxLow");
		// マスタの内容を書き換え、マスタ反映関数を実行
	    KumaControl player = sGameManager.GetPlayer();
	    if(player != null)
        	player.Equipment(KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_LOW, true);

		Data.SetPlayerEquipment ( KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_LOW );
        Data.SetExcavationEquip( EquipmentParam.ID.PICKAX_LOW );
        Data.SetLastExcavationEquip( EquipmentParam.ID.PICKAX_LOW ) ;
        
        EquipmentParam ep = ParameterManager.GetEquipParam((int)EquipmentParam.ID.PICKAX_LOW);
        if(ep != null && Data.GetEquipHitPoint(EquipmentParam.ID.PICKAX_LOW) ==0){
        	Data.SetEquipHitPoint(EquipmentParam.ID.PICKAX_LOW, ep.DurablePoint);
        }

 	    assignAchieveEquipList();
 	    playEnterSE();
 	    // 装備変更の通知
 	    string str = string.Format(GameString.GetString("Dialog_EquipChange"),ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.PICKAX_LOW).Names[Property.LanguageIndex]);
 	    GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, str);
	}
	public void onPressEquipPickAxHigh(){
		if( IsFade() )		return;
		if(!Property.release)	Debug.Log("onPressEquipPickAxHigh");
		// マスタの内容を書き換え、マスタ反映関数を実行
	    KumaControl player = sGameManager.GetPlayer();
	    if(player != null)
        	player.Equipment(KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_HIGH, true);

		Data.SetPlayerEquipment ( KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_HIGH );
        Data.SetExcavationEquip( EquipmentParam.ID.PICKAX_HIGH );
        Data.SetLastExcavationEquip( EquipmentParam.ID.PICKAX_HIGH ) ;
        
        EquipmentParam ep = ParameterManager.GetEquipParam((int)EquipmentParam.ID.PICKAX_HIGH);
        if(ep != null && Data.GetEquipHitPoint(EquipmentParam.ID.PICKAX_HIGH) ==0){
        	Data.SetEquipHitPoint(EquipmentParam.ID.PICKAX_HIGH, ep.DurablePoint);
        }

 	    assignAchieveEquipList();
 	    playEnterSE();
 	    // 装備変更の通知
 	    string str = string.Format(GameString.GetString("Dialog_EquipChange"),ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.PICKAX_HIGH).Names[Property.LanguageIndex]);
 	    GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, str);
	}
	public void onPressEquipDrill(){
		if( IsFade() )		return;
		if(!Property.release)	Debug.Log("onPressEquipDrill");
		// マスタの内容を書き換え、マスタ反映関数を実行
	    KumaControl player = sGameManager.GetPlayer();
	    if(player != null)
        	player.Equipment(KumaControl.EQUIP_KIND.EXCAVATION_DRILL, true);

		Data.SetPlayerEquipment ( KumaControl.EQUIP_KIND.EXCAVATION_DRILL );
        Data.SetExcavationEquip( EquipmentParam.ID.DRILL );
        Data.SetLastExcavationEquip( EquipmentParam.ID.DRILL ) ;
        
        EquipmentParam ep = ParameterManager.GetEquipParam((int)EquipmentParam.ID.DRILL);
        if(ep != null && Data.GetEquipHitPoint(EquipmentParam.ID.DRILL) ==0){
        	Data.SetEquipHitPoint(EquipmentParam.ID.DRILL, ep.DurablePoint);
        }


 	    assignAchieveEquipList();
 	    playEnterSE();
 	    // 装備変更の通知
 	    string str = string.Format(GameString.GetString("Dialog_EquipChange"),ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.DRILL).Names[Property.LanguageIndex]);
 	    GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, str);
	}
 
	public void LoadShopImage(){
    	loadShop = true;
		assignAchieveShopList();
		
		UIButton thbObj;
        int id;
        string tipass = string.Empty ;

		// id only counts entries to stop the loop early. Textures are chosen by each row's itemid.
		id = 0;
        for (int i = 0; i < ShopListItemList.Length; i++) {		//全長
        	if(id >= ParamMan.Get().SellItemList.Length)	break;
           	if(ShopListItemList[i] == null) { 
           		id++;
           		continue;
           	}
            if(ShopListItemList[i].itemid == -1) {
            	id++;
            	continue;
            }

			for(int j=0; j < 3 ; j++){
				// Three-item rows fill all three thumbnails. Other rows fill only the middle one,
				// index 1, matching DeployListItemShop.
				if(ShopListItemList[i].groupe != SellItemParam.SELLGROUPE.ITEM_THREE && j != 1)		continue;

	            // All thumbnails in a three-item row show the texture of the row's first entry.
	            Texture2D tx = ParameterManager.SellItemList[ShopListItemList[i].itemid].Texture;
	            
	            if (tx == null) {
					tipass = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.SELLITEM, ShopListItemList[i].itemid);
	                tx = ParameterManager.SellItemList[ShopListItemList[i].itemid].Texture = (Texture2D)Resources.Load(tipass);
	            }
	            
	            thbObj = ShopListItemList[i].thumbItem[j];
	 	        thbObj.width = tx.width/30.0f;
	  	        thbObj.height = tx.height/30.0f;
	            thbObj.SetPixelToUV(tx);
	            thbObj.SetTexture(tx);
	            id++;
           	}
        }
    }
    public void ReleaseShopImage() {
    	if(loadShop == false)	return;
    	loadShop = false;
        for (int i = 0; i < ShopListItemList.Length ; i++) {
			for(int j=0; j < 3 ; j++){
				// Null rows left by skipped entries are tested before any button is touched.
				if(ShopListItemList[i]){
					if(ShopListItemList[i].groupe != SellItemParam.SELLGROUPE.ITEM_THREE && j != 1)		continue;
	        		UIButton thb = ShopListItemList[i].thumbItem[j];
	        		if(thb){
			            thb.SetPixelToUV(null);
			            thb.SetTexture(null);
		        	    thb.gameObject.SetActiveRecursively(false);     //必要
		            	thb = ShopListItemList[i].thumbItem[j];
		            	thb.gameObject.SetActiveRecursively(false);     //必要
	        		}
				}
            }
            // Drops cached sell-item textures by row index.
            ParameterManager.SellItemList[i].Texture = null;
        }
    }
    public void assignAchieveShopList() {
	}
	
	public void assignAchieveList() {
	}
	
    public void Update() {
    	// The revival task and any pending prize picture are handled before input, so a dialog
    	// opened this frame has its content before Escape is checked.
    	ExecRebornTask();
    	SetPrizeImage();
    	if(Input.GetKeyDown(KeyCode.Escape))
    	{
			// Escape works in priority order: leave the prize detail, confirm an OK dialog,
			// confirm an OK message dialog, go back from a menu. Only outside release builds does
			// it open the debug menu.
			if(state == GUISTATE.DETAIL)
			{
				onPressPrizeDetailBackButton();
			}
    		else if(IsOpenDialog() && Dialog.GetButtonType() == EZGUI_Dialog.ButtonType.OK ){
    			Dialog.SetResult(EZGUI_Dialog.Result.OK);
    			Dialog.Terminate();
    		}else if(IsOpenMsgDialog() && DialogMsg.GetButtonType() == EZGUI_Dialog.ButtonType.OK ){
    			DialogMsg.SetResult(EZGUI_Dialog.Result.OK);
    			DialogMsg.Terminate();
    		}
    		else if(sMenuManager.IsMenu()){
				onPressBackButton();
			}else if(!Property.release){
				sMenuManager.BootMenu(eMENU_NUM.MENU_DEBUG, false);
				startMenu();
	        }
    	}
    	
    	// Gauges and pointers update only during play or while a game dialog is open.
    	if(!sGameManager.IsGame() && sGameManager.GetState() != sGameManager.STATE.UI_DIALOG)		return;
    	
    	checkExpGauge();
        checkStomachGauge();
        checkDinoRatioGauge();
        checkMoneyNum();
    	CheckFishInsect();
    	
    	sFiledManager filed = sGameManager.GetFiledManager();
    	SignBoardParam signParam = new SignBoardParam();
    	GameObject sign = filed.GetNearSignBoard(null, ParamMan.Get().SignBoardDis, ref signParam);
		sInsectManager insectManager = sGameManager.GetInsectManger();
		InsectControl  nearInsect = null;
		// The insect pointer is looked for only between the start and end of the insect tutorial.
		if(Data.GetTutorialFlag(sTutorialManager.FLAG.INSECT_START) == 1
		&& Data.GetTutorialFlag(sTutorialManager.FLAG.INSECT_END) == 0
		&& insectManager){
			nearInsect = insectManager.GetNearDistance(sGameManager.GetPlayer().transform.position, ParamMan.Get().SignBoardDis);
		}

		// A nearby active signboard takes priority over a nearby insect. The pointer shows only
		// while the player is safe.
		if(sign != null && sign.active == true && sign.tag == "Signboard" && sGameManager.GetPlayer().IsSafety())
		{
			SetTutorialObjectPos((int)TUTOBJ.SIGN_FINGER, sign.transform, new Vector3(0.0f, 0.5f, -1.0f), 0);
		}
		else if(nearInsect != null && nearInsect.IsAlive() && sGameManager.GetPlayer().IsSafety()){
			SetTutorialObjectPos((int)TUTOBJ.SIGN_FINGER, nearInsect.transform, new Vector3(0.0f, 0.0f, 0.0f), 0);
		}
		else
		{
			ClearSignBoardFinger();
		}
    }
    
    public void CheckFishInsect(){
    	// Runs only on the field kinds that IsNowFiledKind accepts and while the player is safe.
    	if(!sGameManager.IsNowFiledKind())	return;
    	if(!sGameManager.GetPlayer().IsSafety())	return;
		int count = -1;
		sFishManager fishManager = sGameManager.GetFishManger();
		count = fishManager.GetFishNum();
		// A message appears only when the count changes and reaches zero. For example, 3 to 2
		// shows nothing, and 1 to 0 shows the empty-fish text. The flags for these two messages
		// are reset, so they can show again.
		if(m_FishCntOld == -1){
			m_FishCntOld = count;
		}else if(count != m_FishCntOld){
			if(count <= 0){
				SetTutorialMessageText((int)TUTOBJ.MSGDLG_TEXT, (int)TUTMSG.TUTORIAL12);
			}
			m_FishCntOld = count;
		}
		
		sInsectManager insectManager = sGameManager.GetInsectManger();
		count = insectManager.InsectObjectCount();
		if(m_InsectCntOld == -1){
			m_InsectCntOld = count;
		}else if(count != m_InsectCntOld){
			if(count <= 0){
				SetTutorialMessageText((int)TUTOBJ.MSGDLG_TEXT, (int)TUTMSG.TUTORIAL13);
			}
			m_InsectCntOld = count;
		}
    }
    
    public void ExecRebornTask(){
    	switch(m_RebornTask)
    	{
    	case REBORNTASK.WAIT:
    		break;
    	// フェードアウト完了時
    	case REBORNTASK.FADEOUT0:
    		// Waits until both fade animations stop, then closes the current menu, clears the
    		// pointers and shrinks the GUI to zero size.
    		if( IsFade() ) break;
            sMenuManager.TermCurrentMenu(false);
            ClearFinger();
            ClearSignBoardFinger();
            transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
    		m_RebornTask = REBORNTASK.WAIT;
    		break;
    	}
    }
    
    private static void checkExpGauge() {
    	int level		  = PlayerStatus.GetLevel();
    	LevelParam levelP;
    	// Stays zero, so the gauge compares raw exp against the level's Exp.
    	int levelExpShownum  = 0;
    	
        // The level text and table are touched only when the level changed. A level missing from
        // the table stops the exp update.
        if(mPlayerLevel != PlayerStatus.GetLevel()) {
            mPlayerLevel = PlayerStatus.GetLevel();
            sInstance.TextPlayerLevel.Text = mPlayerLevel.ToString();
            levelP = ParamMan.Get().GetLevelParam(level);
            if(levelP == null){
            	Debug.Log("null level : " + mPlayerLevel);
            	if(mPlayerLevel != PlayerStatus.GetLevel()) {
	                mPlayerLevel = PlayerStatus.GetLevel();
	                s_TextPlayerLevel.Text = mPlayerLevel.ToString();		// 待っている間に戻らなれるとバグるかも
            	}
            	return;
            }
        }
        
        // Returns when exp is unchanged, so the level-up below can happen once per exp change.
        if(mExp == PlayerStatus.GetExp())	return;
        mExp = PlayerStatus.GetExp();
        
        int currentExp = mExp-levelExpShownum;
        int nextExp    = ParamMan.Get().GetLevelParam(level).Exp-levelExpShownum;
        // Surplus exp. If mExp is 130 and the level needs 100, the ratio is 1.3 and the surplus is
        // 30. The player gains a level, AddExp receives 30 and the level-up message is queued.
        int nextExplow = currentExp-nextExp;
        
        float ratio    = (float)currentExp / (float)nextExp ;
        
		if(s_GaugePlayerExp.Value != ratio)
		{
			s_GaugePlayerExp.Value = ratio;
		}
        if(nextExplow > 0)
        {
        	PlayerStatus.AddLevel();
        	PlayerStatus.AddExp(nextExplow);
        	GUIMessageManager.GetInstance().SetMessage(MSG_TYPE.MSG_LEVELUP);
        }
    }
    
    private static void checkStomachGauge() {
        if(mStomach == PlayerStatus.GetStomach())	return;
        mStomach = PlayerStatus.GetStomach();
        // Uses mPlayerLevel, so checkExpGauge must have run first. Stomach 25 out of 100 shows "25
        // / 100" and a 0.25 gauge.
        s_TextPlayerStmach.Text = mStomach.ToString()+" / "+ParamMan.Get().GetLevelParam(mPlayerLevel).HungryPoint;
        float ratio = (float)mStomach / (float)ParamMan.Get().GetLevelParam(mPlayerLevel).HungryPoint;
        s_GaugePlayerStmach.Value = ratio;
		// The hungry emote shows only at exactly zero stomach.
		if(mStomach == 0){
			// 空腹の表示
			s_EmotionEmptyStmach.SetActiveRecursively(true);
		}else{
			s_EmotionEmptyStmach.SetActiveRecursively(false);
		}
    }
    
    private static void checkDinoRatioGauge() {
    	int dinoNum = 0;
    	float dinoRatio = 0.0f;
    	for(int i = 0; i < ParamMan.Get().DinosaurPrm.Length; i++)
    	{
    		// The revival counts of all dinosaurs are added up.
    		dinoNum += Data.GetDinosaurRevival(i);
    	}

        if(mDinoCollect == dinoNum)	return;
        mDinoCollect = dinoNum;
    	// The percentage uses integer maths. A total of 5 over 18 entries gives 500 / 18 = 27,
    	// shown as "27%" with a 0.27 gauge.
    	dinoRatio = (dinoNum * 100) / ParamMan.Get().DinosaurPrm.Length;
        s_TextDinoCollectPer.Text = dinoRatio + "%";
        s_GaugeDinoCollectPer.Value = dinoRatio/100;
    }
    
    private static void checkMoneyNum() {
        if(mMoney == PlayerStatus.GetMoney())	return;
        mMoney = PlayerStatus.GetMoney();
        s_TextPlayerMoney.Text = mMoney.ToString()+" / "+ PlayerStatus.MoneyMax;
        // Money over MoneyMax gives the fill. The text shows both numbers.
        s_GaugePlayerMoney.Value =  (float)mMoney / PlayerStatus.MoneyMax;
    }

    public static void SetMessage(MESSAGETYPE message){
        GUIMessage newMessage = new GUIMessage();
        newMessage.MessageId = message;
        sInstance.mMessageList.Push(newMessage);
    }
    
    /// <summary>
    /// Queues a prize message carrying the prize id in AttributeId.
    /// </summary>
    public static void SetPrizeMessage(int PrizeID){

        GUIMessage newMessage = new GUIMessage();
        newMessage.MessageId = MESSAGETYPE.PRIZEGET;
        newMessage.AttributeId = PrizeID;
        sInstance.mMessageList.Push(newMessage);
    }
    
    public static bool GetActiveFeverMessage(){
    	return sInstance.FeverMessage.active;
    }
    
    public static void HideFeverMessage() {
    }
    public static void FeverCountUp() {
    }

    public static void HideFaceGUI() {
        sInstance.FacePanel.SetActiveRecursively(false);
    }
    public static void HideUI() {
    }
    public static bool FadeIn()
    {
        // Refuses while either fade animation plays. Otherwise it switches which fade panel is
        // active and returns true.
        if (IsFade()) return false;
        sInstance.FadeOutPanel.SetActiveRecursively(false);
        sInstance.FadeInPanel.SetActiveRecursively(true);
        return true;
    }
    public static bool FadeOut()
    {
        if (IsFade()) return false;
        sInstance.FadeOutPanel.SetActiveRecursively(true);
        sInstance.FadeInPanel.SetActiveRecursively(false);
        return true;
    }
    public static bool IsFade()
    {
        // A fade counts as running while either panel's animation is playing. Almost every handler
        // checks this first.
        if (sInstance.FadeInPanel.animation.isPlaying) return true;
        if (sInstance.FadeOutPanel.animation.isPlaying) return true;
        return false;
    }
    /***** ゲーム用ＧＵＩ *****/
    public static void GetExcavation(string name) {
    }
    public static bool IsGetExcavation() {
        return false;
    }
    /***** Endingの欄 *****/
	public static void ShowEndingGUI()
	{
	}
	public static void HideEndingGUI()
	{
	}


	
    public static void ShowFaceGUI() {
        sInstance.FacePanel.SetActiveRecursively(true);
    }
	/// <summary>
	///  画面遷移
	/// </summary>
	public void startMenu()
	{
		// Each call is counted so finishMenu can match it with one ChangeScene(mode) call.
		m_RefMenuCount++;
   		sGameManager.ChangeScene(1);
	}
	public void finishMenu(int mode){
   	 	// Three startMenu calls followed by finishMenu(0) call ChangeScene(0) three times. Mode 2
   	 	// also requests the summon of the revived dinosaur and clears its id.
   	 	for(int i=0; i<m_RefMenuCount; i++){
   			sGameManager.ChangeScene(mode);
		}
		m_RefMenuCount = 0;
		if(mode == 2)
		{
			sGameManager.ReqSamonDinosaur(m_RbDinoID);
			m_RbDinoID = DinosaurParam.ID.NONE;
    	}
   		state = GUISTATE.FACE;
    }
    
    public void onPressCollectionMenu() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// Opens only during play or while the UI menu state is active, and only if sMenuManager
		// accepts the boot.
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
   		if(sMenuManager.BootMenu(eMENU_NUM.MENU_COLLECTION, false) == false)		return;
        // Load
        startMenu();
        state = GUISTATE.COLLECTION;
        DeployCollectionListItem();
    }

    public void onPressBackCollectionButton() {
    	if(IsFade())		return;
		if(IsDialog())		return;
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_COLLECTION, true) == false)		return;

startMenu();
        state = GUISTATE.COLLECTION;
    }
    
    // ディノソーサブメニューへの遷移
    public void onPressDinoMenu() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// ゲーム中はどこから呼んでもいいが、やっぱりメニューは１つしか認めないわ。
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)									return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_COLLECTION)		return;
		}
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_COLLECTION_DINO, false) == false)		return;
        // Load
        startMenu();
        state = GUISTATE.COLLECTION;
        // The rows must exist before LoadDinoImage writes textures into them.
        DeployCollectionListItemDino();
        LoadDinoImage();
    }
    public void onPressBackDinoMenu() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_COLLECTION_DINO, true) == false)		return;

startMenu();
        state = GUISTATE.COLLECTION;
        DeployCollectionListItemDino();
        LoadDinoImage();
    }

	// 魚サブメニューへの遷移
    public void onPressFishMenu() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// ゲーム中はどこから呼んでもいいが、やっぱりメニューは１つしか認めないわ。
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)									return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_COLLECTION)		return;
		}
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_COLLECTION_FISH, false) == false)		return;
        // Load
        startMenu();
        state = GUISTATE.COLLECTION;
        DeployCollectionListItemFish();
        LoadFishImage();
    }
    // 虫サブメニューへの遷移
    public void onPressInsectMenu() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// ゲーム中はどこから呼んでもいいが、やっぱりメニューは１つしか認めないわ。
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)									return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_COLLECTION)		return;
		}
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_COLLECTION_INSECT, false) == false)		return;
        // Load
        startMenu();
        state = GUISTATE.COLLECTION;
		DeployCollectionListItemInsect();
        LoadInsectImage();
    }
    // メタルサブメニューへの遷移
    public void onPressMetalMenu() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// ゲーム中はどこから呼んでもいいが、やっぱりメニューは１つしか認めないわ。
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)									return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_COLLECTION)		return;
		}
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_COLLECTION_METAL, false) == false)		return;
        // Load
        startMenu();
        state = GUISTATE.COLLECTION;
		DeployCollectionListItemGem();
        LoadGemImage();
    }
    /////////////////
    //  ヘルプ系統  //
    /////////////////
    public void onPressHelpButton() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)								return;
			// Outside play, help may only open while the main menu, MENU_SYNTHE, is current.
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_SYNTHE)		return;
		} 
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_HELP, false) == false)		return;
        // Load
        onClickSound();
        startMenu();
        state = GUISTATE.HELP;
    }
    public void onPressBackHelpButton() {
		if( IsFade() )		return;
		if(IsDialog())		return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_HELP, false) == false)		return;

		// Releases any loaded help page before showing the help index again.
		releaseHelpLocalizedMaterial();
		
        // Load
        onClickSound();
        startMenu();
        state = GUISTATE.HELP;
    }
    public void onPressHelp0Button() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)								return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_HELP)		return;
		}
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_HELP_0, false) == false)		return;

		// Loads page 0's texture and appends its items. The list is scrolled to the top again
		// after the menu starts.
		loadHelpLocalizedMaterial(0);
		
        // Load
        onClickSound();
        startMenu();
        state = GUISTATE.HELP;
        HelpScrollLists[0].ScrollToItem(0, 0.0f);
    }
    public void onPressHelp1Button() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)								return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_HELP)		return;
		}
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_HELP_1, false) == false)		return;

		loadHelpLocalizedMaterial(1);
		
        // Load
        onClickSound();
        startMenu();
        state = GUISTATE.HELP;
        HelpScrollLists[1].ScrollToItem(0, 0.0f);
    }
    public void onPressHelp2Button() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)								return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_HELP)		return;
		}
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_HELP_2, false) == false)		return;
	    
		loadHelpLocalizedMaterial(2);
		
        // Load
        onClickSound();
        startMenu();
        state = GUISTATE.HELP;
        HelpScrollLists[2].ScrollToItem(0, 0.0f);
    }
    /////////////
    // 作成系  //
    /////////////
    public void onPressMenuButton() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// ゲーム中はどこからでもいいが、メニューはひとつしかいらない
		if(!sGameManager.IsGame())
		{
			return;
		}
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_SYNTHE, false) == false)		return;

        // Load
        startMenu();
        state = GUISTATE.MENU;
    }
    public void onPressBackMenuButton() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_SYNTHE, true) == false)		return;

        ReleaseListItem();
        onClickSound();
startMenu();
        state = GUISTATE.MENU;
    }
    public void onPressItemButton() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// ゲーム中はどこからでもいいが、メイン画面に状態を戻す事
		if(!sGameManager.IsGame())
		{
			return;
		}
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    // The item menu does not call startMenu. It is closed by onPressBackButtonMapAndItems,
	    // which does not call finishMenu, so the scene count stays balanced.
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_ITEM, false) == false)		return;
        // Load
        onClickSound();
        state = GUISTATE.ITEM;
    }

    public void onPressEquipButton() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		// ゲーム中はどこからでも以下略
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)								return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_SYNTHE)		return;
		}
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_EQUIP, false) == false)		return;

        // Load
        onClickSound();
// The equipment rows are built before their textures are loaded.
startMenu();
        DeployListItemEquip();
        LoadEquipImage();
        
        state = GUISTATE.EQUIP;
    }
    public void onPressOptionButton() {
		if( IsFade() )		return;
		if(IsDialog())		return;
		
		// ゲーム中はどこからでもOKだけどオプションは１つでしょ・・・（まだ）
		if(!sGameManager.IsGame())
		{
			if(sMenuManager.GetBootMenuCnt() == 0)								return;
			if(sMenuManager.GetCurrentMenuNum()  != eMENU_NUM.MENU_SYNTHE)		return;
		}
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_OPTION, false) == false)		return;

        // Load
        onClickSound();
startMenu();
bool tse = Data.GetSEEnable();	
bool tbg = Data.GetBgmEnable();
bool tvb = Data.GetVibrateEnable();
bool tsl =  Data.GetScreenLockEnable();

// Toggle states "On" and "Off" mirror the saved settings. onPressOptionToggleButton reads the same
// state names back.
if( tse == true )
    OptionSEButton.SetToggleState("On");
else
    OptionSEButton.SetToggleState("Off");

if( tbg == true )
    OptionBGMButton.SetToggleState("On");
else
    OptionBGMButton.SetToggleState("Off");

if( tvb == true )
    OptionVibeButton.SetToggleState("On");
else
    OptionVibeButton.SetToggleState("Off");

if( tsl == true )
    OptionWakeLockButton.SetToggleState("On");
else
    OptionWakeLockButton.SetToggleState("Off");
        playCancelSE();
        state = GUISTATE.OPTION;
    }
    
    
	/// <summary>
	/// アイテムメニューからの消防ボタン押下
	/// </summary>
    public void onPressItemDrinkButton() {
    	KumaControl player = sGameManager.GetPlayer();
    	if(IsFade())		return;
		if(!sGameManager.IsGame())	return;
		// The drink dialog opens only when the player can drink now. Honey and scatter open anyway
		// and just hide the use button.
		if(!sGameManager.GetPlayer().CheckUseDrink()) {
			return;
		}
		if(IsDialog())		return;
	    if(player.CheckUseDrink() == false){
	    	return;
	    }
        // The sell-item id is queued. SetPrizeImage maps it to the drink item and decides whether
        // the use button shows.
        SetPrizeImageID(false, ResourcesStrings.KIND.ITEM, (int)SellItemParam.KIND.NUTRITIONAL_DRINK_1 );
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, string.Empty, string.Empty );
        SetInvokeDialogUseItemButton(0);
		playEnterSE();
	}
    public void onPressItemHoneyButton() {
    	KumaControl player = sGameManager.GetPlayer();
    	if(IsFade())		return;
		if(!sGameManager.IsGame())	return;
		if(IsDialog())		return;
        SetPrizeImageID(false, ResourcesStrings.KIND.ITEM, (int)SellItemParam.KIND.HONEY_1 );
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, string.Empty, string.Empty );
	    if(player.CheckUseHoney()){
	        SetInvokeDialogUseItemButton(1);
	    }else{
	        SetInvokeDialogUseItemButton(-1);
	    }
		playEnterSE();
    }
    public void onPressItemMakieButton() {
    	KumaControl player = sGameManager.GetPlayer();
    	if(IsFade())		return;
		if(!sGameManager.IsGame())	return;
		if(IsDialog())		return;
        SetPrizeImageID(false, ResourcesStrings.KIND.ITEM, (int)SellItemParam.KIND.SCATTERS_FOODS_1 );
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, string.Empty, string.Empty );
	    if(player.CheckUseScatter()){
	        SetInvokeDialogUseItemButton(2);
	    }else{
	        SetInvokeDialogUseItemButton(-1);
	    }
		playEnterSE();
    }

	public void onPressDialogUseDrink() {
		if( IsFade() )		return;
		KumaControl player = sGameManager.GetPlayer();
	    // If the player exists and refuses, nothing changes. Otherwise one drink is removed, the
	    // item header is refreshed and the dialog closes with OK.
	    if(player != null && !player.ReqDrink())	return;

	    Data.AddDrinkFoodCount(-1);
        sMenuManager.assignHeader(eMENU_NUM.MENU_ITEM);

		Dialog.SetResult( EZGUI_Dialog.Result.OK );
		Dialog.Terminate();
		
		playEnterSE();
	}
	
	public void onPressDialogUseHoney() {
		if( IsFade() )		return;
		KumaControl player = sGameManager.GetPlayer();
	    if(player != null && !player.ReqHoney())	return;

	    Data.AddInsectFoodCount(-1);
        sMenuManager.assignHeader(eMENU_NUM.MENU_ITEM);

		Dialog.SetResult( EZGUI_Dialog.Result.OK );
		Dialog.Terminate();
		
		playEnterSE();
	}
	
	public void onPressDialogUseMakie() {
		if( IsFade() )		return;
		KumaControl player = sGameManager.GetPlayer();
	    if(player != null && !player.ReqScatter())	return;

	    Data.AddFishFoodCount(-1);
        sMenuManager.assignHeader(eMENU_NUM.MENU_ITEM);

		Dialog.SetResult( EZGUI_Dialog.Result.OK );
		Dialog.Terminate();

		playEnterSE();
	}

	public void SetInvokeDialogUseItemButton(int kind) {
		// Index 2 of the dialog buttons is the use button. SetDialogRate shows it only when the
		// Use argument is not -1 or 0.
		UIButton smp = DialogItems[2]; 	//このＩＤは変更してはいけないId
       	smp.scriptWithMethodToInvoke = this;
     	switch(kind){
     		case 0:	
      			smp.methodToInvoke = "onPressDialogUseDrink";
			break;
     		case 1:	
      			smp.methodToInvoke = "onPressDialogUseHoney";
			break;
     		case 2:	
      			smp.methodToInvoke = "onPressDialogUseMakie";
			break;
    		// Any other kind clears the method name, so tapping the button does nothing.
    		default:	
      			smp.methodToInvoke = string.Empty;
			break;
		}
	}
	
	public bool onPressMapButton() {	
		// Pressing map while the map is open goes back instead. The method returns true only when
		// the map menu actually boots.
		if(sMenuManager.GetCurrentMenuNum() == eMENU_NUM.MENU_MAP) {
			onPressBackButton();
			return false;
		}
		if( IsFade() )		return false;
		if(IsDialog())		return false;

		// Outside the accepted field kinds, the press plays the cancel sound and is refused.
		if(!sGameManager.IsNowFiledKind()) {
			playCancelSE();
			return false;
		}
		
		if(!sGameManager.IsGame()) {
			return false;
		}
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return false;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_MAP, false) == false)		return false;
        onClickSound();
        return true;
        
	}
	
	// おすすめゲームへ
	public void onPressMoreGamesButton() {
		if( IsFade() )		return;
		if(!sGameManager.IsGame()) {
			return;
		}
		Native.goDeveloperSite();
	}

    public void onPressTouchHere() {
    }

    // ディノソースロット設定系
    public void onPressDinosaurSlot01() {   //ディノ１
		if( IsFade() )		return;
			// GetFossilIndex picks the id to store. A result of -1 stores an empty slot and shows
			// "None".
			int id = Data.GetDinosaurSlot(0);
			int fs = Data.GetFossilIndex(id, true);
		if(id == fs && id != -1){
			id = -1;
		}
		Data.SetDinosaurSlot(0, (DinosaurParam.ID)fs);

		if(fs == -1){
			Slot01Button.spriteText.Text = "None";
		}else{
			Slot01Button.spriteText.Text = "Dinosaur " + fs;
		}
    }
    public void onPressDinosaurSlot02() {   //ディノ２
		if( IsFade() )		return;
			int id = Data.GetDinosaurSlot(1);
			int fs = Data.GetFossilIndex(id, true);
		if(id == fs && id != -1){
			id = -1;
		}
		Data.SetDinosaurSlot(1, (DinosaurParam.ID)fs);

		if(fs == -1){
			Slot02Button.spriteText.Text = "None";
		}else{
			Slot02Button.spriteText.Text = "Dinosaur " + fs;
		}
    }
    public void onPressDinosaurSlot03() {   //復元
		if( IsFade() )		return;
			int id = Data.GetDinosaurSlot(2);
			int fs = Data.GetFossilIndex(id, true);
		if(id == fs && id != -1){
			id = -1;
		}
		Data.SetDinosaurSlot(2, (DinosaurParam.ID)fs);

		if(fs == -1){
			Slot03Button.spriteText.Text = "None";
		}else{
			Slot03Button.spriteText.Text = "Dinosaur " + fs;
		}
    }
    // 恐竜図鑑上のスロット設定に必要
    public void onPressDinoSlot01Button() {
		if( IsFade() )		return;
       	// Stores the dinosaur from the last set-map tap into slot 0, then closes the dialog with
       	// OK.
       	Data.SetDinosaurSlot(0, (DinosaurParam.ID)UISelectDinoKind);
	    playEnterSE();
		Dialog.SetResult( EZGUI_Dialog.Result.OK );
		Dialog.Terminate();
    }
    public void onPressDinoSlot02Button() {
		if( IsFade() )		return;
       	Data.SetDinosaurSlot(1, (DinosaurParam.ID)UISelectDinoKind);
	    playEnterSE();
		Dialog.SetResult( EZGUI_Dialog.Result.OK );
		Dialog.Terminate();
    }
    public void onPressDinoSlot03Button() {
		if( IsFade() )		return;
       	Data.SetDinosaurSlot(2, (DinosaurParam.ID)UISelectDinoKind);
	    playEnterSE();
		Dialog.SetResult( EZGUI_Dialog.Result.OK );
		Dialog.Terminate();
    }

	// オプショントグル群
	public void onPressOptionToggleButton() {
		if( IsFade() )		return;
		onClickSound();
		// statename
		if(OptionSEButton.StateName == "On"){
			Data.SetSEEnable(1);
		}else{
			Data.SetSEEnable(0);
		}

		// Background music and environment sound are saved together, and all sound is paused or
		// resumed with them.
		if(OptionBGMButton.StateName == "On"){
			Data.SetBgmEnable(1);
			Data.SetEnvEnable(1);
			SoundManager.PauseAll(false);
		}else{
			SoundManager.PauseAll(true);
			Data.SetBgmEnable(0);
			Data.SetEnvEnable(0);
		}

		if(OptionVibeButton.StateName == "On"){
			Data.SetVibrateEnable(1);
		}else{
			Data.SetVibrateEnable(0);
		}
		
		// The wake-lock setting is saved and passed to the native screen-lock call.
		if(OptionWakeLockButton.StateName == "On"){
			Data.SetScreenLockEnable(1);
			Native.setScreenLockMode(true);
		}else{
			Data.SetScreenLockEnable(0);
			Native.setScreenLockMode(false);
		}
	}
	// コレクション画面がフェードアウトしたら、リスト用リソースを解除する。コレクションが消えるまえに実行しないようにすれば悪夢は起きない。
	public void onHideCollectionMenu( UIPanelBase panel, EZTransition transition ) {
		// Runs from the temporary transition callback and acts only once the panel is inactive, so
		// resources are freed after the hide transition.
		if(panel.gameObject.active == false){
			ReleaseDanceImage();
			ReleasePrizeImage();
		    Common.GarbageCollection();
		}
	}
	// ヘルプ画面がフェードアウトしたら、リスト用リソースを解除する。ヘルプが消えるまえに実行しないようにすれば悪夢は起きない。
	public void onHideHelpMenu( UIPanelBase panel, EZTransition transition ) {
		if(panel.gameObject.active == false){
			releaseHelpLocalizedMaterial();
		    Common.GarbageCollection();
		}
	}

	public void onPressFeverCandyButton() {
	}
	
	public void onPressDialogNo() {
	}
	
	public void onPressDialogYes() {
	}
	
	public void onPressShopButton() {
		if( IsFade() )		return;
		if(!(sGameManager.IsGame() || sGameManager.IsMenu(sGameManager.STATE.UI_MENU)))  return;
	    if(sMenuManager.BootMenu(eMENU_NUM.MENU_SHOP, false) == false)		return;
        // The group argument is not used by DeployListItemShop. The rows are built before the
        // images, and only then is the scene change counted.
        DeployListItemShop(SellItemParam.SELLGROUPE.NUM);
        LoadShopImage();
        startMenu();
        state = GUISTATE.SHOP;
    }
    
    public void onPressItemToShop(){
		if( IsFade() )		return;
		// Closes the open item dialog with OK before opening the shop.
		if( IsOpenDialog() )
		{
			Dialog.SetResult( EZGUI_Dialog.Result.OK );
			Dialog.Terminate();
		}
		onPressShopButton();
	}
	
    public void onPressEquipToShop(){
		if( IsFade() )		return;
		if( IsOpenDialog() )
		{
			Dialog.SetResult( EZGUI_Dialog.Result.OK );
			Dialog.Terminate();
		}
		onPressShopButton();
	}

	public void onPressGetEquipCoin(){
		if( IsFade() )		return;
		if( IsOpenDialog() ){
			Dialog.SetResult( EZGUI_Dialog.Result.OK );
			Dialog.Terminate();
		}
		
		// Depends on m_GetEquipNum from the preceding onPressGetEquip. The equipment table's Price
		// is taken from the money.
		EquipmentParam eq = ParameterManager.GetEquipParam((int)m_GetEquipNum);
		
		PlayerStatus.AddMoney(-eq.Price);
		
		// The first copy bought starts at full durability. Later copies only raise the count.
		if(Data.GetEquipCount(m_GetEquipNum) == 0){
			Data.SetEquipHitPoint(m_GetEquipNum, eq.DurablePoint);
		}
        Data.AddEquipCount(m_GetEquipNum, 1);
        // eff
        EquipListItemList[(int)m_GetEquipNum].EquipCountText.gameObject.animation.Play("UIEquipCountUp");
        EquipListItemList[(int)m_GetEquipNum].thumbEquip.gameObject.animation.Play("UIEquipCountUp");

		// Equips the purchase through the matching handler. An unknown id logs a warning and
		// returns before the save-data and tracking steps.
		switch(m_GetEquipNum){
			case EquipmentParam.ID.FISHING_ROD:	onPressEquipFishingRod();	break;	
			case EquipmentParam.ID.WOOD_ROD:	onPressEquipWoodRod();		break;
			case EquipmentParam.ID.SHOVEL_LOW:	onPressEquipShovelLow();	break;	
			case EquipmentParam.ID.SHOVEL_HIGH:	onPressEquipShovelHigh();break;
			case EquipmentParam.ID.PICKAX_LOW:	onPressEquipPickAxLow();	break;
			case EquipmentParam.ID.PICKAX_HIGH:	onPressEquipPickAxHigh();	break;
			case EquipmentParam.ID.DRILL:		onPressEquipDrill();		break;
			default:
				Debug.LogWarning("Equip : "+m_GetEquipNum);
				return;
		}
        Data.SetLastExcavationEquip(m_GetEquipNum);
        Data.SetExcavationEquip(m_GetEquipNum);
        assignAchieveEquipList();
        if(!Property.release)	Debug.Log("m_GetEquipNum : "+m_GetEquipNum);
        // The enum name is used in the path, so buying the drill tracks "/C/DRILL".
        Native.TrackPageView("/C/"+m_GetEquipNum);

	}

	public void onPressGetEquip( ref POINTER_INFO ptr ){

		if( IsFade() )				return;
        if( ptr.evt != POINTER_INFO.INPUT_EVENT.TAP )	return;
		if(IsOpenDialog())			return;

		// Data is the equipment index written by assignAchieveEquipList. It is queued as the
		// dialog picture and remembered for the coin purchase.
		UIButton tButton = (UIButton)ptr.targetObj; 	//このＩＤは変更してはいけないId
		SetPrizeImageID(false, ResourcesStrings.KIND.EQUIP, (int)tButton.Data );
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, string.Empty, string.Empty);
		playEnterSE();
		m_GetEquipNum = (EquipmentParam.ID)tButton.Data;
	}
	
	public void onPressPrizeDetailBackButton() {
		onClickSound();
		state = GUISTATE.COLLECTION;
	}

	public static bool callTutorialPanel(){
		if (IsFade()) return false;
		if(!sGameManager.IsGame())	return false;
	    // Opens the tutorial panel only during play and when no fade runs. Returns false if the
	    // menu cannot boot.
	    if(sMenuManager.BootMenu(eMENU_NUM.TUT_PANEL, false) == false)		return false;

		sInstance.startMenu();
		loadTutorialPanel();
		return true;
	}

	public void onPressBackButton() {
		if(IsFade())		return;
		if(IsDialog())		return;
		// Closes the menu, replays the counted scene changes with mode 0, then registers one-shot
		// callbacks so that the collection and help resources are freed after their panels finish
		// hiding.
		if(sMenuManager.TermCurrentMenu(true) == false)		return;
		onClickSound();
		finishMenu(0);
		CollectionPanel.GetComponent<UIPanel>().AddTempTransitionDelegate(  onHideCollectionMenu );
		HelpPanel.GetComponent<UIPanel>().AddTempTransitionDelegate(  onHideHelpMenu );
		// List rows and textures are freed at once. The new-dinosaur icon is refreshed because
		// progress may have changed inside the menu.
		ReleaseListItem();
    	CheckFossilComp();
		Common.GarbageCollection();
	}
	
	/// <summary>
	/// Same as onPressBackButton without the dialog check, sound, hide callbacks or icon refresh.
	/// </summary>
	public void onPressBackButtonSub() {
		if(IsFade())		return;
		if(sMenuManager.TermCurrentMenu(true) == false)		return;
		finishMenu(0);
		ReleaseListItem();
		Common.GarbageCollection();
	}
	/// <summary>
	/// Only closes the menu. The map and item menus do not call startMenu, so there is no scene
	/// count to undo.
	/// </summary>
	public void onPressBackButtonMapAndItems() {
		if(IsFade())		return;
		if(IsDialog())		return;
		if(sMenuManager.TermCurrentMenu(true) == false)		return;
	}
	
	private void onClickSound() {
	}
	
	public static void playEnterSE(){
		// Enter and cancel sounds are played by name at the global SE volume without looping.
		SoundManager.PlaySE( "SE_15", 0.0f, SoundManager.g_VolumeSE, false );
	}
	public static void playCancelSE(){
		SoundManager.PlaySE( "SE_16", 0.0f, SoundManager.g_VolumeSE, false );
	}
	
    public static void SetPresentImageID(ItemParam.KIND kind, ref string title, ref string message) {
		string MsgTexPath = string.Empty;
		string ItemName = string.Empty;
		
		// Consumables use the item table. Tools use the equipment table for both texture path and
		// name.
		switch(kind){
			case ItemParam.KIND.NUTRITIONAL_DRINK:
			case ItemParam.KIND.HONEY:
			case ItemParam.KIND.SCATTER:
				MsgTexPath = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.ITEM, (int)kind );
				ItemName = ParamMan.Get().GetItemList((int)kind).Names[Property.LanguageIndex];
			break;
			
			case ItemParam.KIND.SHOVEL_LOW:
				MsgTexPath = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EQUIP, (int)EquipmentParam.ID.SHOVEL_LOW );
				ItemName = ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.SHOVEL_LOW).Names[Property.LanguageIndex];
			break;
			case ItemParam.KIND.SHOVEL_HIGH:
				MsgTexPath = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EQUIP, (int)EquipmentParam.ID.SHOVEL_HIGH );
				ItemName = ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.SHOVEL_HIGH).Names[Property.LanguageIndex];
			break;
			
			case ItemParam.KIND.PICK_AX_LOW:
				MsgTexPath = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EQUIP,(int)EquipmentParam.ID.PICKAX_LOW);
				ItemName = ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.PICKAX_LOW).Names[Property.LanguageIndex];
			break;
			case ItemParam.KIND.PICK_AX_HIGH:
				MsgTexPath = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EQUIP,(int)EquipmentParam.ID.PICKAX_HIGH);
				ItemName = ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.PICKAX_HIGH).Names[Property.LanguageIndex];
			break;
			
			case ItemParam.KIND.DRILL:
				MsgTexPath = ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EQUIP,(int)EquipmentParam.ID.DRILL);
				ItemName = ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.DRILL).Names[Property.LanguageIndex];
			break;
		}
		
        GetPrizeTexture = null;
		GetPrizeTexture = (Texture2D)Resources.Load(MsgTexPath, typeof(Texture2D));
		if(!Property.release)	Debug.Log("Texture Pass : " + MsgTexPath);

		ItemParam item = ParamMan.Get().GetItemList((int)kind);

        // When the picture loads, the title, message and image are filled here, the rate rows and
        // action buttons are hidden, and the pending prize is cleared so SetPrizeImage does not
        // overwrite this content.
        if(GetPrizeTexture != null){

            title = GameString.GetString("Dialog_PresentHead");
            message = string.Format( GameString.GetString("Dialog_PresentItem"), ItemName);
            sInstance.DialogEquipMessageText[0].Text= string.Empty;
            sInstance.DialogEquipMessageText[1].Text = string.Empty;

            // Dialog pictures use pixels / 24.
            sInstance.DialogPrizeImage.width = GetPrizeTexture.width /24.0f;
            sInstance.DialogPrizeImage.height = GetPrizeTexture.height /24.0f;
            sInstance.DialogPrizeImage.SetPixelToUV(GetPrizeTexture);
            sInstance.DialogPrizeImage.SetTexture(GetPrizeTexture);
            SetDialogRate(-1,-1,-1,false,-1,-1);
            s_prizeKind = ResourcesStrings.KIND.NUM;
            s_prizeId = -1;
		}
        GetPrizeTexture = null;
	}
    public static void SetCompleteImageID(int id) {
    	// -1 clears both completion images and leaves no pending kind.
    	if(id == -1){
	        sInstance.CompMsgImage.SetPixelToUV(null);
	        sInstance.CompMsgImage.SetTexture(null);
	        sInstance.CompMsgMaster.SetPixelToUV(null);
	        sInstance.CompMsgMaster.SetTexture(null);
	        s_prizeKind = ResourcesStrings.KIND.NUM;
        }else	
        {
       	 	s_prizeKind = ResourcesStrings.KIND.COMPLETE;
        	s_prizeId = id;
        	// Each id has two textures, at id * 2 and id * 2 + 1. Id 3 loads entries 6 and 7.
        	Texture2D tex = (Texture2D)Resources.Load(ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.COMPLETE, id * 2), typeof(Texture2D));

	        // Sizes use integer division, so a 260-pixel-wide picture gives 20 and the master
	        // image gives 260 / 18 = 14.
	        sInstance.CompMsgImage.width  = tex.width /13;
	        sInstance.CompMsgImage.height = tex.height /13;
	        sInstance.CompMsgImage.SetPixelToUV(tex);
	        sInstance.CompMsgImage.SetTexture(tex);
	        
        	tex = (Texture2D)Resources.Load(ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.COMPLETE, id * 2 +1), typeof(Texture2D));
	        sInstance.CompMsgMaster.width  = tex.width /18;
	        sInstance.CompMsgMaster.height = tex.height /18;
	        sInstance.CompMsgMaster.SetPixelToUV(tex);
	        sInstance.CompMsgMaster.SetTexture(tex);
	        
        	tex =null;

        	// The request is cleared again before returning, so Update does not reuse it.
        	s_prizeKind = ResourcesStrings.KIND.NUM;
        	s_prizeId = -1;
        }
    }
    	
    public static void SetPrizeImageID(bool isPrizeGet, ResourcesStrings.KIND kind, int id){
        // Only records the request. SetPrizeImage applies it on the next Update when kind is not
        // NUM and id is not -1.
        s_prizeKind = kind;
        s_prizeId = id;
        s_isPrizeGet = isPrizeGet;
        
        if(!Property.release)	Debug.Log(s_prizeKind+"/"+s_prizeId+"/"+s_isPrizeGet);
        
        // The pair (NUM, -1) means clear. It also drops the held texture.
        if(kind == ResourcesStrings.KIND.NUM && id == -1)
        {
        	if(!Property.release)	Debug.Log("tex = null");
        	GetPrizeTexture = null;
        }
    }

	public void SetPrizeImage(){
      	if(s_prizeKind != ResourcesStrings.KIND.NUM && s_prizeId != -1){
      		// The -2 default becomes -1 through rate + 1 in SetDialogRate, which hides the stars
      		// for kinds that set no rarity.
      		int rate = -2;
      		int st = -1;
      		int price = -1;
      		string title = string.Empty;
      		string desc = string.Empty;
      		string equipMsg0 = string.Empty;
      		string equipMsg1 = string.Empty;
      		string sizeText = string.Empty;
      		bool isDino = false;
      		int mapFlag = -1;
      		int isCrown = 0;
      		bool isSizeCrown = false;

      		switch(s_prizeKind){
      			case ResourcesStrings.KIND.DINO:
      				title = ParameterManager.GetDinosaurParam(s_prizeId).Names[Property.LanguageIndex];
      				desc = string.Empty;
      				isDino = true;
      				isCrown = -1; // ディノはそんな概念は存在しない。
      			break;
      			
      			case ResourcesStrings.KIND.FOSSILL:
      				title = ParameterManager.GetFossilParam(s_prizeId).Names[Property.LanguageIndex];
      				title = title.Replace("_", " ");
      				isCrown = -1;
      			break;
      			
      			case ResourcesStrings.KIND.FISH:
      				title = ParameterManager.GetFishParam(s_prizeId).Names[Property.LanguageIndex];
      				desc = ParameterManager.GetFishParam(s_prizeId).Descriptions[Property.LanguageIndex];
      				// Fish rarity 2 becomes 3 stars. Size and crown come from the current message
      				// parameters.
      				rate = (int)ParameterManager.GetFishParam(s_prizeId).Rarity;
      				st = ParameterManager.GetFishParam(s_prizeId).Stomach;
      				isCrown = -1;
      	        	sizeText = string.Format( GameString.GetString("Message_FishSize"), GUIMessageManager.GetInstance().GetCurrentMsgPrm().Size);
      	        	isSizeCrown = GUIMessageManager.GetInstance().GetCurrentMsgPrm().Crown;
      			break;
      			
      			case ResourcesStrings.KIND.INSECT:
      				title = ParameterManager.GetInsectParam(s_prizeId).Names[Property.LanguageIndex];
      				desc = ParameterManager.GetInsectParam(s_prizeId).Descriptions[Property.LanguageIndex];
      				rate = ParameterManager.GetInsectParam(s_prizeId).Rarity;
      				price = ParameterManager.GetInsectParam(s_prizeId).SellPrice;
      				isCrown = -1;
      			break;
      			case ResourcesStrings.KIND.METAL:
      			case ResourcesStrings.KIND.GEM:
      				title = ParameterManager.GetPreciousParam(s_prizeId).Name;
      				desc = string.Empty;
      				isCrown = -1;
      			break;
      			
      			
      			case ResourcesStrings.KIND.ITEM:
      				// Sell-item ids are replaced by item-table ids before the texture path is
      				// built, so the dialog shows the item's own picture.
      				if(s_prizeId == (int)SellItemParam.KIND.NUTRITIONAL_DRINK_1){
      					title = ParameterManager.GetSellItemList(s_prizeId).Headers[Property.LanguageIndex];
      					desc = ParameterManager.GetSellItemList(s_prizeId).Descriptions[Property.LanguageIndex];
      					s_prizeId = (int)ItemParam.KIND.NUTRITIONAL_DRINK; 
      					// mapFlag 1 shows the use button. It needs at least one owned and a player
      					// able to use the item now.
      					if( Data.GetDrinkFoodCount() > 0					// 所持数０を考慮する
                        &&   sGameManager.GetPlayer().CheckUseDrink() ){		// 再生数３を考慮する(満腹で使えない場合もあるから)
      						mapFlag = 1;
      					}else{
      						mapFlag = 0;
      					}
           			}else if(s_prizeId == (int)SellItemParam.KIND.HONEY_1){
      					title = ParameterManager.GetSellItemList(s_prizeId).Headers[Property.LanguageIndex];
      					desc = ParameterManager.GetSellItemList(s_prizeId).Descriptions[Property.LanguageIndex];
      					s_prizeId = (int)ItemParam.KIND.HONEY;
      					if( Data.GetInsectFoodCount() > 0					// 所持数０を考慮する
                        &&   sGameManager.GetPlayer().CheckUseHoney()){		// 再生数３を考慮する(満腹で使えない場合もあるから)
      						mapFlag = 1;
      					}else{
      						mapFlag = 0;
      					}
           			}else if(s_prizeId == (int)SellItemParam.KIND.SCATTERS_FOODS_1){
      					title = ParameterManager.GetSellItemList(s_prizeId).Headers[Property.LanguageIndex];
      					desc = ParameterManager.GetSellItemList(s_prizeId).Descriptions[Property.LanguageIndex];
      					s_prizeId = (int)ItemParam.KIND.SCATTER;
      					if( Data.GetFishFoodCount() > 0					// 所持数０を考慮する
                        &&   sGameManager.GetPlayer().CheckUseScatter()	){	// 再生数３を考慮する(満腹で使えない場合もあるから)
      						mapFlag = 1;
      					}else{
      						mapFlag = 0;
      					}
           			}else{
		      			title = ParameterManager.GetItemList(s_prizeId).Names[Property.LanguageIndex];
		      			desc = ParameterManager.GetItemList(s_prizeId).Descriptions[Property.LanguageIndex];
      					mapFlag = 0;
      					// Other items show the use button only when allFree is set.
      					if(Property.allFree == true){
      						mapFlag = 1;
      					}
      				}
      				isCrown = -1;
      			break;
      			
      			case ResourcesStrings.KIND.EQUIP:
      				title = ParameterManager.GetEquipParam(s_prizeId).Name;
      				SellItemParam ssp = ParameterManager.GetSellItemList((int)ParameterManager.GetEquipParam(s_prizeId).SellItemKind);
	        		if(ssp.CoinPrice < 0){
				    	equipMsg0 = GameString.GetString("Dialog_EquipPurchaseNonCoin");
	            	}else if(PlayerStatus.GetMoney() - ssp.CoinPrice < 0){
				    	equipMsg0 = GameString.GetString("Dialog_EquipNotEnoughCoin");
					}else{
                    	equipMsg0 = string.Format( GameString.GetString("Dialog_EquipPurchaseNotice"), ssp.CoinPrice);
                    	equipMsg1 = string.Format( GameString.GetString("Dialog_EquipAfterPurchase"), PlayerStatus.GetMoney(), PlayerStatus.GetMoney() - ssp.CoinPrice);
                    }
                    
					// isCrown packs the purchase options. Affordable coin price adds 1 and a
					// real-money price adds 10, so 11 means both. When neither applies it becomes
					// -1, and SetDialogRate skips the buy buttons.
					if(ssp.CoinPrice > 0 && PlayerStatus.GetMoney() - ssp.CoinPrice >= 0){
						isCrown += 1;
					}
					if(ssp.RMPrice > 0	){
						isCrown += 10;
					}
					if(isCrown == 0){
						isCrown = -1;
					}
      			break;
      				
      		}
      		
			string TexPath = ResourcesStrings.GetTexturePass(s_prizeKind, s_prizeId);
			GetPrizeTexture = null;
			GetPrizeTexture = (Texture2D)Resources.Load(TexPath, typeof(Texture2D));
			if(!Property.release)	Debug.Log("Texture Pass : " + TexPath);

	        if(GetPrizeTexture != null){
	            // The prize-get screen shows the name, size and image at pixels / 20, and a
	            // darkened copy for the fossil view. The crown shows only when the fish set it.
	            if(s_isPrizeGet){
	            	GetPrizeNameText.Text = title;	// ゲットプライズ通常版
	            	GetPrizeSizeText.Text = sizeText;
	            	
	            	GetPrizeImage.width = GetPrizeTexture.width/20.0f;
	            	GetPrizeImage.height = GetPrizeTexture.height/20.0f;
	            	GetPrizeImage.SetPixelToUV(GetPrizeTexture);
	            	GetPrizeImage.SetTexture(GetPrizeTexture);

	            	CompFossilImage.width = GetPrizeTexture.width/20.0f;
	            	CompFossilImage.height = GetPrizeTexture.height/20.0f;
	            	CompFossilImage.SetPixelToUV(GetPrizeTexture);
	            	CompFossilImage.SetTexture(GetPrizeTexture);
// Ｇｅｔプライズ画面では恐竜化石
	            	CompFossilImage.SetColor(new Color(0.0f, 0.0f, 0.0f, 0.6f));/// 未獲得の恐竜とか・・・
		        	GetPrizeSizeCrown.Hide(!isSizeCrown);

	            }else{
		        	// The dialog view fills the name, description, equipment lines and picture,
		        	// then sets the rate rows and buttons.
		        	if(!Property.release)	Debug.Log(title + "/" +desc);
		            DialogPrizeNameText.Text = title;	// プライズダイアログは様々。相手はキャンディ関連
		            DialogPrizeDescriptionText.Text = desc;
		            DialogEquipMessageText[0].Text = equipMsg0;
		            DialogEquipMessageText[1].Text = equipMsg1;
	            	DialogPrizeImage.width = GetPrizeTexture.width/24.0f;
	            	DialogPrizeImage.height = GetPrizeTexture.height/24.0f;
	            	DialogPrizeImage.SetPixelToUV(GetPrizeTexture);
	            	DialogPrizeImage.SetTexture(GetPrizeTexture);
	            	SetDialogRate(rate+1,st,price, isDino, mapFlag, isCrown);
	            }
	        }else{
	        	if(!Property.release)	Debug.Log("Tex null !");
	            if(s_isPrizeGet){
	            	GetPrizeNameText.Text = string.Empty;	// ゲットプライズ通常版
	            	GetPrizeSizeText.Text = string.Empty;
	            	
	            	GetPrizeImage.SetPixelToUV(null);
	            	GetPrizeImage.SetTexture(null);

	            	CompFossilImage.SetPixelToUV(null);
	            	CompFossilImage.SetTexture(null);

		        	GetPrizeSizeCrown.Hide(true);
 
	            }else{
		            DialogPrizeNameText.Text = string.Empty;	// プライズダイアログは様々。相手はキャンディ関連
		            DialogPrizeDescriptionText.Text = string.Empty;
		            DialogEquipMessageText[0].Text = string.Empty;
		            DialogEquipMessageText[1].Text = string.Empty;
	            	DialogPrizeImage.SetPixelToUV(null);
	            	DialogPrizeImage.SetTexture(null);
	            	SetDialogRate(rate+1,st,price, isDino, mapFlag, isCrown);
	            }
	        }
	     	// Only the id is cleared. s_prizeKind keeps its value, which still affects
	     	// OpenDialog's title handling.
	     	s_prizeId = -1;
		}//if(s_prizeKind != ResourcesStrings.KIND.NUM && s_prizeId != -1)
		// A kind of NUM with an id other than -1 and no texture clears all three images.
		if(s_prizeKind == ResourcesStrings.KIND.NUM && s_prizeId != -1 && GetPrizeTexture == null)
		{//画像が存在しない時だけ処理
	        GetPrizeImage.SetPixelToUV(null);
	        GetPrizeImage.SetTexture(null);
	        
	        CompFossilImage.SetPixelToUV(null);
	        CompFossilImage.SetTexture(null);

	        DialogPrizeImage.SetPixelToUV(null);
	        DialogPrizeImage.SetTexture(null);
		}
	}
	
    public static bool IsDialog(){
      	// The message dialog alone does not count. A dialog counts when the game state is
      	// UI_DIALOG or the main dialog is booted.
      	if(sGameManager.GetState() == sGameManager.STATE.UI_DIALOG ||  m_Dialog.IsBoot())	return true;
      	return false;
    }
    public static bool IsOpenDialog(){
      	return m_Dialog.IsBoot();
    }
    public static EZGUI_Dialog.Result GetDialogResult(){
      	return m_Dialog.GetResult();
    }
    public static void SetDialogResult(EZGUI_Dialog.Result res)
    {
      	m_Dialog.SetResult(res);
    }
    /**** ゲーム全般専用 ****/
    public static void OpenDialog( GameObject iResumeObject, EZGUI_Dialog.ButtonType iType, string iTitle, string iMessage )
    {
      	EZGUI_Dialog pDialog = m_Dialog;
      	// Nothing opens if the game refuses to change state.
      	if ( sGameManager.ReqNextState(sGameManager.STATE.UI_DIALOG) == false ) return;
      	// メッセージちゃんす
		if(s_prizeKind == ResourcesStrings.KIND.NUM)
		{
			pDialog.SetTitle( iTitle );
			pDialog.SetMessage( iMessage );
       	}
      	pDialog.Boot( iResumeObject, iType);
   }
   
     public static void OpenDialogOK( GameObject iResumeObject, string iTitle, string iMessage ){
      	OpenDialog( iResumeObject , EZGUI_Dialog.ButtonType.OK, iTitle, iMessage );
    }
    public static void OpenDialogOKCancel( GameObject iResumeObject, string iTitle, string iMessage ){
     	OpenDialog( iResumeObject , EZGUI_Dialog.ButtonType.OKCANCEL , iTitle, iMessage);
   }
    public static void OpenDialogYesNo( GameObject iResumeObject, string iTitle, string iMessage ){
      OpenDialog( iResumeObject , EZGUI_Dialog.ButtonType.YESNO , iTitle, iMessage);
    }
   public static void SetDialogSubMessage( string iSub0, string iSub1 )
   {
      m_Dialog.SetSubMessage( iSub0, iSub1 );
   }

   
   
   
   ///
   public static bool IsOpenMsgDialog()
   {
      return m_DialogMsg.IsBoot();
   }
   public static EZGUI_Dialog.Result GetMsgDialogResult()
   {
      return m_DialogMsg.GetResult();
   }
    public static void OpenMessageDialog( GameObject iResumeObject, string iMessage )
    {
      	EZGUI_Dialog pDialog = m_DialogMsg;
      	if ( sGameManager.ReqNextState(sGameManager.STATE.UI_DIALOG) == false ) return;
      	pDialog.SetMessage( iMessage );
      	// The message dialog always opens with an OK button and only a message line.
      	pDialog.Boot( iResumeObject, EZGUI_Dialog.ButtonType.OK);
   }

    public static void SetDialogRate(int Star, int Heart, int Price, bool Map, int Use, int BuyEquip){
       	if(!Property.release)	Debug.Log( Star+"/"+Heart+"/"+Price+"/"+Map );
    	// The map mode swaps the normal background for the dinosaur map images and hides the star,
    	// heart and price rows.
    	if(Map)
    	{
    		s_DialogNormalBg.Hide(true);
    		for( int i = 0; i < s_DialogDinoMaps.Length; i++ )
    		{
    			s_DialogDinoMaps[i].Hide(false);
    		}
    		Star = -1;
    		Heart = -1;
    		Price = -1;
    	} else
    	{
    		s_DialogNormalBg.Hide(false);
    		for( int i = 0; i < s_DialogDinoMaps.Length; i++ )
    		{
    			s_DialogDinoMaps[i].Hide(true);
    		}
    	}
    	
    	for( int i = 0; i < s_DialogItems.Length; i++ )
    	{
    		s_DialogItems[i].Hide(false);
    	}
    	
    	// Action buttons: -1 hides all of them, 0 shows buttons 0, 1 and 4, and any other value
    	// shows buttons 0 and 2. At least seven entries are expected.
    	if(Use == -1)
    	{
    		for( int i = 0; i < s_DialogItems.Length; i++ )
    		{
    			s_DialogItems[i].Hide(true);
    		}
    	}
    	else if(Use == 0)
    	{
    		s_DialogItems[0].Hide(false);
    		s_DialogItems[1].Hide(false);
    		s_DialogItems[2].Hide(true);
    		s_DialogItems[3].Hide(true);
    		s_DialogItems[4].Hide(false);
    		s_DialogItems[5].Hide(true);
    		s_DialogItems[6].Hide(true);
    	}
    	else{
    		s_DialogItems[0].Hide(false);
    		s_DialogItems[1].Hide(true);
    		s_DialogItems[2].Hide(false);
    		s_DialogItems[3].Hide(true);
    		s_DialogItems[4].Hide(true);
    		s_DialogItems[5].Hide(true);
    		s_DialogItems[6].Hide(true);
    	}
    	
    	// Decodes the isCrown code. 1 hides button 0 and shows button 6. 10 shows buttons 0 and 3.
    	// 11 shows buttons 0 and 4.
    	if(BuyEquip > -1)
    	{
    		s_DialogItems[0].Hide(BuyEquip/10%10 != 0 ? false : true);
    		if(s_DialogItems[0].IsHidden())
    		{
	    		s_DialogItems[6].Hide(BuyEquip > 0 ? false : true);
	    		s_DialogItems[5].Hide(BuyEquip == 0 ? false : true);
	    		s_DialogItems[4].Hide(true);
	    		s_DialogItems[3].Hide(true);
    		}
    		else
    		{
	    		s_DialogItems[6].Hide(true);
	    		s_DialogItems[5].Hide(true);
	    		s_DialogItems[4].Hide(BuyEquip%10 != 0 ? false : true);
	    		s_DialogItems[3].Hide(BuyEquip%10 == 0 ? false : true);
    		}
    	}
    		
    	
    	// Shows the first Star icons. With Star at 3 and five icons, icons 0 to 2 show and 3 to 4
    	// hide.
    	if(Star < 0)
    	{
	        s_RateBase[0].GetComponent<UIButton>().Hide(true);
	        s_RateLabel[0].Hide(true);
   	     	for( int i = 0; i < s_RateStar.Length; i++ )
    		{
		        s_RateStar[i].GetComponent<UIButton>().Hide(true);
	 		}
 			
    	}else
    	{
      		s_RateBase[0].GetComponent<UIButton>().Hide(false);
 	        s_RateLabel[0].Hide(false);
  			
   	     	for( int i = 0; i < s_RateStar.Length; i++ )
    		{
    			if(i < Star)
    			{
	   		     	s_RateStar[i].GetComponent<UIButton>().Hide(false);
	   		     }
	   		     else
	   		     {
	   		     	s_RateStar[i].GetComponent<UIButton>().Hide(true);
	   		     }
	 		}
    	}
    	
    	if(Heart < 0)
    	{
	        s_RateBase[1].GetComponent<UIButton>().Hide(true);
	        s_RateLabel[1].Hide(true);
   	     	for( int i = 0; i < s_RateHeart.Length; i++ )
    		{
		        s_RateHeart[i].GetComponent<UIButton>().Hide(true);
	 		}
 
    	}else
    	{
      		s_RateBase[1].GetComponent<UIButton>().Hide(false);
 	        s_RateLabel[1].Hide(false);
   	     	for( int i = 0; i < s_RateHeart.Length; i++ )
    		{
    			if(i < Heart)
    			{
	   		     	s_RateHeart[i].GetComponent<UIButton>().Hide(false);
	   		     }
	   		     else
	   		     {
	   		     	s_RateHeart[i].GetComponent<UIButton>().Hide(true);
	   		     }
	 		}
    	}
    	
    	// A price of zero or more shows the coin row with the number. -1 hides it.
    	if(Price > -1)
    	{
    		s_RateBase[2].GetComponent<UIButton>().Hide(false);
 	        s_RateLabel[2].Hide(false);
    		s_RateCoinText.Text = Price.ToString();
    	}
    	else
    	{
	        s_RateBase[2].GetComponent<UIButton>().Hide(true);
	        s_RateLabel[2].Hide(true);
    		s_RateCoinText.Text = string.Empty;
    	}

    }
    
    // 恐竜化石がガチャンした時に新しいアイコンを出す処理
    public static void CheckFossilComp(){
		bool flag = false;
    	// The loop is bounded by DinosaurParam.ID.NUM (18), not by the parameter table.
    	for(int i = 0; i < (int)DinosaurParam.ID.NUM; i++)
    	{
    		// Stops at the first dinosaur whose fossil is complete but which has never been
    		// revived. It shows the new icon and starts its animation if idle.
    		if(Data.GetFossilComplete((DinosaurParam.ID)i) > 0 && Data.GetDinosaurRevival(i) < 1)
    		{
    			flag = true;
    			s_NewIconDino.SetActiveRecursively(true);
    			if(s_NewIconDino.animation.isPlaying == false)
    			{
    				s_NewIconDino.animation.Play("UIScaleUpDown");
    			}
    			break;
    		}
    	}
    	
    	if(flag)
    	{
    		// During the summon tutorial, the finger points at the collection percentage.
    		if(Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_START) == 1 && Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_END) == 0)
    		{
    			SetTutorialObject((int)TUTOBJ.FINGER, 0, 0);
    		}
    	}else{
    		s_NewIconDino.SetActiveRecursively(false);
    	}
    }
    
    // 指定された数以下ならメッセージ表示
    public static void CheckBlockFastBreak(){
    	
    	// Runs only at zero stomach. The message shows when exactly one of the seven block-break
    	// flags is set. TUTORIAL3 is one-shot, so it appears at most once.
    	if(PlayerStatus.GetStomach() > 0)	return;
		bool dispflag = false;
        if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 1
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
        {
			dispflag = true;
        }
        else if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 1
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
        {
			dispflag = true;
        }
        else if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 1
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
        {
			dispflag = true;
        }
        else if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 1
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
        {
			dispflag = true;
        }
        else if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 1
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
        {
			dispflag = true;
        }
        else if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 1
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
        {
			dispflag = true;
        }
        else if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 1)
        {
			dispflag = true;
        }
        
        if(dispflag)
        {
			SetTutorialMessageText((int)TUTOBJ.MSGDLG_TEXT, (int)TUTMSG.TUTORIAL3);
		}
    }

    //ムビプレカメラでムビプレしている対象が存在するかどうかを管理するものたち
	public static void SetKumaObjSw(bool state){
		// The flags report whether a camera target has been set. Setters that take a model also
		// set the flag to true, even for null.
		setKuma = state;
	}
	public static void SetDinoObjSw(int slot, bool state){
		setDino[slot] = state;
	}

	//ムビプレカメラでムビプレしている対象が存在するかどうかを教えてくれるもの
	public static bool IsSetKumaObj(){
		return setKuma;
	}
	public static bool IsSetDinoObj(int slot){
		return setDino[slot];
	}

	//カメラが追跡するクマモデルを教えてくれるやつ
	public static GameObject GetKumaObj(){
		return ModelKuma;
	}
	//カメラが追跡するディノソーモデルを教えてくれるやつ
	public static GameObject GetDinoObj(int slot){
		return ModelDino[slot];
	}

	//カメラが追跡するクマモデルを記録しておく受け皿
	public static void SetKumaObject(GameObject model){
		ModelKuma = model;
		setKuma = true;
	}
	//カメラが追跡するディノソーモデルを記録しておく受け皿
	public static void SetDinoObject(int slot, GameObject model){
		ModelDino[slot] = model;
		setDino[slot] = true;
	}
	
	//チュートリアル用オブジェのセット確認
	public static void ClearTutorialObject(){                                                      
		// Clears messages and pointers only before the summon tutorial starts.
		if(Data.GetTutorialFlag(sTutorialManager.FLAG.DINOSAUR_SAMON_START) == 0)
		{
			SetTutorialMessageText((int)TUTOBJ.NONE, 0);
			SetTutorialObjectPos((int)TUTOBJ.NONE, null, Vector3.zero, 0);
		}
	}
	
	public static void ClearFinger(){
		// Removes the finger only when none of the block-break tutorial flags is set.
		if(Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0
        && Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
        {
        	SetTutorialObject((int)TUTOBJ.NONE, 0, 0);
		}
	}
	public static void ClearSignBoardFinger(){
		// The sign pointer counts as in use while it is parented elsewhere. It is then hidden and
		// returned to TutoObjParent.
		if(sInstance.TutorialObjects[(int)TUTOBJ.SIGN_FINGER].transform.parent != sInstance.TutoObjParent.transform)
		{
			sInstance.TutorialObjects[(int)TUTOBJ.SIGN_FINGER].SetActiveRecursively(false);
			sInstance.TutorialObjects[(int)TUTOBJ.SIGN_FINGER].transform.parent = sInstance.TutoObjParent.transform;
		}
	}
	
	/// <summary>
	/// Values index TutorialObjects, so the inspector array must follow this order. NONE (-1) means
	/// hide.
	/// </summary>
	public enum TUTOBJ{
		NONE		=	-1,
		BALLOON_RIGHT	=	0,
		BALLOON_UNDER,
		MSGDLG_TEXT,
		ARROW,
		FINGER,
		MSGDLG_BASE,
		SIGN_FINGER,
		
		NUM
	}
	
	public static void SetTutorialObject(int objid, int targetnum, int animnum)
	{
		Vector3 OffsetPos = Vector3.zero;
		Transform ParentTransform = null;
		// Target 0 puts the pointer on the collection percentage text at offset (1, 1, 1). Other
		// targets give no parent and a zero offset.
		switch(targetnum)
		{
		case 0:
			ParentTransform = sInstance.TextDinoCollectPer.transform;
			OffsetPos	    = Vector3.one;
		break;
		}
		
		SetTutorialObjectPos(objid, ParentTransform, OffsetPos, animnum);
	}
	public static void SetTutorialObjectPos(int objid , Transform parent, Vector3 pos, int animnum)
	{
		// Arrow and finger are hidden and reparented first, so at most one of them shows after the
		// call.
		sInstance.TutorialObjects[(int)TUTOBJ.ARROW].SetActiveRecursively(false);
		sInstance.TutorialObjects[(int)TUTOBJ.FINGER].SetActiveRecursively(false);
		sInstance.TutorialObjects[(int)TUTOBJ.ARROW].transform.parent  = sInstance.TutoObjParent.transform;
		sInstance.TutorialObjects[(int)TUTOBJ.FINGER].transform.parent = sInstance.TutoObjParent.transform;
		if(objid <= (int)TUTOBJ.NONE){
			return;
		}
		
		// 設定するオブジェクトに合わせてバグ補正
		sInstance.TutorialObjects[objid].SetActiveRecursively(true);
		switch((TUTOBJ)objid)
		{
		case TUTOBJ.ARROW:
			string[] Animation0 = {"TutorialArrowTopToBottom"};
			// animnum indexes the animation names: 0 only for the arrow, 0 or 1 for the finger.
			// The arrow moves down 6 and forward 0.5, so (1, 1, 1) becomes (1, -5, 0.5).
			sInstance.TutorialObjects[(int)TUTOBJ.ARROW].animation.Play(Animation0[animnum]);
			pos.y -= 6.0f;
			pos.z -= 0.5f;
		break;
		
		case TUTOBJ.FINGER:
			string[] Animation1 = {"TutorialFinger", "TutorialFingerHigh"};
			sInstance.TutorialObjects[(int)TUTOBJ.FINGER].animation.Play(Animation1[animnum]);
			// The finger shifts by (-1, -1, -0.5), so the (1, 1, 1) offset from SetTutorialObject
			// becomes (0, 0, 0.5).
			pos.x -= 1.0f;
			pos.y -= 1.0f;
			pos.z -= 0.5f;
		break;
		}
		// Without a parent the object stays under TutoObjParent, and the position is local to it.
		if(parent != null)
		{
			sInstance.TutorialObjects[objid].transform.parent = parent;
		}
		sInstance.TutorialObjects[objid].transform.localPosition = pos;
	}
	
    /// <summary>
    /// The order matches the string keys in SetTutorialMessageText, eighteen before NUM. A new
    /// value needs a key at the same position.
    /// </summary>
    public enum TUTMSG{
    	TUTORIAL0 = 0,
    	TUTORIAL1,
    	TUTORIAL2,
    	TUTORIAL3,
    	TUTORIAL4,
    	TUTORIAL5,
    	TUTORIAL6,
    	TUTORIAL7,
    	TUTORIAL8,
    	TUTORIAL9,
    	TUTORIAL10,
    	TUTORIAL11,
    	TUTORIAL12,
    	TUTORIAL13,
    	TUTORIAL_FIRST,
    	TUTORIAL_SECOND,
		EQUIPCHANGE,
		EQUIPBREAK,
    	NUM,
    }
    
    public static void SetTutorialMessageText(int objid, int stringid)
    {
		// NONE or below only hides the two balloons.
		if(objid <= (int)TUTOBJ.NONE){
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_RIGHT].SetActiveRecursively(false);
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_UNDER].SetActiveRecursively(false);
			return;
		}
		// Any other objid is treated as the message-dialog text.
		objid = (int)TUTOBJ.MSGDLG_TEXT;
		string[] Text = {
		"Tutorial_BalloonText0", 
		"Tutorial_BalloonText1", 
		"Tutorial_BalloonText2", 
		"Tutorial_DialogMsg0", 
		"Tutorial_DialogMsg1", 
		"Tutorial_DialogMsg2", 
	    "Tutorial_DialogMsg3", 
	    "Tutorial_DialogMsg4",
	    "Tutorial_DialogMsg5",
	    "Tutorial_DialogMsg6",
	    "Tutorial_DialogMsg7",
	    "Tutorial_DialogMsg8",
	    "Dialog_EmptyFish",
	    "Dialog_EmptyInsect",
	    "Tutorial_DialogMsg9",
	    "Dialog_NextCave",
	    "Dialog_EquipChange",
	    "Dialog_EquipBreak"
	    };
		
		string tstr = string.Empty;
		// Each message shows once. The empty-fish, empty-insect, second-cave and equipment
		// messages clear their flag at once, so they can repeat.
		if(TutMsgFlag[stringid]){
			return;
		}
		
		TutMsgFlag[stringid] = true;
		if(stringid == (int)TUTMSG.TUTORIAL12
		|| stringid == (int)TUTMSG.TUTORIAL13
		|| stringid == (int)TUTMSG.TUTORIAL_SECOND
		|| stringid == (int)TUTMSG.EQUIPCHANGE
		|| stringid == (int)TUTMSG.EQUIPBREAK){
			TutMsgFlag[stringid] = false;
		}
		
		if(stringid > -1){
			tstr = GameString.GetString(Text[stringid]);
		}
		switch((TUTOBJ)objid)
		{
		case TUTOBJ.BALLOON_RIGHT:
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_RIGHT].GetComponent<UIButton>().Text = tstr;
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_UNDER].SetActiveRecursively(false);
			sInstance.TutorialObjects[(int)TUTOBJ.MSGDLG_TEXT].SetActiveRecursively(false);
		break;
		
		case TUTOBJ.BALLOON_UNDER:
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_UNDER].GetComponent<UIButton>().Text = tstr;
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_RIGHT].SetActiveRecursively(false);
			sInstance.TutorialObjects[(int)TUTOBJ.MSGDLG_TEXT].SetActiveRecursively(false);
		break;

		case TUTOBJ.MSGDLG_TEXT:
			sInstance.TutorialObjects[(int)TUTOBJ.MSGDLG_TEXT].GetComponent<SpriteText>().Text = tstr;
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_RIGHT].SetActiveRecursively(false);
			sInstance.TutorialObjects[(int)TUTOBJ.BALLOON_UNDER].SetActiveRecursively(false);
			// TUTORIAL11 moves the dialog base to z -0.2. Every other message puts it at z 1.0.
			if(stringid == (int)TUTMSG.TUTORIAL11){
				sInstance.TutorialObjects[(int)TUTOBJ.MSGDLG_BASE].transform.localPosition = new Vector3(0.0f, 0.0f, -0.2f);
			}else{
				sInstance.TutorialObjects[(int)TUTOBJ.MSGDLG_BASE].transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
			}
		break;
		}
		
		// When the text object sits under the message dialog, the text is also shown through the
		// message dialog.
		if(sInstance.TutorialObjects[objid].transform.parent.name == "GUIMsgDialog"){
			GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, tstr);
		}
	}
	
	public static void SetHomeTipMessage()
	{
		string[] Texts = { "Dialog_HomeTip0", "Dialog_HomeTip1", "Dialog_HomeTip2", "Dialog_HomeTip3", "Dialog_HomeTip4",  };
		// The integer Range excludes its upper bound, so one of the five tips is picked.
		int randNum = UnityEngine.Random.Range(0, Texts.Length);
		GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, GameString.GetString(Texts[randNum]));
	}
	
    public static void SetMiniMapTarget(GameObject target) {
		// Null hides the circle and moves it to x = 100. Fields other than the main map also hide
		// it.
		if(target == null){
			sInstance.MapTargetCircle.SetActiveRecursively(false);
			sInstance.MapTargetCircle.transform.position = new Vector3(100.0f, 0.0f, 0.0f);
			return;
		}
		sFiledManager filed = sGameManager.GetFiledManager();	// 毎回参照だが空参照エラーは出したくないし後１回なのでこれで
		if(filed != null && sGameManager.GetFiledManager().GetFiled() != sFiledManager.FILED_KIND.MAIN){	// メインマップ以外は無視
			sInstance.MapTargetCircle.SetActiveRecursively(false);
			return;
		}
		
		Vector3 CirclePos = GUIMiniMap.sInstance.WorldToMiniMapPos(target.transform.position);
		// Moving the circle 0.5 toward the camera keeps it visible above the minimap.
		CirclePos.z -= 0.5f;// こうしないと見えなかったのでしかたない
		sInstance.MapTargetCircle.SetActiveRecursively(true);
		sInstance.MapTargetCircle.transform.position = CirclePos;
	}
	
	public static void PresentItemDialog(ItemParam.KIND kind, int value ){
		// Consumables add value to their counts. A tool's first copy is set to full durability
		// before its count rises.
		switch(kind){
			case ItemParam.KIND.NUTRITIONAL_DRINK:
				Data.AddDrinkFoodCount(value);
			break;
			case ItemParam.KIND.HONEY:
				Data.AddInsectFoodCount(value);
			break;
			case ItemParam.KIND.SCATTER:
				Data.AddFishFoodCount(value);
			break;
			case ItemParam.KIND.SHOVEL_LOW:
				if(Data.GetEquipCount(EquipmentParam.ID.SHOVEL_LOW) == 0){
					Data.SetEquipHitPoint(EquipmentParam.ID.SHOVEL_LOW, ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.SHOVEL_LOW).DurablePoint);
				}
				Data.AddEquipCount(EquipmentParam.ID.SHOVEL_LOW, value);
			break;
			case ItemParam.KIND.SHOVEL_HIGH:
				if(Data.GetEquipCount(EquipmentParam.ID.SHOVEL_HIGH) == 0){
					Data.SetEquipHitPoint(EquipmentParam.ID.SHOVEL_HIGH, ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.SHOVEL_HIGH).DurablePoint);
				}
				Data.AddEquipCount(EquipmentParam.ID.SHOVEL_HIGH, value);
			break;
			case ItemParam.KIND.PICK_AX_LOW:
				if(Data.GetEquipCount(EquipmentParam.ID.PICKAX_LOW) == 0){
					Data.SetEquipHitPoint(EquipmentParam.ID.PICKAX_LOW, ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.PICKAX_LOW).DurablePoint);
				}
				Data.AddEquipCount(EquipmentParam.ID.PICKAX_LOW, value);
			break;
			case ItemParam.KIND.PICK_AX_HIGH:
				if(Data.GetEquipCount(EquipmentParam.ID.PICKAX_HIGH) == 0){
					Data.SetEquipHitPoint(EquipmentParam.ID.PICKAX_HIGH, ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.PICKAX_HIGH).DurablePoint);
				}
				Data.AddEquipCount(EquipmentParam.ID.PICKAX_HIGH, value);
			break;
			case ItemParam.KIND.DRILL:
				if(Data.GetEquipCount(EquipmentParam.ID.DRILL) == 0){
					Data.SetEquipHitPoint(EquipmentParam.ID.DRILL, ParamMan.Get().GetEquipParam((int)EquipmentParam.ID.DRILL).DurablePoint);
				}
				Data.AddEquipCount(EquipmentParam.ID.DRILL, value);
			break;
		}
		
		// アイテムダイアログとして表示させる内容は以下の通りである。
        sMenuManager.assignHeader(eMENU_NUM.MENU_ITEM);
		string item0 = string.Empty;	// title
        string item1 = string.Empty;
		// SetPresentImageID fills the title and message from the item. They stay empty if its
		// picture is missing.
		SetPresentImageID(kind, ref item0, ref item1);
		GUIMessageManager.GetInstance().SetMessageDialog( EZGUI_Dialog.ButtonType.OK, item0, item1 );
	}
	
    public static bool CheckCompleteDino(){
    	// Returns true once: the save-data collected flag blocks later calls after the completion
    	// message is queued.
    	if(Data.GetDinosaurCollected() != 0)				return false;
    	int cnt = 0;
    	if(GetDinoCollect(ref cnt) == false)				return false;
    	Data.SetDinosaurCollected();
		GUIMessageManager.GetInstance().SetMessageCompleteAll(ResourcesStrings.KIND.DINO); // メッセージのセット
    	return true;
    }
    public static bool CheckCompleteFish(){
    	if(Data.GetFishCollected() != 0)							return false;
    	int cnt = 0;
    	if(GetFishCollect(ref cnt) == false)				return false;
    	Data.SetFishCollected();
    	GUIMessageManager.GetInstance().SetMessageCompleteAll(ResourcesStrings.KIND.FISH); // メッセージのセット
    	return true;
    }
    public static bool CheckCompleteInsect(){
    	if(Data.GetInsectCollected() != 0)				return false;
    	int cnt = 0;
    	if(GetInsectCollect(ref cnt) == false)				return false;
    	Data.SetInsectCollected();
		GUIMessageManager.GetInstance().SetMessageCompleteAll(ResourcesStrings.KIND.INSECT); // メッセージのセット
    	return true;
    }
    
    public static bool GetDinoCollect(ref int Count){
    	Count = 0;
    	for(int i = 0; i < ParamMan.Get().DinosaurPrm.Length; i++)
    	{
    		Count += Data.GetDinosaurRevival(i);
    	}
    	// True when the summed revival counts equal the number of dinosaur entries.
    	return (Count == ParamMan.Get().DinosaurPrm.Length ? true: false);
    	
    }
    public static bool GetFishCollect(ref int Count) {
    	Count = 0;
    	bool mflag = false;
    	int mPrz = 0;
    	for (int i = 0; i < ParamMan.Get().FishPrm.Length; i++) {
    	  mflag = false;
		  Data.GetFishCollection(i, ref mflag, ref mPrz);
		  if (mflag) Count++;
		}
        return (Count == ParamMan.Get().FishPrm.Length) ? true : false;
    }
    public static bool GetInsectCollect(ref int Count) {
    	Count = 0;
    	bool mflag = false;
    	int mPrz = 0;
    	for (int i = 0; i < ParamMan.Get().InsectPrm.Length; i++) {
    	  mflag = false;
		  Data.GetInsectCollection(i, ref mflag, ref mPrz);
		  if (mflag) Count++;
		}
        return (Count == ParamMan.Get().InsectPrm.Length) ? true : false;
    }
    /// <summary>
    /// Adds up the ore flags without deciding completion, unlike the other collection checks.
    /// </summary>
    public static void GetMetalCollect(ref int Count) {   /// 鉱石は全てに発動するが、図鑑自体が見れないのでしかたない。
    	Count = 0;
    	for (int i = 0; i < ParamMan.Get().PreciousMetalsPrm.Length; i++) {
    	  Count += Data.GetOreFlag((PreciousMetalsParam.ID)i);
		}
    }
    
    public DinosaurParam.ID GetRebornDinoID(){
    	return m_RbDinoID;
    }
    
    public static bool IsActiveUIButton(){
    	// Skips destroyed and inactive buttons. Returns true as soon as one child button is in the
    	// ACTIVE control state.
    	foreach(UIButton result in ChildrenButtons){
    		if(!result)						continue;
    		if(!result.gameObject.active)	continue;
    		if(result.controlState == UIButton.CONTROL_STATE.ACTIVE){
    			return true;
    		}
    	}
    	return false;
    }
    public bool IsEZGUI(Vector3 screenPos)
    {
    	// Without a ray camera, no hit is reported.
    	if(GUIManager.rayCamera == null)	return false;
    	
    	RaycastHit[] hit = null;
    	// ヒットしたEZGUIを取得（とりあえず）
    	Ray ray = GUIManager.rayCamera.ScreenPointToRay(screenPos);
    	int layer = LayerMask.NameToLayer("EZGUI");
    	// Casts against the EZGUI layer only, up to rayDepth. Any hit means the screen point is
    	// over the GUI.
    	hit = Physics.RaycastAll(ray, GUIManager.rayDepth, 1 << layer);
    	if(hit.Length == 0)	return false;
		return true;
    }
}
