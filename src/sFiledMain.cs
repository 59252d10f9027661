/*
 * Drives the field scene. Awake caches the three signboard group parents, and SetSignboardEnable
 * and GetNearSignBoard both depend on them. Initialize hides the renderers of helper meshes and
 * sets each river segment's flow vector. Start looks up the animated water and sky objects, and
 * Update moves them every frame. SetSignboardEnable decides which question signs stay active, and
 * GetNearSignBoard only considers active ones, so unlocking a dinosaur removes its cave sign from
 * the search.
 */
using UnityEngine;

//フィールドシーンのメインクラス
//フィールドシーンに所属する全オブジェクトはこのクラスを使えばオブジェクトを検索できます
//元データがよくないためコードが汚いっす
public class sFiledMain : MonoBehaviour
{
	/// <summary>
	/// Each value picks one fossil sign, one question sign and one gate in SetSignboardEnable.
	/// </summary>
	public enum SIGNBOARD_KIND
	{
		TREX = 0,			//Tレックス
		TRICERATOPS,		//トリケラトプス
		APATOSAURUS,		//アパトザウルス
		STEGOSAURUS,		//ステゴザウルス
		PTERANODON,			//プテラノドン
		/// <summary>
		/// NUM is the count of real kinds (5) and serves only as the upper bound in
		/// SetSignboardEnable's range check.
		/// </summary>
		NUM,
	};

	//川アニメ
	private GameObject m_RiverAnim;
	//滝アニメ
	private GameObject m_FallsAnim;
	//雲アニメ
	private GameObject m_SkyAnim;
	//河口側水面アニメ
	private GameObject m_MouthRiverAnim;
	//恐竜化石看板
	private Transform m_SignBoardDinosaur;
	//ハテナマーク看板
	private Transform m_SignBoardQuestion;
	//洞窟ゲート
	private Transform m_SignBoardGate;

	/// <summary>
	/// Any group not found leaves its field null; SetSignboardEnable then returns false for every
	/// kind.
	/// </summary>
	void Awake()
	{
		m_SignBoardDinosaur	= gameObject.transform.FindChild( "kanban_group" );
		m_SignBoardQuestion	= gameObject.transform.FindChild( "hatena_kanban" );
		m_SignBoardGate		= gameObject.transform.FindChild( "gate_group" );
	}

