/*
 * Keeps a fixed table of fish GameObjects for the scene, spawns new fish over time at tagged lake,
 * river and sea points, and saves and restores them through Data. Awake reads the refresh interval
 * and the cap and gathers the spawn points. SetActive moves the state to READY, and each unpaused
 * Update then runs StateExec. That turns elapsed minutes into a spawn allowance, draws a kind with
 * GetLottery, finds a free point with GetFishPosition and fills the lowest empty slot with Create.
 * m_DateTime is the shared clock: DataLoad restores it from the save so time spent away counts,
 * and CreateCount resets it whenever minutes are converted.
 */
using UnityEngine;
using System;

public class sFishManager : MonoBehaviour
{
	/// <summary>
	/// WAIT is set on deactivation; READY is set on activation and becomes EXEC on the next
	/// unpaused Update with auto creation on.
	/// </summary>
	public enum STATE
	{
		WAIT,
		READY,
		EXEC,
		NUM
	};
	public GameObject m_FishObject; //!< 魚.

	STATE m_State = STATE.WAIT;	//!< 現在の状態.
	bool m_Pause = false;		//!< ポーズ.
	bool m_Auto = true; 		//!< 自動取得.
	DateTime m_DateTime = DateTime.Now; //!< 最後の魚を取得した時間.
	int m_FishMax = 3;	//!< 魚の数.
	int m_FishRefreshTime = 10; //!< 何分ごとに魚が取得できるか.
	/// <summary>
	/// Spawn allowance: CreateCount adds whole elapsed periods and trims it so allowance plus live
	/// fish does not exceed m_FishMax, and StateExec subtracts each successful spawn.
	/// </summary>
	int m_FishCreateCount = 0; //!< 魚を取得できる可能性がある(出現させなければならない数).
	int m_RefLockCount = 0; //!< ポーズかけようとしているオブジェクトの数.
	/// <summary>
	/// Create fills only the first m_FishMax slots, but several scans walk all 32. A slot's index
	/// is the one handed to FishControl.Initialize and taken by Release.
	/// </summary>
	GameObject[] m_FishObjects = new GameObject[32]; //!< 魚のゲームオブジェクト。最大数指定しています。
	GameObject[] m_LakePosition = null;	//!< 湖.
	GameObject[] m_RiverPosition = null; //!< 川.
	GameObject[] m_SeaPosition = null; //!< 海.

	void Awake()
	{
		m_FishRefreshTime = ParamMan.Get().FishRefreshTime;
		m_FishMax = ParamMan.Get().FishMax;
		// The loops index this array up to m_FishMax, so a cap beyond its length would run past
		// the end.
		if (!Property.release && m_FishMax >= m_FishObjects.Length) {
			Debug.LogError("sFishManager m_FishMax");
		}
		
		this.PreparationAppearance();
	}

	public void SetActive(bool active) {
		if (!active) {
			m_State = STATE.WAIT;
		} else {
			m_State = STATE.READY;
		}
		// Only the first m_FishMax slots are toggled, the same range Create can fill.
		this.gameObject.active = active;
		
		for (int i=0; i<m_FishMax; i++) {
			if (!m_FishObjects[i]) {
				continue;
			}
			
			m_FishObjects[i].active = active;
		}
	}
	
	public bool GetActive() {
		return this.gameObject.active;
	}
	
	public void SetPause(bool pause) {
		m_Pause = pause;
		if (m_Pause) {
			// Pause calls are counted; below, m_Pause is kept set while the count stays above
			// zero, so the fish stay paused until each pause has had its unpause.
			m_RefLockCount++;
		}else {
			m_RefLockCount--;
		}
		// Clamping keeps an unmatched unpause from leaving a negative count. With the count at 0,
		// SetPause(false) gives -1, which is reset to 0, so the next SetPause(true) still pauses.
		if (m_RefLockCount < 0) {
			m_RefLockCount = 0;
		}
		m_Pause = (m_RefLockCount > 0);
		
		FishControl fish = null;
		
		for (int i=0; i<m_FishMax; i++) {
			if (!m_FishObjects[i]) {
				continue;
			}
			fish = m_FishObjects[i].GetComponent<FishControl>();
			if (fish) {
				fish.SetPause(m_Pause);
			}
		}
	}
	
	public bool GetPause() {
		return m_Pause;
	}
	
