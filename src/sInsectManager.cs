/*
 * Spawns and tracks insect objects hung on "mushi_null" spots under trees tagged "Tree". Insects
 * live in a fixed 32-slot array, and each slot's index is handed to the insect's InsectControl.
 * Initialize must run first, because it clears the slots and gathers the trees that every spot
 * search depends on. SetActive(true) then sets READY, and Update moves to EXEC one frame later. In
 * EXEC, each frame turns minutes elapsed since m_DateTime into a pending count and creates that
 * many weighted-random insects. DataSave and DataLoad keep the living insects' kinds and sizes
 * plus the timestamp, so time spent away becomes new insects on load.
 */
using UnityEngine;

public class sInsectManager : MonoBehaviour {
	
	public 			GameObject[]			g_InsectModel;			//虫モデル
	
	public	enum STATE
	{
		WAIT = 0,
		READY,
		EXEC,
		NUM,
	};
	
    private		bool				m_Auto					= true;			//自動生成
	private		STATE				m_State					= STATE.WAIT;
	private		bool				m_Pause					= false;
	private		int					m_InsectMax;						//生成する最大数
	/// <summary>
	/// Insects earned by elapsed time but not yet created; creations that fail stay here and are
	/// retried on later frames.
	/// </summary>
	private		int					m_CreateCount			= 0;
	/// <summary>
	/// Start of the current refresh period; it is reset only when at least one insect has been
	/// earned, so leftover minutes carry over.
	/// </summary>
	private		System.DateTime		m_DateTime				= System.DateTime.Now;

	/// <summary>
	/// Fixed capacity of 32 slots; m_InsectMax must stay below it, which Initialize checks only in
	/// non-release builds by logging an error. Most loops scan the first m_InsectMax slots, while
	/// InsectObjectCount and GetNearDistance scan all 32.
	/// </summary>
	private		GameObject[]		m_InsectObjects			= new GameObject[32];
	private		GameObject[]		m_TreeObject;
	
	// Use this for initialization
	void Awake () {
		m_InsectMax =  ParamMan.Get().InsectMax;
	}
	
	public void Initialize()
	{
		// AllRelease runs before the trees are searched again, so slots are emptied using the
		// m_InsectMax already read in Awake.
		AllRelease();
		m_TreeObject 	= GameObject.FindGameObjectsWithTag("Tree");				//木の検索
		if(!Property.release)
		{
			if(m_InsectMax >= m_InsectObjects.Length)
			{
				Debug.LogError("InsectManager m_InsectMax");
			}
		}	
			
		int	insectTreeNum	= 0;
        // Every spawn spot starts inactive; GetRandTree and GetNearTree treat an inactive spot as
        // free, so this marks all spots available.
        for (int i = 0; i < m_TreeObject.Length; ++i)				
        {
            //Terrainの下に”mushi_null位置”というオブジェクトを仕込んでいます。
            Transform t =  m_TreeObject[i].transform.FindChild("mushi_null");
            if(t != null){
				//生成したオブジェクトをtrueで有効にしてしてください
				t.gameObject.active = false;

			}
        }
		if(m_InsectMax < insectTreeNum)
		{
				m_InsectMax = insectTreeNum;
		}

	}
	
	public void SetActive(bool active)
	{
		if(!active)
		{
			m_State		= STATE.WAIT;
		}
		else
		{
			m_State		= STATE.READY;
		}
		gameObject.active	= active;
		
		//虫オブジェクトSetActive
		for(int i = 0; i < m_InsectMax; ++i)
		{
			if(!m_InsectObjects[i])
			{
				continue;
			}
			m_InsectObjects[i].active	= active;
		}
	}

	public void SetPause(bool pause)
	{
		m_Pause	= pause;
		//虫オブジェクトSetActive
		for(int i = 0; i < m_InsectMax; ++i)
		{
			if(!m_InsectObjects[i])
			{
				continue;
			}
			InsectControl control 	= m_InsectObjects[i].GetComponent<InsectControl>();
			if(control)
			{
				control.SetPause(m_Pause);
			}
		}
	}

	public bool GetActive()
	{
		return gameObject.active;
	}
	


//  for Save and Load

/*
	*********************************************************************
	* Create and setup
	*********************************************************************
*/
	
	public void SetAutoCreate(bool auto)
	{
		m_Auto 		= auto;
	}
	