	//初期化処理
	public bool Initialize()
	{
		Transform obj;
		Transform transBase = gameObject.transform.FindChild( "base" );
		if( transBase != null )
		{
			// Only the renderer is switched off; the GameObject stays active, so the object is
			// invisible but still in the scene.
			transBase.FindChild( "base_navi" ).renderer.enabled = false;
		}

		// The same pattern follows for fish, signboard, plane, cactus and tree children: each
		// named child's renderer is disabled.
		obj = gameObject.transform.FindChild( "fish" );
		if( obj != null )
		{
			obj.FindChild( "fish_00" ).renderer.enabled = false;
			obj.FindChild( "fish_01" ).renderer.enabled = false;
			obj.FindChild( "fish_02" ).renderer.enabled = false;
			obj.FindChild( "fish_03" ).renderer.enabled = false;
			obj.FindChild( "fish_04" ).renderer.enabled = false;
			obj.FindChild( "fish_05" ).renderer.enabled = false;
			obj.FindChild( "fish_06" ).renderer.enabled = false;
			obj.FindChild( "fish_07" ).renderer.enabled = false;
		}

		obj = gameObject.transform.FindChild( "fish_sea" );
		if( obj != null )
		{
			obj.renderer.enabled = false;
		}

		obj = gameObject.transform.FindChild( "kanban_coll" );
		if( obj != null )
		{
			obj.FindChild( "kanban_coll 1" ).renderer.enabled = false;
			obj.FindChild( "kanban_coll1" ).renderer.enabled = false;
			obj.FindChild( "kanban_coll2" ).renderer.enabled = false;
			obj.FindChild( "kanban_coll3" ).renderer.enabled = false;
			obj.FindChild( "kanban_coll4" ).renderer.enabled = false;
			obj.FindChild( "kanban_coll5" ).renderer.enabled = false;
			obj.FindChild( "kanban_coll6" ).renderer.enabled = false;
			obj.FindChild( "kanban_coll7" ).renderer.enabled = false;
		}

		obj = gameObject.transform.FindChild( "pPlaneShape1_AST" );
		if( obj != null )
		{
			obj.FindChild( "pPlane1" ).renderer.enabled = false;
		}

		obj = gameObject.transform.FindChild( "saboten_coll" );
		if( obj != null )
		{
			obj.FindChild( "saboten_coll00" ).renderer.enabled = false;
			obj.FindChild( "saboten_coll01" ).renderer.enabled = false;
		}

		obj = gameObject.transform.FindChild( "saboten_coll" );
		if( obj != null )
		{
			obj.FindChild( "saboten_coll00" ).renderer.enabled = false;
			obj.FindChild( "saboten_coll01" ).renderer.enabled = false;
		}

		// Looks up the names tree_coll0 through tree_coll35 and skips any index that has no
		// matching child.
		obj = gameObject.transform.FindChild( "tree_coll" );
		for( int i = 0; i < 36; i++ )
		{
			Transform	tempTrans;

			tempTrans = obj.FindChild( "tree_coll" + i );
			if( tempTrans != null )
			{
				tempTrans.renderer.enabled = false;
			}
		}

		// Each river segment gets its own flow vector in its sRiverObject; river_01 and river_09
		// receive the same vector.
		obj = gameObject.transform.FindChild( "river" );
		if( obj != null )
		{
			sRiverObject riverObj = null;
			riverObj = obj.FindChild( "river_01" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( -1.0f, 0.1f, -0.5f );
			riverObj = obj.FindChild( "river_02" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( -1.0f, 0.2f, -0.7f );
			riverObj = obj.FindChild( "river_03" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( -0.1f, 0.0f, -1.0f );
			riverObj = obj.FindChild( "river_04" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( 1.0f, -0.2f, -1.0f );
			riverObj = obj.FindChild( "river_05" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( 1.0f, 0.0f, 0.4f );
			riverObj = obj.FindChild( "river_06" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( 0.6f, 0.2f, -1.0f );
			riverObj = obj.FindChild( "river_07" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( 0.0f, -0.4f, -1.0f );
			riverObj = obj.FindChild( "river_08" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( -0.2f, 0.5f, -1.0f );
			riverObj = obj.FindChild( "river_09" ).GetComponent<sRiverObject>();
			riverObj.g_RiverVector = new Vector3( -1.0f, 0.1f, -0.5f );
		}

		// Returns true whichever children were found.
		return true;
	}

	// Use this for initialization
	void Start()
	{
		//川のアニメーションオブジェクト取得
		Transform trans = null;
		// If a name from ParamMan matches no child, the field stays null and Update skips that
		// surface.
		trans = this.transform.FindChild( ParamMan.Get().RiverName );
		if( trans )
		{
			m_RiverAnim = trans.gameObject;
		}

		//滝のアニメーションオブジェクト取得
		trans = this.transform.FindChild( ParamMan.Get().FallsName );
		if( trans )
		{
			m_FallsAnim = trans.gameObject;
		}

		//河口側水面のアニメーションオブジェクト取得
		trans = this.transform.FindChild( ParamMan.Get().MouthRiverName );
		if( trans )
		{
			m_MouthRiverAnim = trans.gameObject;
		}

		//雲のオブジェクト取得
		trans = this.transform.FindChild( "could" );
		// The child named "could" becomes the sky object that Update rotates.
		if( trans )
		{
			m_SkyAnim = trans.gameObject;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Each surface passes its current main texture offset and its own value to
		// UtilMath.UVAnimation and writes the result back: 0.5 for the river, -0.5 for the falls,
		// 0.25 for the river mouth.
		Vector2 uvOffset = Vector2.zero;
		if( m_RiverAnim )
		{
			uvOffset = m_RiverAnim.renderer.material.mainTextureOffset;
			m_RiverAnim.renderer.material.mainTextureOffset = UtilMath.UVAnimation( uvOffset, 0.5f );
		}

		if( m_FallsAnim )
		{
			uvOffset = m_FallsAnim.renderer.material.mainTextureOffset;
			m_FallsAnim.renderer.material.mainTextureOffset = UtilMath.UVAnimation( uvOffset, -0.5f );
		}

		if( m_MouthRiverAnim )
		{
			uvOffset = m_MouthRiverAnim.renderer.material.mainTextureOffset;
			m_MouthRiverAnim.renderer.material.mainTextureOffset = UtilMath.UVAnimation( uvOffset, 0.25f );
		}

		if( m_SkyAnim )
		{
			// Adds 0.01 degrees of Y rotation per frame, not per second, so the speed depends on
			// frame rate. At 60 fps that is 0.6 degrees a second, or one full turn in 600 seconds.
			Vector3 eulerAngles = m_SkyAnim.transform.rotation.eulerAngles;
			eulerAngles.y += 0.01f;
			m_SkyAnim.transform.rotation = Quaternion.Euler( eulerAngles );
		}
	}

	//洞窟発掘権の看板の解除情報を取得する
	bool GetCaveUnlockParam( CaveExcavationParam.KIND kind, ref SignBoardParam signPrm )
	{
		// Scans every cave entry of the given kind and keeps the one with the lowest unlock level.
		// If no entry matches, signPrm keeps whatever it already held.
		CaveExcavationParam tempParam = null;
		// This is the starting cap, so an entry with an unlock level above 1000 is never taken,
		// even as the only match.
		int tempLockLevel = 1000;
		for( int i = 0; i < ParamMan.Get().GetCaveNum(); i++ )
		{
			tempParam = ParamMan.Get().GetECaveParam( i );
			if( tempParam == null )
			{
				continue;
			}

			if( tempParam.m_Kind != kind )
			{
				continue;
			}

			// Only a strictly greater level is skipped, so an equal level overwrites. For levels
			// 5, 3, 3 in that order, signPrm ends with the second 3 entry's dinosaur count.
			if( tempParam.m_UnlockLevel > tempLockLevel )
			{
				continue;
			}

			signPrm.UnLockLevel			= tempParam.m_UnlockLevel;
			signPrm.UnLockDinosaurCount	= tempParam.m_UnlockDinosaurCount;
			tempLockLevel	= tempParam.m_UnlockLevel;
		}

		// Returns true whether or not any entry matched.
		return true;
	}

	//指定した距離より近い看板オブジェクトを検索する
	public GameObject GetNearSignBoard( float maxRange, ref SignBoardParam signPrm )
	{
		Transform transSign = null;
		// Starting distance. A sign 10000 or farther away is never picked, whatever maxRange is.
		float distance	= 10000.0f;
		float tempDist	= 0.0f;
		GameObject retObj = null;
		//プレイヤーの次の看板を調べてます
		KumaControl player = sGameManager.GetPlayer();
		// With no player there is nothing to measure from, so the method returns null and leaves
		// signPrm untouched.
		if( player == null )
		{
			return null;
		}

		//洞窟A
		transSign = m_SignBoardQuestion.FindChild( "hatena_kanban_a" );
		// Only question signs that are shown count; SetSignboardEnable hides an unlocked cave's
		// sign by switching it off, and such a sign is never picked, whatever its distance.
		if( transSign != null && transSign.gameObject.active )
		{
			tempDist = Vector3.Distance( player.transform.position, transSign.position );
			// The comparison is strict, so on equal distances the earlier sign in the order A to E
			// wins.
			if( tempDist < distance )
			{
				retObj = transSign.gameObject;
				distance = tempDist;
				// signPrm is rewritten each time a nearer sign is found, so by the end it holds
				// the values for the nearest sign's cave kind.
				GetCaveUnlockParam( CaveExcavationParam.KIND.CAVE_A, ref signPrm );
			}
		}

		//洞窟B
		transSign = m_SignBoardQuestion.FindChild( "hatena_kanban_b" );
		if( transSign != null && transSign.gameObject.active )
		{
			tempDist = Vector3.Distance( player.transform.position, transSign.position );
			if( tempDist < distance )
			{
				retObj = transSign.gameObject;
				distance = tempDist;
				GetCaveUnlockParam( CaveExcavationParam.KIND.CAVE_B, ref signPrm );
			}
		}

		//洞窟C
		transSign = m_SignBoardQuestion.FindChild( "hatena_kanban_c" );
		if( transSign != null && transSign.gameObject.active )
		{
			tempDist = Vector3.Distance( player.transform.position, transSign.position );
			if( tempDist < distance )
			{
				retObj = transSign.gameObject;
				distance = tempDist;
				GetCaveUnlockParam( CaveExcavationParam.KIND.CAVE_C, ref signPrm );
			}
		}

		//洞窟D
		transSign = m_SignBoardQuestion.FindChild( "hatena_kanban_d" );
		if( transSign != null && transSign.gameObject.active )
		{
			tempDist = Vector3.Distance( player.transform.position, transSign.position );
			if( tempDist < distance )
			{
				retObj = transSign.gameObject;
				distance = tempDist;
				GetCaveUnlockParam( CaveExcavationParam.KIND.CAVE_D, ref signPrm );
			}
		}

		//洞窟E
		transSign = m_SignBoardQuestion.FindChild( "hatena_kanban_e" );
		if( transSign != null && transSign.gameObject.active )
		{
			tempDist = Vector3.Distance( player.transform.position, transSign.position );
			if( tempDist < distance )
			{
				retObj = transSign.gameObject;
				distance = tempDist;
				GetCaveUnlockParam( CaveExcavationParam.KIND.CAVE_E, ref signPrm );
			}
		}

		//指定した距離より遠い場合は看板を認識しなくする
		if( distance > maxRange )
		{
			// The range is tested only after the nearest sign has been chosen. For example, with
			// maxRange 5 and the nearest sign at 7, the result is null, although signPrm was
			// already filled for that sign.
			return	null;
		}

		return	retObj;
	}

	//表示切り替え
	public bool SetSignboardEnable( SIGNBOARD_KIND kind, bool unLock )
	{
		//存在しない看板が指定された
		if( kind < 0 || kind >= SIGNBOARD_KIND.NUM )
		{
			// Rejects values cast from outside the enum's range before any lookup.
			return	false;
		}

		Transform	tempDinostourTransform = null;
		Transform	tempHatenaTransform = null;
		Transform	tempGateTransform = null;
		//看板全体の親オブジェクトが存在しない場合は処理できない
		if( m_SignBoardDinosaur == null || m_SignBoardQuestion == null || m_SignBoardGate == null )
		{
			// All three groups are needed because every kind toggles one child from each.
			return	false;
		}

		//Tレックス
		if( kind == SIGNBOARD_KIND.TREX )
		{
			// Each kind maps to fixed child names: kanban_x and hatena_kanban_x share a letter,
			// but the gate names do not follow it (APATOSAURUS uses gate_obj_e, PTERANODON uses
			// gate_obj_f).
			tempDinostourTransform	= m_SignBoardDinosaur.FindChild( "kanban_a" );
			tempHatenaTransform		= m_SignBoardQuestion.FindChild( "hatena_kanban_a" );
			tempGateTransform		= m_SignBoardGate.FindChild( "gate_obj_a" );
		}
		//トリケラトプス
		if( kind == SIGNBOARD_KIND.TRICERATOPS )
		{
			tempDinostourTransform	= m_SignBoardDinosaur.FindChild( "kanban_b" );
			tempHatenaTransform		= m_SignBoardQuestion.FindChild( "hatena_kanban_b" );
			tempGateTransform		= m_SignBoardGate.FindChild( "gate_obj_b" );
		}
		//アパトザウルス
		if( kind == SIGNBOARD_KIND.APATOSAURUS )
		{
			tempDinostourTransform	= m_SignBoardDinosaur.FindChild( "kanban_c" );
			tempHatenaTransform		= m_SignBoardQuestion.FindChild( "hatena_kanban_c" );
			// These names are taken as written; if a name is missing, the method returns false
			// below.
			tempGateTransform		= m_SignBoardGate.FindChild( "gate_obj_e" );
		}
		//ステゴザウルス
		if( kind == SIGNBOARD_KIND.STEGOSAURUS )
		{
			tempDinostourTransform	= m_SignBoardDinosaur.FindChild( "kanban_d" );
			tempHatenaTransform		= m_SignBoardQuestion.FindChild( "hatena_kanban_d" );
			tempGateTransform		= m_SignBoardGate.FindChild( "gate_obj_d" );
		}
		//プテラノドン
		if( kind == SIGNBOARD_KIND.PTERANODON )
		{
			tempDinostourTransform	= m_SignBoardDinosaur.FindChild( "kanban_e" );
			tempHatenaTransform		= m_SignBoardQuestion.FindChild( "hatena_kanban_e" );
			tempGateTransform		= m_SignBoardGate.FindChild( "gate_obj_f" );
		}

		//上記のどれにも引っかからなかった
		if( tempDinostourTransform == null || tempHatenaTransform == null || tempGateTransform == null )
		{
			// If any one of the three children is missing, nothing is toggled, so the three
			// objects of a kind never end up partly switched.
			return	false;
		}

		//表示非表示の切り替え
		//ロック解除後
		if( unLock )
		{
			// When unlocked, the fossil sign is shown and the question sign and gate are hidden.
			// The active check avoids a recursive SetActiveRecursively call when the object is
			// already in that state.
			if( tempDinostourTransform.gameObject.active == false )
			{
				tempDinostourTransform.gameObject.SetActiveRecursively( true );
			}

			if( tempHatenaTransform.gameObject.active == true )
			{
				tempHatenaTransform.gameObject.SetActiveRecursively( false );
			}

			if( tempGateTransform.gameObject.active == true )
			{
				tempGateTransform.gameObject.SetActiveRecursively( false );
			}
		}
		else
		{
			// When locked, the fossil sign is hidden and the question sign and gate are shown,
			// which makes the cave sign a candidate again in GetNearSignBoard.
			if( tempDinostourTransform.gameObject.active == true )
			{
				tempDinostourTransform.gameObject.SetActiveRecursively( false );
			}

			if( tempHatenaTransform.gameObject.active == false )
			{
				tempHatenaTransform.gameObject.SetActiveRecursively( true );
			}

			if( tempGateTransform.gameObject.active == false )
			{
				tempGateTransform.gameObject.SetActiveRecursively( true );
			}
		}

		// Returns true once all three children have been set, even if none of them needed to
		// change.
		return	true;
	}
}