	public int GetRefLockCount() {
		return m_RefLockCount;
	}
	
	public void SetAutoCreate(bool auto) {
		m_Auto = auto;
	}
	
	//!< 魚情報をセーブする.
	public void DataSave() {
		
		if (!Property.release) {
			Debug.Log("Fish Save");
		}
		
		// The save time is always written, so on load the minutes since this call become spawn
		// allowance. With auto creation off, zero fish are saved, so none come back.
		Data.SetFishTime(DateTime.Now);
		
		if (!m_Auto) {
			Data.SetFishStatus(0,null,null);
			return;
		}
		
		int num = 0;
		FishControl control = null;
		int[] kind = new int[m_FishObjects.Length];
		int[] size = new int[m_FishObjects.Length];
		
		for (int i=0; i<m_FishObjects.Length; i++) {
			if (!m_FishObjects[i]) {
				continue;
			}
			control = m_FishObjects[i].GetComponent<FishControl>();
			if (control == null) {
				continue;
			}
			if (!control.IsAlive()) {
				continue; //< 見えていないものは出現対象にしない。
			}
			// num advances only for live fish, so the saved arrays are packed at the front and may
			// be longer than num. The count passed tells the reader how many entries are used.
			kind[num] = control.GetFishKind();
			size[num] = control.GetFishSize();
			
			num ++;
		}
		
		if (num > 0) {
			Data.SetFishStatus(num,kind,size);
		} else {
			Data.SetFishStatus(0,null,null);
		}
	}
	
	//!< 魚情報をロードする.
	public void DataLoad() {
		if (!Property.release) {
			Debug.Log("Fish Load");
		}

		int num = 0;
		int[] kind = null;
		int[] size = null;
		FishParam param = null;
		Vector3 pos = Vector3.zero;
		
		Data.GetFishStatus(ref num, ref kind, ref size);
		
		if (!Property.release) {
			for (int i=0; i<num; i++) {
				Debug.Log("!!!!!FishManager num " + num + " " + i + " kind "+ kind[i] + " size " +size[i]);
			}
		}
		
		// Positions are not saved. Each fish is placed at a fresh free point of its kind's area,
		// and entries with no parameters, no free point or no empty slot are dropped.
		for (int i=0; i<num; i++) {
			param = ParamMan.Get().GetFishParam(kind[i]);
			if (param == null) {
				continue;
			}
			
			if (!GetFishPosition(param.Area, out pos)) {
				continue;
			}
			
			if (!this.Create(kind[i],size[i],pos)) {
				continue;
			}
		}
		
		m_DateTime = Data.GetFishTime();
		
		// With a 10 minute refresh and a save made 35 minutes earlier, this adds 3 to the
		// allowance, then trims it to the free room under the cap.
		this.CreateCount();
	}
	
	
	// Update
	void Update() {
		// While paused, m_DateTime is left alone, so paused time still counts toward later spawns.
		// When auto creation is off, the clock is pinned to now, so that time never counts.
		if (m_Pause) {
			return;
		}
		
		if (!m_Auto) {
			m_DateTime = DateTime.Now;
			return;
		}
		
		switch(m_State) {
		case STATE.READY: 	m_State = STATE.EXEC; break;
		case STATE.EXEC: 	this.StateExec(); break;
		}
	}
	
	/// <summary>
	/// Runs every frame in EXEC. Sizes come from integer Random.Range, whose upper bound is
	/// exclusive, so SizeMax itself is drawn only when it equals SizeMin.
	/// </summary>
	void StateExec() {
		int kind = -1;
		int count = 0;
		FishParam param = null;
		Vector3 pos = Vector3.zero;
		
		//< 湧いていける隙間がなかったら湧かない.
		int index = this.GetBlank();
		// Returning before CreateCount leaves m_DateTime untouched while every slot is full. Once
		// one frees, the whole waiting time converts at once, still trimmed by the cap.
		if (index == -1) {
			return ;
		}
		
		//< 時間をチェックしどのくらい魚登録できるかチェック(最大どこまで増やせるかを含む).
		this.CreateCount();
		
		//< 現在の数と比べて足りない分増やす.
		for (int i=0; i<m_FishCreateCount; i++) {
			//< 種類を抽選する.
			kind = this.GetLottery();
			//< パラメータの取得.
			param = ParamMan.Get().GetFishParam(kind);
			if (param == null) {
				continue;
			}
			
			//< 発生可能な座標を取得  
			if (!GetFishPosition(param.Area, out pos)) {
				continue;
			}
			
			//< 何ミリにするか.
			int size = UnityEngine.Random.Range(param.SizeMin, param.SizeMax);
			
			//< もし座標数以上の魚を出現させたら出来ない子が出てしまう。
			if (!Create(kind, size, pos)) {
				continue;
			}
			count++;
		}
		
		// Failed attempts don't use up allowance, so they are tried again on the next frame.
		m_FishCreateCount -= count;
	}
	
