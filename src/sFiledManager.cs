/*
 * Builds and tears down the playfield in one of several kinds: the main field with its effect
 * objects, a cave branch area, a summon dinosaur scene, or an excavation cave whose diggable
 * blocks are generated from cave parameters. Create instantiates the prefabs for a kind and
 * records the kind, cave number and branch number. Release destroys what Create built for that
 * kind. DataSave and DataLoad move those three values, and the block state, to and from the Data
 * store. A small state machine driven by SetActive and Update calls ExecState every frame once
 * active; on the main field, ExecState rechecks cave unlock conditions to toggle signboards and
 * entrances and to request unlock pop-ups.
 */
using UnityEngine;

public class sFiledManager : MonoBehaviour
{
	// 状態
	public enum STATE
	{
		WAIT,
		/// <summary>
		/// Set by ReqStart; Update turns it into EXEC on the next unpaused frame, so ExecState
		/// first runs one frame after activation.
		/// </summary>
		READY,
		EXEC,

		/// <summary>
		/// Count value only; no code path sets it as a state.
		/// </summary>
		NUM,
	}

	// フィールド種類
	public enum FILED_KIND
	{
		NONE,			// 未使用
		MAIN,			// メインフィールド
		CAVE_BRANCH,	// 分岐洞窟
		/// <summary>
		/// Every kind from here to CAVE_E_02 takes the same excavation-cave path in Create and
		/// Release; which cave is built comes from the caveNumber argument, not from the kind.
		/// </summary>
		CAVE_A_00,		// 洞窟A 00
		CAVE_A_01,		// 洞窟A 01
		CAVE_A_02,		// 洞窟A 02
		CAVE_A_03,		// 洞窟A 03
		CAVE_B_00,		// 洞窟B 00
		CAVE_B_01,		// 洞窟B 01
		CAVE_B_02,		// 洞窟B 02
		CAVE_B_03,		// 洞窟B 03
		CAVE_C_00,		// 洞窟C 00
		CAVE_C_01,		// 洞窟C 01
		CAVE_C_02,		// 洞窟C 02
		CAVE_C_03,		// 洞窟C 03
		CAVE_D_00,		// 洞窟D 00
		CAVE_D_01,		// 洞窟D 01
		CAVE_D_02,		// 洞窟D 02
		CAVE_E_00,		// 洞窟E 00
		CAVE_E_01,		// 洞窟E 01
		CAVE_E_02,		// 洞窟E 02
		SAMON_DINOSAUR,	// サモン獲得恐龍
		/// <summary>
		/// Upper bound that Create and Release use to reject out-of-range kinds.
		/// </summary>
		NUM,
	}

	/// 洞窟分岐フィールド
	public enum BRANCH_NUMBER
	{
		/// <summary>
		/// Starting at -1 makes CAVE_A equal 0, so the five groups run from 0 to 4.
		/// </summary>
		NONE = -1,

		CAVE_A,
		CAVE_B,
		CAVE_C,
		CAVE_D,
		CAVE_E,

		NUM,
	}



	public GameObject p_FiledMain = null;
	public GameObject p_FiledCaveBranch = null;
	/// <summary>
	/// Create indexes this by cave number, so it needs an entry for each cave number below
	/// CaveExcavationParam.CaveNum.
	/// </summary>
	public GameObject[] p_FiledCaveFloor = null;
	public GameObject p_FiledCeiling = null;
	/// <summary>
	/// Create instantiates this once per generated block; each copy is expected to carry an
	/// sExcavationObject.
	/// </summary>
	public GameObject p_FiledBlock = null;		// 採掘用オブジェクト
	public GameObject p_SamonDinosaur = null;	// サモン獲得恐龍
	public GameObject p_CaveFloorEx = null;		// 洞窟床エクストラエフェクト（星とか、ドン！とか）
	/// <summary>
	/// The five effect prefabs from here down are instantiated only with the main field and
	/// destroyed with it in Release.
	/// </summary>
	public GameObject p_WaterFallsSplash = null;
	public GameObject p_WaterFalls = null;
	public GameObject p_VolcanoSmoke = null;
	public GameObject p_DustStorm = null;
	public GameObject p_WaterRiverFalls = null;

	private STATE m_State = STATE.WAIT;		// 状態管理
	/// <summary>
	/// While true, Update returns before the state switch, so the state does not advance and
	/// ExecState does not run.
	/// </summary>
	private bool m_Pause = false;

	private sFiledMain m_FieldMain = null;				// メインフィールド
	private sFiledCaveBranch m_FiledCaveBranch = null;	// 分岐洞窟
	private GameObject m_FiledCaveFloor = null;			// 洞窟
	private GameObject m_CaveFloorEx = null;			// 洞窟エクストラ
	private GameObject m_WaterFallsSplash = null;		// エフェクト
	private GameObject m_WaterFalls = null;				// エフェクト 
	private GameObject m_VolcanoSmoke = null;			// エフェクト
	private GameObject m_DustStorm = null;			//エフェクト　砂嵐
	private GameObject m_WaterRiverFalls = null;		//エフェクト　落水

