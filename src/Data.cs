/*
 * Stores game progress and settings in Unity PlayerPrefs, under keys that start with the string
 * from Property.SaveVersion(), through static get/set pairs for each value. Initialize caches the
 * player and manager references from sGameManager and builds per-ID key strings for fossils and
 * ore. Either Clear, which writes starting values, or Load, which fills PlayerStatus, the player
 * and the managers, then sets the initialized flag. Save needs that flag and also needs the lock
 * count to reach zero. Save makes every component write its data, then flushes once with
 * PlayerPrefs.Save. Most getters return a fallback when a key is absent, and several counters are
 * clamped at zero or at a cap before they are written.
 */
using UnityEngine;
using System;

/// <summary>
/// スタティック.
/// [AT_WARNING] PreferencesのKeyがすべて上書きされるので、
/// 同じ意味合いの項目は追加しない方がいい。
/// </summary>

public static class Data { // ＿＿＿＿＿＿＿＿＿＿＿＿＿ class Data ＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿＿*/

	// // ＿＿＿＿＿＿＿＿＿＿＿＿＿ Member variable ＿＿＿＿＿＿＿＿＿＿＿＿＿ // 

	private static	bool				m_Initialize = false;

	/// <summary>
	/// These references are filled by Initialize and may be null. Save and Load test each one
	/// before calling it, so a missing component is skipped rather than called.
	/// </summary>
	private static	KumaControl			m_Player     = null;				//!< プレイヤー.
	private static	sFishManager		m_FishManager = null;				//!< 魚マネージャー.
	private static	sInsectManager		m_InsectManager = null;				//!< 昆虫マネージャー.
	private static	sDinosaurManager	m_DinosaurManager = null;			//!< 恐竜マネージャー.
	private static	sFiledManager		m_FiledManager = null;				//!< フィールドマネージャー.

	private static	sTutorialManager	m_TutorialManager = null;			//!< チュートリアルマネージャー.

	/// <summary>
	/// Key strings for each ID are built once in Initialize, so the fossil and ore accessors index
	/// into them instead of concatenating on every call. They stay null until Initialize runs, so
	/// those accessors depend on Initialize having run first.
	/// </summary>
	private static	string[]			m_StrFossilComp = null;
	private static	string[]			m_StrFossilParts = null;
	private static	string[]			m_StrOre = null;
	/// <summary>
	/// Parallel to m_StrOre and the same length. AddOre sets the matching key to 1 whenever it is
	/// called.
	/// </summary>
	private static	string[]			m_StrOreFlag = null;

	// [AT_WARNING] 多重Lockさせない注意.
	private static	bool				m_IsLock = true;
	/// <summary>
	/// The count starts at 1 with m_IsLock true, so Save refuses to write until one SetLock(false)
	/// brings the count to zero. Each SetLock(true) must be paired with a SetLock(false).
	/// </summary>
	private static	int					m_RefIsLock = 1;



	// // ＿＿＿＿＿＿＿＿＿＿＿＿＿ Member function ＿＿＿＿＿＿＿＿＿＿＿＿＿ // 

	/// <summary>
	/// クリアと初期化.
	/// [WARN] Awake() 処理.
	/// </summary>
	public static void Initialize()
	{
		// Save and Load work only through these cached references, so Initialize must run before
		// them for these components to be saved or loaded.
		m_Player     = sGameManager.GetPlayer();
		m_FishManager    = sGameManager.GetFishManger();
		m_InsectManager    = sGameManager.GetInsectManger();
		m_DinosaurManager    = sGameManager.GetDinosaurManger();
		m_FiledManager = sGameManager.GetFiledManager();
		m_TutorialManager    = sGameManager.GetTutorialManager();

		// Each array is sized to its enum's MAX, so valid IDs 0 to MAX-1 index straight into it.
		// Ore and ore-flag keys share the PreciousMetalsParam size.
		m_StrFossilComp   = new string[ (int)DinosaurParam.ID.MAX];
		m_StrFossilParts  = new string[ (int)FossilParam.ID.MAX];
		m_StrOre          = new string[ (int)PreciousMetalsParam.ID.MAX];
		m_StrOreFlag      = new string[ (int)PreciousMetalsParam.ID.MAX];
		for( int i=0; i<(int)DinosaurParam.ID.MAX; i++){
			// For dinosaur ID 3, the key is the SaveVersion() string followed by
			// FOSSIL_COMPLETE_3. The parts and ore loops below follow the same pattern with their
			// own suffixes.
			m_StrFossilComp[i] = Property.SaveVersion() + "FOSSIL_COMPLETE_" + i;
		}
		for( int i=0; i<(int)FossilParam.ID.MAX; i++){
			m_StrFossilParts[i] = Property.SaveVersion() + "FOSSIL_PARTS_" + i;
		}
		for( int i=0; i<(int)PreciousMetalsParam.ID.MAX; i++){
			m_StrOre[i]     = Property.SaveVersion() + "ORE_" + i;
			m_StrOreFlag[i] = Property.SaveVersion() + "ORE_FLAG_" + i;
		}

		PlayerStatus.Initialize();
	}