	//!< 魚の発生のための前準備.
	void PreparationAppearance() {
		// If FishPoint is missing, the point arrays stay null and GetFishPosition fails for every
		// area, so no fish can appear.
		GameObject fish = GameObject.Find("FishPoint");
		if (fish == null) {
			if (!Property.release) {
				Debug.LogError("FishPoint PreparationAppearance Error!");
			}
			return ;
		}
		
		// "PointLake" のタグが付いたすべてのゲームオブジェクトを検索します
		m_LakePosition = GameObject.FindGameObjectsWithTag("PointLake");
		m_RiverPosition = GameObject.FindGameObjectsWithTag("PointRiver");
		m_SeaPosition = GameObject.FindGameObjectsWithTag("PointSea");
		
		if (!Property.release) {
			if (m_LakePosition.Length <= 0) {
				Debug.LogError("FishPoint m_LakePosition Error!");
			}
			if (m_RiverPosition.Length <= 0) {
				Debug.LogError("FishPoint m_RiverPosition Error!");
			}
			if (m_SeaPosition.Length <= 0) {
				Debug.LogError("FishPoint m_SeaPosition Error!");
			}
		}
	}
	
	//!< 魚を登録できるかカウントする.
	int GetCreateCount() {
		TimeSpan Span = DateTime.Now - m_DateTime;
		if (!Property.release && Property.fishMax) {
			return 1;
		}
		// The cast applies to TotalMinutes before the division. 25.7 minutes becomes 25, and 25 /
		// 10 gives 2.
		int balance = (int)Span.TotalMinutes / m_FishRefreshTime;
		
		return balance;
	}
	
	//!< 魚を生成できるか調べます.
	void CreateCount() {
		
		// Example: cap 3, one fish alive, allowance 0, balance 5. Then 5 + 1 > 3, over is 3, and
		// the allowance becomes 2.
		int fishNum = this.GetFishNum();
		int balance = this.GetCreateCount();
		m_FishCreateCount += balance;
		
		//< 最大値からオーバーした場合はカット.
		if (m_FishCreateCount + fishNum > m_FishMax) {
			int over = (m_FishCreateCount + fishNum) - m_FishMax;
			if (!Property.release) {
				Debug.Log(" m_FishMax " + m_FishMax + " m_FishCreateCount " + m_FishCreateCount + " over " + over + " fishNum " + fishNum);
			}
			m_FishCreateCount -= over;
		}
		
		// The clock resets only when at least one period was converted, so shorter waits keep
		// building. Minutes past the last whole period are dropped, so 25 minutes yields 2 and
		// loses 5.
		if (balance > 0) {
			m_DateTime = DateTime.Now; //< 魚に合わせ直す。
		}
	}
	
	//!<　現在の魚の数を求め.
	public int GetFishNum() {
		int num = 0;
		
		for (int i=0; i<m_FishObjects.Length; i++) {
			if (m_FishObjects[i] == null) {
				continue;
			}
			
			num ++;
		}
	
		return num;
	}
	
	//!< 魚を作る.
	bool Create(int kind,int size, Vector3 pos) {
		GameObject obj;
		FishControl control = null;
		
		int index = this.GetBlank();
		if (index == -1) {
			return false;
		}
		
		obj = (GameObject)Instantiate(m_FishObject);
		control = obj.GetComponent<FishControl>();
		// On failure the clone is destroyed and the slot stays empty, so GetBlank can hand it out
		// again.
		if (control == null) {
			Destroy(obj);
			return false;
		}
		
		if (!control.Initialize(index, this.gameObject,kind, size, pos)) {
			Destroy(obj);
			return false;
		}
		
		m_FishObjects[index] = obj;
	
		return true;
	}