	private GameObject m_FiledCeiling = null;			// 洞窟天井

	/// <summary>
	/// Indexed by ground index; a slot stays null where the cave data has no valid ground ID.
	/// </summary>
	private GameObject[] m_FiledBlock = null;	// 採掘用オブジェクト
	private sSamonDinosaur m_SamonDinosaur = null;	// サモン獲得恐竜

	private FILED_KIND m_FiledKind = FILED_KIND.NONE;
	/// <summary>
	/// -1 whenever the current field is not an excavation cave; DataSave relies on this to skip
	/// block saving.
	/// </summary>
	private int m_CaveNumber = -1;
	private BRANCH_NUMBER m_BranchNumber = BRANCH_NUMBER.NONE;
	/// <summary>
	/// The main field's field_center child, read by GetWorldCenter.
	/// </summary>
	private GameObject m_FiledMainCenter = null;
	/// <summary>
	/// False only after Create builds the main field; every other kind sets it to true.
	/// </summary>
	private bool m_FiledCenterDisableFlag = true;
	/// <summary>
	/// Set through SetSamonDinosaurID and passed to sSamonDinosaur.Initialize, so it must be set
	/// before Create is called with SAMON_DINOSAUR.
	/// </summary>
	private DinosaurParam.ID m_SamonDinosaurID = DinosaurParam.ID.NONE;

	void Awake()
	{
		// Starts the manager in WAIT with no field kind and no object references.
		Clear();
	}

	/// <summary>
	/// Only forgets references; nothing is destroyed, so any object still instantiated stays in the
	/// scene.
	/// </summary>
	void Clear()
	{
		m_State = STATE.WAIT;
		m_Pause = false;

		m_FiledKind = FILED_KIND.NONE;

		m_FieldMain = null;
		m_FiledCaveBranch = null;
		m_FiledCaveFloor = null;
		m_CaveFloorEx = null;
		m_FiledCeiling = null;
		m_FiledBlock = null;
		m_SamonDinosaur = null;
		m_CaveNumber = -1;
		m_BranchNumber = BRANCH_NUMBER.NONE;
		m_FiledMainCenter = null;
		m_FiledCenterDisableFlag = true;
		m_WaterFallsSplash = null;
		m_WaterFalls = null;
		m_SamonDinosaurID = DinosaurParam.ID.NONE;
	}

	//-------------------------------------------------------------------
	// 状態管理
	//-------------------------------------------------------------------
	// 処理の開始
	// @param なし
	// @return なし
	public void SetActive(bool active)
	{
		// Switches the whole object on or off, then sets the state so a reactivated manager passes
		// through READY and reaches EXEC on later frames.
		gameObject.active = active;

		if(active){
			ReqStart();
		}
		else{
			ReqStop();
		}
	}

	// 全体の中断
	public void SetPause(bool pause)
	{
		// Pausing only freezes Update; Create, Release and the getters keep working.
		m_Pause = pause;
	}

	// 処理の開始
	// @param なし
	// @return なし
	void ReqStart()
	{
		m_State = STATE.READY;
	}

	// 処理の中断
	// @param なし
	// @return なし
	void ReqStop()
	{
		m_State = STATE.WAIT;
	}

	// 更新
	// @param なし
	// @return なし
	void Update()
	{
		if(m_Pause){
			return;
		}

		switch(m_State)
		{
		case STATE.WAIT:	// 処理停止中
			{
				break;
			}
		case STATE.READY:			// 処理開始
			{
				// READY lasts a single frame: ExecState starts on the frame after this.
				m_State = STATE.EXEC;
				break;
			}
		case STATE.EXEC:			// 更新
			{
				ExecState();
				break;
			}
		}
	}