	//セーブ
	public void DataSave()
	{
		if(!Property.release)
		{
			Debug.Log("Insect Save");
		}
		//時間保存
		Data.SetInsectTime(System.DateTime.Now);
		//generic系
		if(!m_Auto)
		{
			Data.SetInsectStatus(0,null,null);
			return;
		}		
		
		int		count		= 0;
		
		InsectControl	scrInsect	= null;
		// Both arrays are sized to m_InsectMax, but only the first count entries are filled, with
		// living insects packed to the front whatever slot held them.
		int[]			insectkind 	= new int[m_InsectMax];
		int[]			insectsize 	= new int[m_InsectMax];
		for( int i = 0; i < m_InsectMax; ++i)
		{
			if( m_InsectObjects[i] == null )
			{
				continue;
			}
			scrInsect	= m_InsectObjects[i].GetComponent<InsectControl>();
			if(!scrInsect)
			{
				continue;
			}
			if(!scrInsect.IsAlive())
			{
				continue;
			}
			insectkind[count]	= scrInsect.GetInsectKind();
			insectsize[count]	= scrInsect.GetInsectSize();
			
			++count;
		}
		// Zero survivors are stored as a null pair rather than as empty arrays.
		if( count > 0 )
		{
			Data.SetInsectStatus(count, insectkind, insectsize);
		}
		else
		{
			Data.SetInsectStatus(0,null,null);
		}

	}
	//ロード
	public void DataLoad()
	{
		if(!Property.release)
		{
			Debug.Log("Insect DataLoad");
		}
		int			count			= 0;
		int[]		insectkind		= null;
		int[]		insectsize		= null;
		Data.GetInsectStatus(ref count, ref insectkind, ref insectsize);
		if(!Property.release)
		{
			for( int i = 0; i < count; ++i)
			{
				Debug.Log("!!!!!InsectManager num " + count + " " + i + " kind " + insectkind[i] + " size " + insectsize[i]);
			}
		}
		// Saved insects are recreated on random free spots, not their old trees, and Create
		// refuses any past the cap or without a free spot, so some may be dropped.
		for( int i = 0; i < count; ++i)
		{
			Create(insectkind[i], null);
		}
		//時間ロード
		m_DateTime				= Data.GetInsectTime();
		//リフレッシュ分を生成
		CreateCount();
		
	}
	
	private	int		GetCreateCount()
	{
		//現在からリフレッシュ時間を取ってきて、生成数を決める。
		System.TimeSpan		timeDif	= System.DateTime.Now - m_DateTime;
		
//デバッグ
		//1分間で１匹生成
		if(!Property.release && Property.insectMax)
		{	
			return 1;
		}
		
		// Minutes are truncated before the integer division: with a refresh time of 10, 35 minutes
		// gives 35/10 = 3 insects and 9 minutes gives 0.
		int	num						= (int)timeDif.TotalMinutes/ParamMan.Get().InsectRefreshTime;

		return	num;
	}
	
	//生成数を再計算
	private	void	CreateCount()
	{
		//現存数取得
		int		objectCount		= InsectObjectCount();
		//リフレッシュ時間から生成数取得
		int		createCount		= GetCreateCount();
		
		m_CreateCount = m_CreateCount + createCount; //UnityScript→C#対応(オペレータの計算順序対応)
		
		// Keeps pending plus existing within the cap; with a max of 6, 5 alive and 3 pending,
		// revision is 2 and 1 stays pending.
		if(m_CreateCount + objectCount > m_InsectMax)
		{
			//調整
			int		revision		= m_CreateCount + objectCount - m_InsectMax;
			if(!Property.release)
			{
				Debug.Log(" m_InsectMax " + m_InsectMax + " m_CreateCount " + m_CreateCount + " over " + revision + " fishNum " + objectCount);
			}
			m_CreateCount	-= revision;
		}
		
		// The clock restarts only when something was earned, so with a 10-minute period 9 minutes
		// keep accumulating instead of being lost.
		if(createCount > 0)
		{
			m_DateTime	= System.DateTime.Now;
		}
	}
	
//Main Process
	void Update () 
	{
		if(m_Pause)
		{
			return;
		}
		// While auto creation is off, the clock is pinned to now, so disabled time never turns
		// into insects once it is switched back on.
		if(!m_Auto)
		{
			m_DateTime	= System.DateTime.Now;
			return;
		}
		switch(m_State)
		{
		// READY only advances to EXEC, delaying the first spawn pass by one frame after
		// SetActive(true).
		case STATE.READY:
			m_State	= STATE.EXEC;
			break;
		case STATE.EXEC:
			StateExec();
			break;
		}
	}
	