	//!< 魚を消す.
	public bool Release(int index) {
		// Only slots below the cap are accepted, the same range GetBlank fills.
		if (index < 0 || index >= m_FishMax) {
			return false;
		}
		GameObject obj = m_FishObjects[index];
		if (obj == null) {
			return false;
		}
		
		Destroy(obj);
		// This clears only the local variable. Clearing the array slot next is what frees the
		// index for GetBlank.
		obj = null;
		m_FishObjects[index] = null;
		
		return true;
	}
	
	//!< 魚を全部消す.
	public void AllRelease()
	{		
		for (int i=0; i<m_FishMax; i++) {
			this.Release(i);
		}
	}
	
	//!< 空いているノードを探します.
	int GetBlank()
	{
		//< 空き探しがちゃんと機能してるのかデバッグ用に左から順にノードを使っていくようにしています.
		for (int i=0; i<m_FishMax; i++) {
			if (!m_FishObjects[i]) {
				return i;
			}
		}
		return -1;
	}
	
	
	//!< 全部の魚の中で抽選をし何匹目にするかを決めます.
	int GetLottery(FishParam.AREA selArea=FishParam.AREA.NONE) {
		FishParam param;
		
		int max = ParamMan.Get().GetFishNum();
		int num = 0;
		int level = PlayerStatus.GetLevel();
		int select = -1;
		
		int[] ids = new int[max];
		int[] pers = new int [max];
		FishParam.AREA area = FishParam.AREA.NONE;
		
		//< 出現エリアを選ぶ(さいごに決めたエリアを指定も可能).
		int dice = UnityEngine.Random.Range(0,99);
		// Random.Range(0,99) on ints yields 0 to 98, so each area gets 33 of the 99 values. The
		// roll happens even when selArea later overrides it.
		if (dice < 33) {
			area = FishParam.AREA.LAKE;
		}
		else if (dice < 66) {
			area = FishParam.AREA.RIVER;
		}
		else {
			area = FishParam.AREA.SEA;
		}
		
		if (selArea != FishParam.AREA.NONE) {
			 area = selArea;
		}
		
		//< レベル以上＆指定したエリア
		for(int k=0; k<max; k++) {
			param = ParamMan.Get().GetFishParam(k);
			
			// Kind ids run from 0 to the kind count minus 1. Candidates are kinds at or below the
			// player level that live in the chosen area, and each one's Per goes into pers as its
			// weight for the draw.
			if (param.AppearanceLevel <= level && param.Area == area) {
				ids[num] = k;
				pers[num] = param.Per;
				num++; //< 可能な数.	
			}
		}
		
		// With -1, the caller's parameter lookup is expected to fail and the attempt is skipped.
		if (num <= 0) {
			return -1; //< 登録可能なものがない。
		}
		//< 抽選する.
		select = UtilMath.Dice(pers, num);
		return ids[select];
	}
	
	//!< 空き座標にセットする.
	bool GetFishPosition(FishParam.AREA area,out Vector3 pos) {
		GameObject[] points = null;
		int[] numbers  = null;
		bool result = false;
		
		pos = Vector3.zero;
		
		if (area == FishParam.AREA.LAKE) {
			points = m_LakePosition;
		}
		if (area == FishParam.AREA.RIVER) {
			points = m_RiverPosition;
		}
		if (area == FishParam.AREA.SEA) {
			points = m_SeaPosition;
		}
		
		if (points == null) {
			return false;
		}
		
		if (points.Length <= 0) {
			return false;
		}
		
		// Points are visited in shuffled order and the first free one is taken, so repeated spawns
		// are spread across the area instead of stacking on the first point.
		numbers = new int[points.Length];
		
		//< シャッフル用準備.
		for (int i=0; i<points.Length; i++) {
			numbers[i] = i;
		}
		
		//< シャッフル.
		UtilMath.ArrayShuffle(ref numbers);
		
		//< どこかに空きがあるか順番に調べる.
		for (int i=0; i<points.Length; i++) {
			// The check is against fish's current positions, so a point frees up once its fish has
			// moved more than 0.2 units away.
			if (!CheckNearFish(points[numbers[i]].transform.position, 0.2f)) {
				result = true;
				pos = points[numbers[i]].transform.position;
				break;
			}
		}
		
		if (!result) {
			return false;
		}
		
		return true;
	}
	