	// 洞窟解放チェック
	// @param kind 洞窟タイプ
	// @param caveNumber　洞窟番号
	// @param level レベル
	// @return success チェック成功(false:失敗)
	bool CheckCaveUnlock(CaveExcavationParam.KIND kind, int caveNumber, int level)
	{
		CaveExcavationParam prm = null;

		// In non-release builds with caveFree set, every cave counts as unlocked without any
		// parameter check.
		if(!Property.release && Property.caveFree)
		{
			return true;
		}

		// Scans all cave entries for one matching both kind and room number; the first match whose
		// level and fossil conditions hold returns true. A match that fails them does not end the
		// scan. Example: kind CAVE_B, room 2, player level 10: an entry with unlock level 12 is
		// passed over, while one with level 8 and no fossil returns true.
		for(int i = 0; i < ParamMan.Get().GetCaveNum(); ++i)
		{
			prm = ParamMan.Get().GetECaveParam(i);

			if(prm == null){
				continue;
			}

			// 洞窟タイプ
			if(prm.m_Kind == kind)
			{
				// 洞窟番号
				if(prm.m_RoomNumber != caveNumber){
					continue;
				}

				// レベル
				if(prm.m_UnlockLevel <= level)
				{
					// 化石不要な場合にはＯＫ
					if(prm.m_UnlockFossil == DinosaurParam.ID.NONE){
						return true;
					}

					// サモンで化石を獲得している場合にはＯＫ
					if(Data.GetDinosaurRevival((int)prm.m_UnlockFossil) > 0){
						return true;
					}
				}
			}
		}

		// Reached when no entry matches, or none that matches meets its conditions; the cave
		// counts as locked.
		return false;
	}