	private void StateExec()
	{
		//生成
		int		count	= 0;
		
		// When every slot is full, CreateCount is skipped and m_DateTime is not reset, so elapsed
		// time keeps growing; once a slot frees, the large count is clamped to the free room.
		int blank = GetBlank();
		if ( blank == -1 )
		{
			return;
		}

		CreateCount();
		
		for(int num = 0; num < m_CreateCount; ++num)
		{
			if(Create(GetLottery(), null))
			{
				++count;
			}
		}
		// Only successful creations are subtracted, so insects that found no free spot remain
		// pending.
		m_CreateCount	-= count;
		
	}

	public int	InsectObjectCount()
	{
		int	count	= 0;
		for( int i = 0; i < m_InsectObjects.Length; ++i)
		{
			if( m_InsectObjects[i] != null )
			{
				++count;
			}
		}
		
		return	count;
	}
	
	public int GetLottery()
	{
		//抽選
		InsectParam	pram 		= null;
		int			size 		= ParamMan.Get().GetInsectNum();
		// total[i] holds the Per value of the insect param at index i, and the value UtilMath.Dice
		// returns is used by callers as the insect kind passed to Create.
		int[]		total		= new int[size];
		for(int i = 0; i < size; ++i)
		{
			pram 		= ParamMan.Get().GetInsectParam(i);
			total[i]	= pram.Per;
		}
		
		int			kind		= UtilMath.Dice(total, total.Length);
		
		return	kind;
		
	}
	
	//GetRandTreeを使ったら、マイフレーム木を使うので、使用最後に必ずInsectObject.SetFreeを呼ぶこと
	public GameObject	GetRandTree()
	{
		//TreeManagerができるまではこれで木取得
		int			index	= -1;
		GameObject	returnObject	= null;
		
		// Integer Random.Range excludes its upper bound, giving a start in 0..Length-1, and the
		// modulo wraps so each tree is tried once; with 4 trees a start of 2 checks 2, 3, 0, 1.
		// With no trees nothing is checked and null is returned.
		index = UnityEngine.Random.Range(0,m_TreeObject.Length);
		
		for( int i = 0; i < m_TreeObject.Length; ++i)
		{
			int j = (index + i)%m_TreeObject.Length; //UnityScript→C#対応(オペレータの計算順序対応)
			
			//Terrainの下に”mushi_null位置”というオブジェクトを仕込んでいます。
			Transform t =  m_TreeObject[j].transform.FindChild("mushi_null");
            if(t != null && !t.gameObject.active)
			{
				returnObject = t.gameObject;
				break;	
			}
		}
		
		return	returnObject;
	}
	
	//リフレッシュされた昆虫を木の近い場所から置いていく
	private	GameObject	GetNearTree()
	{
		GameObject	returnObject	= null;
		
		// Spots 10000 units or more from the player are never chosen.
		const		float	m_MarginDistance	= 10000.0f;	//これより大きければ良い
		float		distanceNear		= m_MarginDistance;	//距離がこれより大きければ良い

		KumaControl player = sGameManager.GetPlayer();
		for( int i = 0; i < m_TreeObject.Length; ++i)
		{
			//Terrainの下に”mushi_null位置”というオブジェクトを仕込んでいます。
			Transform t =  m_TreeObject[i].transform.FindChild("mushi_null");
            if(t != null && !t.gameObject.active)
			{
				// The nearest free spot to the player wins; null results when no spot is free or
				// all are too far.
				float	distance	= Vector3.Distance(t.position,player.transform.position);
				if(distance < distanceNear)
				{
					distanceNear	= distance;
					returnObject	= t.gameObject;
					
				}
			}
		}
		
		return	returnObject;
	}
//

/*
	*********************************************************************
	* Create and setup
	*********************************************************************
*/
	public bool Create(int insectKind, GameObject tree)
	{
		GameObject	target = null;
		int			size	= 1;
		InsectParam	pram	= null;
		
		//リフレッシュされた昆虫を木の近い場所から置いていく
		//木探す
		
		if(m_InsectMax <= InsectObjectCount())
		{
			return false;
		}
		
		int		index	= GetBlank();
		if( index == -1)
		{
			return false;
		}
		
		//再リフレッシュ以外はランダムに決める
		if(tree == null)
		{
			target = GetRandTree();
		}
		else
		{
			target = tree;
		}
		if(target == null)
		{
			return false;
		}
		
		// insectKind selects the param entry, but the prefab comes from that param's Kind, so
		// several entries can share one model.
		pram	= ParamMan.Get().GetInsectParam(insectKind);
		if(pram == null)
		{
			return false;
		}
		size	= pram.Size;
		
		// Rejects an empty model array or a Kind past its end before indexing.
		if(g_InsectModel.Length <= 0 || g_InsectModel.Length <= (int)pram.Kind)
		{
			return false;
		}	
		
        GameObject	go = (GameObject)GameObject.Instantiate(g_InsectModel[(int)pram.Kind]);
		if(go == null)
		{
			return false;
		}
		InsectControl	control	= go.GetComponent<InsectControl>();
		if(control == null)
		{
			Destroy(go);
			return false;
		}
		// The slot is filled only after Initialize succeeds; on failure the instantiated object is
		// destroyed.
		if(!control.Initialize(index, insectKind , size, gameObject, target.gameObject))
		{
			if(!Property.release)
			{
				Debug.LogError("InsectManager Initialize Error ");
			}
			Destroy(go);
			return false;
		}
		
		// The slot index given to control.Initialize is this array position, which Release later
		// takes to clear the same slot.
		m_InsectObjects[index]	= go;
		return	true;
	}
	