	//!< 指定した位置の近くに魚がいないか確認する.
	bool CheckNearFish(Vector3 pos, float distance) {
		for (int i=0; i<m_FishObjects.Length; i++) {
			if (m_FishObjects[i] == null) {
				continue;
			}
			
			// The distance test is inclusive: a fish exactly at the limit counts as near.
			if (Vector3.Distance(m_FishObjects[i].transform.position, pos) <= distance) {
				return true;
			}
		}
		
		return false;
	}
	
	//!< 指定した位置の近くに魚がいないか確認する(オブジェクトを除外).
	public bool CheckNearFish(GameObject obj, Vector3 pos, float distance) {
		for (int i=0; i<m_FishObjects.Length; i++) {
			if (m_FishObjects[i] == null) {
				continue;
			}
			
			// The given object is skipped, so a fish checking a spot is not blocked by itself.
			if (m_FishObjects[i].gameObject == obj) {
				continue;
			}
			
			if (Vector3.Distance(m_FishObjects[i].transform.position, pos) <= distance) {
				return true;
			}
		}
		
		return false;
	}
	
	//!< チュートリアルなどで選んで配置する。
	public bool SelectArrangement(int count, FishParam.AREA area) {
		// Tops the total up to count in the given area. With count 3 and one fish alive, two
		// attempts are made. It returns true even if none succeed, and false only when inactive or
		// already at count.
		int num = count - this.GetFishNum();
		int kind = -1;
		FishParam param = null;
		Vector3 pos = Vector3.zero;
		
		if (!this.gameObject.active) {
			return false;
		}
		
		if (num <= 0) {
			return false;
		}
		
		for(int i=0; i<num; i++) {
			//< 種類を抽選する.
			kind = this.GetLottery(area);
			//< パラメータの取得.
			param = ParamMan.Get().GetFishParam(kind);
			if (param == null) {
				continue;
			}
			
			//< 発生可能な座標を取得  
			if (!GetFishPosition(param.Area, out pos)) {
				continue;
			}
			
			//< 何ミリにするか.
			int size = UnityEngine.Random.Range(param.SizeMin, param.SizeMax);
			
			//< もし座標数以上の魚を出現させたら出来ない子が出てしまう。
			if (!Create(kind, size, pos)) {
				continue;
			}
		}
		
		return true;
	}
	
	//!< MAXにする.
	public bool FullArrangement() {
		int kind = -1;
		FishParam param = null;
		Vector3 pos = Vector3.zero;
		
		int count = m_FishMax;

		if (!this.gameObject.active) {
			return false;
		}
		
		// Every failure to find a point adds an extra attempt, but m_FishMax*2 bounds the loop;
		// with a cap of 3, at most 6 tries. Existing fish are not subtracted, because Create fails
		// once no slot is left.
		for(int i=0; i<count && i<(m_FishMax*2); i++) {
			//< 種類を抽選する.
			kind = this.GetLottery();
			//< パラメータの取得.
			param = ParamMan.Get().GetFishParam(kind);
			if (param == null) {
				continue;
			}
			
			//< 発生可能な座標を取得  
			if (!GetFishPosition(param.Area, out pos)) {
				count ++;
				continue;
			}
			
			//< 何ミリにするか.
			int size = UnityEngine.Random.Range(param.SizeMin, param.SizeMax);
			
			//< もし座標数以上の魚を出現させたら出来ない子が出てしまう。
			if (!Create(kind, size, pos)) {
				continue;
			}
		}
		
		return true;
	}
	
	//!< 最寄りの魚を取得(匂いセンサー用)
	public FishControl GetNear(Vector3 pos) {
		// Fish farther than 1000 units are ignored, and null is returned when none are in range.
		// Because the comparison is <=, a tie goes to the later slot.
		float length = 1000;
		float length_tmp = 0;
		FishControl near = null;
		FishControl target = null;
		
		for (int i=0; i<m_FishObjects.Length; i++) {
			if (m_FishObjects[i] == null) {
				continue;
			}
			
			target = m_FishObjects[i].GetComponent<FishControl>();
			
			length_tmp = Vector3.Distance(target.transform.position, pos);
			if (length_tmp <= length) {
				length = length_tmp;
				near = target;
			}
		}

		return near;
	}
};
