/*
 * Drives a player character through a per-frame state machine. Update calls BaseUpdate and then,
 * unless paused, ExecControl, which runs the one Exec handler for m_State; each handler advances
 * m_State itself. Touches enter through FieldTouch. It raycasts several layers, keeps the hit
 * nearest the camera, and offers it to a chain of Touch handlers that set m_DragKind and a target.
 * ExecMove then starts an insect, dig or fishing sequence once the character is in range. Clip
 * events registered in AnimationSetup raise m_EvtTri flags that later handlers consume, and
 * Equipment attaches at most one tool to the right hand and records it in Data and the GUI.
 */
using UnityEngine;
using System;

/// <summary>
/// Derives from NavMeshBase, which supplies the BaseStart, BaseUpdate, navigation stop and resume,
/// turning and crossfade helpers called throughout.
/// </summary>
public class KumaControl : NavMeshBase
{
	// Hand Position
	public GameObject g_LeftHand;
	/// <summary>
	/// Parent transform that SetFishingRod and SetExcavation attach the held tool to.
	/// </summary>
	public GameObject g_RightHand;
	// FossilModel
	public GameObject g_FossilModel;
	// HoneyUseEffect
	public GameObject g_HoneyParticle;
	// Scatter
	public GameObject g_ScatterParticle1;
	public GameObject g_ScatterParticle2;
	// -----------------------------------------
	// ステータス定義
	public enum STATE
	{
		READY = 0,			// レディ状態.　怒られてるとき
		STAND,				// 立ち
		MOVE,					// 移動中
		GLAD_00,			// 喜び
		GLAD_01,			// 喜び
		// 虫捕り
		GET_INSECT_00,		// 虫捕集開始
		GET_INSECT_01,		// 振り返る
		GET_INSECT_02,		// つかむアニメ
		GET_INSECT_03,		// カーソルへ
		GET_INSECT_04,		// 持ち上げて回す
		GET_INSECT_END,		// 終了
		// 掘る（スコップ）
		EXCAVATION_00,		// 掘る開始
		EXCAVATION_01,		// 振り返る
		EXCAVATION_02,		// 掘る
		EXCAVATION_DRILL_00,
		EXCAVATION_DRILL_01,
		// 化石
		EXCAVATION_FOSSIL_00,	// 持ち上げる
		EXCAVATION_FOSSIL_01, // Zoom Up
		EXCAVATION_FOSSIL_02, // 喜び
		EXCAVATION_FOSSIL_03, // 化石破棄
		EXCAVATION_END,		// 掘り終了
		// 釣り
		TAKE_OUT,					// 道具取り出し
		CAST_00,					// ターゲット方向に振り返る
		CAST_01,					// キャストアニメーション
		CAST_02,					// ロッドアニメ終了しだい浮き飛ばす
		CAST_03,					// 浮きアニメ終了で釣り中へ
		FISHING_NOW,			// 釣っている途中
		FISH_ESCAPE,			// 魚が逃げた再チャレンジ
		BACK_00,					// 糸まきもどす
		BACK_FISHGET_00,	// 釣った後に糸を戻す終了
		FISH_BITES,				// 魚がかかった
		FISH_GET_00,			// 魚が手元に
		FISH_GET_01,			// 振り返る
		FISH_GET_02,			// 魚を持ち上げるアニメ
		FISH_GET_03,			// 魚を食べる
		FISH_EAT_00,			// 魚を食べる
		FISH_EAT_01,			// 振り返る
		FISH_EAT_02,			// 食べ終了
		FISH_HOOK_00,			// 引っ掛け投げる
		// Item
		DRINK_00,
		DRINK_01,
		DRINK_02,
		DRINK_03,
		HONEY_00,
		HONEY_01,
		HONEY_02,
		HONEY_03,
		SCATTER_00,
		SCATTER_01,
		SCATTER_02,
		SCATTER_03,
		NUM,
	}
	
	// Model Bone List
	public enum BONE 
	{
		ID_0 = 0,		// カメラ
		ID_1	= 1,		// HIP
		ID_2	= 2,		// 尻尾
		ID_3	= 3,
		ID_4	= 4,
		ID_5	= 5,
		ID_6	= 6,
		ID_7	= 7,
		ID_8	= 8,
		ID_9	= 9,
		ID_10	= 10,
		ID_11	= 11,
		ID_12	= 12,	// 尻尾
		ID_13	= 13,		// 尻尾
		ID_14	= 14,		// 手L
		ID_15	= 15,		// 手R
		ID_16	= 16,		// システム
		ID_17	= 17,		// システム
		ID_18	= 18,		// システム
		ID_19	= 19,		// システム
		ID_NUM,
	}
	
	// 掴んでる物
	public enum EQUIP_KIND
	{
		NONE = 0,
		FISHING_ROD,
		EXCAVATION_WOOD_ROD,
		EXCAVATION_SHOVEL_LOW,
		EXCAVATION_SHOVEL_HIGH,
		EXCAVATION_PICK_AX_LOW,
		EXCAVATION_PICK_AX_HIGH,
		EXCAVATION_DRILL,
		NUM,
	}
	
	// タッチドラッグ
	public enum DRAG_KIND
	{
		NONE = 0,
		FILED,
		FISHING,
		INSECT,
		EXCAVATION,
		UI,
		NUM,
	}
	
	// 地面
	private enum FOOT
	{
		NORMAL = 0,
		DESERT,
		NUM,
	}
	
	// 環境
	private enum ENV
	{
		NORMAL = 0,
		LAKE,
		RIVER,
		SEA,
		DESERT,
		NUM,
	}
	
	
	// Variable
	private STATE m_State;
	private bool m_Pause;
	private bool m_IsUnControl;
	private Animation m_Animation;
	private SkinnedMeshRenderer m_KumaSkin;
	/// <summary>
	/// Tool chosen by ReqAnimTakeOut, held until ExecTakeOut commits it when the equip clip ends.
	/// </summary>
	private EQUIP_KIND m_TakeOutKind;
	/// <summary>
	/// The committed tool. Sequences hide tools with Equipment(NONE,false) and restore this value
	/// at their end, so it outlives the temporary hiding.
	/// </summary>
	private EQUIP_KIND m_EquipKind;
	private Vector3 m_CastPoint;
	/// <summary>
	/// Three control points (START, CENTER, END) filled by CreateCurve and reused for the cast arc,
	/// the float pull-in and the float return.
	/// </summary>
	private Vector3[] m_CastCurve;
	/// <summary>
	/// 0..1 progress shared by the cast turn, the float flight, the fish pull-in and the float
	/// return; each stage resets it to 0 when it completes.
	/// </summary>
	private float m_CastCurveTime;
	private Vector3[] m_FishCurve;
	private sCameraManager m_sCameraManager;
	/// <summary>
	/// Taps still needed to land a hooked fish; it starts at the fish's durable point and
	/// ExecFishBites lowers it by one per Fire1 press.
	/// </summary>
	private int m_TouchFishGetCount;
	private sFishingRod m_FishingRod;
	private sFishingFloat m_FishingFloat;
	private sWoodRod m_WoodRod;
	private sShovel m_Shovel;
	private sPickAx m_PickAx;
	private sDrill m_Drill;
	private sJar m_Jar;
	private sDrink m_Drink;
	private GUIController m_GuiCamera;
	/// <summary>
	/// Survives touch release for INSECT, EXCAVATION and FISHING, because ExecMove still reads it
	/// to trigger the action on arrival.
	/// </summary>
	private DRAG_KIND m_DragKind;
	private InsectControl m_TargetInsect;
	private sBlockObject m_TargetExcavation;
	private Vector3 m_TargetFishingPoint;
	private float m_GetInsectCurveTime;
	private float m_ExcavationCurveTime;
	private ExcavationParam.ITEM_KIND m_GetItemKind;
	/// <summary>
	/// -1 is the no-item marker checked in ExecExcavation02 and FossilGetUI.
	/// </summary>
	private int m_GetItemNumber;
	private sItemManager m_ItemManager;
	private ENV m_NowEnv;
	private sFossilObject m_FossilModel;
	private Vector3 m_FossilBasePos;
	private Vector3 m_FossilTargetPos;
	private float m_FossilMoveTime;
	private FossilParam m_FossilPrm;
	private PreciousMetalsParam m_PreciousMetalsPrm;
	private FishControl m_FishHit;
	private Vector3 m_FishGetPos;
	private Vector3 m_FloatGetPos;
	/// <summary>
	/// 0..1 turn progress shared by the insect, fish, drink, honey and scatter sequences; each
	/// resets it when its turn completes.
	/// </summary>
	private float m_TurnTime;
	private int m_DrillMotionCount;
	private EmotionGenerator m_Emotion;
	private GameObject m_EmotionGauge;
	private FishControl m_HookFish;
	/// <summary>
	/// Counts glad events; both glad handlers finish at a count of 1 and reset it to 0.
	/// </summary>
	private int m_GladCount;
	private int m_FishExp;
	private int m_FishStomach;
	private int m_ExcavationExp;
	private bool m_FishHookToEscape;
	/// <summary>
	/// Read in ExecBack00 to show the failed-fishing tutorial message once after a tapped fish
	/// escapes.
	/// </summary>
	private bool m_FishTouchToEscape;
	private bool m_EatStartFlag;
	/// <summary>
	/// Tool that broke during this dig; ExecExcavationEnd shows a dialog naming it and resets it to
	/// NONE.
	/// </summary>
	private EquipmentParam.ID m_BreakKind;
	/// <summary>
	/// Nearest hit found by FieldTouch; the Touch handlers read it from here rather than taking it
	/// as a parameter.
	/// </summary>
	private RaycastHit m_RaycastHit;
	
	// イベントトリガー
	private Boolean m_EvtTriEatFinish;
	private Boolean m_EvtTriWalkLeft;
	private Boolean m_EvtTriWalkRight;
	private Boolean m_EvtTriRunLeft;
	private Boolean m_EvtTriRunRight;
	private Boolean m_EvtTriDigWoodRod1;
	private Boolean m_EvtTriDigWoodRod2;
	private Boolean m_EvtTriDigPickAx;
	private Boolean m_EvtTriDigJump;
	private Boolean m_EvtTriDigShovel1;
	private Boolean m_EvtTriDigShovel2;
	private Boolean m_EvtTriDigDrill;
	private Boolean m_EvtTriGlad;
	private Boolean m_EvtTriDrink;

	/// <summary>
	/// Event times in clip seconds for the walk, run and eat clips, passed to RegEvent in
	/// AnimationSetup. Non-release builds log an error when a time exceeds the clip length.
	/// </summary>
	public float g_WalkLeft = 1.0f;
	public float g_WalkRight = 2.0f;
	public float g_RunLeft = 1.0f;
	public float g_RunRight = 2.0f;
	public float g_EatFinish = 6.0f;

	/// <summary>
	/// Fade time passed to AnimCrossFade and to the rod's PlayAnim at almost every animation
	/// change.
	/// </summary>
	float IdleRevTime = 0.5f;

	void Awake()
	{
		// Puts the state at READY, where ExecControl does nothing until Restart moves it on.
		Clear();
	}
	
	// 初期クリア
	private void Clear()
	{
		m_State = STATE.READY;
		m_Pause = false;
		m_IsUnControl = false;
		m_Animation = null;
		m_KumaSkin = null;
		m_TakeOutKind = EQUIP_KIND.NONE;
		m_EquipKind = EQUIP_KIND.NONE;
		m_CastPoint = Vector3.zero;
		// Arrays sized by Curve.CURVE_POINT.NUM so that CreateCurve can index START, CENTER and
		// END.
		m_CastCurve = new Vector3[(int)Curve.CURVE_POINT.NUM];
		m_CastCurveTime = 0.0f;
		m_FishCurve = new Vector3[(int)Curve.CURVE_POINT.NUM];
		m_sCameraManager = null;
		m_TouchFishGetCount = 0;
		m_FishingRod = null;
		m_FishingFloat = null;
		m_WoodRod = null;
		m_Drill = null;
		m_Shovel = null;
		m_PickAx = null;
		m_DragKind = DRAG_KIND.NONE;
		m_TargetInsect = null;
		m_TargetExcavation = null;
		m_TargetFishingPoint = Vector3.zero;
		m_GetInsectCurveTime = 0.0f;
		m_ExcavationCurveTime = 0.0f;
		m_GetItemKind = ExcavationParam.ITEM_KIND.NONE;
		// -1 marks that no dig item is pending.
		m_GetItemNumber = -1;
		m_ItemManager = null;
		m_NowEnv = ENV.NORMAL;
		m_FossilModel = null;
		m_FossilBasePos = Vector3.zero;
		m_FossilTargetPos = Vector3.zero;
		m_FossilMoveTime = 0.0f;
		m_FossilPrm = null;
		m_PreciousMetalsPrm = null;
		m_FishHit = null;
		m_FishGetPos = Vector3.zero;
		m_FloatGetPos = Vector3.zero;
		m_TurnTime = 0.0f;
		m_DrillMotionCount = 0;
		m_HookFish = null;
		m_GladCount = 0;
		m_FishExp = 0;
		m_FishStomach = 0;
		m_ExcavationExp = 0;
		m_FishHookToEscape = false;
		m_FishTouchToEscape = false;
		m_EatStartFlag = false;
		m_BreakKind = EquipmentParam.ID.NONE;
		
		m_EvtTriEatFinish		= false;
		m_EvtTriWalkLeft		= false;
		m_EvtTriWalkRight		= false;
		m_EvtTriRunLeft		= false;
		m_EvtTriRunRight		= false;
		m_EvtTriDigWoodRod1	= false;
		m_EvtTriDigWoodRod2	= false;
		m_EvtTriDigPickAx		= false;
		m_EvtTriDigJump		= false;
		m_EvtTriDigShovel1	= false;
		m_EvtTriDigShovel2	= false;
		m_EvtTriDigDrill		= false;
		m_EvtTriGlad			= false;
		m_EvtTriDrink			= false;
	}
	