	//死んだとき、自分で解放
	public bool Release(int index)
	{
		// Indices at or above m_InsectMax are refused even though the array is larger.
		if(index < 0 || index >= m_InsectMax)
		{
			return false;
		}
		GameObject	go = m_InsectObjects[index];
		if(go == null)
		{
			return false;
		}
		
		// A slot whose object has no InsectControl stays occupied, and false is returned.
		InsectControl	ctrl	= go.GetComponent<InsectControl>();
		if(!ctrl)
		{
			return false;
		}
		
		ctrl.Release();
		
		go							= null;
        m_InsectObjects[index]      = null;
		
		return	true;
	}
	
	public void AllRelease()
	{
		for(int i = 0; i < m_InsectMax; ++i)
		{
			Release(i);
		}
	}
	
	
	//現在のリストから空いている場所を探す
	private	int		GetBlank()
	{
		for(int i = 0; i < m_InsectMax; ++i)
		{
			if(!m_InsectObjects[i])
			{
				return i;
			}
		}
		return -1;
	}
/*
	*********************************************************************
	* Util
	*********************************************************************
*/
	public InsectControl GetNear( Vector3 pos)
	{
		const	float	m_MarginDistance	= 1000.0f;						//これより近ければ良い
		return	GetNearDistance(pos,m_MarginDistance);
	}
	
	public InsectControl GetNearDistance(Vector3 pos, float distance)
	{
		float				dis				= 0;
		InsectControl		ret				= null;
		InsectControl		ctrl			= null;
		
		// Each hit shrinks distance to the one just found, so the nearest insect within the limit
		// is returned; because of <=, an equal distance later in the array replaces the earlier
		// pick.
		for( int i = 0; i < m_InsectObjects.Length; ++i)
		{
			if(m_InsectObjects[i] == null)
			{
				continue;
			}
			ctrl	= m_InsectObjects[i].GetComponent<InsectControl>();
			dis	= Vector3.Distance(ctrl.transform.position,pos);
			if(dis <= distance)
			{
				distance	= dis;
				ret			= ctrl;
			}
		}
	
		return	ret;
	}
	
	//指定配置
	public bool SelectArrangement(int count)
	{
		//不足分を追加
		int		shortage	= count - InsectObjectCount();
		// shortage is computed first, but nothing is created while inactive or when at least count
		// insects already exist.
		if(!gameObject.active)
		{
			return	false;
		}
		if(shortage <= 0)
		{
			return	false;
		}
		// Each new insect goes to the free spot nearest the player; true is returned even if some
		// Create calls fail.
		for( int i = 0; i < shortage; ++i)
		{
			Create(GetLottery(), GetNearTree());
		}
		return	true;
	}
	
	//配置再計算
	public bool FullArrangement()
	{
		//MAX配置

		if(!gameObject.active)
		{
			return	false;
		}
		
		// Create stops adding once the cap or the free spots run out, so these m_InsectMax
		// attempts fill up to the cap without overshooting.
		for(int i = 0; i < m_InsectMax; ++i)
		{
			Create( GetLottery(), null );
		}
		
		return	true;
	}

}