	// 状態ごとの実行処理
	// @param なし
	// @return なし
	void ExecState()
	{
		// Fetched every frame, but only the main-field branch below uses it.
		sEntranceManager em = sGameManager.GetEntranceManager();

		// メインフィールド部
		if(m_FiledKind == FILED_KIND.MAIN && m_FieldMain != null)
		{
			// Each of the five cave groups follows one pattern: any unlocked room enables that
			// group's signboard and entrance, and during a game each unlocked room not yet found
			// raises ReqCaveUnLock.
			bool enable = false;

			// Ａ洞窟
			for(int i = 0; i < 4; ++i)
			{
				if(CheckCaveUnlock(CaveExcavationParam.KIND.CAVE_A, i, PlayerStatus.GetLevel()))
				{
					enable = true;

					// ゲーム中
					if(sGameManager.IsGame())
					{
						// 発見してない場合はポップ
						if(Data.GetFirstCave(CaveExcavationParam.KIND.CAVE_A, i) == false)
						{
							sGameManager.ReqCaveUnLock(CaveExcavationParam.KIND.CAVE_A, i);
							// In group A the loop stops after the first request, so later A rooms
							// are not checked this frame; enable is already true, so the entrance
							// still opens. Groups B to E have no break and can request several
							// rooms in one frame.
							break;	// １発でるとアウト
						}
					}
				}
			}
			if(enable == true)
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.TREX, true);
				// Entrance names are passed as strings; groups A to E use Entrance000 through
				// Entrance004 in order.
				em.SetEnable("Entrance000", true);
			}
			else
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.TREX, false);
				em.SetEnable("Entrance000", false);
			}
			enable = false;

			// Ｂ洞窟
			for(int i = 0; i < 4; ++i)
			{
				if(CheckCaveUnlock(CaveExcavationParam.KIND.CAVE_B, i, PlayerStatus.GetLevel()))
				{
					enable = true;

					// ゲーム中
					if(sGameManager.IsGame())
					{
						// 発見してない場合はポップ
						if(Data.GetFirstCave(CaveExcavationParam.KIND.CAVE_B, i) == false)
						{
							sGameManager.ReqCaveUnLock(CaveExcavationParam.KIND.CAVE_B, i);
						}
					}
				}
			}
			if(enable == true)
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.TRICERATOPS, true);
				em.SetEnable("Entrance001", true);
			}
			else
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.TRICERATOPS, false);
				em.SetEnable("Entrance001", false);
			}
			enable = false;

			// Ｃ洞窟
			for(int i = 0; i < 4; ++i)
			{
				if(CheckCaveUnlock(CaveExcavationParam.KIND.CAVE_C, i, PlayerStatus.GetLevel()))
				{
					enable = true;

					// ゲーム中
					if(sGameManager.IsGame())
					{
						// 発見してない場合はポップ
						if(Data.GetFirstCave(CaveExcavationParam.KIND.CAVE_C, i) == false)
						{
							sGameManager.ReqCaveUnLock(CaveExcavationParam.KIND.CAVE_C, i);
						}
					}
				}
			}
			if(enable == true)
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.APATOSAURUS, true);
				em.SetEnable("Entrance002", true);
			}
			else
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.APATOSAURUS, false);
				em.SetEnable("Entrance002", false);
			}
			enable = false;

			// Ｄ洞窟
			for(int i = 0; i < 3; ++i)
			{
				if(CheckCaveUnlock(CaveExcavationParam.KIND.CAVE_D, i, PlayerStatus.GetLevel()))
				{
					enable = true;

					// ゲーム中
					if(sGameManager.IsGame())
					{
						// 発見してない場合はポップ
						if(Data.GetFirstCave(CaveExcavationParam.KIND.CAVE_D, i) == false)
						{
							sGameManager.ReqCaveUnLock(CaveExcavationParam.KIND.CAVE_D, i);
						}
					}
				}
			}
			if(enable == true)
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.STEGOSAURUS, true);
				em.SetEnable("Entrance003", true);
			}
			else
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.STEGOSAURUS, false);
				em.SetEnable("Entrance003", false);
			}
			enable = false;

			// Ｅ洞窟
			for(int i = 0; i < 3; ++i)
			{
				if(CheckCaveUnlock(CaveExcavationParam.KIND.CAVE_E, i, PlayerStatus.GetLevel()))
				{
					enable = true;

					// ゲーム中
					if(sGameManager.IsGame())
					{
						// 発見してない場合はポップ
						if(Data.GetFirstCave(CaveExcavationParam.KIND.CAVE_E, i) == false)
						{
							sGameManager.ReqCaveUnLock(CaveExcavationParam.KIND.CAVE_E, i);
						}
					}
				}
			}
			if(enable == true)
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.PTERANODON, true);
				em.SetEnable("Entrance004", true);
			}
			else
			{
				m_FieldMain.SetSignboardEnable(sFiledMain.SIGNBOARD_KIND.PTERANODON, false);
				em.SetEnable("Entrance004", false);
			}
			enable = false;
		}
	}

	// 生成
	// @param kind 生成するフィールドの種類
	// @return success 生成成功(true:成功)
	public bool Create(FILED_KIND kind, int caveNumber, BRANCH_NUMBER branchNumber)
	{
		// Used only on the cave path, where GetFloorLocator picks the block locator from it.
		CaveExcavationParam caveParam = ParamMan.Get().GetECaveParam(caveNumber);

		// 範囲チェック
		if((int)kind < 0 || (int)kind >= (int)FILED_KIND.NUM)
		{
			return false;
		}

		// メインフィールドの生成
		if(kind == FILED_KIND.MAIN)
		{
			// プレハブの取得
			GameObject gameObj = (GameObject)Instantiate(p_FiledMain);

			// 失敗
			if(gameObj == null)
			{
				return false;
			}

			// 取得
			m_FieldMain = gameObj.GetComponent<sFiledMain>();

			// 失敗
			if(m_FieldMain == null)
			{
				return false;
			}

			// ウォーターフォールスプラッシュ
			m_WaterFallsSplash = (GameObject)Instantiate(p_WaterFallsSplash);
			// ウォーターフォールス
			m_WaterFalls = (GameObject)Instantiate(p_WaterFalls);
			// ボルケーノスモーク
			m_VolcanoSmoke = (GameObject)Instantiate(p_VolcanoSmoke);
			// ダストストーム
			m_DustStorm = (GameObject)Instantiate(p_DustStorm);
			// ウォーターリバーフォールス
			m_WaterRiverFalls = (GameObject)Instantiate(p_WaterRiverFalls);

			// Kind and numbers are recorded only after the prefab and its component exist; earlier
			// failures return false and keep the previous values.
			m_FiledKind = kind;
			m_CaveNumber = -1;
			m_BranchNumber = BRANCH_NUMBER.NONE;
			// The main field is the only kind that enables the field center.
			m_FiledCenterDisableFlag = false;

			// 名称の変更(フィールド名はパラメータから算出）
			m_FieldMain.name = ParamMan.Get().FieldName;

			// フィールドセンター
			m_FiledMainCenter = m_FieldMain.transform.FindChild("field_center").gameObject;

			// 初期化
			if(m_FieldMain.Initialize() == false)
			{
				// An initialization failure is only logged, and only outside release builds;
				// Create still returns true.
				if(!Property.release){
					Debug.LogError("sFiledMain Initialize Error");
				}
			}
		}
		// フィールド分岐ロード
		else if(kind == FILED_KIND.CAVE_BRANCH)
		{
			// プレハブの取得
			GameObject gameObj = (GameObject)Instantiate(p_FiledCaveBranch);

			if(!gameObj){
				return false;
			}

			// フィールド部の取得
			m_FiledCaveBranch = gameObj.GetComponent<sFiledCaveBranch>();

			if(!m_FiledCaveBranch){
				return false;
			}

			// 初期化
			m_FiledCaveBranch.Initialize(branchNumber);

			// The branch number is kept so that GetBranchNumber and DataSave report which branch
			// area is loaded.
			m_FiledKind = kind;
			m_CaveNumber = -1;
			m_BranchNumber = branchNumber;
			m_FiledCenterDisableFlag = true;
		}
		// サモン獲得恐竜
		else if(kind == FILED_KIND.SAMON_DINOSAUR)
		{
			// プレハブの取得
			GameObject gameObj = (GameObject)Instantiate(p_SamonDinosaur);

			if(!gameObj){
				return false;
			}

			// 取得
			m_SamonDinosaur = gameObj.GetComponent<sSamonDinosaur>();

			// 失敗
			if(m_SamonDinosaur == null)
			{
				return false;
			}

			// 初期化
			m_SamonDinosaur.Initialize(m_SamonDinosaurID);

			// branchNumber is stored as passed; the dinosaur itself was chosen through
			// SetSamonDinosaurID.
			m_FiledKind = kind;
			m_CaveNumber = -1;
			m_BranchNumber = branchNumber;
			m_FiledCenterDisableFlag = true;
		}
		else
		{
			// Cave path: rejects cave numbers outside 0 to CaveNum-1, builds floor, ceiling and
			// floor-extra objects for caveNumber, then places one diggable block for each ground
			// entry in that cave's parameters.
			int num = 0;
			int[] groundSuffleArray = null;
			int[] itemSuffleArray = null;

			ExcavationParam[] prm = null;

			// 範囲外
			if(caveNumber < 0 || caveNumber >= CaveExcavationParam.CaveNum){
				return false;
			}

			// 洞窟床
			m_FiledCaveFloor = (GameObject)Instantiate(p_FiledCaveFloor[caveNumber]);

			// 失敗
			if(m_FiledCaveFloor == null)
			{
				return false;
			}

			// フィールド初期化
			sCaveFloor cf = m_FiledCaveFloor.GetComponent<sCaveFloor>();
			// A missing sCaveFloor component is tolerated; the floor object is still used for
			// locators and block placement.
			if(cf != null)
			{
				cf.Initialize(caveNumber);
			}

			// 洞窟天井
			m_FiledCeiling = (GameObject)Instantiate(p_FiledCeiling);

			// 失敗
			if(m_FiledCeiling == null)
			{
				return false;
			}

			// フィールド初期化
			sCaveCeiling cc = m_FiledCeiling.GetComponent<sCaveCeiling>();
			if(cc != null)
			{
				cc.Initialize(caveNumber);
			}

			// 洞窟床エクストラ
			m_CaveFloorEx = (GameObject)Instantiate(p_CaveFloorEx);

			// 失敗
			if(m_CaveFloorEx == null)
			{
				return false;
			}

			// フィールド初期化
			sCaveFloorEx cfx = m_CaveFloorEx.GetComponent<sCaveFloorEx>();
			if(cfx != null)
			{
				cfx.Initialize(caveNumber);
			}

			// 処理数
			num = ParamMan.Get().CavePrm[caveNumber].m_GroundID.Length;

			// パラメータ配列
			prm = new ExcavationParam[num];

			// パラメータ
			groundSuffleArray = new int[num];
			itemSuffleArray = new int[num];

			// 初期化
			for(int i = 0; i < num; ++i)
			{
				// Each slot starts as a fresh ExcavationParam; on the load path this array is
				// passed by ref to GetCaveParam.
				prm[i] = new ExcavationParam();
				// Identity permutations: index i maps to entry i until the arrays are shuffled.
				groundSuffleArray[i] = i;
				itemSuffleArray[i] = i;
			}

			// パラメータ更新
			if(Data.GetCaveInitialize(caveNumber))
			{
				// シャッフル
				UtilMath.ArrayShuffle(ref itemSuffleArray);
				// Ground IDs and item entries are shuffled independently. Example with three
				// entries: ground order [2,0,1] and item order [1,2,0] put ground entry 2 together
				// with item entry 1 at index 0.
				UtilMath.ArrayShuffle(ref groundSuffleArray);

				// グラウンドＩＤパラメータから作成
				for(int i = 0; i < num; ++i)
				{
					// 採掘パラメータ作成
					ExcavationParam ep = new ExcavationParam();
					ep.CaveNumber = caveNumber;
					// GroundIndex is the placement slot i, which later selects the locator loc_NN,
					// while GroundID comes from the shuffled order.
					ep.GroundIndex = i;
					ep.GroundID = ParamMan.Get().CavePrm[caveNumber].m_GroundID[groundSuffleArray[i]];
					// 種類は地面IDから
					GroundParam gp = ParamMan.Get().GetGroundParam((int)ep.GroundID);
					// When no ground parameter is found for the ID, the kind falls back to SAND.
					if(gp != null)
					{
						ep.GroundKind = gp.Kind;
					}
					else
					{
						ep.GroundKind = GroundParam.KIND.SAND;
					}
					// Item kind and item number use the same shuffled index, so each kind stays
					// paired with its own count.
					ep.ItemKind = ParamMan.Get().CavePrm[caveNumber].m_ItemKind[itemSuffleArray[i]];
					ep.ItemNumber = ParamMan.Get().CavePrm[caveNumber].m_ItemNumber[itemSuffleArray[i]];
					GroundParam groundTest = ParamMan.Get().GetGroundParam((int)ep.GroundID);
					if(groundTest != null)
					{
						// Current and maximum durability and experience each start from the ground
						// parameter's per-stage values, one for each stage up to
						// GroundParam.StageCount.
						for(int j = 0; j < GroundParam.StageCount; ++j)
						{
							ep.PartsDurablePoint[j] = groundTest.DurablePoint[j];
							ep.PartsDurablePointMax[j] = groundTest.DurablePoint[j];
							ep.PartsExperiencePoint[j] = groundTest.Exp[j];
							ep.PartsExperiencePointMax[j] = groundTest.Exp[j];
						}
					}
					else if(!Property.release)
					{
						Debug.LogError("GetGroundParam Error");
					}

					prm[i].SetParam(ep);
				}

				// 保存
				if(Data.SetCaveParam(caveNumber, prm) == false)
				{
					// A save failure is only logged; the blocks are still built from prm.
					if(!Property.release){
						Debug.LogError("!!!!!Data.SetCaveParam Failed!!!!!");
					}
				}

				// 初期化完了
				Data.SetCaveInitialize(caveNumber, 1);
			}
			// 読み込み
			else
			{
				// A load failure is only logged; the blocks below are still built from prm as it
				// stands.
				if(Data.GetCaveParam(caveNumber, ref prm) == false){
					if(!Property.release){
						Debug.LogError("!!!!!Data.GetCaveParam Failed!!!!!");
					}
				}
			}

			// ロケーター取得
			Transform loc = GetFloorLocator(m_FiledCaveFloor.transform, caveParam);

			// 掘るオブジェクトを配置
			m_FiledBlock = new GameObject[num];
			// The block array length equals the ground entry count, so indexes line up with ground
			// indexes and with the locator names used by SetFiledBlock.
			for(int i = 0; i < num; ++i)
			{
				// 初期化データがない場合には生成しない
				if(!((int)prm[i].GroundID >= 0 && (int)prm[i].GroundID < (int)GroundParam.ID.NUM)){
					// Entries whose ground ID is outside 0 to GroundParam.ID.NUM-1 get no object
					// and no placement, which leaves a null slot that Release, DataSave and
					// GetFiledBlock skip.
					continue;
				}

				// プレハブの取得
				m_FiledBlock[i] = (GameObject)Instantiate(p_FiledBlock);

				// 生成
				if(m_FiledBlock[i])
				{
					// 初期化
					sExcavationObject excavationObject = m_FiledBlock[i].GetComponent<sExcavationObject>();
					if(excavationObject)
					{
						// An initialization failure is only logged; the block is still placed.
						if(!excavationObject.Initialize(prm[i])){
							if(!Property.release){
								Debug.LogError("sExcavationObject Initialize Error " + i);
							}
						}
					}
				}

				// 配置
				SetFiledBlock(loc, i, m_FiledBlock[i]);
			}

			m_FiledKind = kind;
			m_CaveNumber = caveNumber;
			m_BranchNumber = branchNumber;
			m_FiledCenterDisableFlag = true;

			groundSuffleArray = null;
			itemSuffleArray = null;
		}

		return true;
	}

	// 解放
	// @param kind 解放するフィールドの種類
	// @return success 解除成功(true:成功)
	public bool Release(FILED_KIND kind)
	{
		// 範囲チェック
		if((int)kind < 0 || (int)kind >= (int)FILED_KIND.NUM){
			// Returns false for an out-of-range kind, and for each kind whose object is not
			// present.
			return false;
		}

		// メインフィールドの解放
		if(kind == FILED_KIND.MAIN)
		{
			// 存在チェック
			if(m_FieldMain == null){
				return false;
			}

			// Destroys the main field together with its five effect objects.
			Destroy(m_FieldMain.gameObject);

			// エフェクトとかもまとめて破壊
			Destroy(m_WaterFallsSplash);
			Destroy(m_WaterFalls);
			Destroy(m_VolcanoSmoke);
			Destroy(m_DustStorm);
			Destroy(m_WaterRiverFalls);

			m_FieldMain = null;
			m_WaterFallsSplash = null;
			m_WaterFalls = null;
			m_VolcanoSmoke = null;
			m_DustStorm = null;
			m_WaterRiverFalls = null;
		}
		// フィールド分岐
		else if(kind == FILED_KIND.CAVE_BRANCH)
		{
			// 存在チェック
			if(m_FiledCaveBranch == null){
				return false;
			}

			// The component's own Release runs before its object is destroyed.
			m_FiledCaveBranch.Release();

			Destroy(m_FiledCaveBranch.gameObject);

			m_FiledCaveBranch = null;
		}
		// サモン獲得恐竜
		else if(kind == FILED_KIND.SAMON_DINOSAUR)
		{
			m_SamonDinosaur.Release();
			Destroy(m_SamonDinosaur.gameObject);
			m_SamonDinosaur = null;
		}
		else
		{
			// 存在チェック
			if(m_FiledCaveFloor == null){
				// Floor, ceiling and floor extra are torn down in that order. If a later one is
				// missing, the method returns false with the earlier ones already destroyed and
				// the blocks untouched.
				return false;
			}

			// 床フィールドの解放
			sCaveFloor cf = m_FiledCaveFloor.GetComponent<sCaveFloor>();
			if(cf != null)
			{
				cf.Release();
			}

			// 洞窟床
			Destroy(m_FiledCaveFloor);
			m_FiledCaveFloor = null;

			// 存在チェック
			if(m_FiledCeiling == null)
			{
				return false;
			}

			// 天井の解放
			sCaveCeiling cc = m_FiledCeiling.GetComponent<sCaveCeiling>();
			if(cc != null)
			{
				cc.Release();
			}

			// 洞窟天井
			Destroy(m_FiledCeiling);
			m_FiledCeiling = null;

			// 存在チェック
			if(m_CaveFloorEx == null)
			{
				return false;
			}

			// 床エクストラの解放
			sCaveFloorEx cfx = m_CaveFloorEx.GetComponent<sCaveFloorEx>();
			if(cfx != null)
			{
				cfx.Release();
			}

			// 洞窟床エクストラ
			Destroy(m_CaveFloorEx);
			m_CaveFloorEx = null;


			// 掘るオブジェクトの解放
			if(m_FiledBlock != null)
			{
				// Each block's sExcavationObject is released before its object is destroyed.
				for(int i = 0; i < m_FiledBlock.Length; ++i)
				{
					if(m_FiledBlock[i] != null)
					{
						sExcavationObject eo = m_FiledBlock[i].GetComponent<sExcavationObject>();

						// 解放
						if(eo != null)
						{
							eo.Release();
						}

						Destroy(m_FiledBlock[i]);
						m_FiledBlock[i] = null;
					}
				}

				m_FiledBlock = null;
			}

			// Cave and branch numbers are reset, but m_FiledKind keeps its value.
			m_CaveNumber = -1;
			m_BranchNumber = BRANCH_NUMBER.NONE;
		}

		return true;
	}

	//! フィールドセーブ
	public void DataSave(bool flg)
	{
		// フィールド情報セーブ
		if(flg){
			// flg controls only whether kind, cave number and branch are stored; block state is
			// saved in either case when a cave is loaded.
			Data.SetFiled((int)m_FiledKind, m_CaveNumber, m_BranchNumber);
		}

		// 洞窟番号が不正値なら何もセーブするものがない
		if(m_CaveNumber == -1 || m_CaveNumber >= CaveExcavationParam.CaveNum){
			// Cave number -1, which covers every non-cave field, or a number at or above CaveNum
			// means there are no blocks to save.
			return;
		}

		// 洞窟情報をセーブ
		for(int i = 0; i < m_FiledBlock.Length; ++i)
		{
			if(m_FiledBlock[i])
			{
				sExcavationObject eo = m_FiledBlock[i].GetComponent<sExcavationObject>();

				if(eo){
					// Each block saves its own state.
					eo.DataSave();
				}
			}
		}
	}

	//! フィールドロード
	public void DataLoad()
	{
		// フィールド情報ロード
		Data.GetFiled(ref m_FiledKind, ref m_CaveNumber, ref m_BranchNumber);
	}
	

	//! サモン獲得恐竜
	public void SetSamonDinosaurID(DinosaurParam.ID id)
	{
		m_SamonDinosaurID = id;
	}

	// 洞窟床ロケーター取得
	Transform GetFloorLocator(Transform root, CaveExcavationParam prm)
	{
		// エラー
		if(prm == null){
			// With no cave parameter, blocks are looked up directly under the floor root.
			return root;
		}

		// Ａ洞窟
		if(prm.m_Kind == CaveExcavationParam.KIND.CAVE_A)
		{
			// Only group A rooms 0 to 3 have a named map child; other groups and rooms use the
			// floor root.
			if(prm.m_RoomNumber == 0){
				return root.FindChild("map_a_00");
			}
			else if(prm.m_RoomNumber == 1){
				return root.FindChild("map_a_01");
			}
			else if(prm.m_RoomNumber == 2){
				return root.FindChild("map_a_02");
			}
			else if(prm.m_RoomNumber == 3){
				return root.FindChild("map_a_03");
			}
		}

		return root;
	}

	// フィールドブロックの設置
	// @param root ロケーター配下の設置場所
	// @param groundNumber 地面の番号（掘る番号
	// @param groundObject 掘る地形オブジェクト
	// @return success 設置成功(true:成功)
	bool SetFiledBlock(Transform root, int groundNumber, GameObject groundObject)
	{
		// A null locator, for example when a map child was not found, returns false and leaves the
		// block unparented where it was instantiated.
		if(!root){
			return false;
		}

		if(!m_FiledCaveFloor){
			return false;
		}

		// 範囲チェック
		if(groundNumber < 0 || m_FiledBlock.Length <= groundNumber){
			return false;
		}

		// Slot names are zero-padded to two digits: ground 7 becomes loc_07 and ground 12 becomes
		// loc_12.
		string locName = "loc_" + string.Format("{0:D2}", groundNumber);

		// ロケーター監査
		Transform loc = root.FindChild("floor_loc");
		// Slots are searched for under a floor_loc child of the locator; without it, no block can
		// be placed.
		if(loc == null)
		{
			if(!Property.release){
				Debug.LogWarning("sFiledManager SetFiledBlock Erorr ");
			}
			return false;
		}

		// 設置場所
		Transform setPoint = loc.FindChild(locName);

		// 配置
		if(setPoint)
		{
			// Parenting first, then zeroing the local position, puts the block exactly on the
			// slot, and it takes the slot's world rotation.
			groundObject.transform.parent = setPoint;
			groundObject.transform.localPosition = Vector3.zero;
			groundObject.transform.rotation = setPoint.rotation;
		}
		else
		{
			if(!Property.release){
				Debug.LogError("None " + m_FiledCaveFloor.transform + " loc_" + groundNumber);
			}

			// With no matching slot, the block is deactivated but kept in m_FiledBlock, and the
			// method still returns true.
			groundObject.active = false;
		}

		return true;
	}

	// フィールド上の掘るオブジェクト取得
	// @param index 配置番号
	// @return success 取得成功(オブジェクト参照:成功)
	public sExcavationObject GetFiledBlock(int index)
	{
		// Returns null when no cave is loaded, when the index is out of range, or when the slot
		// was left empty.
		if(m_FiledBlock == null){
			return null;
		}

		int num = m_FiledBlock.Length;

		if(index < 0 || index >= num){
			return null;
		}

		if(m_FiledBlock[index] == null){
			return null;
		}

		return m_FiledBlock[index].GetComponent<sExcavationObject>();
	}

	// 比較フィールド取得
	// @param なし
	// @return フィールドの種類
	public FILED_KIND GetFiled()
	{
		return m_FiledKind;
	}

	// 現在の洞窟番号取得
	public int GetCaveNumber()
	{
		return m_CaveNumber;
	}

	// 分岐番号取得
	public BRANCH_NUMBER GetBranchNumber()
	{
		return m_BranchNumber;
	}

	// ワールド座標中心位置
	public Vector3 GetWorldCenter()
	{
		// nullならZero
		if(m_FiledMainCenter == null){
			// Vector3.zero when no field center is set, as with every kind except the main field.
			return Vector3.zero;
		}

		return m_FiledMainCenter.transform.position;
	}

	// フィールドセンターの無効か
	public bool IsFiledCenterDisable()
	{
		return m_FiledCenterDisableFlag;
	}

	// 中心位置取得
	public Vector3 GetCenterPos()
	{
		Vector3 pos = Vector3.zero;

		// メインフィールド
		if(m_FiledKind == FILED_KIND.MAIN)
		{
			// Each branch reads the object for the current kind, so that object must exist.
			return m_FieldMain.transform.position;
		}
		// 分岐
		else if(m_FiledKind == FILED_KIND.CAVE_BRANCH)
		{
			return m_FiledCaveBranch.transform.position;
		}
		// サモン専用
		else if(m_FiledKind == FILED_KIND.SAMON_DINOSAUR)
		{
			return m_SamonDinosaur.transform.position;
		}
		// 洞窟はCaveFloorが位置
		else
		{
			// Every cave kind uses the floor object's position.
			return m_FiledCaveFloor.transform.position;
		}
	}

	// サモン獲得恐竜取得
	// @param なし
	// @return 恐竜オブジェクトの制御参照
	public sSamonDinosaur GetSamonDinosaur()
	{
		return m_SamonDinosaur;
	}

	// 近くの案内所取得
	// @param boardName 取得する看板の名称(nullで近くすべて)
	// @param distance 指定半径
	// @param signPrm 出力する案内所パラメータ
	// @return 取得した看板の参照
	public GameObject GetNearSignBoard(string boardName, float distance, ref SignBoardParam signPrm)
	{
		// Only the main field and branch fields search for signboards; for other kinds this
		// returns null.
		GameObject signObj = null;

		// メインフィールド
		if(m_FiledKind == FILED_KIND.MAIN)
		{
			signObj = m_FieldMain.GetNearSignBoard(distance, ref signPrm);
		}

		// 分岐
		if(m_FiledKind == FILED_KIND.CAVE_BRANCH)
		{
			signObj = m_FiledCaveBranch.GetNearSignBoard(distance, ref signPrm);
		}

		return signObj;
	}
}