	// 初期化
	public bool Initialize()
	{
		GameObject obj = null;

		// 機能親開始		
		BaseStart();
		
		// NaviMesh マスク指定
		ApplyNavWalkMask("Default");

		// スキン
		Transform body = null;
		// The body transform must carry a SkinnedMeshRenderer. Its bones are read by
		// GetBoneTransform and directly by the fish pull-in and hold steps.
		body = sGameManager.GetPlayerBody();
		m_KumaSkin = body.GetComponent<SkinnedMeshRenderer>();
		
		// スキン情報
		if(!Property.release)
		{
			int i;
			// Non-release builds list every bone with its index, which is how the BONE values can
			// be matched to the model.
			for(i = 0;i<m_KumaSkin.bones.Length;++i)
			{
				Debug.Log("bone " + i + " " + m_KumaSkin.bones[i]);
			}
		}
		
		// 釣竿同行取得
		m_FishingRod = sGameManager.GetFishingRod();
		m_FishingFloat = sGameManager.GetFishingFloat();
		
		// WoodRod
		obj = GameObject.Find("WoodRod");
		// Each tool lookup, by name or by tag, is optional: when the object is missing the field
		// stays null and SetItemPause skips it.
		if(obj)
		{
			m_WoodRod = obj.GetComponent<sWoodRod>();
		}
		
		// Drill
		obj = GameObject.Find("Drill");
		if(obj)
		{
			m_Drill = obj.GetComponent<sDrill>();
		}
		
		// PickAx
		obj = GameObject.FindGameObjectWithTag("PickAx");
		if(obj)
		{
			m_PickAx = obj.GetComponent<sPickAx>();
		}
		
		// Shovel
		obj = GameObject.FindGameObjectWithTag("Shovel");
		if(obj)
		{
			m_Shovel = obj.GetComponent<sShovel>();
		}
		
		// Jar
		obj = GameObject.Find("Jar");
		if(obj)
		{
			m_Jar = obj.GetComponent<sJar>();
		}
		
		// Drink
		obj = GameObject.Find("Drink");
		if(obj)
		{
			m_Drink = obj.GetComponent<sDrink>();
		}
		
		// GUICamera
		obj = GameObject.Find("GUICamera");
		if(obj)
		{
			m_GuiCamera = obj.GetComponent<GUIController>();
		}
		// Emotion
		obj = GameObject.Find("EmotionGenerator");
		if(obj)
		{
			m_Emotion = obj.GetComponent<EmotionGenerator>();
		}
		// No gauge exists until a dig or a hooked fish creates one.
		m_EmotionGauge = null;
		
		// Effect
		m_ItemManager = sGameManager.GetItemManager();
		
		// Camera
		m_sCameraManager = sGameManager.GetCameraManager();
		
		// animation
		CommonAnimationSetup();
		return true;
	}
	
	// 再スタート
	public bool Restart(STATE state, bool equip)
	{
		// Only a character in READY can be restarted; any other state refuses, so a second call
		// returns false and changes nothing.
		if(m_State != STATE.READY)
		{
			return false;
		}
		if(equip)
		{
			// Reapplies the stored m_EquipKind as a committed change, for example the kind
			// DataLoad read.
			Equipment(m_EquipKind, true);
		}
		m_State = state;
		return true;
	}
	
	// データ保存
	public void DataSave()
	{
		// 座標
		Data.SetPlayerPosition(transform.position);
		// 装備
		Data.SetPlayerEquipment(m_EquipKind);
	}
	
	// データ読み込み
	public void DataLoad()
	{
		
		// Only stores the kind; nothing is shown until Equipment runs, for example through Restart
		// with equip set to true.
		m_EquipKind = Data.GetPlayerEquipment();
	}

	// Update
	void Update()
	{
		// 機能親更新
		BaseUpdate();
		
		// While paused, BaseUpdate still runs every frame but no state handler does.
		if(m_Pause)
		{
			return;
		}
		
		// 状態
		ExecControl();
	}

	// アクティブ設定
	public void SetActive(bool active)
	{
		// Uses the legacy active property, which GetEnable also reads.
		gameObject.active = active;
	}
	
	// ポーズ設定
	public void SetPause(bool pause)
	{
		// Returning early on an unchanged value keeps repeated calls from toggling animation,
		// navigation and items again.
		if(m_Pause == pause)
		{
			return;
		}
		
		m_Pause = pause;
		if(m_Pause)
		{
			// Disabling the Animation component stops clip playback, so no animation event fires
			// and no m_EvtTri flag is raised while paused.
			animation.enabled = false;
		}
		else
		{
			animation.enabled = true;
		}
		// Navi Pause
		SetNaviPause(m_Pause);
		// Item Pause
		SetItemPause(m_Pause);

	}
	
	// Control不可を設定
	public void SetUnControl(bool sw)
	{
		// Read only by FieldTouch; the drink, honey, scatter and equipment requests do not check
		// it.
		m_IsUnControl = sw;
	}
	
	// 今操作できるか 
	public bool GetEnable()
	{
		// ON/OFF
		if(!gameObject.active)
		{
			return false;
		}
		// Pause
		if(m_Pause)
		{
			return false;
		}
		// 行動できるか
		if(!IsSafety())
		{
			return false;
		}		
		return true;
	}
	
	// フィールドのタッチ
	public bool FieldTouch(Vector3 pos)
	{
		// Returns false when the touch is refused; returns true when UI, a handler or a walk took
		// it, and also when the ray hits nothing.
		if(m_IsUnControl)
		{
			return false;
		}
		
		// 行動できるか
		if(!IsSafety())
		{
			return false;
		}
		
		// UIの上か
		if(TouchUI( pos ))
		{
			// UI is tested before any raycast, so a tap on a button never reaches the field behind
			// it.
			return true;
		}
		
		RaycastHit[] hitArray;
		Ray ray;
		int filed,river,bug,excavation,signboard,house,dinosaur;
		int layerMask;
		int i;
		
		// 上から
		ray = Camera.mainCamera.ScreenPointToRay(pos);
		
		// NameToLayer returns -1 for an undefined layer name, and any missing layer makes the
		// whole touch decline below instead of building a mask from a -1 shift.
		filed = LayerMask.NameToLayer("Filed");
		river = LayerMask.NameToLayer("River");
		bug = LayerMask.NameToLayer("Insect");
		excavation = LayerMask.NameToLayer("Excavation");
		signboard = LayerMask.NameToLayer("Signboard");
		house = LayerMask.NameToLayer("House");
		dinosaur = LayerMask.NameToLayer("Dinosaur");
		
		// layer 設定ミス
		if(filed == -1 || river == -1 || bug == -1 || excavation == -1 || signboard == -1 || house == -1 || dinosaur == -1)
		{
			return false;
		}
		
		// Each layer adds one bit; layers 8 and 9, for example, give (1<<8)|(1<<9) = 768.
		layerMask  = 1 << filed;
		layerMask |= 1 << river;
		layerMask |= 1 << bug;
		layerMask |= 1 << excavation;
		layerMask |= 1 << signboard;
		layerMask |= 1 << house;
		layerMask |= 1 << dinosaur;

		// RaycastAll does not return hits sorted by distance, so the nearest one is searched for
		// below; the ray reaches 30 units.
		hitArray = Physics.RaycastAll(ray,30.0f,layerMask);
		if(hitArray.Length > 0)
		{
			// Seeds the nearest-hit search with the first hit.
			m_RaycastHit = hitArray[0];
		}
		else
		{
			// A ray that hits nothing still reports the touch as handled.
			return true;
		}
		
		// Keeps the hit closest to the camera; with camera distances 12, 8 and 10 the hit at 8
		// wins.
		for(i = 1;i<hitArray.Length;++i)
		{
			float tmpa = Vector3.Distance(hitArray[i].point,Camera.mainCamera.transform.position);
			float tmpr = Vector3.Distance(m_RaycastHit.point,Camera.mainCamera.transform.position);
			if(tmpa < tmpr)
			{
				m_RaycastHit = hitArray[i];
			}
		}

		// 看板タッチ
		if(TouchSignBoard(m_RaycastHit.transform.tag))
		{
			// Handlers run in a fixed order: signboard, insect, river, excavation, house,
			// dinosaur, walk. The first to claim the hit ends the chain, and every handler before
			// the walk declines while IsPriority holds.
			return true;
		}
		
		// 虫タッチ判定
		if(TouchInsect(m_RaycastHit.transform.tag))
		{
			return true;
		}
		
		// 川タッチ判定
		if(TouchRiver(m_RaycastHit.transform.tag))
		{
			return true;
		}
		
		// 掘るタッチ判定
		if(TouchExcavation(m_RaycastHit.transform.tag))
		{
			return true;
		}
		
		// 家
		if(TouchHouse(m_RaycastHit.transform.tag,m_RaycastHit.transform.position))
		{
			return true;
		}
		
		// 恐竜
		if(TouchDinosaur(m_RaycastHit.transform.tag,m_RaycastHit.transform))
		{
			return true;
		}
		
		// 歩きタッチ判定
		if(TouchWalk(m_RaycastHit.transform.tag))
		{
			return true;
		}
		
		return false;
	}
	
	// UIのタッチ
	public bool TouchUI(Vector3 pos)
	{
		// 移動中だったら不可
		if(m_DragKind == DRAG_KIND.UI)
		{
			// A touch that began on UI stays on UI until TouchNone, so dragging off a button never
			// moves the character.
			return true;
		}
		// When GUIController reports an active UI button, the touch is claimed as UI without
		// testing the EZGUI hit at this position.
		if(!GUIController.IsActiveUIButton())
		{
			// ポーズ中？
			if(!m_GuiCamera.IsEZGUI( pos ))
			{
				return false;
			}
		}
		
		// Marks the touch as UI so that IsPriority blocks field actions until release.
		m_DragKind = DRAG_KIND.UI;
		return true;
	}
	
	// 他から強い
	public bool IsPriority()
	{
		// バーチャルUIの押下優先
		if(m_DragKind == DRAG_KIND.FILED || m_DragKind == DRAG_KIND.UI)
		{
			// FILED also counts, so while the player drags on the ground later touches keep
			// steering through TouchWalk and cannot start another action.
			return true;
		}
		return false;
	}
	
	// タッチ解除
	public void TouchNone()
	{
		if(IsPriority())
		{
			// Only FILED and UI are cleared on release; INSECT, EXCAVATION and FISHING stay set so
			// that ExecMove can act when the character arrives.
			m_DragKind = DRAG_KIND.NONE;
		}
	}
	