	/// <summary>
	/// クリア.
	/// </summary>
	public static void Clear()
	{
		// Each rod gets a count of 1 and a hit point of -1. AddEquipHitPoint returns early on -1,
		// so these hit points never change through it.
		SetEquipCount( EquipmentParam.ID.WOOD_ROD, 1);
		SetEquipHitPoint( EquipmentParam.ID.WOOD_ROD, -1);
		SetEquipCount( EquipmentParam.ID.FISHING_ROD, 1);
		SetEquipHitPoint( EquipmentParam.ID.FISHING_ROD, -1);
		// Stomach starts at 1 here, while GetPlayerStomach returns 0 when the key was never
		// written.
		SetPlayerStomach( 1);
		// Sets the flag for room 0 of CAVE_A, so GetFirstCave(CAVE_A, 0) returns true from the
		// start.
		SetFirstCave( CaveExcavationParam.KIND.CAVE_A, 0);
		// After these calls, GetTutorialFlag returns 1 for BLOCK_FIRST and for BLOCK_0 through
		// BLOCK_6.
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_FIRST);
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_0);
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_1);
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_2);
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_3);
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_4);
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_5);
		SetTutorialFlag( sTutorialManager.FLAG.BLOCK_6);

		// Flushes the starting values before the flag below allows Save to run.
		PlayerPrefs.Save();

		// Only Clear and Load set this flag. Until one of them has run, Save returns false without
		// writing anything.
		m_Initialize = true;
	}

	/// <summary>
	/// 初期化したか.
	/// 初期化していない場合、データが不正なためセーブ, ロードしない.
	/// </summary>
	public static bool CheckInitialize()
	{
		return m_Initialize;
	}

	/// <summary>
	/// セーブ.
	/// </summary>
	public static bool Save( bool enable)
	{
		// 初期化していない場合、データが不正なためセーブしない.
		if( !CheckInitialize())	return	false;
		// ラスト実績終わってない.
		if( m_IsLock)	return	false;

		if( !Property.release){
			Debug.Log( "!!!!Save!!!!");
		}
		// GAME_INIT is recorded first, so GetGameInitialize returns 1 after the first Save that
		// gets past both checks above.
		SetGameInitialize();
		PlayerStatus.DataSave();

		// The player, field manager and tutorial manager are saved on every call. The fish, insect
		// and dinosaur managers are saved only when enable is true.
		if( m_Player) m_Player.DataSave();

		if( enable){
			if( m_FishManager) m_FishManager.DataSave();
			if( m_InsectManager) m_InsectManager.DataSave();
			if( m_DinosaurManager) m_DinosaurManager.DataSave();
		}

		// The field manager is always passed true here, whatever value enable has.
		if( m_FiledManager) m_FiledManager.DataSave(true);
		if( m_TutorialManager) m_TutorialManager.DataSave();

		// A single flush runs after every component has queued its writes, so all of them reach
		// storage together.
		PlayerPrefs.Save();
		return	true;
	}
	
	/// <summary>
	/// ロード.
	/// </summary>
	public static bool Load()
	{
		// Load checks neither the lock nor the initialized flag. It reads PlayerStatus, the
		// player, the field manager and the tutorial manager, then sets the flag so that later
		// Save calls are allowed.
		PlayerStatus.DataLoad();
		if( m_Player) m_Player.DataLoad();
		if( m_FiledManager) m_FiledManager.DataLoad();
		if( m_TutorialManager) m_TutorialManager.DataLoad();
		m_Initialize = true;
		return	true;
	}

	/// <summary>
	/// ロック.
	/// </summary>
	public static void SetLock( bool enable)
	{
		// The lock is reference counted. A lock sets m_IsLock only when the count goes from 0 to
		// 1, and an unlock clears it only when the count returns to 0. From the starting count of
		// 1, SetLock(true) makes it 2, and two SetLock(false) calls bring it to 0 and unlock
		// saving.
		if( enable){
			// 初回ロック.
			if( m_RefIsLock == 0) m_IsLock = true;
			m_RefIsLock++;
		} else {
			m_RefIsLock--;
			// 最終アンロック.
			if( m_RefIsLock == 0) m_IsLock = false;

			// A negative count means unlocks outnumbered locks, and a non-release build logs this
			// as an error.
			if( m_RefIsLock<0 && !Property.release) Debug.LogError( "Data::SetLock RefError!!! " + m_RefIsLock);
		}

		// In non-release builds, every call logs the resulting count and lock state.
		if( !Property.release){	Debug.Log( "m_RefIsLock " + m_RefIsLock + " m_IsLock " + m_IsLock);}
	}


	// # 状況

	/// <summary>
	/// ゲームインストールしたか？.
	/// </summary>
	public static void SetInstall()
	{
		// Written only once. Any nonzero value already stored is left as it is.
		if( PlayerPrefs.GetInt( Property.SaveVersion() + "install", 0) == 0){
			PlayerPrefs.SetInt( Property.SaveVersion() + "install", 1);
		}
	}

	/// <summary>
	/// ロード初回実行.
	/// </summary>
	public static void SetGameInitialize()
	{
		// Written only once, so GetGameInitialize returns 0 until the first Save that passes its
		// checks.
		if( GetGameInitialize() == 0){
			PlayerPrefs.SetInt( Property.SaveVersion() + "GAME_INIT", 1);
		}
	}

	/// <summary>
	/// ロード初回実行.
	/// </summary>
	public static int GetGameInitialize()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "GAME_INIT", 0);
	}

	/// <summary>
	/// レビュー送信.
	/// ぞんざいな考えので、もし今後ゲーム進行データに大幅に追加が入った場合、再チェックが必要.
	/// またファミレス実装時の恐竜ＩＤのズレなども頭に入れておく事.
	/// </summary>
	public static void SetReView()
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "REVIEW_CHECK", 1);
	}

	/// <summary>
	/// レビュー送信.
	/// </summary>
	public static int GetReView()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "REVIEW_CHECK", 0);
	}

	/// <summary>
	/// 前回クマさんが最後に使っていたツルハシ.
	/// 無効なら 0.
	/// </summary>
	public static void SetLastExcavationEquip( EquipmentParam.ID id)
	{
		// A zero id is ignored, so it never overwrites the stored pick.
		if( id == 0) return;
		PlayerPrefs.SetInt( Property.SaveVersion() + "LAST_EXCAVATION_EQUIP", (int)id);
	}

	/// <summary>
	/// 前回クマさんが最後に使っていたツルハシ.
	/// 無効なら 0.
	/// </summary>
	public static EquipmentParam.ID GetLastExcavationEquip()
	{
		// Returns -1 cast to the enum when nothing has been stored yet.
		int	i = PlayerPrefs.GetInt( Property.SaveVersion() + "LAST_EXCAVATION_EQUIP", -1);
		return	(EquipmentParam.ID)i;
	}

	/// <summary>
	/// クマさんが装備しているツルハシ.
	/// 無効なら 0.
	/// </summary>
	public static void SetExcavationEquip( EquipmentParam.ID id)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "EXCAVATION_EQUIP", (int)id);
	}

	/// <summary>
	/// クマさんが装備しているツルハシ.
	/// 無効なら 0.
	/// </summary>
	public static EquipmentParam.ID GetExcavationEquip()
	{
		// Returns -1 cast to the enum when the key is absent, because the fallback is -1.
		int	i = PlayerPrefs.GetInt( Property.SaveVersion() + "EXCAVATION_EQUIP", -1);
		return	(EquipmentParam.ID)i;
	}

	/// <summary>
	/// クマさんの装備.
	/// 無効なら -1.
	/// </summary>
	public static void SetPlayerEquipment( KumaControl.EQUIP_KIND kind)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "PLAYER_EQUIP", (int)kind);
	}

	/// <summary>
	/// クマさんの装備.
	/// 無効なら -1.
	/// </summary>
	public static KumaControl.EQUIP_KIND GetPlayerEquipment()
	{
		// Returns 0 cast to EQUIP_KIND when nothing has been stored.
		int	i = PlayerPrefs.GetInt( Property.SaveVersion() + "PLAYER_EQUIP", 0);
		return	(KumaControl.EQUIP_KIND)i;
	}

	/// <summary>
	/// クマの位置.
	/// </summary>
	public static void SetPlayerPosition( Vector3 pos)
	{
		// The vector is split across three float keys, which GetPlayerPosition reads back one axis
		// at a time.
		PlayerPrefs.SetFloat( Property.SaveVersion() + "PLAYER_POSITION_X", pos.x);
		PlayerPrefs.SetFloat( Property.SaveVersion() + "PLAYER_POSITION_Y", pos.y);
		PlayerPrefs.SetFloat( Property.SaveVersion() + "PLAYER_POSITION_Z", pos.z);
	}

	/// <summary>
	/// クマの位置.
	/// </summary>
	public static Vector3 GetPlayerPosition()
	{
		Vector3 posIni = Vector3.zero;
		// Each axis falls back to 0, so a position that was never saved reads back as
		// Vector3.zero.
		posIni.x = PlayerPrefs.GetFloat( Property.SaveVersion() + "PLAYER_POSITION_X", 0.0f);
		posIni.y = PlayerPrefs.GetFloat( Property.SaveVersion() + "PLAYER_POSITION_Y", 0.0f);
		posIni.z = PlayerPrefs.GetFloat( Property.SaveVersion() + "PLAYER_POSITION_Z", 0.0f);
		return	posIni;
	}

	/// <summary>
	/// クマレベル.
	/// </summary>
	public static void SetPlayerLevel( int level)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "PLAYER_LEVEL", level);
	}

	/// <summary>
	/// クマレベル.
	/// </summary>
	public static int GetPlayerLevel()
	{
		// Level falls back to 1 when unsaved, while experience, money and stomach fall back to 0.
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "PLAYER_LEVEL", 1);
	}

	/// <summary>
	/// クマの経験値.
	/// </summary>
	public static void SetPlayerExperience( int experience)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "PLAYER_EXP", experience);
	}

	/// <summary>
	/// クマの経験値.
	/// </summary>
	public static int GetPlayerExperience()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "PLAYER_EXP", 0);
	}

	/// <summary>
	/// お金データ.
	/// </summary>
	public static void SetPlayerMoney( int money)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "PLAYER_MONEY", money);
	}

	/// <summary>
	/// お金データ.
	/// </summary>
	public static int GetPlayerMoney()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "PLAYER_MONEY", 0);
	}

	/// <summary>
	/// お腹データ.
	/// </summary>
	public static void SetPlayerStomach( int stomach)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "PLAYER_STOMACH", stomach);
	}

	/// <summary>
	/// お腹データ.
	/// </summary>
	public static int GetPlayerStomach()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "PLAYER_STOMACH", 0);
	}

	

	/// <summary>
	/// フィールドデータ.
	/// </summary>
	public static void SetFiled( int filedKind, int caveNumber, sFiledManager.BRANCH_NUMBER branchNumber)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "FILED_KIND", filedKind);
		PlayerPrefs.SetInt( Property.SaveVersion() + "FILED_CAVE_NUMBER", caveNumber);
		PlayerPrefs.SetInt( Property.SaveVersion() + "FILED_BRANCH_NUMBER", (int)branchNumber);
	}

	/// <summary>
	/// フィールドデータ.
	/// </summary>
	public static void GetFiled( ref sFiledManager.FILED_KIND filedKind, ref int caveNumber, ref sFiledManager.BRANCH_NUMBER branchNumber)
	{
		// Fallbacks when nothing is stored are kind 0, cave number -1 and branch -1.
		filedKind = (sFiledManager.FILED_KIND)PlayerPrefs.GetInt( Property.SaveVersion() + "FILED_KIND", 0);
		caveNumber =                         PlayerPrefs.GetInt( Property.SaveVersion() + "FILED_CAVE_NUMBER", -1);
		branchNumber = (sFiledManager.BRANCH_NUMBER)PlayerPrefs.GetInt( Property.SaveVersion() + "FILED_BRANCH_NUMBER", -1);
	}

	/// <summary>
	/// 恐竜復活データ.
	/// </summary>
	public static void SetDinosaurRevival( int id, int revival)
	{
		// Uses one key per id. For id 5 the key ends in DINO_REVIVAL_5.
		PlayerPrefs.SetInt( Property.SaveVersion() + "DINO_REVIVAL_" + id, revival);
	}

	/// <summary>
	/// 恐竜復活データ.
	/// </summary>
	public static int GetDinosaurRevival( int id)
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "DINO_REVIVAL_" + id, 0);
	}

	/// <summary>
	/// 恐竜ステータスデータ.
	/// </summary>
	public static void SetDinosaurStatus( int num, int[] kind)
	{
		// The count is stored even when kind is null. The loop writes only as many entries as both
		// num and kind.Length allow: num 5 with 3 kinds writes DINO_KIND_0 to DINO_KIND_2.
		PlayerPrefs.SetInt( Property.SaveVersion() + "DINO_COUNT", num);
		if( kind != null){
			for( int i=0; i<num && i<kind.Length;  i++){
				PlayerPrefs.SetInt( Property.SaveVersion() + "DINO_KIND_" + i, kind[i]);
			}
		}
	}

	/// <summary>
	/// 恐竜ステータスデータ.
	/// </summary>
	public static void GetDinosaurStatus( ref int num, ref int[] kind)
	{
		// When num is zero or less, kind is left untouched. Otherwise a new array of num entries
		// is made, and missing keys read as -1: a count of 5 with only 3 kinds stored gives -1 for
		// the last two.
		num  = PlayerPrefs.GetInt( Property.SaveVersion() + "DINO_COUNT", 0);
		if( num <= 0) return;

		kind = new int[num];
		for( int i=0; i<num;  i++){
			kind[i]  = PlayerPrefs.GetInt( Property.SaveVersion() + "DINO_KIND_" + i, -1);
		}
	}

	/// <summary>
	/// 恐竜スロット.
	/// </summary>
	public static void SetDinosaurSlot( int slot, DinosaurParam.ID id)
	{
		// Rejects slots outside 0 to SLOT_MAX-1 and ids outside NONE to MAX-1.
		if( slot<0 || slot>=DinosaurParam.SLOT_MAX) return;
		if( id<DinosaurParam.ID.NONE || id>=DinosaurParam.ID.MAX) return;

		// Any other slot already holding this id is reset to -1, so an id sits in at most one
		// slot. For example, if an id is in slot 0 and is set into slot 2, slot 0 becomes -1 and
		// slot 2 gets the id.
		for( int i=0; i<DinosaurParam.SLOT_MAX; i++){
			if( GetDinosaurSlot( i)==(int)id) PlayerPrefs.SetInt( Property.SaveVersion() + "DINO_SLOT"+i, -1);
		}
		PlayerPrefs.SetInt( Property.SaveVersion() + "DINO_SLOT"+slot, (int)id);
	}

	/// <summary>
	/// 恐竜スロット.
	/// </summary>
	public static int GetDinosaurSlot( int slot)
	{
		// Both an out-of-range slot and an unset slot read as -1.
		if( slot<0 || slot>=DinosaurParam.SLOT_MAX) return	-1;
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "DINO_SLOT"+slot, -1);
	}

	/// <summary>
	/// 尻尾の時間.
	/// </summary>
	public static void SetFishTime( DateTime time)
	{
		// The stored time only moves forward: a time earlier than the stored one is ignored. It is
		// stored with DateTime.ToString and read back with DateTime.Parse.
		DateTime dateTime = GetFishTime();
		if( dateTime > time) return;
		PlayerPrefs.SetString( Property.SaveVersion() + "FISH_TIME", time.ToString());
	}

	/// <summary>
	/// 尻尾の時間.
	/// </summary>
	public static DateTime GetFishTime()
	{
		// When the key is absent, the current time is parsed. So before anything is stored,
		// SetFishTime ignores any time earlier than now.
		string str = PlayerPrefs.GetString( Property.SaveVersion() + "FISH_TIME", DateTime.Now.ToString());
		return	DateTime.Parse( str);
	}

	/// <summary>
	/// 尻尾図鑑データ.
	/// </summary>
	public static void SetFishCollection( int id, bool unlock, int size)
	{
		// The unlock flag is overwritten on every call and can go back to locked. The size only
		// grows: a stored 40 stays 40 when size is 35.
		if( unlock){
			PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_COL_" + id + "_UNLOCK", 1);
		} else {
			PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_COL_" + id + "_UNLOCK", 0);
		}

		int curSize = PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_COL_" + id + "_SIZE", 0);
		if( curSize<size){
			PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_COL_" + id + "_SIZE", size);
		}
	}

	/// <summary>
	/// 尻尾図鑑データ.
	/// </summary>
	public static void GetFishCollection( int id, ref bool unlock, ref int size)
	{
		// A locked entry reports size 0 whatever size is stored. An unlocked entry reports its
		// stored size, or 30 when no size key exists.
		if( PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_COL_" + id + "_UNLOCK", 0) == 0){
			unlock = false;
			size = 0;
		} else {
			unlock = true;
			size = PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_COL_" + id + "_SIZE", 30);
		}
	}

	/// <summary>
	/// 尻尾ステータスデータ.
	/// </summary>
	public static void SetFishStatus( int num, int[] kind, int[] size)
	{
		// Both arrays must be non-null for any entry to be written. The loop stops at num or at
		// the shorter array, whichever comes first, while the count key is always written.
		PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_COUNT", num);
		if( kind != null && size != null){
			for( int i=0; i<num && (i<kind.Length && i<size.Length);  i++){
				PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_KIND_" + i, kind[i]);
				PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_SIZE_" + i, size[i]);
			}
		}
	}

	/// <summary>
	/// 尻尾ステータスデータ.
	/// </summary>
	public static void GetFishStatus( ref int num, ref int[] kind, ref int[] size)
	{
		// Same pattern as GetDinosaurStatus: num of zero or less leaves both arrays untouched, and
		// missing entries read as -1.
		num  = PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_COUNT", 0);
		if( num <= 0) return;

		kind = new int[num];
		size = new int[num];
		for( int i=0; i<num;  i++){
			kind[i]  = PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_KIND_" + i, -1);
			size[i]  = PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_SIZE_" + i, -1);
		}
	}

	/// <summary>
	/// 虫登場時間.
	/// </summary>
	public static void SetInsectTime( DateTime time)
	{
		// Same forward-only rule as SetFishTime, using the INSECT_TIME key.
		DateTime dateTime = GetInsectTime();
		if( dateTime > time) return;
		PlayerPrefs.SetString( Property.SaveVersion() + "INSECT_TIME", time.ToString());
	}

	/// <summary>
	/// 虫登場時間.
	/// </summary>
	public static DateTime GetInsectTime()
	{
		string str = PlayerPrefs.GetString( Property.SaveVersion() + "INSECT_TIME", DateTime.Now.ToString());
		return	DateTime.Parse( str);
	}

	/// <summary>
	/// 虫図鑑データ.
	/// </summary>
	public static void SetInsectCollection( int id, bool unlock, int size)
	{
		// Same pattern as SetFishCollection: the flag is overwritten on every call, and the size
		// only increases.
		if( unlock){
			PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_COL_" + id + "_UNLOCK", 1);
		} else {
			PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_COL_" + id + "_UNLOCK", 0);
		}

		int curSize = PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_COL_" + id + "_SIZE", 0);
		if( curSize<size){
			PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_COL_" + id + "_SIZE", size);
		}
	}

	/// <summary>
	/// 虫図鑑データ.
	/// </summary>
	public static void GetInsectCollection( int id, ref bool unlock, ref int size)
	{
		// A locked entry reads as size 0. An unlocked one reads its stored size, or 30 when no
		// size key exists.
		if( PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_COL_" + id + "_UNLOCK", 0) == 0){
			unlock = false;
			size = 0;
		} else {
			unlock = true;
			size = PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_COL_" + id + "_SIZE", 30);
		}
	}

	/// <summary>
	/// 虫ステータスデータ.
	/// </summary>
	public static void SetInsectStatus( int num, int[] kind, int[] size)
	{
		// This loop indexes kind and size up to num directly, so callers must pass non-null arrays
		// with at least num entries each.
		PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_COUNT", num);
		for( int i=0; i<num;  i++){
			PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_KIND_" + i, kind[i]);
			PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_SIZE_" + i, size[i]);
		}
	}

	/// <summary>
	/// 虫ステータスデータ.
	/// </summary>
	public static void GetInsectStatus( ref int num, ref int[] kind, ref int[] size)
	{
		// Same pattern as GetFishStatus, using the INSECT_ keys.
		num  = PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_COUNT", 0);
		if( num <= 0) return;

		kind = new int[num];
		size = new int[num];
		for( int i=0; i<num;  i++){
			kind[i]  = PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_KIND_" + i, -1);
			size[i]  = PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_SIZE_" + i, -1);
		}
	}

	/// <summary>
	/// 恐竜討伐.
	/// </summary>
	public static void SetDinosaurCollected()
	{
		// Only 1 is ever written here, so once set, this flag reads back as 1.
		PlayerPrefs.SetInt( Property.SaveVersion() + "DINOSAUR_COLLECTED", 1);
	}

	/// <summary>
	/// 恐竜討伐.
	/// </summary>
	public static int GetDinosaurCollected()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "DINOSAUR_COLLECTED", 0);
	}

	/// <summary>
	/// 魚討伐.
	/// </summary>
	public static void SetFishCollected()
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_COLLECTED", 1);
	}

	/// <summary>
	/// 魚討伐.
	/// </summary>
	public static int GetFishCollected()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_COLLECTED", 0);
	}

	/// <summary>
	/// 虫討伐.
	/// </summary>
	public static void SetInsectCollected()
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_COLLECTED", 1);
	}

	/// <summary>
	/// 虫討伐.
	/// </summary>
	public static int GetInsectCollected()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_COLLECTED", 0);
	}

	/// <summary>
	/// 洞窟が作られているかどうか.
	/// </summary>
	public static bool GetCaveInitialize( int caveNumber)
	{
		// True here means the cave is not yet created. Out-of-range cave numbers and caves whose
		// INIT key is 0 or absent return true, and only a stored nonzero value returns false.
		if( caveNumber<0 || caveNumber>=CaveExcavationParam.CaveNum) return	true;

		int val = PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_INIT", 0);
		if( val == 0) return true;

		return	false;
	}

	/// <summary>
	/// 洞窟が作られているかどうか.
	/// </summary>
	public static bool SetCaveInitialize( int caveNumber, int initialize)
	{
		// An out-of-range cave number returns false without writing anything.
		if( caveNumber<0 || caveNumber>=CaveExcavationParam.CaveNum) return	false;
		PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_INIT", initialize);
		return	true;
	}

	/// <summary>
	/// 洞窟のパラム.
	/// </summary>
	public static bool GetCaveParam( int caveNumber, ref ExcavationParam[] prm)
	{
		if( !Property.release){	Debug.Log( "GetCaveParam ");}
		// Entries are filled in place, and the array's length sets how many ground cells are read.
		// Missing keys fall back to ID 0, KIND 12, item kind -1, item number -1, durability 100 of
		// 100, and experience 0 of 0.
		if( prm == null) return false;
		for( int i=0; i<prm.Length; i++){
			prm[i].CaveNumber = caveNumber;
			prm[i].GroundIndex = i;
			// The key layout is CAVE_, the cave number, _PARAM_, the cell index, and a field
			// suffix. For cave 2, cell 7, the ground ID key ends in CAVE_2_PARAM_7_ID.
			prm[i].GroundID       = (GroundParam.ID)PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_ID",   0);
			prm[i].GroundKind     = (GroundParam.KIND)PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_KIND", 12);
			prm[i].ItemKind       = (ExcavationParam.ITEM_KIND)PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_ITEM_KIND", -1);
			prm[i].ItemNumber     = PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_ITEM_NUMBER", -1);
			// Each entry's four Parts arrays must hold at least PartsParam.KIND.MAX elements.
			for( int j=0; j<(int)PartsParam.KIND.MAX; j++){
				prm[i].PartsDurablePoint[j]         = PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_DP_"    + j,  100);
				prm[i].PartsDurablePointMax[j]      = PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_DPMAX_" + j,  100);
				prm[i].PartsExperiencePoint[j]      = PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_EXP_"    + j,  0);
				prm[i].PartsExperiencePointMax[j]   = PlayerPrefs.GetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + i + "_EXPMAX_" + j,  0);
			}
		}
		return	true;
	}

	/// <summary>
	/// 洞窟パラムの設定. 
	/// </summary>
	public static void SetCaveParam( int caveNumber, int groundIndex, ExcavationParam prm)
	{
		// Uses the same key layout as GetCaveParam, so writing cell i here and reading entry i
		// there round-trips the same fields.
		PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_KIND", (int)prm.GroundKind);
		PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_ID",   (int)prm.GroundID);
		PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_ITEM_KIND", (int)prm.ItemKind);
		PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_ITEM_NUMBER", prm.ItemNumber);
		for( int i=0; i<(int)PartsParam.KIND.MAX; i++){
			PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_DP_"    + i,  prm.PartsDurablePoint[i]);
			PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_DPMAX_" + i,  prm.PartsDurablePointMax[i]);
			PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_EXP_"    + i,  prm.PartsExperiencePoint[i]);
			PlayerPrefs.SetInt( Property.SaveVersion() + "CAVE_" + caveNumber + "_PARAM_" + groundIndex + "_EXPMAX_" + i,  prm.PartsExperiencePointMax[i]);
		}
	}

	/// <summary>
	/// 洞窟パラムの設定.
	/// </summary>
	public static bool SetCaveParam( int caveNumber, ExcavationParam[] prm)
	{
		if( !Property.release){	Debug.Log( "SetCaveParam ");}
		// An element's position in the array becomes its groundIndex, matching the order
		// GetCaveParam reads entries back in.
		for( int i=0; i<prm.Length; i++){
			SetCaveParam( caveNumber, i, prm[i]);
		}
		return	true;
	}

	/// <summary>
	/// おちば洞窟の最初.
	/// </summary>
	public static bool GetFirstCave( CaveExcavationParam.KIND kind, int caveNumber)
	{
		// Returns false when the key is 0 or absent. Only SetFirstCave writes it, and it always
		// writes 1.
		if( PlayerPrefs.GetInt( Property.SaveVersion() + "FIRST_CAVE_" + (int)kind + "_ROOM_" + caveNumber, 0) == 0){
			return false;
		}
		return true;
	}

	/// <summary>
	/// おちば洞窟の最初.
	/// </summary>
	public static void SetFirstCave( CaveExcavationParam.KIND kind, int caveNumber)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "FIRST_CAVE_" + (int)kind + "_ROOM_" + caveNumber, 1);
	}

	

	/// <summary>
	/// 尻尾エサ数.
	/// </summary>
	public static int GetFishFoodCount()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_FOOD_COUNT", 0);
	}

	/// <summary>
	/// 尻尾エサ数.
	/// </summary>
	public static void AddFishFoodCount( int count)
	{
		// The result is clamped at zero: a stored 2 with count -5 is saved as 0. The insect and
		// drink counts below follow the same rule.
		int	val = GetFishFoodCount() + count;
		if( val<0) val = 0;
		PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_FOOD_COUNT", val);
	}

	/// <summary>
	/// 虫エサ数.
	/// </summary>
	public static int GetInsectFoodCount()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_FOOD_COUNT", 0);
	}

	/// <summary>
	/// 虫エサ数.
	/// </summary>
	public static void AddInsectFoodCount( int count)
	{
		int	val = GetInsectFoodCount() + count;
		if( val<0) val = 0;
		PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_FOOD_COUNT", val);
	}

	/// <summary>
	/// ドリンク数.
	/// </summary>
	public static int GetDrinkFoodCount()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "DRINK_FOOD_COUNT", 0);
	}

	/// <summary>
	/// ドリンク数.
	/// </summary>
	public static void AddDrinkFoodCount( int count)
	{
		int	val = GetDrinkFoodCount() + count;
		if( val<0) val = 0;
		PlayerPrefs.SetInt( Property.SaveVersion() + "DRINK_FOOD_COUNT", val);
	}

	/// <summary>
	/// 化石パーツ数.
	/// </summary>
	public static void AddFossilParts( FossilParam.ID id)
	{
		// The ID is range-checked before it indexes the cached key array. Only 1 is written, so
		// repeated adds leave the stored value at 1.
		if( id<0 || id>=FossilParam.ID.MAX) return;
		PlayerPrefs.SetInt( m_StrFossilParts[(int)id], 1);
	}

	/// <summary>
	/// 化石パーツ数.
	/// </summary>
	public static int GetFossilParts( FossilParam.ID id)
	{
		if( id<0 || id>=FossilParam.ID.MAX) return 0;
		return	PlayerPrefs.GetInt( m_StrFossilParts[(int)id], 0);
	}

	/// <summary>
	/// 化石コンプ数.
	/// </summary>
	public static void AddFossilComplete( DinosaurParam.ID id)
	{
		// Stores 1 for a completed fossil set. GetFossilIndex treats any value above 0 as
		// complete.
		if( id<0 || id>=DinosaurParam.ID.MAX) return;
		PlayerPrefs.SetInt( m_StrFossilComp[(int)id], 1);
	}

	/// <summary>
	/// 化石コンプ数.
	/// </summary>
	public static int GetFossilComplete( DinosaurParam.ID id)
	{
		if( id<0 || id>=DinosaurParam.ID.MAX) return 0;
		return	PlayerPrefs.GetInt( m_StrFossilComp[(int)id], 0);
	}

	/// <summary>
	/// 次または前の化石ＩＤ取得.
	/// </summary>
	public static int GetFossilIndex( int index, bool addFlag)
	{
		// Steps through the other dinosaur IDs one at a time in a cycle, forward or backward from
		// index, skipping index itself, and returns the first ID whose fossil is complete.
		int		id = -1;

		const int	ID_MAX = (int)DinosaurParam.ID.MAX;

		for( int n=1; n<ID_MAX; n++){
			if( addFlag)	id = (index+n)%ID_MAX;
			else		{
				// In C#, % keeps the sign of the dividend, so a negative result is wrapped by
				// adding ID_MAX. With ID_MAX 10, index 2 and n 3, -1 becomes 9.
				id = (index-n)%ID_MAX;
				if( id<0) id = ID_MAX + id;
			}
			if( GetFossilComplete( (DinosaurParam.ID)id) > 0) return	id;
		}

		// No other fossil is complete.
		return	-1;
	}

	/// <summary>
	/// 貴金属数.
	/// </summary>
	public static void AddOre( PreciousMetalsParam.ID id, int count)
	{
		// There is no clamp here, and the acquired flag is set to 1 on every call, even when count
		// is zero or negative.
		if( id<0 || id>=PreciousMetalsParam.ID.MAX) return;
		int		n = GetOre( id) + count;

		PlayerPrefs.SetInt( m_StrOre[(int)id],     n);
		PlayerPrefs.SetInt( m_StrOreFlag[(int)id], 1);
	}

	/// <summary>
	/// 貴金属数.
	/// </summary>
	public static int GetOre( PreciousMetalsParam.ID id)
	{
		if( id<0 || id>=PreciousMetalsParam.ID.MAX) return 0;
		return	PlayerPrefs.GetInt( m_StrOre[(int)id], 0);
	}

	/// <summary>
	/// 貴金属数取得済みフラグ.
	/// </summary>
	public static int GetOreFlag( PreciousMetalsParam.ID id)
	{
		if( id<0 || id>=PreciousMetalsParam.ID.MAX) return 0;
		return	PlayerPrefs.GetInt( m_StrOreFlag[(int)id], 0);
	}

	/// <summary>
	/// ツルハシ耐久力.
	/// </summary>
	public static int GetEquipHitPoint( EquipmentParam.ID id)
	{
		// Out-of-range IDs and unsaved hit points both read as 0.
		if( id<0 || id>=EquipmentParam.ID.EQMAX) return	0;
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "EQUIP_HP_" + (int)id, 0);
	}

	/// <summary>
	/// ツルハシ耐久力.
	/// </summary>
	public static void AddEquipHitPoint( EquipmentParam.ID id, int num)
	{
		if( id<0 || id>=EquipmentParam.ID.EQMAX) return;
		int		n = GetEquipHitPoint( id);
		// A stored -1 is left as it is, so the rods Clear sets to -1 never lose hit points. Other
		// values are clamped at 0: a stored 3 with num -5 becomes 0.
		if( n == -1) return;

		n += num;
		if( n<0) n = 0;

		PlayerPrefs.SetInt( Property.SaveVersion() + "EQUIP_HP_" + (int)id, n);
	}

	/// <summary>
	/// ツルハシ耐久力.
	/// </summary>
	public static void SetEquipHitPoint( EquipmentParam.ID id, int count)
	{
		if( id<0 || id>=EquipmentParam.ID.EQMAX) return;
		PlayerPrefs.SetInt( Property.SaveVersion() + "EQUIP_HP_" + (int)id, count);
	}

	/// <summary>
	/// ツルハシ所有数.
	/// </summary>
	public static int GetEquipCount( EquipmentParam.ID id)
	{
		if( id<0 || id>=EquipmentParam.ID.EQMAX) return	0;
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "EQUIP_COUNT_" + (int)id, 0);
	}

	/// <summary>
	/// ツルハシ所有数.
	/// </summary>
	public static void AddEquipCount( EquipmentParam.ID id, int num)
	{
		if( id<0 || id>=EquipmentParam.ID.EQMAX) return;
		// Clamped at zero: a stored 1 with num -3 is saved as 0.
		int		n = GetEquipCount( id) + num;
		if( n<0) n = 0;

		PlayerPrefs.SetInt( Property.SaveVersion() + "EQUIP_COUNT_" + (int)id, n);
	}

	/// <summary>
	/// ツルハシ所有数.
	/// </summary>
	public static void SetEquipCount( EquipmentParam.ID id, int count)
	{
		if( id<0 || id>=EquipmentParam.ID.EQMAX) return;
		PlayerPrefs.SetInt( Property.SaveVersion() + "EQUIP_COUNT_" + (int)id, count);
	}

	/// <summary>
	/// チュートリアルフラグ.
	/// </summary>
	public static void SetTutorialFlag( sTutorialManager.FLAG flag)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "TUTORIAL_FLAG_" + (int)flag, 1);
	}

	/// <summary>
	/// チュートリアルフラグ.
	/// </summary>
	public static int GetTutorialFlag( sTutorialManager.FLAG flag)
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "TUTORIAL_FLAG_" + (int)flag, 0);
	}

	/// <summary>
	/// 尻尾取った数.
	/// </summary>
	public static int GetFishCount()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "FISH_GET_COUNT", 0);
	}

	/// <summary>
	/// 尻尾取った数.
	/// </summary>
	public static void AddFishCount( int count)
	{
		int		n = GetFishCount() + count;
		// Capped at 99999999: a stored 99999990 plus 20 is saved as 99999999. AddInsectCount
		// applies the same cap.
		if( n>=99999999) n = 99999999;
		PlayerPrefs.SetInt( Property.SaveVersion() + "FISH_GET_COUNT", n);
	}

	/// <summary>
	/// 昆虫取った数.
	/// </summary>
	public static int GetInsectCount()
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "INSECT_GET_COUNT", 0);
	}

	/// <summary>
	/// 昆虫取った数.
	/// </summary>
	public static void AddInsectCount( int count)
	{
		int		n = GetInsectCount() + count;
		if( n>=99999999) n = 99999999;
		PlayerPrefs.SetInt( Property.SaveVersion() + "INSECT_GET_COUNT", n);
	}

	/// <summary>
	/// はじめて恐竜の鳴き声を聞いた.
	/// PlayerPrefs.DeleteKey ( "Key" ) でクリア可能
	/// </summary>
	public static void SetFirstBarks( DinosaurParam.ID id)
	{
		// Only 1 is ever written, so GetFirstBarks returns 1 once an id has been recorded, and 0
		// before that.
		PlayerPrefs.SetInt( Property.SaveVersion() + "FIRST_BARKS_" + (int)id, 1);
	}

	/// <summary>
	/// はじめて恐竜の鳴き声を聞いた.
	/// PlayerPrefs.DeleteKey ( "Key" ) でクリア可能
	/// </summary>
	public static int GetFirstBarks( DinosaurParam.ID id)
	{
		return	PlayerPrefs.GetInt( Property.SaveVersion() + "FIRST_BARKS_" + (int)id, 0);
	}

	/// <summary>
	/// BGM有効フラグ.
	/// </summary>
	public static bool GetBgmEnable()
	{
		// An absent key reads as enabled, and any stored value other than 1 reads as disabled. The
		// ENV, SE, VIBRATE and SCREEN_LOCK getters below follow the same rule.
		int	val = PlayerPrefs.GetInt( Property.SaveVersion() + "BGM_ENABLE", 1);
		if( val == 1) return true;
		return	false;
	}

	/// <summary>
	/// BGM有効フラグ.
	/// </summary>
	public static void SetBgmEnable( int val)
	{
		// The value is stored as given, and only 1 reads back as enabled.
		PlayerPrefs.SetInt( Property.SaveVersion() + "BGM_ENABLE", val);
	}

	/// <summary>
	/// 環境音有効フラグ（水/鳥/森等）.
	/// </summary>
	public static bool GetEnvEnable()
	{
		int	val = PlayerPrefs.GetInt( Property.SaveVersion() + "ENV_ENABLE", 1);
		if( val == 1) return true;
		return	false;
	}

	/// <summary>
	/// 環境音有効フラグ（水/鳥/森等）.
	/// </summary>
	public static void SetEnvEnable( int val)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "ENV_ENABLE", val);
	}

	/// <summary>
	/// SE有効フラグ.
	/// </summary>
	public static bool GetSEEnable()
	{
		int	val = PlayerPrefs.GetInt( Property.SaveVersion() + "SE_ENABLE", 1);
		if( val == 1) return true;
		return	false;
	}

	/// <summary>
	/// SE有効フラグ.
	/// </summary>
	public static void SetSEEnable( int val)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "SE_ENABLE", val);
	}

	/// <summary>
	/// バイブ有効フラグ.
	/// </summary>
	public static bool GetVibrateEnable()
	{
		int	val = PlayerPrefs.GetInt( Property.SaveVersion() + "VIBRATE_ENABLE", 1);
		if( val == 1) return true;
		return	false;
	}

	/// <summary>
	/// バイブ有効フラグ.
	/// </summary>
	public static void SetVibrateEnable( int val)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "VIBRATE_ENABLE", val);
	}

	/// <summary>
	/// スクリーンロック有効フラグ.
	/// </summary>
	public static bool GetScreenLockEnable()
	{
		int	val = PlayerPrefs.GetInt( Property.SaveVersion() + "SCREEN_LOCK_ENABLE", 1);
		if( val == 1) return true;
		return	false;
	}

	/// <summary>
	/// スクリーンロック有効フラグ.
	/// </summary>
	public static void SetScreenLockEnable( int val)
	{
		PlayerPrefs.SetInt( Property.SaveVersion() + "SCREEN_LOCK_ENABLE", val);
	}
		
}