	// 看板のタッチ
	private bool TouchSignBoard(string touchName)
	{
		sFiledManager filedmgr = sGameManager.GetFiledManager();
		// Filled by GetNearSignBoard through ref with the unlock values used in the dialog text.
		SignBoardParam param = new SignBoardParam();
		if(!filedmgr)
		{
			return false;
		}
		if(IsPriority())
		{
			return false;
		}
		if(touchName != "Signboard")
		{
			return false;
		}
		
		GameObject touchObj = m_RaycastHit.transform.gameObject;
		// A signboard whose renderer is disabled is ignored.
		if(touchObj.renderer.enabled)
		{
			// 近くの看板
			GameObject nearObj = filedmgr.GetNearSignBoard(touchObj.name,ParamMan.Get().SignBoardDis,ref param);
			// Only the signboard nearest to the character within SignBoardDis counts; tapping any
			// other one declines.
			if(!nearObj)
			{
				return false;
			}
			if(nearObj.name != touchObj.name)
			{
				return false;
			}
			// メッセージ表示中
			if(GUIMessageManager.GetInstance().GetMessageCnt() > 0)
			{
				// Declines while any message is queued, so that dialogs do not stack.
				return false;
			}
			string msg = String.Format(GameString.GetString("Dialog_TouchSignboard"), param.UnLockLevel, param.UnLockDinosaurCount);
			GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, msg);
			return true;
		}
		return false;
	}
	
	// 虫のタッチ
	private bool TouchInsect(string touchName)
	{
		if(IsPriority())
		{
			return false;
		}
		if(touchName != "Insect")
		{
			return false;
		}
		
		GameObject touchObj = m_RaycastHit.transform.gameObject;
		// The touched object must carry InsectControl. The character walks to the touched point,
		// and ExecMove starts the catch once it is within 2 units of the insect.
		InsectControl insect = touchObj.GetComponent<InsectControl>();
		if(insect.IsEnable())
		{
			m_TargetInsect = insect;
			m_DragKind = DRAG_KIND.INSECT;
			return SetTarget(m_RaycastHit.point);
		}
		return false;
	}
	
	// 竿と浮きの間に地面があるか
	private bool CheckRodToFloat()
	{
		// True when Filed geometry lies on the line from rod tip to float; ExecFishingNow then
		// reels the line back in.
		int layerMask = 1 << LayerMask.NameToLayer("Filed");
		if(!Physics.Linecast(m_FishingRod.GetFloatPosition(),m_FishingFloat.transform.position,layerMask))
		{
			return false;
		}
		return true;
	}
	
	// 川のタッチ
	private bool TouchRiver(string touchName)
	{
		if(IsPriority())
		{
			return false;
		}
		if(touchName != "River")
		{
			return false;
		}
		
		int filed = LayerMask.NameToLayer("Filed");
		// Only river points within FishingDistance start a cast. Farther taps fall through to
		// TouchWalk, which moves only for the Filed tag, so the character stays where it is.
		float dis = Vector3.Distance(m_RaycastHit.point,transform.position);
		Vector3 point = m_RaycastHit.point;
		if(ParamMan.Get().FishingDistance >= dis)
		{
			int layerMask = 1 << filed;
			// Moves the cast point 0.1 along the surface normal so that it lies just off the
			// touched surface.
			point += m_RaycastHit.normal * 0.1f;
			RaycastHit hit;
			// Line of sight runs from 2 units above the character to the cast point; any Filed hit
			// in between refuses the cast.
			Vector3 start = transform.position + GetWorldUpper() * 2.0f;
			// 間に地面がある
			if(Physics.Linecast(start,point,out hit,layerMask))
			{
				return false;
			}
			if(!ReqAnimCast(point))
			{
				return false;
			}
			if(!Property.release)
			{
				Debug.Log("normal " + m_RaycastHit.normal);
			}
			// ReqAnimCast has already switched to CAST_00; the drag kind only marks the touch as
			// taken.
			m_DragKind = DRAG_KIND.FISHING;
			return true;
		}
		return false;
	}
	
	// 掘る場所のタッチ
	private bool TouchExcavation(string touchName)
	{
		if(IsPriority())
		{
			return false;
		}
		if(touchName != "Excavation")
		{
			return false;
		}
		
		// Debug 掘り放題
		if(!Property.release && Property.excavationFree)
		{
			// Non-release builds with excavationFree skip the hunger check; if the block is
			// disabled, the normal check below still runs.
			sBlockObject block = m_RaycastHit.transform.gameObject.GetComponent<sBlockObject>();
			if(block.IsEnable())
			{
				m_TargetExcavation = block;
				m_DragKind = DRAG_KIND.EXCAVATION;
				return SetTarget(m_RaycastHit.point);
			}
		}
		
		// お腹が空いてない
		if(PlayerStatus.GetStomach() > 0)
		{
			// Digging needs a stomach above zero; at zero or below, the tap only shows the hungry
			// emotion and declines.
			sBlockObject block = m_RaycastHit.transform.gameObject.GetComponent<sBlockObject>();
			if(block.IsEnable())
			{
				m_TargetExcavation = block;
				m_DragKind = DRAG_KIND.EXCAVATION;
				return SetTarget(m_RaycastHit.point);
			}
		}
		else
		{
			// 空腹
			EmotionGenerator.DismissEmotionAll();
			// Existing emotions are dismissed first so the hungry one shows alone, 1.7 units above
			// the character.
			m_Emotion.ShowEmotion(eEMT_KIND.HUNGRY,gameObject,new Vector3(0.0f,1.7f,0.0f));
		}
		return false;
	}
	
	// 家のタッチ
	private bool TouchHouse(string touchName,Vector3 pos)
	{
		if(IsPriority())
		{
			return false;
		}
		if(touchName != "House")
		{
			return false;
		}
		// The house tip is shown only within 27 units of the house transform; a farther house tap
		// falls through to TouchWalk.
		if(Vector3.Distance(pos,transform.position) > 27.0f)
		{
			return false;
		}
		GUIController.SetHomeTipMessage();
		return true;
	}
	
	// 恐竜のタッチ
	private bool TouchDinosaur(string touchName,Transform dinosaur)
	{
		if(IsPriority())
		{
			return false;
		}
		if(touchName != "Dinosaur")
		{
			return false;
		}
		// Dinosaurs respond only within 7 units, and only if a DinosaurChrNull with a base accepts
		// ReqPlayerTouch.
		if(Vector3.Distance(transform.position,dinosaur.position) > 7.0f)
		{
			return false;
		}
		DinosaurChrNull chrnull = dinosaur.gameObject.GetComponent<DinosaurChrNull>();
		if(!chrnull)
		{
			return false;
		}
		DinosaurBase dinobase = chrnull.GetDinoBase();
		if(!dinobase)
		{
			return false;
		}
		if(!dinobase.ReqPlayerTouch())
		{
			return false;
		}
		return true;
	}
	
	// 歩きのタッチ
	private bool TouchWalk(string touchName)
	{
		// Any hit reaching here claims the touch, but only the Filed tag sets a path; a far river
		// or house tap just marks the drag as FILED.
		if(touchName == "Filed")
		{
			SetTarget(m_RaycastHit.point);
		}
		m_DragKind = DRAG_KIND.FILED;
		return true;
	}
	
	// 釣りのタッチ
	public bool FishingTouch()
	{
		return false;
	}
	
	// 装備変更要求
	public bool ReqEquipment(EQUIP_KIND kind)
	{
		// Every listed tool kind goes to ReqAnimTakeOut; anything else, such as NUM, returns
		// false.
		switch(kind)
		{
			case EQUIP_KIND.NONE:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			case EQUIP_KIND.FISHING_ROD:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			case EQUIP_KIND.EXCAVATION_WOOD_ROD:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			case EQUIP_KIND.EXCAVATION_PICK_AX_LOW:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			case EQUIP_KIND.EXCAVATION_PICK_AX_HIGH:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			case EQUIP_KIND.EXCAVATION_SHOVEL_LOW:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			case EQUIP_KIND.EXCAVATION_SHOVEL_HIGH:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			case EQUIP_KIND.EXCAVATION_DRILL:
				if(ReqAnimTakeOut(kind))
				{
					return true;
				}
				break;
			default:
				return false;
		}
		
		return false;
	}
	
	// アイテムのポーズ
	private void SetItemPause(bool pause)
	{
		// The null checks cover tools that Initialize could not find.
		if(m_FishingFloat != null)
		{
			m_FishingFloat.SetPause(pause);
		}
		if(m_FishingRod != null)
		{
			m_FishingRod.SetPause(pause);
		}
		if(m_Shovel != null)
		{
			m_Shovel.SetPause(pause);
		}
		if(m_PickAx != null)
		{
			m_PickAx.SetPause(pause);
		}
		if(m_Drill != null)
		{
			m_Drill.SetPause(pause);
		}
		if(m_WoodRod != null)
		{
			m_WoodRod.SetPause(pause);
		}
		if(m_Jar != null)
		{
			m_Jar.SetPause(pause);
		}
		if(m_Drink != null)
		{
			m_Drink.SetPause(pause);
		}
	}
	
	// 釣竿
	private void SetFishingRod(bool sw)
	{
		// 透明
		if(!sw)
		{
			// Passing no parent detaches and hides the rod; enabling attaches it to the right
			// hand.
			m_FishingRod.SetEnable(false,null);
		}
		else
		{
			m_FishingRod.SetEnable(true,g_RightHand.transform);
		}
	}
	
	// 浮き
	private void SetFishingFloat(bool sw)
	{
		m_FishingFloat.SetEnable(sw);
	}
	
	// Exctavation
	private void SetExcavation(bool sw,EQUIP_KIND kind)
	{
		// 木
		if(kind == EQUIP_KIND.EXCAVATION_WOOD_ROD)
		{
			// 透明
			m_WoodRod.SetRender(sw);
			// 持たせる
			if(sw)
			{
				m_WoodRod.SetTransform(g_RightHand.transform);
			}
			else
			{
				m_WoodRod.SetTransform(null);
			}
		}
		
		// pickax
		if(kind == EQUIP_KIND.EXCAVATION_PICK_AX_LOW || kind == EQUIP_KIND.EXCAVATION_PICK_AX_HIGH)
		{
			if(sw)
			{
				// Low and high pick axes share one object: Initialize(kind) sets its grade when
				// shown, and Release undoes it when hidden.
				m_PickAx.Initialize(kind);
			}
			else
			{
				m_PickAx.Release();
			}
				
			// 透明
			m_PickAx.SetRender(sw);
			// 持たせる
			if(sw)
			{
				m_PickAx.SetTransform(g_RightHand.transform);
			}
			else
			{
				m_PickAx.SetTransform(null);
			}
		}
		
		// shovel
		if(kind == EQUIP_KIND.EXCAVATION_SHOVEL_LOW || kind == EQUIP_KIND.EXCAVATION_SHOVEL_HIGH)
		{
			if(sw)
			{
				// Low and high shovels likewise share one object, configured by kind when shown.
				m_Shovel.Initialize(kind);
			}
			else
			{
				m_Shovel.Release();
			}
			// 透明
			m_Shovel.SetRender(sw);
			// 持たせる
			if(sw)
			{
				m_Shovel.SetTransform(g_RightHand.transform);
			}
			else
			{
				m_Shovel.SetTransform(null);
			}
		}
		
		// Drill
		if(kind == EQUIP_KIND.EXCAVATION_DRILL)
		{
			// 透明
			m_Drill.SetRender(sw);
			// 持たせる
			if(sw)
			{
				m_Drill.SetTransform(g_RightHand.transform);
			}
			else
			{
				m_Drill.SetTransform(null);
			}
		}
	}
	
	// アニメ開始設定
	public override void AnimationSetup()
	{
		// 固有Motion
		m_Animation = GetComponent<Animation>();
		// ClampForever holds the last frame when the clip ends instead of looping or rewinding;
		// speed 2 plays a clip in half its length.
		m_Animation["fishing_cast"].wrapMode = WrapMode.ClampForever;
		m_Animation["fishing_cast"].speed = 2.0f;
		
		m_Animation["item_equip"].wrapMode = WrapMode.ClampForever;
		// At speed 3 the equip clip plays in a third of its length, which shortens the TAKE_OUT
		// wait.
		m_Animation["item_equip"].speed = 3.0f;

		m_Animation["insect_get"].wrapMode = WrapMode.ClampForever;
		m_Animation["insect_get"].speed = 2.0f;
		
		m_Animation["fishing_failed"].wrapMode = WrapMode.ClampForever;
		m_Animation["fishing_failed"].speed = 2.0f;

		m_Animation["dig_ax"].wrapMode = WrapMode.ClampForever;
		
		m_Animation["eat"].wrapMode = WrapMode.ClampForever;
		m_Animation["eat"].speed = 2.0f;
		
		m_Animation["dig_rod"].wrapMode = WrapMode.ClampForever;
		m_Animation["dig_rod"].speed = 2.0f;


		// 動作イベント登録
		RegEvent("walk",		"Event_WalkLeft",		g_WalkLeft);
		RegEvent("walk",		"Event_WalkRight",	g_WalkRight);
		RegEvent("run",		"Event_RunLeft",		g_RunLeft);
		RegEvent("run",		"Event_RunRight",		g_RunRight);
		RegEvent("eat",		"Event_EatFinish",	g_EatFinish);

		// Dig event times are in clip seconds. dig_rod fires at 1.3 and 1.8, which is 0.65 and 0.9
		// real seconds at speed 2, so a wood-rod swing gives two hit sounds.
		RegEvent("dig_rod",	"Event_DigWoodRod1",	1.3f);	// 木の道具
		RegEvent("dig_rod",	"Event_DigWoodRod2",	1.8f);	// 木の道具
		RegEvent("dig_ax",	"Event_DigPickAx",	1.0f);	// ツルハシ
		RegEvent("dig_jump",	"Event_DigJump",			1.0f);	// ジャンプ
		RegEvent("dig_shovel","Event_DigShovel1",		0.8f);	// スコップ
		RegEvent("dig_shovel","Event_DigShovel2",		1.0f);	// スコップ
		// ExecExcavationDrill00 counts four of these drill events before it hands over to
		// EXCAVATION_02.
		RegEvent("dig_drill",	"Event_DigDrill",			0.2f);	// ドリル
		
		RegEvent("glad",		"Event_Glad",				2.0f);	// 喜び
		
		RegEvent("drink",		"Event_Drink",			2.0f);	// 飲む
	}
	
	// 動作イベント登録
	private bool RegEvent(string anim,string func,float time)
	{
		AnimationEvent evt = new AnimationEvent();
		if(evt == null)
		{
			return false;
		}
		// Debug	終了時間をまたいでイベントを登録するとそのアニメが再生されなくなる。
		if(!Property.release)
		{
			if(animation[anim].clip.length < time)
			{
				Debug.LogError("RegEvent Error Over Time!!!! animation " + anim + " length " + animation[anim].clip.length + " time " + time);
			}
			else
			{
				Debug.Log("RegEvent animation " + anim + " time " + animation[anim].clip.length + " time " + time);
			}
		}
		
		// The function name must match one of the Event_ methods below, which receive the callback
		// when playback crosses the time.
		evt.time = time;
		evt.functionName = func;
		animation[anim].clip.AddEvent(evt);
		return true;
	}

	// アニメEvent
	void Event_WalkLeft(AnimationEvent evt)
	{
		// Each Event_ handler only raises its flag; the state that cares reads and clears it.
		m_EvtTriWalkLeft = true;
	}

	void Event_WalkRight(AnimationEvent evt)
	{
		m_EvtTriWalkRight = true;
	}

	void Event_RunLeft(AnimationEvent evt)
	{
		m_EvtTriRunLeft = true;
	}

	void Event_RunRight(AnimationEvent evt)
	{
		m_EvtTriRunRight = true;
	}

	void Event_EatFinish(AnimationEvent evt)
	{
		m_EvtTriEatFinish = true;
	}
	
	// Wood
	void Event_DigWoodRod1(AnimationEvent evt)
	{
		m_EvtTriDigWoodRod1 = true;
	}
	
	void Event_DigWoodRod2(AnimationEvent evt)
	{
		m_EvtTriDigWoodRod2 = true;
	}
	
	// Pick
	void Event_DigPickAx(AnimationEvent evt)
	{
		m_EvtTriDigPickAx = true;
	}
	
	void Event_DigJump(AnimationEvent evt)
	{
		m_EvtTriDigJump = true;
	}
	
	// Shovel
	void Event_DigShovel1(AnimationEvent evt)
	{
		m_EvtTriDigShovel1 = true;
	}
	
	void Event_DigShovel2(AnimationEvent evt)
	{
		m_EvtTriDigShovel2 = true;
	}
	
	// Drill
	void Event_DigDrill(AnimationEvent evt)
	{
		m_EvtTriDigDrill = true;
	}
	
	void Event_Glad(AnimationEvent evt)
	{
		m_EvtTriGlad = true;
	}
	
	void Event_Drink(AnimationEvent evt)
	{
		m_EvtTriDrink = true;
	}
	
	
	// 状態Control
	private void ExecControl()
	{
		// Runs one handler per frame; when a handler changes m_State, the new state's handler
		// first runs on the next frame.
		switch(m_State)
		{
			case STATE.READY:
				ExecReady();
				break;
			case STATE.STAND:
				ExecStand();
				break;
			case STATE.MOVE:
				ExecMove();
				break;
			case STATE.GLAD_00:
				ExecGlad00();
				break;
			case STATE.GLAD_01:
				ExecGlad01();
				break;
			case STATE.GET_INSECT_00:
				ExecGetInsect00();
				break;
			case STATE.GET_INSECT_01:
				ExecGetInsect01();
				break;
			case STATE.GET_INSECT_02:
				ExecGetInsect02();
				break;
			case STATE.GET_INSECT_03:
				ExecGetInsect03();
				break;
			case STATE.GET_INSECT_04:
				ExecGetInsect04();
				break;
			case STATE.GET_INSECT_END:
				ExecGetInsectEnd();
				break;
			case STATE.EXCAVATION_00:
				ExecExcavation00();
				break;
			case STATE.EXCAVATION_01:
				ExecExcavation01();
				break;
			case STATE.EXCAVATION_02:
				ExecExcavation02();
				break;
			case STATE.EXCAVATION_DRILL_00:
				ExecExcavationDrill00();
				break;
			case STATE.EXCAVATION_FOSSIL_00:
				ExecExcavationFossil00();
				break;
			case STATE.EXCAVATION_FOSSIL_01:
				ExecExcavationFossil01();
				break;
			case STATE.EXCAVATION_FOSSIL_02:
				ExecExcavationFossil02();
				break;
			case STATE.EXCAVATION_FOSSIL_03:
				ExecExcavationFossil03();
				break;
			case STATE.EXCAVATION_END:
				ExecExcavationEnd();
				break;
			case STATE.TAKE_OUT:
				ExecTakeOut();
				break;
			case STATE.CAST_00:
				ExecCast00();
				break;
			case STATE.CAST_01:
				ExecCast01();
				break;
			case STATE.CAST_02:
				ExecCast02();
				break;
			case STATE.CAST_03:
				ExecCast03();
				break;
			case STATE.FISHING_NOW:
				ExecFishingNow();
				break;
			case STATE.BACK_00:
				ExecBack00();
				break;
			case STATE.BACK_FISHGET_00:
				ExecFishGetBack00();
				break;
			case STATE.FISH_BITES:
				ExecFishBites();
				break;
			case STATE.FISH_GET_00:
				ExecFishGet00();
				break;
			case STATE.FISH_GET_01:
				ExecFishGet01();
				break;
			case STATE.FISH_GET_02:
				ExecFishGet02();
				break;
			case STATE.FISH_GET_03:
				ExecFishGet03();
				break;
			case STATE.FISH_EAT_00:
				break;
			case STATE.FISH_EAT_01:
				ExecFishEat01();
				break;
			case STATE.FISH_EAT_02:
				ExecFishEat02();
				break;
			case STATE.FISH_HOOK_00:
				ExecFishHook();
				break;
			case STATE.FISH_ESCAPE:
				ExecFishEscape();
				break;
			case STATE.DRINK_00:
				ExecDrink00();
				break;
			case STATE.DRINK_01:
				ExecDrink01();
				break;
			case STATE.DRINK_02:
				ExecDrink02();
				break;
			case STATE.DRINK_03:
				ExecDrink03();
				break;
			case STATE.HONEY_00:
				ExecHoney00();
				break;
			case STATE.HONEY_01:
				ExecHoney01();
				break;
			case STATE.HONEY_02:
				ExecHoney02();
				break;
			case STATE.HONEY_03:
				ExecHoney03();
				break;
			case STATE.SCATTER_00:
				ExecScatter00();
				break;
			case STATE.SCATTER_01:
				ExecScatter01();
				break;
			case STATE.SCATTER_02:
				ExecScatter02();
				break;
			case STATE.SCATTER_03:
				ExecScatter03();
				break;
		}
	}
	
	// 動きアニメの調整
	void UpdateAnimationBlend()
	{
		// WALK and RUN are the horizontal speeds at which each clip plays at speed 1; at 3.0 units
		// per second walk plays at 2.0 and run at 0.75.
		float WALK = 1.5f;	// 実測
		float RUN = 4.0f;		// 実測
		float IDLE = 0.1f;	// これ以下速度で動いてたらIdle

		Vector3 vel;
		// Vertical velocity is dropped, so only ground speed picks the gait.
		vel = new Vector3(m_NaviMeshAgent.velocity.x,0.0f,m_NaviMeshAgent.velocity.z);
		
		// 速度取得
		float velmag = vel.magnitude;

		// Speed調整
		m_Animation["run"].speed	= velmag / RUN;
		m_Animation["walk"].speed	= velmag / WALK;
		
		// サウンド
		if(m_EvtTriWalkLeft || m_EvtTriWalkRight || m_EvtTriRunLeft || m_EvtTriRunRight)
		{
			// One footstep sound per frame however many footfall events arrived, and all four
			// flags clear together.
			SoundManager.PlaySE("SE_18",0.0f,SoundManager.g_VolumeSE,false);
			m_EvtTriWalkLeft	= false;
			m_EvtTriWalkRight = false;
			m_EvtTriRunLeft	= false;
			m_EvtTriRunRight	= false;
		}
		
		// 走り
		if(velmag > (WALK + RUN) / 2.0f)
		{
			// Run above (1.5+4.0)/2 = 2.75, walk above 0.1, idle otherwise; the rod plays the same
			// clip so that it stays in pose with the body.
			m_FishingRod.PlayAnim("run",IdleRevTime);
			AnimCrossFade("run",IdleRevTime,PlayMode.StopSameLayer);
		}
		// 歩き
		else if(velmag > IDLE)
		{
			m_FishingRod.PlayAnim("walk",IdleRevTime);
			AnimCrossFade("walk",IdleRevTime,PlayMode.StopSameLayer);
		}
		// 立ち
		else
		{
			m_FishingRod.PlayAnim("idle",IdleRevTime);
			AnimCrossFade("idle",IdleRevTime,PlayMode.StopAll);
		}
	}

	// 動ける状態か
	public bool IsSafety()
	{
		// 移動と待機中のみ
		if(m_State != STATE.STAND  && m_State != STATE.MOVE)
		{
			return false;
		}
		return true;
	}

	// 装備変更で装備に戻るアニメか
	private bool GetReadyAnim()
	{
		// 移動か立ちで
		if(m_State == STATE.MOVE || m_State == STATE.STAND || m_State == STATE.EXCAVATION_00 || m_State == STATE.CAST_00)
		{
			// EXCAVATION_00 and CAST_00 are also allowed, because those handlers call ReqEquipment
			// to fetch a missing tool before they go on.
			return true;
		}
		return false;
	}

	// カーブの作成
	public bool CreateCurve( ref Vector3[] curve ,Vector3 start,Vector3 end)
	{
		// The arc is the two ends plus their midpoint lifted 5 along world up. Start (0,0,0) and
		// end (10,0,0) with up (0,1,0) give a center of (5,5,0).
		Vector3 upper = GetWorldUpper();
		
		// 始点と終点と中間で山なりに
		curve[(int)Curve.CURVE_POINT.START] = start;
		curve[(int)Curve.CURVE_POINT.CENTER] = Vector3.Lerp(start,end,0.5f);
		curve[(int)Curve.CURVE_POINT.CENTER] += upper * 5.0f;
		curve[(int)Curve.CURVE_POINT.END] = end;
		
		return true;
	}

	// アニメを取り出すアニメがおわったら装備が付くのを要求
	public bool ReqAnimTakeOut(EQUIP_KIND kind)
	{
		// 装備変更可能体勢か
		if(!GetReadyAnim())
		{
			return false;
		}
		
		// NONE needs no ownership check; a tool whose count is 0 or less refuses the change.
		EquipmentParam.ID id = GetEquipmentID(kind);
		if(id != EquipmentParam.ID.NONE)
		{
			// もってない
			if(Data.GetEquipCount(id) <= 0)
			{
				return false;
			}
		}
		
		// 次の装備情報保持
		m_TakeOutKind = kind;
		// Stops walking, plays the equip clip and hides every tool without committing, so
		// m_EquipKind keeps the old tool until ExecTakeOut commits m_TakeOutKind; Data's player
		// equipment reads NONE meanwhile.
		NaviMeshStop();
		AnimCrossFade("item_equip",IdleRevTime,PlayMode.StopAll);
		
		// 何も装備ない状態
		Equipment(EQUIP_KIND.NONE,false);
		m_State = STATE.TAKE_OUT;
		return true;
	}
	
	// 釣り
	public bool ReqAnimCast(Vector3 pos)
	{
		//　タッチした場所保持
		m_CastPoint = pos;
		// Always succeeds; ExecCast00 decides whether a rod has to be fetched first.
		m_State = STATE.CAST_00;
		return true;
	}
	
	// どりんく使用
	public bool CheckUseDrink()
	{
		if(!IsSafety())
		{
			return false;
		}
		
		return true;
	}
	
	// どりんく要求
	public bool ReqDrink()
	{
		if(!CheckUseDrink())
		{
			return false;
		}
		
		m_State = STATE.DRINK_00;
		return true;
	}
	
	
	// はちみつ
	public bool CheckUseHoney()
	{
		if(!IsSafety())
		{
			return false;
		}
		
		// Honey needs an insect manager that reports itself active; otherwise the request is
		// refused.
		sInsectManager insectmgr = sGameManager.GetInsectManger();
		if(insectmgr == null)
		{
			return false;
		}
		// 使用可能状態かどうか
		if(!insectmgr.GetActive())
		{
			return false;
		}
		return true;
	}
	
	// はちみつ要求
	public bool ReqHoney()
	{
		if(!CheckUseHoney())
		{
			return false;
		}
		
		m_State = STATE.HONEY_00;
		return true;
	}
	
	// 餌まき
	public bool CheckUseScatter()
	{
		if(!IsSafety())
		{
			return false;
		}
		
		// Scattering food likewise needs an active fish manager.
		sFishManager fishmgr = sGameManager.GetFishManger();
		if(fishmgr == null)
		{
			return false;
		}
		// 使用可能状態かどうか
		if(!fishmgr.GetActive())
		{
			return false;
		}
		return true;
	}

	// 餌まき要求
	public bool ReqScatter()
	{
		if(!CheckUseScatter())
		{
			return false;
		}
		
		m_State = STATE.SCATTER_00;
		return true;
	}
	
	// ボーン取得
	public Transform GetBoneTransform(BONE id)
	{
		if(m_KumaSkin == null)
		{
			return null;
		}
		// The bound is the skin's real bone count, so an index past it returns null instead of
		// throwing.
		if(id < BONE.ID_0 || (int)id >= m_KumaSkin.bones.Length)
		{
			return null;
		}
		return m_KumaSkin.bones[(int)id];
	}

	// 浮き飛ばす
	private void FishingFloatClear(bool sw)
	{
		if(sw)
		{
			// true resets the float fully. false differs only by leaving the cast flag set, and is
			// used when a hooked fish gets away so that the float keeps fishing.
			m_FishingFloat.SetLockFlag(false);
			m_FishingFloat.SetCastFlag(false);
			m_FishingFloat.SetTraceFlag(false);
			m_FishingFloat.ClearAnim();
		}
		else
		{
			m_FishingFloat.SetLockFlag(false);
			m_FishingFloat.SetCastFlag(true);
			m_FishingFloat.SetTraceFlag(false);
			m_FishingFloat.ClearAnim();
		}
	}

	// 糸がもどる
	private void RodBack(bool sw)
	{
		// Pending fish rewards are dropped here, and the camera returns to the player.
		m_FishExp = 0;
		m_FishStomach = 0;		
		m_sCameraManager.SetMode(sCameraManager.MODE.PLAYER,gameObject);
		m_FishingRod.Clear();
		FishingFloatClear(true);
		GUIController.ClearTutorialObject();
		// true flies the float back from where it sits through BACK_00; false, used after a fish
		// is eaten, goes straight to BACK_FISHGET_00.
		if(sw)
		{
			// 浮き座標保持
			m_FloatGetPos = m_FishingFloat.transform.position;
			AnimCrossFade("fishing_failed",IdleRevTime,PlayMode.StopAll);
			m_FishingRod.PlayAnim("get",IdleRevTime);
			m_FishingFloat.SetRippleEnable(false);
			m_State = STATE.BACK_00;
		}
		else
		{
			m_State = STATE.BACK_FISHGET_00;
		}
	}
	
	// Equipment入れ替え
	public void Equipment(EQUIP_KIND kind,bool flag)
	{
		// flag false is a visual change used while a sequence runs; flag true also commits kind as
		// m_EquipKind and clears the pending take-out.
		EquipmentParam.ID id = GetEquipmentID(kind);

		// 装備一旦全部取る
		SetFishingRod(false);
		// Every tool is hidden first, so at most one is visible after the call.
		SetFishingFloat(false);
		SetExcavation(false,EQUIP_KIND.EXCAVATION_WOOD_ROD);
		SetExcavation(false,EQUIP_KIND.EXCAVATION_PICK_AX_LOW);
		SetExcavation(false,EQUIP_KIND.EXCAVATION_PICK_AX_HIGH);
		SetExcavation(false,EQUIP_KIND.EXCAVATION_SHOVEL_LOW);
		SetExcavation(false,EQUIP_KIND.EXCAVATION_SHOVEL_HIGH);
		SetExcavation(false,EQUIP_KIND.EXCAVATION_DRILL);
		
		// 釣竿登録する
		if(kind == EQUIP_KIND.FISHING_ROD)
		{
			SetFishingRod(true);
			SetFishingFloat(true);
		}
		// 掘り道具
		else
		{
			// Every kind other than the rod lands here; NONE matches no branch in SetExcavation
			// and leaves everything hidden.
			SetExcavation(true,kind);
		}
		
		// 差し替えが確定
		if(flag)
		{
			// 手に持ってる装備
			m_EquipKind = kind;
			
			// 取り出すキット情報クリア
			m_TakeOutKind = EQUIP_KIND.NONE;
			
			// 今もってる装備保持
			Data.SetLastExcavationEquip(id);
		}
		
		// 保持データ更新
		Data.SetPlayerEquipment(kind);
		// Player and excavation equipment are saved even when flag is false, so Data follows the
		// shown tool, while the last excavation tool is saved only on commit.
		Data.SetExcavationEquip(id);

		// UI装備
		m_GuiCamera.assignEquipState(id);
	}

	// ID取得
	public EquipmentParam.ID GetEquipmentID(EQUIP_KIND kind)
	{
		if(kind == EQUIP_KIND.FISHING_ROD)
		{
			return EquipmentParam.ID.FISHING_ROD;
		}
		if(kind == EQUIP_KIND.EXCAVATION_WOOD_ROD)
		{
			return EquipmentParam.ID.WOOD_ROD;
		}
		if(kind == EQUIP_KIND.EXCAVATION_PICK_AX_HIGH)
		{
			return EquipmentParam.ID.PICKAX_HIGH;
		}
		if(kind == EQUIP_KIND.EXCAVATION_PICK_AX_LOW)
		{
			return EquipmentParam.ID.PICKAX_LOW;
		}
		if(kind == EQUIP_KIND.EXCAVATION_SHOVEL_HIGH)
		{
			return EquipmentParam.ID.SHOVEL_HIGH;
		}
		if(kind == EQUIP_KIND.EXCAVATION_SHOVEL_LOW)
		{
			return EquipmentParam.ID.SHOVEL_LOW;
		}
		if(kind == EQUIP_KIND.EXCAVATION_DRILL)
		{
			return EquipmentParam.ID.DRILL;
		}
		return EquipmentParam.ID.NONE;
	}
	
	// KIND取得
	public EQUIP_KIND GetEquipmentKind(EquipmentParam.ID id)
	{
		if(id == EquipmentParam.ID.FISHING_ROD)
		{
			return EQUIP_KIND.FISHING_ROD;
		}
		if(id == EquipmentParam.ID.WOOD_ROD)
		{
			return EQUIP_KIND.EXCAVATION_WOOD_ROD;
		}
		if(id == EquipmentParam.ID.PICKAX_HIGH)
		{
			return EQUIP_KIND.EXCAVATION_PICK_AX_HIGH;
		}
		if(id == EquipmentParam.ID.PICKAX_LOW)
		{
			return EQUIP_KIND.EXCAVATION_PICK_AX_LOW;
		}
		if(id == EquipmentParam.ID.SHOVEL_HIGH)
		{
			return EQUIP_KIND.EXCAVATION_SHOVEL_HIGH;
		}
		if(id == EquipmentParam.ID.SHOVEL_LOW)
		{
			return EQUIP_KIND.EXCAVATION_SHOVEL_LOW;
		}
		if(id == EquipmentParam.ID.DRILL)
		{
			return EQUIP_KIND.EXCAVATION_DRILL;
		}
		return EQUIP_KIND.NONE;
	}

	public EquipmentParam GetEquipmentParam(EQUIP_KIND kind)
	{
		// Returns null for NONE or for any kind without an ID.
		EquipmentParam.ID id = GetEquipmentID(kind);
		if(id != EquipmentParam.ID.NONE)
		{
			return ParamMan.Get().GetEquipParam((int)id);
		}
		return null;
	}

	// 足場レイヤー
	private void CheckGroundLayer()
	{
		// 上方取得
		Vector3 up = GetWorldUpper();
		
		// 足元(とはいってもKuma真ん中から)
		RaycastHit[] hit = Physics.RaycastAll(transform.position + up * 2.0f,-(up * 10.0f),10.0f);
		// Casts down 10 units from 2 units above the character against all layers; a later
		// matching tag overwrites an earlier one.
		m_NowEnv = ENV.NORMAL;

		int i;
		for(i = 0;i<hit.Length;++i)
		{
			String tag = hit[i].transform.tag;
			// フィールドタグで判定
			if(tag == "EnvLake")
			{
				m_NowEnv = ENV.LAKE;
			}
			if(tag == "EnvRiver")
			{
				m_NowEnv = ENV.RIVER;
			}
			if(tag == "EnvDesert")
			{
				m_NowEnv = ENV.DESERT;
			}
			if(tag == "EnvSea")
			{
				m_NowEnv = ENV.SEA;
			}
		}
		
		// 外環境
		if(m_NowEnv == ENV.SEA)
		{
			// Sea, lake and river use the FISH_AREA camera, while desert changes only the ambient
			// sound. STAND and MOVE call this every frame, so these requests repeat each frame.
			m_sCameraManager.SetMode(sCameraManager.MODE.FISH_AREA,gameObject);
			SoundManager.FadeENV("ENV_11",0.5f,SoundManager.g_VolumeENV);
		}
		else if(m_NowEnv == ENV.LAKE)
		{
			m_sCameraManager.SetMode(sCameraManager.MODE.FISH_AREA,gameObject);
			SoundManager.FadeENV("ENV_10",0.5f,SoundManager.g_VolumeENV);
		}
		else if(m_NowEnv == ENV.DESERT)
		{
			SoundManager.FadeENV("ENV_13",0.5f,SoundManager.g_VolumeENV);
		}
		else if(m_NowEnv == ENV.RIVER)
		{
			m_sCameraManager.SetMode(sCameraManager.MODE.FISH_AREA,gameObject);
			SoundManager.FadeENV("ENV_09",0.5f,SoundManager.g_VolumeENV);
		}
		// Filed環境
		else
		{
			// On ordinary ground the field kind picks the camera: MAIN gives PLAYER, CAVE_BRANCH
			// gives CAVE_BRANCH, anything else CAVE_FLOOR; the branch number picks the ambient
			// track.
			sFiledManager filedmgr = sGameManager.GetFiledManager();
			if(filedmgr != null)
			{
				sFiledManager.FILED_KIND kind = filedmgr.GetFiled();
				sFiledManager.BRANCH_NUMBER num = filedmgr.GetBranchNumber();
				
				// メインフィールド
				if(kind == sFiledManager.FILED_KIND.MAIN)
				{
					m_sCameraManager.SetMode(sCameraManager.MODE.PLAYER,gameObject);
					SoundManager.FadeENV("ENV_08",0.5f,SoundManager.g_VolumeENV);
				}
				// ブランチフィールド
				else if(kind == sFiledManager.FILED_KIND.CAVE_BRANCH)
				{
					m_sCameraManager.SetMode(sCameraManager.MODE.CAVE_BRANCH,gameObject);
					// 洞窟
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_A)
					{
						SoundManager.FadeENV("ENV_12",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_B)
					{
						SoundManager.FadeENV("ENV_13",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_C)
					{
						SoundManager.FadeENV("ENV_14",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_D)
					{
						SoundManager.FadeENV("ENV_08",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_E)
					{
						SoundManager.FadeENV("ENV_11",0.5f,SoundManager.g_VolumeENV);
					}
				}
				// フロア
				else
				{
					m_sCameraManager.SetMode(sCameraManager.MODE.CAVE_FLOOR,gameObject);
					// 洞窟
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_A)
					{
						SoundManager.FadeENV("ENV_12",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_B)
					{
						SoundManager.FadeENV("ENV_13",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_C)
					{
						SoundManager.FadeENV("ENV_14",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_D)
					{
						SoundManager.FadeENV("ENV_08",0.5f,SoundManager.g_VolumeENV);
					}
					if(num == sFiledManager.BRANCH_NUMBER.CAVE_E)
					{
						SoundManager.FadeENV("ENV_11",0.5f,SoundManager.g_VolumeENV);
					}
				}
			}
		}
	}
	
	// Ready状態
	private void ExecReady()
	{
	}
	
	// 立ち
	private void ExecStand()
	{
		
		// ちかんチェック
		CheckGroundLayer();		
		
		// 歩き
		UpdateAnimationBlend();
		
		// 移動場所始め
		if(m_NaviMeshAgent.remainingDistance != 0.0f)
		{
			// 指付け終わらせる
			GUIController.ClearFinger();
			// A nonzero remaining distance means SetTarget gave the agent a path, so the character
			// starts moving and the tutorial finger is cleared.
			m_State = STATE.MOVE;
		}
	}
	
	// 移動中
	private void ExecMove()
	{
		//----------------------
		// ちかんチェック
		//----------------------
		CheckGroundLayer();		
		
		//----------------------
		// 歩き
		//----------------------
		UpdateAnimationBlend();

		//----------------------
		// 虫タッチ状態で到着
		//----------------------
		if(m_DragKind == DRAG_KIND.INSECT && m_TargetInsect != null)
		{
			// 虫との距離
			float dis = Vector3.Distance(m_TargetInsect.transform.position,transform.position);
			// Insect arrival is tested first, within 2 units; excavation follows within 4 units of
			// the block's parent.
			if(dis <= 2.0f)
			{
				m_State = STATE.GET_INSECT_00;
				return;
			}
		}
		
		//----------------------
		// 掘る状態で到着
		//----------------------
		if(m_DragKind == DRAG_KIND.EXCAVATION && m_TargetExcavation != null)
		{
			// 掘る場所との距離
			float dis = Vector3.Distance(m_TargetExcavation.GetParentPos(),transform.position);
			if(dis <= 4.0f)
			{
				m_State = STATE.EXCAVATION_00;
				return;
			}
		}
		
		//----------------------
		// 釣りタッチ状態で到着
		//----------------------
		if(m_DragKind == DRAG_KIND.FISHING)
		{
			float dis = Vector3.Distance(m_TargetFishingPoint,transform.position);
			if(ParamMan.Get().FishingDistance >= dis)
			{
				// ReqAnimCast switches to CAST_00, so the cast sequence starts on the next frame.
				if(!ReqAnimCast(m_TargetFishingPoint))
				{
					return;
				}
				return;
			}
		}
		
		//----------------------
		// 通常状態で到着
		//----------------------
		if(m_NaviMeshAgent.remainingDistance <= 0.0f)
		{
			// A remaining distance of 0 or less counts as arrival.
			m_State = STATE.STAND;
		}
	}

	private void ExecGlad00()
	{
		AnimCrossFade("glad",IdleRevTime,PlayMode.StopAll);
		m_State = STATE.GLAD_01;
	}
	
	private void ExecGlad01()
	{
		if(m_EvtTriGlad)
		{
			// アニメ回数数える
			m_GladCount++;
			m_EvtTriGlad = false;
			// The sequence ends at the first glad event, which restores the committed tool.
			if(m_GladCount >= 1)
			{
				m_GladCount = 0;
				
				// 装備
				Equipment(m_EquipKind,true);
				
				m_State = STATE.STAND;
			}
		}
	}

	//--------------------
	// 虫採集
	//--------------------
	private void ExecGetInsect00()
	{
		// 装備でまくる
		Equipment(EQUIP_KIND.NONE,false);
		// 待機
		AnimCrossFade("idle",IdleRevTime,PlayMode.StopAll);
		// 移動止める
		NaviMeshStop();
		// 回転停止
		SetUpdateRotation(false);
		// 次へ
		m_State = STATE.GET_INSECT_01;
	}
	
	// 振り返る
	private void ExecGetInsect01()
	{
		// Progress grows by frame time and is clamped at 1, so the turn toward the insect takes
		// one second.
		m_GetInsectCurveTime += Time.deltaTime;
		if(m_GetInsectCurveTime >= 1.0f)
		{
			m_GetInsectCurveTime = 1.0f;
		}
		
		// 振り向く
		TurnTarget(m_TargetInsect.transform.position,transform.position,m_GetInsectCurveTime);
		
		if(m_GetInsectCurveTime >= 1.0f)
		{
			m_GetInsectCurveTime = 0.0f;
			// 採集アニメ
			AnimCrossFade("insect_get",IdleRevTime,PlayMode.StopAll);
			
			// チュートリアル指消す
			GUIController.ClearSignBoardFinger();
			
			// 虫に採集依頼
			if(!m_TargetInsect.ReqPlayerCatch00())
			{
				// A refused catch request is only logged, and only in non-release builds; the
				// sequence continues.
				if(!Property.release)
				{
					Debug.LogError("m_TargetInsect.ReqPlayerCatch00() Error");
				}
			}
			m_State = STATE.GET_INSECT_02;
		}
	}
	
	// 掴むアニメ
	private void ExecGetInsect02()
	{
		// 採集アニメ終わって、虫の採集フェイズが次に移るのを待つ
		if(IsAnimFinish() && m_TargetInsect.IsPlayerCatch00())
		{
			// 虫に採集依頼
			if(!m_TargetInsect.ReqPlayerCatch01())
			{
				if(!Property.release)
				{
					Debug.LogError("m_TargetInsect.ReqPlayerCatch01() Error");
				}
			}
			// サウンド
			SoundManager.PlaySE("SE_46",0.0f,SoundManager.g_VolumeSE,false);
			
			// The sequence advances only when both this clip and the insect's catch phase are
			// done, which keeps the two in step.
			m_State = STATE.GET_INSECT_03;
		}
	}
	
	// 虫とカメラの方向へ
	private void ExecGetInsect03()
	{
		// Filled by the insect through ref before they are added to the player status.
		int exp = 0,money = 0;
		
		m_TurnTime += Time.deltaTime;
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 1.0f;
		}
		
		// 振り返る
		TurnTarget(transform.position - (Vector3.forward),transform.position,m_TurnTime);
		
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 0.0f;
			// The turn target lies one unit along world -Z, so after one second the character
			// faces -Z before the FISH camera is set.
			m_sCameraManager.SetMode(sCameraManager.MODE.FISH,gameObject);
			SoundManager.PlaySE("SE_48",0.0f,SoundManager.g_VolumeSE,false);
			AnimCrossFade("insect_pause",IdleRevTime,PlayMode.StopAll);
			
			// 虫からステータス取得
			m_TargetInsect.GetStatus(ref exp,ref money);
			
			// The collection entry records kind and size before any reward is given.
			Data.SetInsectCollection(m_TargetInsect.GetInsectKind(),true,m_TargetInsect.GetInsectSize());
			
			// ステータス加算
			PlayerStatus.AddExp(exp);
			PlayerStatus.AddMoney(money);
			GUIMessageManager.GetInstance().SetMessageEXPMoney(exp,money,0);
			
			// 図鑑登録
			GUIMessageManager.GetInstance().SetMessagePrize(ResourcesStrings.KIND.INSECT, m_TargetInsect.GetInsectKind(), -1);
			
			// ゲットストーリー
			GUIController.CheckCompleteInsect();
			Data.AddInsectCount(1);
			
			// The insect stays referenced after Dead, because GET_INSECT_04 still polls its catch
			// phase and the end state releases it.
			m_TargetInsect.Dead();
			
			m_State = STATE.GET_INSECT_04;
		}
	}
	
	// 持ち上げて回す
	private void ExecGetInsect04()
	{
		// 振り返ってから向き変更してないか
		if(!m_sCameraManager.CheckMoveComplete())
		{
			// Waits for the camera's FISH move to finish before checking the clip and the insect.
			return;
		}
		
		// 採集アニメ終わって、虫の採集フェイズが次に移るのを待つ
		if(IsAnimFinish() && m_TargetInsect.IsPlayerCatch01())
		{
			m_State = STATE.GET_INSECT_END;
		}
	}
	
	// 虫採集終了
	private void ExecGetInsectEnd()
	{
		sTutorialManager tutoria = sGameManager.GetTutorialManager();
		
		if(m_TargetInsect != null)
		{
			// 後始末してなかったら後始末する
			if(!m_TargetInsect.ReqRelease())
			{
				// Release is requested whether or not the insect finished its own cleanup; a
				// refusal is only logged.
				if(!Property.release)
				{
					Debug.LogError("m_TargetInsect.ReqRelease() Error");
				}
			}
			
			// 情報もクリア
			m_DragKind = DRAG_KIND.NONE;
			m_TargetInsect = null;
		}
		
		// 次ステート
		if(tutoria != null)
		{
			tutoria.CheckInsect();
		}
		// Restores navigation, rotation and the committed tool that GET_INSECT_00 hid.
		NaviMeshResume(true);
		SetUpdateRotation(true);
		Equipment(m_EquipKind,true);
		
		m_State = STATE.STAND;
	}
	
	// 掴んで掘る開始
	private void ExecExcavation00()
	{
		// 手に持ってる装備が掘るやつじゃないなら、以前の装備から取り出す
		if(	m_EquipKind != EQUIP_KIND.EXCAVATION_WOOD_ROD  && 
			m_EquipKind != EQUIP_KIND.EXCAVATION_SHOVEL_LOW && 
			m_EquipKind != EQUIP_KIND.EXCAVATION_SHOVEL_HIGH &&
			m_EquipKind != EQUIP_KIND.EXCAVATION_PICK_AX_LOW && 
			m_EquipKind != EQUIP_KIND.EXCAVATION_PICK_AX_HIGH &&
			m_EquipKind != EQUIP_KIND.EXCAVATION_DRILL)
		{
			// 前回の装備保持
			EquipmentParam.ID id = Data.GetExcavationEquip();
			
			// 釣竿だった
			if(id == EquipmentParam.ID.FISHING_ROD)
			{
				// 直前に保持してた物
				id = Data.GetLastExcavationEquip();
				// もう一度しらべる
				if(id == EquipmentParam.ID.NONE)
				{
					// With the rod as the saved excavation tool and no last tool recorded, the
					// wood rod is used.
					id = EquipmentParam.ID.WOOD_ROD;
				}
			}
			
			if(id != EquipmentParam.ID.NONE)
			{
				EQUIP_KIND kind = GetEquipmentKind(id);
				// A granted request starts TAKE_OUT and drops the dig target, so the player has to
				// tap the block again once the tool is out.
				if(ReqEquipment(kind))
				{
					// 要求が通ったら後始末を次ステートでする
					m_DragKind = DRAG_KIND.NONE;
					m_TargetExcavation = null;
					return;
				}
			}
			else
			{
				// から振り
				if(ReqEquipment(EQUIP_KIND.EXCAVATION_WOOD_ROD))
				{
					// 要求が通ったら後始末を次ステートでする
					m_DragKind = DRAG_KIND.NONE;
					m_TargetExcavation = null;
					return;
				}
			}
			
			// Card払ってない (通常はここ通らない)
			m_DragKind = DRAG_KIND.NONE;
			// Reached when ReqAnimTakeOut refuses, for example because the saved tool's count is
			// 0; the dig is abandoned.
			m_TargetExcavation = null;
			m_State = STATE.STAND;
			return;
		}
		
		// 待機
		AnimCrossFade("idle",IdleRevTime,PlayMode.StopAll);
		// 移動止める
		NaviMeshStop();
		// 回転停止
		SetUpdateRotation(false);
		// 次へ
		m_State = STATE.EXCAVATION_01;
	}
	
	// 振り返る
	private void ExecExcavation01()
	{
		// One-second turn toward the block.
		m_ExcavationCurveTime += Time.deltaTime;
		if(m_ExcavationCurveTime >= 1.0f)
		{
			m_ExcavationCurveTime = 1.0f;
		}
		
		// 振り向く
		TurnTarget(m_TargetExcavation.GetParentPos(),transform.position,m_ExcavationCurveTime);
		
		if(m_ExcavationCurveTime >= 1.0f)
		{
			m_ExcavationCurveTime = 0.0f;
			// 装備ごとの採集アニメ
			String animname = "dig_jump";
			if(m_EquipKind == EQUIP_KIND.EXCAVATION_WOOD_ROD)
			{
				animname = "dig_rod";
			}
			if(m_EquipKind == EQUIP_KIND.EXCAVATION_PICK_AX_HIGH)
			{
				animname = "dig_jump";
			}
			if(m_EquipKind == EQUIP_KIND.EXCAVATION_PICK_AX_LOW)
			{
				animname = "dig_jump";
			}
			if(m_EquipKind == EQUIP_KIND.EXCAVATION_SHOVEL_HIGH)
			{
				animname = "dig_shovel";
			}
			if(m_EquipKind == EQUIP_KIND.EXCAVATION_SHOVEL_LOW)
			{
				animname = "dig_shovel";
			}
			if(m_EquipKind == EQUIP_KIND.EXCAVATION_DRILL)
			{
				animname = "dig_drill";
			}
			
			AnimCrossFade(animname,IdleRevTime,PlayMode.StopAll);

			// ドリルは継続ループする
			if(m_EquipKind == EQUIP_KIND.EXCAVATION_DRILL)
			{
				// The drill also plays its own Animation component while DRILL_00 counts the dig
				// events.
				m_Drill.animation.Play();
				m_State = STATE.EXCAVATION_DRILL_00;
			}
			else
			{
				m_State = STATE.EXCAVATION_02;
			}
			
			// Only one gauge is made per dig; ExecExcavation02 destroys it when the swing ends.
			if(m_EmotionGauge == null)
			{
				// EMゲージの初期化
				Vector3 gaugepos = Vector3.zero;
				// The gauge offset follows the facing: forward (1,0,0) gives (10,-7,0), and
				// forward (0,0,1) gives (0,-3,0).
				gaugepos.x += (10.0f * GetForward().x);
				gaugepos.y += ( 4.0f * GetForward().z  - 7.0f);
				m_EmotionGauge = m_Emotion.ShowGauge(m_GuiCamera.gameObject,gaugepos);

				// 掘るゲージ最初は最大
				sExcavationObject obj = m_TargetExcavation.GetExcavationObject();
				// Starts at the block's remaining durability fraction; 30 of 40 shows 0.75.
				m_EmotionGauge.GetComponent<UIProgressBar>().Value = (float)obj.GetDurablePoint() / (float)obj.GetMaxDurablePoint();
			}
		}
	}
	
	// 掘る
	private void ExecExcavationDrill00()
	{
		// ちょっと固いものは4回なる
		if(m_EvtTriDigDrill)
		{
			// サウンド
			PlaySoundExcavation();

			// Each drill event plays the hit sound and particle; after four of them EXCAVATION_02
			// waits for the clip end.
			m_EvtTriDigDrill = false;
			m_DrillMotionCount++;
			if(m_DrillMotionCount >= 4)
			{
				m_DrillMotionCount = 0;
				m_State = STATE.EXCAVATION_02;
			}
		}
		
		// ゲージ
		if(m_EmotionGauge)
		{
			// 掘るゲージ最初は最大
			sExcavationObject excobj = m_TargetExcavation.GetExcavationObject();
			EquipmentParam eqparam = GetEquipmentParam(m_EquipKind);
			// Aims the gauge at the durability left after this tool's hit: durable 30, attack 10
			// and max 40 give 0.5.
			m_EmotionGauge.GetComponent<Emotion>().SetGaugeNextValue(((float)excobj.GetDurablePoint() - (float)eqparam.AttackPoint) / (float)excobj.GetMaxDurablePoint());
		}
	}
	
	// 掘る
	private void ExecExcavation02()
	{
		// ちょっと長めのものは4回なる
		if(	m_EvtTriDigPickAx || 
			m_EvtTriDigShovel1 || 
			m_EvtTriDigShovel2 || 
			m_EvtTriDigWoodRod1 ||
			m_EvtTriDigWoodRod2 ||
			m_EvtTriDigJump)
		{
			// サウンド
			PlaySoundExcavation();

			// All six dig flags clear together, so several events in one frame still give a single
			// sound.
			m_EvtTriDigJump = false;
			m_EvtTriDigPickAx = false;
			m_EvtTriDigShovel1 = false;
			m_EvtTriDigShovel2 = false;
			m_EvtTriDigWoodRod1 = false;
			m_EvtTriDigWoodRod2 = false;
		}
		
		// ゲージ
		if(m_EmotionGauge)
		{
			// 掘るゲージ最初は最大
			sExcavationObject excobj = m_TargetExcavation.GetExcavationObject();
			EquipmentParam eqparam = GetEquipmentParam(m_EquipKind);
			m_EmotionGauge.GetComponent<Emotion>().SetGaugeNextValue(((float)excobj.GetDurablePoint() - (float)eqparam.AttackPoint) / (float)excobj.GetMaxDurablePoint());
		}

		// Animation終了まち
		if(IsAnimFinish())
		{
			// A null ground param skips hunger and tool wear, but the hit on the block still
			// applies.
			GroundParam param = m_TargetExcavation.GetGroundParam();
			EquipmentParam.ID id = GetEquipmentID(m_EquipKind);
			EquipmentParam equip = GetEquipmentParam(m_EquipKind);
			
			// ゲージ破棄
			if(m_EmotionGauge != null)
			{
				GameObject.Destroy(m_EmotionGauge);
				m_EmotionGauge = null;
			}
			
			if(param != null)
			{
				// お腹保持減らす
				PlayerStatus.AddStomach(-param.HungryPoint);
				
				// 装備保持減らす
				Data.AddEquipHitPoint(id,-param.DeffencePoint);
				// A break is detected when the hit points equal 0. It removes one from the tool
				// count, commits the wood rod and records the tool for the dialog in
				// ExecExcavationEnd.
				if(Data.GetEquipHitPoint(id) == 0)
				{
					// 壊れた
					SoundManager.PlaySE("SE_71",0.0f,SoundManager.g_VolumeSE,false);

					Data.AddEquipCount(id,-1);
					
					// そうび忘れてる状態に
					Equipment(EQUIP_KIND.EXCAVATION_WOOD_ROD,true);
					// 壊れたやつ
					m_BreakKind = id;
				}
				else
				{
					// EZGuiで現在の装備情報を表示する
					m_GuiCamera.assignEquipHPGauge(id);
				}
			}

			// 掘る
			if(m_TargetExcavation.AddDurablePoint(-equip.AttackPoint,ref m_ExcavationExp))
			{
				// CheckGetItem reports a drop through ref; a fossil or an ore jumps to the reveal
				// states, which grant m_ExcavationExp there instead.
				if(m_TargetExcavation.CheckGetItem(ref m_GetItemKind,ref m_GetItemNumber))
				{
					// Effectリセット
					m_ItemManager.SetPause(true);
					
					// The item manager, paused just above, stays paused until ExecExcavationEnd
					// resumes it, whichever path is taken.
					if(m_GetItemKind != ExcavationParam.ITEM_KIND.NONE && m_GetItemNumber != -1)
					{
						// 化石
						if(m_GetItemKind == ExcavationParam.ITEM_KIND.FOSSIL)
						{
							// 化石保持
							m_FossilPrm = ParamMan.Get().GetFossilParam(m_GetItemNumber);
							// Fossil and ore share the reveal states; whichever param is non-null
							// tells ExecExcavationFossil00 which texture to show.
							m_State = STATE.EXCAVATION_FOSSIL_00;
							return;
						}
						// 希少物
						if(m_GetItemKind == ExcavationParam.ITEM_KIND.ORE)
						{
							// 希少物保持
							m_PreciousMetalsPrm = ParamMan.Get().GetPreciousParam(m_GetItemNumber);
							m_State = STATE.EXCAVATION_FOSSIL_00;
							return;
						}
					}
				}
				// 何も出なかった: 壊した分のステータス加算
				PlayerStatus.AddExp(m_ExcavationExp);
				// Exp for the hit is granted directly on this path and on the else path below.
				GUIMessageManager.GetInstance().SetMessageEXPMoney(m_ExcavationExp,0,0);
			}
			// 壊してない
			else
			{
				// ステータス加算
				PlayerStatus.AddExp(m_ExcavationExp);
				GUIMessageManager.GetInstance().SetMessageEXPMoney(m_ExcavationExp,0,0);
			}
			
			m_State = STATE.EXCAVATION_END;
		}
	}
	
	// 化石UI
	private void FossilGetUI()
	{
		// Same marker test as the dig step, so the prize message shows only when a real item
		// number is pending.
		if(m_GetItemKind != ExcavationParam.ITEM_KIND.NONE && m_GetItemNumber != -1)
		{
			// 化石
			if(m_GetItemKind == ExcavationParam.ITEM_KIND.FOSSIL)
			{
				GUIMessageManager.GetInstance().SetMessagePrize(ResourcesStrings.KIND.FOSSILL, m_GetItemNumber, -1);
			}
			
			// 希少物
			else if(m_GetItemKind == ExcavationParam.ITEM_KIND.ORE)
			{
				GUIMessageManager.GetInstance().SetMessagePrize(ResourcesStrings.KIND.GEM, m_GetItemNumber, -1);
			}
		}
	}
	
	// 化石出現開始
	private void ExecExcavationFossil00()
	{
		m_FossilMoveTime = 0.0f;
		
		// 掘った場所
		m_FossilBasePos = m_TargetExcavation.GetParentPos();
		
		// 持ち上げ位置
		m_FossilTargetPos = m_FossilBasePos + Vector3.up * 1.0f;
		
		// 化石ペアレント作成
		GameObject parent = (GameObject)GameObject.Instantiate(g_FossilModel);
		// The camera follows the spawned parent object, not the character.
		m_FossilModel = parent.GetComponent<sFossilObject>();
		
		// 化石
		if(m_FossilPrm != null)
		{
			// Only one of the two texture IDs is set; the other is passed as NONE.
			m_FossilModel.Initialize(m_FossilPrm.TexID,PreciousMetalsParam.ID.NONE);
		}
		// 希少物
		else if(m_PreciousMetalsPrm != null)
		{
			m_FossilModel.Initialize(FossilParam.TEX_ID.NONE,m_PreciousMetalsPrm.TexID);
		}
		else
		{
			if(!Property.release)
			{
				Debug.LogError("ExecExcavationFossil00 Initialize Error");
			}
		}
		
		// Sound
		SoundManager.PlaySE("SE_44",0.0f,SoundManager.g_VolumeSE,false);
		m_FossilModel.transform.position = m_FossilBasePos;
		
		// カメラを化石に向ける
		m_sCameraManager.SetMode(sCameraManager.MODE.FOSSIL,parent);
		
		// 次へ
		m_State = STATE.EXCAVATION_FOSSIL_01;
	}
	
	// UPZoom持ち上げ
	private void ExecExcavationFossil01()
	{
		// Lifts the model one unit up over one second; at 0.5 seconds it sits 0.5 above the dig
		// point.
		m_FossilMoveTime += Time.deltaTime;
		if(m_FossilMoveTime >= 1.0f)
		{
			m_FossilMoveTime = 1.0f;
		}
		
		// 化石移動
		m_FossilModel.transform.position = Vector3.Lerp(m_FossilBasePos,m_FossilTargetPos,m_FossilMoveTime);
		
		// 終了
		if(m_FossilMoveTime >= 1.0f)
		{
			m_FossilMoveTime = 0.0f;
			AnimCrossFade("glad",IdleRevTime,PlayMode.StopAll);
			// 次へ
			m_State = STATE.EXCAVATION_FOSSIL_02;
			
			// テロップ
			FossilGetUI();
		}
	}
	
	// 喜び
	private void ExecExcavationFossil02()
	{
		// Ends on the glad event or after 3 seconds, whichever comes first, so the wait ends even
		// if no event arrives.
		m_FossilMoveTime += Time.deltaTime;
		
		// 喜び終わり
		if(m_EvtTriGlad || m_FossilMoveTime >= 3.0f)
		{
			// アニメ回数数える
			m_GladCount++;
			m_EvtTriGlad = false;
			m_FossilMoveTime = 0.0f;

			if(m_GladCount >= 1)
			{
				PlayerStatus.AddExp(m_ExcavationExp);
				
				m_GladCount = 0;
				m_State = STATE.EXCAVATION_FOSSIL_03;
				
				// UI見せる
				GUIMessageManager.GetInstance().SetMessageEXPMoney(m_ExcavationExp,0,0);
			}
		}
	}
	
	// 破棄
	private void ExecExcavationFossil03()
	{
		// 化石後始末
		m_FossilModel.Release();
		// Destroys the spawned instance and clears the fossil fields before the shared end step.
		Destroy(m_FossilModel.gameObject);
		m_FossilPrm = null;
		m_FossilModel = null;
		m_FossilMoveTime = 0.0f;
		m_FossilBasePos = Vector3.zero;
		m_FossilTargetPos = Vector3.zero;
		
		// 後始末
		m_State = STATE.EXCAVATION_END;
	}
	
	
	// 掘る後始末
	private void ExecExcavationEnd()
	{
		//----------------------
		// アイテム破棄
		//----------------------
		m_ItemManager.SetPause(false);
		
		// 情報
		m_ExcavationExp = 0;
		// Resets the dig results so that the next dig starts with no exp and no pending item.
		m_GetItemKind = ExcavationParam.ITEM_KIND.NONE;
		m_GetItemNumber = -1;
		
		//----------------------
		// 掘る情報クリア
		//----------------------
		m_DragKind = DRAG_KIND.NONE;
		m_TargetExcavation = null;
		
		//----------------------
		// 待機に戻す
		//----------------------
		AnimCrossFade("idle",IdleRevTime,PlayMode.StopAll);
		// Restores navigation and rotation, which EXCAVATION_00 stopped.
		NaviMeshResume(true);
		SetUpdateRotation(true);

		//----------------------
		// 掘るストーリー
		//----------------------
		GUIController.CheckBlockFastBreak();
		
		//----------------------
		// 破壊のメッセージ
		//----------------------
		if(m_BreakKind != EquipmentParam.ID.NONE)
		{
			// The tool's name is picked by the current language index.
			string temp = System.String.Format(GameString.GetString( "Dialog_EquipBreak" ), ParamMan.Get().GetEquipParam((int)m_BreakKind).Names[Property.LanguageIndex]);
			// こわれたよー
			GUIMessageManager.GetInstance().SetMessagMsgDialog(EZGUI_Dialog.ButtonType.OK, temp);
		}
		m_BreakKind = EquipmentParam.ID.NONE;
		
		//----------------------
		// 次ステートへ
		//----------------------
		m_State = STATE.STAND;
	}
	
	// 掴んで道具取り出しへ変更
	private void ExecTakeOut()
	{
		// 取り出し終わり
		if(IsAnimFinish())
		{
			// 変更登録
			Equipment(m_TakeOutKind,true);
			
			// 待機に戻す
			AnimCrossFade("idle",IdleRevTime,PlayMode.StopAll);
			
			// 移動再開
			NaviMeshResume(true);
			
			// 通常モーションへ
			m_State = STATE.STAND;
		}
	}
	
	// 釣りキャスト開始
	private void ExecCast00()
	{
		// もし装備が釣り竿と違くて装備要求に通らなければキャンセル
		if(m_EquipKind != EQUIP_KIND.FISHING_ROD && ReqEquipment(EQUIP_KIND.FISHING_ROD)  )
		{
			// 要求が通ったら後始末を次ステートでする
			m_DragKind = DRAG_KIND.NONE;
			// Without the rod equipped, a granted take-out request drops this cast, and during the
			// fishing tutorial the first-fishing prompt is shown.
			m_TargetFishingPoint = Vector3.zero;
			// チュートリアル
			if(Data.GetTutorialFlag(sTutorialManager.FLAG.FISHING_START) == 1)
			{
				if(Data.GetTutorialFlag(sTutorialManager.FLAG.FISHING_END) == 0)
				{
					GUIController.SetTutorialMessageText((int)GUIController.TUTOBJ.MSGDLG_TEXT,(int)TUTMSG.DIALOG_FIRSTFISHING);
				}
			}
			return;
		}
		// 釣竿持ってないので要求を抜ける
		m_DragKind = DRAG_KIND.NONE;
		// From here the cast goes ahead, and the touch data is cleared because the cast point is
		// already stored in m_CastPoint.
		m_TargetFishingPoint = Vector3.zero;
		
		// 待機
		NaviMeshStop();
		// Stops walking and turning, so that the one-second turn in CAST_01 controls the facing.
		SetUpdateRotation(false);
		
		// 次へ
		m_State = STATE.CAST_01;
	}
	
	// 振り返る
	private void ExecCast01()
	{
		// One-second turn toward m_CastPoint.
		m_CastCurveTime	+= Time.deltaTime;
		if(m_CastCurveTime >= 1.0f)
		{
			m_CastCurveTime = 1.0f;
		}
		
		// 振り向く
		TurnTarget(m_CastPoint,transform.position,m_CastCurveTime);
		
		if(m_CastCurveTime >= 1.0f)
		{
			m_CastCurveTime = 0.0f;
			AnimCrossFade("fishing_cast",IdleRevTime,PlayMode.StopAll);
			// Body and rod play their cast clips together; CAST_02 waits on the rod's timing.
			m_FishingRod.PlayAnim("cast",IdleRevTime);
			
			// メッセージ
			sMenuManager.TermCurrentMenu(false);

			m_State = STATE.CAST_02;
		}
	}
	
	// 浮き
	private void ExecCast02()
	{
		// 浮き飛ばすタイミング
		if(m_FishingRod.IsCastTiming())
		{
			// The arc is built from the rod tip at the moment of release to the touched water
			// point.
			SoundManager.PlaySE("SE_28",0.0f,SoundManager.g_VolumeSE,false);
			
			// カーブ作る
			CreateCurve(ref m_CastCurve,m_FishingRod.GetFloatPosition(),m_CastPoint);
			
			// 浮きへ向ける
			m_sCameraManager.SetMode(sCameraManager.MODE.FISHING,m_FishingFloat.gameObject);
			// 座標にセットしてペアレント外す
			m_FishingFloat.transform.parent = null;
			// The float is unparented so that it flies in world space along the arc.
			m_FishingFloat.transform.position = m_CastCurve[(int)Curve.CURVE_POINT.START];
			m_CastCurveTime = 0.0f;
			m_State = STATE.CAST_03;
		}
	}
	
	// 浮き飛ばす
	private void ExecCast03()
	{
		// The float flight takes one second, sampled on the Bezier arc each frame.
		m_CastCurveTime	+= Time.deltaTime;
		if(m_CastCurveTime >= 1.0f)
		{
			m_CastCurveTime = 1.0f;
		}
		
		// 浮き座標の決定
		m_FishingFloat.transform.position = Curve.Bezier(m_CastCurve,m_CastCurveTime);
		
		// 終了
		if(m_CastCurveTime >= 1.0f)
		{
			// 浮きが着地したら波紋発生
			m_FishingFloat.SetRippleEnable(true);
			// 浮きが揺れる
			m_FishingFloat.PlayAnim("idle",0.1f);
			SoundManager.PlaySE("SE_29",0.0f,SoundManager.g_VolumeSE,false);
			
			// The float now waits for a fish; the cast flag set just below marks it as ready.
			m_CastCurveTime = 0.0f;

			// キャスト可能状態へ変更
			m_FishingFloat.SetCastFlag(true);			

			// チュートリアル
			if(Data.GetTutorialFlag(sTutorialManager.FLAG.FISHING_START) == 1)
			{
				if(Data.GetTutorialFlag(sTutorialManager.FLAG.FISHING_END) == 0)
				{
					GUIController.SetTutorialMessageText((int)GUIController.TUTOBJ.MSGDLG_TEXT,(int)TUTMSG.DIALOG_LETSFISH);
				}
			}
			
			m_State = STATE.FISHING_NOW;
		}
	}
	
	// 釣り中
	private void ExecFishingNow()
	{
		//　浮きを追従
		TurnTarget(m_FishingFloat.transform.position,transform.position,1.0f);
		
		// 操作した
		if(Input.touchCount > 0 || Input.GetButtonDown("Fire1"))
		{
			// 糸を回収する戻す
			RodBack(true);
		}		
		// 掛かってる魚がいる
		else if(m_HookFish != null)
		{
			// A touch or Fire1 reels in first; a hooked fish is noticed only on a frame without
			// input, and ground between rod and float also reels in.
			m_State = STATE.FISH_HOOK_00;
		}
		// 浮きが戻るべき
		else if(CheckRodToFloat())
		{
			// 糸を回収する戻す
			RodBack(true);
		}
	}
	
	// 魚が掛かったのを見つける
	public void SetHookFish(FishControl control)
	{
		// Once this is non-null, ExecFishingNow moves to FISH_HOOK_00; if it becomes null before
		// the tap, ExecFishHook treats the fish as lost.
		m_HookFish = control;
	}
	
	// 掛かった魚
	private void ExecFishHook()
	{
		// 魚が逃げた
		if(m_HookFish == null)
		{
			// 浮きから魚を蹴る
			FishingFloatClear(false);
			// The float is cleared with its cast flag kept, so fishing resumes in FISHING_NOW
			// without a new cast.
			GUIController.ClearTutorialObject();
			// 魚を逃した
			m_FishHookToEscape	= true;
			m_FishTouchToEscape	= false;
			m_State = STATE.FISHING_NOW;
			return;
		}
		
		// タッチorフィールドクリック
		if(Input.touchCount > 0 || Input.GetButtonDown("Fire1"))
		{

			// ゲージ
			m_EmotionGauge = m_Emotion.ShowGauge(m_GuiCamera.gameObject,Vector3.zero);
			// 逃げとの指示ゲージ
			m_EmotionGauge.GetComponent<UIProgressBar>().Value = 1.0f;
			
			// The tutorial finger shows only until the fishing tutorial is complete.
			if(Data.GetTutorialFlag(sTutorialManager.FLAG.FISHING_END) == 0)
			{
				GUIController.SetTutorialObjectPos((int)GUIController.TUTOBJ.FINGER, null, Vector3.zero, 1);
			}
			
			// 魚は掛かってるよ
			m_HookFish.SetHookFlag(true);
			
			// 根性カウント開始
			m_TouchFishGetCount = m_HookFish.GetDurablePoint();
			// 呼応
			SoundManager.PlaySE("SE_31",0.0f,SoundManager.g_VolumeSE,false);
			// 掴みモーションに変更(上に振り上げる)
			AnimCrossFade("fishing_hit",IdleRevTime,PlayMode.StopAll);
			m_FishingRod.PlayAnim("hit",IdleRevTime);
			// The tap count starts at the fish's durable point, so a fish with 5 needs 5 Fire1
			// presses.
			m_State = STATE.FISH_BITES;
		}
	}
	
	// 魚がかかった
	private void ExecFishBites()
	{
		// 魚の耐久力
		FishControl fish = m_FishingFloat.GetHitFish();
		// Reads the fish from the float. An escape destroys the gauge and reels in through
		// FISH_ESCAPE, and the touch-escape flag later triggers the tutorial message.
		if(fish.GetEscapeFlag())
		{
			m_FishHookToEscape	= false;
			m_FishTouchToEscape	= true;
			if(m_EmotionGauge != null)
			{
				GameObject.Destroy(m_EmotionGauge);
				m_EmotionGauge = null;
			}
			m_State = STATE.FISH_ESCAPE;
			return;
		}

		// タッチorフィールドクリック
		// 連打
		if(Input.GetButtonDown("Fire1"))
		{
			// 釣ってるゲージ減らす
			m_TouchFishGetCount--;
			// ゲージ下限
			if(m_TouchFishGetCount < 0)
			{
				// Clamped so the count never drops below 0.
				m_TouchFishGetCount=0;
			}
			
			// ゲージ
			if(m_EmotionGauge)
			{
				// The gauge shows the taps left: 3 of 5 gives 0.6.
				m_EmotionGauge.GetComponent<UIProgressBar>().Value = (float)m_TouchFishGetCount / (float)m_HookFish.GetDurablePoint();
			}
		}

		// ゲージがたまった	
		if(m_TouchFishGetCount <= 0)
		{
			// If FishGet refuses, the check repeats on the next frame.
			if(m_FishingFloat.FishGet())
			{
				m_TouchFishGetCount = 0;				
				SoundManager.PlaySE("SE_55",0.0f,SoundManager.g_VolumeSE,false);
				Common.Vibrate();
				
				// 掴んだ魚保持
				m_FishHit = m_FishingFloat.GetHitFish();
				
				// 座標を保持
				m_FishGetPos = m_FishHit.transform.position;
				// Start points of the pull-in arcs, captured once.
				m_FloatGetPos = m_FishingFloat.transform.position;
				
				// 浮きの波紋止める
				m_FishingFloat.SetRippleEnable(false);
				
				// チュートリアル
				GUIController.ClearTutorialObject();
				
				// ゲージ
				if(m_EmotionGauge != null)
				{
					GameObject.Destroy(m_EmotionGauge);
					m_EmotionGauge = null;
				}
				
				// 釣り終了
				m_State = STATE.FISH_GET_00;
			}
		}
	}
	
	// 魚を引き抜く
	private void ExecFishGet00()
	{
		// 座標までのカーブ更新
		m_CastCurveTime += Time.deltaTime;
		// One-second pull-in shared by the float and the fish.
		if(m_CastCurveTime >= 1.0f)
		{
			m_CastCurveTime = 1.0f;
		}
		
		// 浮きと魚が引き抜きで竿の先へ
		CreateCurve(ref m_FishCurve,m_FishGetPos,m_KumaSkin.bones[((int)BONE.ID_14)].position);
		// Both curves are rebuilt every frame so their end points follow the moving bone ID_14 and
		// the rod tip.
		CreateCurve(ref m_CastCurve,m_FloatGetPos,m_FishingRod.GetFloatPosition());
		m_FishingFloat.transform.position 								= Curve.Bezier(m_CastCurve,m_CastCurveTime);
		m_FishHit.transform.position	 									= Curve.Bezier(m_FishCurve,m_CastCurveTime);
		
		// 終了
		if(m_CastCurveTime >= 1.0f)
		{
			//-------------------------------
			// 獲物引き上げあげアニメ
			//-------------------------------
			AnimCrossFade("fishing_get",IdleRevTime,PlayMode.StopAll);
			// 竿引き上げアニメ
			m_FishingRod.PlayAnim("get",IdleRevTime);
			// 魚にカメラを向ける
			m_sCameraManager.SetMode(sCameraManager.MODE.FISH,gameObject);
			
			//-------------------------------
			// 釣り竿と浮きを非表示
			//-------------------------------
			Equipment(EQUIP_KIND.NONE,false);

			//-------------------------------
			// 魚を竿に
			//-------------------------------
			m_FishHit.SetNaviEnable(false);
			// 泳いでない
			m_FishHit.ReleaseDurationSplash();

			// The fish hangs from bone ID_15, rotated 225 degrees about x, after its navigation
			// and splash are stopped.
			m_FishHit.transform.parent = m_KumaSkin.bones[((int)BONE.ID_15)];
			m_FishHit.transform.localPosition = Vector3.zero;
			m_FishHit.transform.localRotation = Quaternion.Euler(225,0,0);
			
			//-------------------------------
			// 魚の角度調整
			//-------------------------------
			m_FishHit.SetCharRotation(Vector3.zero);
			
			//-------------------------------
			// 次へ
			//-------------------------------
			m_CastCurveTime = 0.0f;
			// The Equipment call above hid the rod only visually, so m_EquipKind still holds it
			// for the restore in FISH_EAT_02.
			m_State = STATE.FISH_GET_01;
		}
	}
	
	// 魚を振り返る
	private void ExecFishGet01()
	{
		// 振り返る
		m_TurnTime += Time.deltaTime;
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 1.0f;
		}
		// 振り返る
		TurnTarget(transform.position - (Vector3.forward),transform.position,m_TurnTime);
		if(m_TurnTime >= 1.0f)
		{
			// 魚をサメ図鑑に登録
			Data.AddFishCount(1);
			Data.SetFishCollection(m_FishHit.GetFishKind(),true,m_FishHit.GetFishSize() );
			
			// 獲物のステータス取得
			if(m_FishHit != null)
			{
				// Exp and stomach values are held until ExecFishEat01 adds them to the player
				// status.
				m_FishHit.GetStatus(ref m_FishExp,ref m_FishStomach);
				
				// 倒した後始末
				m_FishHit.Dead();
			}
			
			// 効果音とか鳴らす
			SoundManager.PlaySE("SE_33",0.0f,SoundManager.g_VolumeSE,false);
			// Resets the turn for the next one-second turn in FISH_GET_03.
			m_TurnTime = 0.0f;

			// 次へ
			m_State = STATE.FISH_GET_02;
		}
	}
	
	// 魚引き上げアニメ
	private void ExecFishGet02()
	{
		// アニメ
		if(IsAnimFinish())
		{
			// 釣った
			GUIMessageManager.GetInstance().SetMessagePrize(ResourcesStrings.KIND.FISH, m_FishHit.GetFishKind(), m_FishHit.GetFishSize() );
			
			// かったーストーリー
			GUIController.CheckCompleteFish();
			
			// サメを食べるアニメ
			AnimCrossFade("eat",IdleRevTime,PlayMode.StopAll);
			// 魚に食べる指示
			m_FishHit.ReqState(FishControl.STATE.FISH_EAT_00);
			// The fish runs its own eat state alongside the eat clip.
			m_State = STATE.FISH_GET_03;
		}
	}
	
	// 魚を食べる
	private void ExecFishGet03()
	{
		// 食べフラグ1回ずつ
		if(m_EvtTriEatFinish && !m_EatStartFlag)
		{
			// m_EatStartFlag counts the eat event only once; the state moves on only after both
			// this event and the one-second turn toward +Z.
			SoundManager.PlaySE("SE_63",0.0f,SoundManager.g_VolumeSE,false);

			m_EvtTriEatFinish = false;
			m_EatStartFlag = true;
		}

		// カメラ振り替えす
		m_TurnTime += Time.deltaTime;
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 1.0f;
		}
		// 振り返る
		TurnTarget(transform.position + Vector3.forward,transform.position,m_TurnTime);
		
		// フラグ終了したら
		if(m_TurnTime >= 1.0f && m_EatStartFlag)
		{
			// The fish is told to move on in step with the character.
			m_FishHit.ReqState(FishControl.STATE.FISH_GET_01);
			m_TurnTime = 0.0f;
			m_EatStartFlag = false;
			m_EvtTriEatFinish = false;
			m_State = STATE.FISH_EAT_01;
		}
	}
	
	// 魚を食べる
	private void ExecFishEat01()
	{
		// カメラ振り替えす
		m_TurnTime += Time.deltaTime;
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 1.0f;
		}
		// 振り返る
		TurnTarget(transform.position - (Vector3.forward),transform.position,m_TurnTime);
		
		if(m_TurnTime >= 1.0f)
		{
			// Rewards are applied after the turn back toward -Z.
			m_TurnTime = 0.0f;
			
			// ステータス加算
			PlayerStatus.AddExp(m_FishExp);
			PlayerStatus.AddStomach(m_FishStomach);
			
			GUIMessageManager.GetInstance().SetMessageEXPMoney(m_FishExp,0,m_FishStomach);
			
			// 次へ
			m_State = STATE.FISH_EAT_02;
		}
	}
	
	// 魚を食べ終わり
	private void ExecFishEat02()
	{
		if(IsAnimFinish())
		{
			// The float's fish is released and the committed rod restored before the float is
			// reset.
			sTutorialManager tutoria = sGameManager.GetTutorialManager();
			// 指示設定
			if(tutoria != null)
			{
				tutoria.CheckFishing();
			}
			
			// 獲っていた魚を後始末
			m_FishingFloat.ClearHitFish(true);
			
			// 装備変更
			Equipment(m_EquipKind,true);
			
			// 浮きを戻す
			RodBack(false);
			// RodBack(false) skips the float flight and goes to BACK_FISHGET_00.
			return;
		}
	}
	
	// 魚が逃げた
	private void ExecFishEscape()
	{
		// The float drops its fish before RodBack flies it home through BACK_00.
		m_FishingFloat.ClearHitFish(false);
		RodBack(true);
	}
	
	// 浮きがもどる
	private void ExecBack00()
	{
		//----------------------------------
		// 釣竿座標方向にもどる
		//----------------------------------
		m_CastCurveTime	+= Time.deltaTime;
		// One-second return of the float from where it sat to the moving rod tip.
		if(m_CastCurveTime >= 1.0f)
		{
			m_CastCurveTime = 1.0f;
		}
		
		// カーブつくりなおし
		CreateCurve(ref m_CastCurve,m_FloatGetPos,m_FishingRod.GetFloatPosition());
		
		// 浮き座標の決定
		m_FishingFloat.transform.position = Curve.Bezier(m_CastCurve,m_CastCurveTime);
		
		// 浮きもどり終了
		if(m_CastCurveTime >= 1.0f && IsAnimFinish())
		{
			// Finishes only when both the float return and the failed-cast clip are done.
			m_CastCurveTime = 0.0f;
			
			// 浮き同期
			SetFishingFloat(true);
			// Idleに戻してMoveへ変更
			AnimCrossFade("idle",IdleRevTime,PlayMode.StopAll);
			
			// 回転設定
			SetUpdateRotation(true);
			// Resumes with false, the same value ExecFishGetBack00 uses after a catch.
			NaviMeshResume(false);
			
			// チュートリアル制御
			if(m_FishTouchToEscape)
			{
				// Cleared here so that the failed-fishing message shows once per escape.
				m_FishTouchToEscape = false;
			
				if(Data.GetTutorialFlag(sTutorialManager.FLAG.FISHING_START) == 1)
				{
					if(Data.GetTutorialFlag(sTutorialManager.FLAG.FISHING_END) == 0)
					{
						GUIController.SetTutorialMessageText((int)GUIController.TUTOBJ.MSGDLG_TEXT,(int)TUTMSG.DIALOG_FAILEDFISH);
					}
				}
			}
			
			// 次へ
			m_State = STATE.STAND;
		}
	}
	
	// 魚捕獲後の糸戻り
	private void ExecFishGetBack00()
	{
		// 釣った魚を放しておく
		m_FishHit = null;
		// Drops both fish references so that the next cast does not see the old hook.
		m_HookFish = null;
		
		// Idleに戻してStandへ
		AnimCrossFade("idle",IdleRevTime,PlayMode.StopAll);
		
		// 回転設定
		SetUpdateRotation(true);
		NaviMeshResume(false);
		
		// 次へ
		m_State = STATE.STAND;
	}
	
	// わらびもちご利用カメラ
	private void ExecDrink00()
	{
		// 次へ
		m_TurnTime = 0.0f;
		// 移動とめる
		NaviMeshStop();
		// The drink, honey and scatter sequences all start alike: stop moving and turning, then
		// turn toward -Z for one second.
		SetUpdateRotation(false);
		m_State = STATE.DRINK_01;
	}
	
	// わらびもち振り返る
	private void ExecDrink01()
	{
		m_TurnTime += Time.deltaTime;
		if(m_TurnTime >= 1.0f)
		{
			// Clamped at 1, so the turn toward -Z takes one second.
			m_TurnTime = 1.0f;
		}
		// 振り返る
		TurnTarget(transform.position - (Vector3.forward),transform.position,m_TurnTime);
		
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 0.0f;
			// 次へ
			m_State = STATE.DRINK_02;
		}
	}
	
	// わらびもち食べる
	private void ExecDrink02()
	{
		// Runs for a single frame: it starts the clip, mounts the drink on bone ID_19, sets the
		// item camera and hides tools, then DRINK_03 waits.
		AnimCrossFade("drink",IdleRevTime,PlayMode.StopAll);
		
		// わらびもちを手に持たせる
		m_Drink.Initialize(GetBoneTransform(BONE.ID_19));
		
		// わらびもちカメラに
		m_sCameraManager.SetMode(sCameraManager.MODE.ITEM,gameObject);
		
		// 釣竿を隠す
		Equipment(EQUIP_KIND.NONE,false);
		// 次へ
		m_State = STATE.DRINK_03;
	}
	
	// わらびもち食べ終わり
	private void ExecDrink03()
	{
		// 食べる口開けた
		if(m_EvtTriDrink)
		{
			// 呼応
			SoundManager.PlaySE("SE_66",0.0f,SoundManager.g_VolumeSE,false);
			
			// Particle
			GameObject obj = (GameObject)GameObject.Instantiate(g_HoneyParticle);
			// A drink event spawns the particle at the left hand's local origin.
			if(obj != null)
			{
				obj.transform.parent = g_LeftHand.transform;
				obj.transform.position = Vector3.zero;
				obj.transform.localPosition = Vector3.zero;
			}
			
			m_EvtTriDrink = false;
		}
		
		// アニメ終了と、カメラが戻ったなら終了
		if(IsAnimFinish() && m_sCameraManager.CheckMoveComplete())
		{
			// Ends when both the clip and the camera move are done; the flag is cleared again so
			// that a late event cannot leak into the next use.
			m_EvtTriDrink = false;
			
			// わらびもち後始末
			m_Drink.Release();
			// 移動戻す
			NaviMeshResume(true);
			SetUpdateRotation(true);
			// 釣竿戻す
			Equipment(m_EquipKind,true);
			
			// 立ち
			m_State = STATE.STAND;
		}
	}
	
	// ハチミツ振り替えす
	private void ExecHoney00()
	{
		// 次へ
		m_TurnTime = 0.0f;
		// 移動とめる
		NaviMeshStop();
		// Stops moving and turning before the one-second turn in HONEY_01.
		SetUpdateRotation(false);
		m_State = STATE.HONEY_01;
	}
	
	// ハチミツ振り返る
	private void ExecHoney01()
	{
		m_TurnTime += Time.deltaTime;
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 1.0f;
		}
		// 振り返る
		TurnTarget(transform.position - (Vector3.forward),transform.position,m_TurnTime);
		
		if(m_TurnTime >= 1.0f)
		{
			// Resets the turn for the next sequence.
			m_TurnTime = 0.0f;
			// 次へ
			m_State = STATE.HONEY_02;
		}
	}
	
	// ハチミツアニメ
	private void ExecHoney02()
	{
		// Honey reuses the food_scatter clip and the jar object with the HONEY kind; unlike the
		// drink, its sound and particle play at once instead of on an event.
		AnimCrossFade("food_scatter",IdleRevTime,PlayMode.StopAll);
		SoundManager.PlaySE("SE_66",0.0f,SoundManager.g_VolumeSE,false);

		// ハチミツを手に持たせる
		m_Jar.Initialize(GetBoneTransform(BONE.ID_19),ItemParam.KIND.HONEY);
		
		// カメラ
		m_sCameraManager.SetMode(sCameraManager.MODE.ITEM,gameObject);
		
		// 釣竿を隠す
		Equipment(EQUIP_KIND.NONE,false);
		
		// Particle
		GameObject obj = (GameObject)GameObject.Instantiate(g_HoneyParticle);
		if(obj != null)
		{
			obj.transform.parent = g_LeftHand.transform;
			obj.transform.position = Vector3.zero;
			obj.transform.localPosition = Vector3.zero;
		}
		
		// 次へ
		m_State = STATE.HONEY_03;
	}
	
	// ハチミツ食べ終わり
	private void ExecHoney03()
	{
		// Waits for both the clip and the camera move before ending.
		if(IsAnimFinish() && m_sCameraManager.CheckMoveComplete())
		{
			// ハチミツ戻す
			m_Jar.Release();
			// 移動戻す
			NaviMeshResume(true);
			SetUpdateRotation(true);
			// 釣竿戻す
			Equipment(m_EquipKind,true);
			
			// すぐ再配置
			sInsectManager insect = sGameManager.GetInsectManger();
			if(insect != null)
			{
				// After honey is used, the insect manager fills its placements at once.
				insect.FullArrangement();
			}
			
			// 次へ
			m_State = STATE.STAND;
		}
	}
	
	// 餌まき振り返る
	private void ExecScatter00()
	{
		// 次へ
		m_TurnTime = 0.0f;
		// 移動とめる
		NaviMeshStop();
		// Stops moving and turning before the one-second turn in SCATTER_01.
		SetUpdateRotation(false);
		m_State = STATE.SCATTER_01;
	}
	
	// 餌まき振り返る
	private void ExecScatter01()
	{
		m_TurnTime += Time.deltaTime;
		if(m_TurnTime >= 1.0f)
		{
			m_TurnTime = 1.0f;
		}
		// 振り返る
		TurnTarget(transform.position - (Vector3.forward),transform.position,m_TurnTime);
		
		if(m_TurnTime >= 1.0f)
		{
			// Resets the turn for the next sequence.
			m_TurnTime = 0.0f;
			// 次へ
			m_State = STATE.SCATTER_02;
		}
	}
	
	// 餌撒きアニメ
	private void ExecScatter02()
	{
		// Scattering mirrors honey with the SCATTER jar kind and two particles.
		SoundManager.PlaySE("SE_66",0.0f,SoundManager.g_VolumeSE,false);

		AnimCrossFade("food_scatter",IdleRevTime,PlayMode.StopAll);
		// 釣竿を隠す
		Equipment(EQUIP_KIND.NONE,false);

		// 餌
		m_Jar.Initialize(GetBoneTransform(BONE.ID_19),ItemParam.KIND.SCATTER);
		
		// カメラ
		m_sCameraManager.SetMode(sCameraManager.MODE.ITEM,gameObject);
		
		// Particle
		GameObject obj = (GameObject)GameObject.Instantiate(g_ScatterParticle1);
		if(obj != null)
		{
			obj.transform.parent = g_LeftHand.transform;
			obj.transform.position = Vector3.zero;
			obj.transform.localPosition = Vector3.zero;
		}
		GameObject obj2 = (GameObject)GameObject.Instantiate(g_ScatterParticle2);
		if(obj2 != null)
		{
			obj2.transform.parent = g_LeftHand.transform;
			obj2.transform.position = Vector3.zero;
			obj2.transform.localPosition = Vector3.zero;
		}

		// 次へ
		m_State = STATE.SCATTER_03;
	}
	
	// 餌まき終わり
	private void ExecScatter03()
	{
		// Waits for both the clip and the camera move before ending.
		if(IsAnimFinish() && m_sCameraManager.CheckMoveComplete())
		{
			// 餌戻す
			m_Jar.Release();
			// 檻戻す
			Equipment(m_EquipKind,true);
			// 移動戻す
			NaviMeshResume(true);
			SetUpdateRotation(true);
			
			// すぐ再配置
			sFishManager fish = sGameManager.GetFishManger();
			if(fish != null)
			{
				// After scattering, the fish manager fills its placements at once.
				fish.FullArrangement();
			}
			
			// 次へ
			m_State = STATE.STAND;
		}
	}

	// サウンド
	private bool PlaySoundExcavation()
	{
		// Nothing plays and false is returned when there is no target, ground param or tool param.
		GroundParam ground = null;
		EquipmentParam equip = null;
		
		// Called from both dig states, so it must cope with a target that is already gone.
		if(m_TargetExcavation == null)
		{
			return false;
		}
		ground = m_TargetExcavation.GetGroundParam();
		if(ground == null)
		{
			return false;
		}
		equip = GetEquipmentParam(m_EquipKind);
		if(equip == null)
		{
			return false;
		}
		
		// 木の道具なら
		if(equip.Kind == EquipmentParam.KIND.WOOD_ROD)
		{
			// 木
			if(ground.WoodRod == GroundParam.SOUND_KIND.WOOD)
			{
				// The wood rod's sound is chosen by ground.WoodRod, while shovel and pick read
				// their own fields and also play a hit particle.
				SoundManager.PlaySE("SE_34",0.0f,SoundManager.g_VolumeSE,false);
			}
			// 砂
			if(ground.WoodRod == GroundParam.SOUND_KIND.NORMAL)
			{
				SoundManager.PlaySE("SE_35",0.0f,SoundManager.g_VolumeSE,false);
			}
			// 岩
			if(ground.WoodRod == GroundParam.SOUND_KIND.HARD)
			{
				SoundManager.PlaySE("SE_36",0.0f,SoundManager.g_VolumeSE,false);
			}
		}
		// スコップなら
		else if(equip.Kind == EquipmentParam.KIND.SHOVEL)
		{
			// 木
			if(ground.Shovel == GroundParam.SOUND_KIND.WOOD)
			{
				SoundManager.PlaySE("SE_37",0.0f,SoundManager.g_VolumeSE,false);
			}
			// 砂
			if(ground.Shovel == GroundParam.SOUND_KIND.NORMAL)
			{
				SoundManager.PlaySE("SE_38",0.0f,SoundManager.g_VolumeSE,false);
			}
			// 岩
			if(ground.Shovel == GroundParam.SOUND_KIND.HARD)
			{
				SoundManager.PlaySE("SE_39",0.0f,SoundManager.g_VolumeSE,false);
			}
			
			// particle
			m_Shovel.PlayHitParticle();
		}
		// ピッケル
		else if(equip.Kind == EquipmentParam.KIND.PICK_AX)
		{
			// 木
			if(ground.PickAx == GroundParam.SOUND_KIND.WOOD)
			{
				SoundManager.PlaySE("SE_40",0.0f,SoundManager.g_VolumeSE,false);
			}
			// 砂
			if(ground.PickAx == GroundParam.SOUND_KIND.NORMAL)
			{
				SoundManager.PlaySE("SE_41",0.0f,SoundManager.g_VolumeSE,false);
			}
			// 岩
			if(ground.PickAx == GroundParam.SOUND_KIND.HARD)
			{
				SoundManager.PlaySE("SE_42",0.0f,SoundManager.g_VolumeSE,false);
			}
			// particle
			m_PickAx.PlayHitParticle();
		}
		// ドリル
		else if(equip.Kind == EquipmentParam.KIND.DRILL)
		{
			// The drill's sound ignores the ground type.
			SoundManager.PlaySE("SE_43",0.0f,SoundManager.g_VolumeSE,false);
			
			// particle
			m_Drill.PlayHitParticle();
		}
		else
		{
			if(!Property.release)
			{
				Debug.LogError("SoundExcavation Error !! " + equip.Kind);
			}
			// Any other tool kind plays nothing and is logged in non-release builds.
			return false;
		}
		
		return true;
	}
	
	// 手に持ってる装備を取得
	public EQUIP_KIND GetEquipKind()
	{
		return m_EquipKind;
	}
}
