/*
 * Places one insect model on a spot object, grows it into view, alternates two animations while it
 * idles, and runs either a two-step catch that moves it to the player's head or a shrink-away
 * release, all as a state machine ticked in Update. Initialize must succeed first, since it fills
 * the parameters, mesh, manager and spot references that later states use. Outside code moves the
 * insect on through the Req methods and polls the Is methods, while Update advances the timed
 * states. m_SizeTime is shared by every grow and shrink state, so each scale animation starts from
 * where the previous one stopped.
 */
using UnityEngine;

public class InsectControl : MonoBehaviour
{
	/// <summary>
	/// READY, CATCH_HIDE_WAIT and CATCH_VISIBLE_WAIT do nothing in Update, so the insect holds
	/// there until a Req method changes the state.
	/// </summary>
	public enum STATE
	{
		READY = 0,
		APPEARANCE,
		NORMAL_00,
		NORMAL_01,
		CATCH_HIDE,
		CATCH_HIDE_WAIT,
		CATCH_VISIBLE,
		CATCH_VISIBLE_WAIT,
		LEAVING,
		RELEASE,

		NUM
	}
	private STATE m_State;
	private bool m_Pause;
	private int m_InsectIndex;
	private int m_InsectKind;
	private int m_InsectSize;
	private sInsectManager	m_InsectManager;
	private GameObject m_LocateObject;
	/// <summary>
	/// Lerp factor kept in 0..1; growing states add deltaTime and shrinking states subtract it, so
	/// a full grow or shrink takes one unpaused second. At 0.5 the scale is (1,1,1), half of
	/// m_SizeMax.
	/// </summary>
	private float m_SizeTime;
	private Vector3 m_SizeMax;
	private Vector3 m_Size;
	private bool m_Alive;
	private Texture2D m_Texture;
	private InsectParam		m_Param;
	/// <summary>
	/// Starts at zero after Clear, so the first NORMAL_00 frame switches to the move animation at
	/// once.
	/// </summary>
	private float m_WaitTime;
	private Transform m_Mesh;

	private InsectControl()
	{
		Clear();
	}

	private void Clear()
	{
		m_State = STATE.READY;
		m_Pause = false;
		m_InsectIndex = -1;
		m_InsectKind = -1;
		m_InsectSize = -1;
		m_InsectManager = null;
		m_LocateObject = null;
		m_SizeTime = 0.0f;
		m_SizeMax = Vector3.zero;
		m_Size = Vector3.zero;
		m_Alive = false;
		m_Texture = null;
		m_Param = null;
		m_WaitTime = 0.0f;
		m_Mesh = null;
	}

	public bool Initialize( int insectIndex, int insectKind, int insectSize, GameObject manager, GameObject locateObj )
	{
		// Resets first; a later failure returns with only the fields set so far, and the spot is
		// still inactive because it is only activated further down.
		Clear();

		//マネージャーと配置物が見つからなければ失敗
		if(		manager == null 
			||	locateObj == null )
		{
			return false;
		}
		//すでに配置されていたら失敗
		if( locateObj.active == true )
		{
			return false;
		}

		//パラメタ
		m_Param = ParamMan.Get().GetInsectParam( insectKind );
		if( m_Param == null )
		{
			return false;
		}
		
		//テクスチャ取得
		m_Texture = Load( m_Param.Id );
		if( m_Texture == null )
		{
			return false;
		}
		//テクスチャ設定
		if( SetTexture( m_Param.Kind, m_Texture ) == false )
		{
			return false;
		}

		//マネージャ
		m_InsectManager = manager.GetComponent<sInsectManager>();
		if( m_InsectManager == null )
		{
			return false;
		}

		//依存関係設定
		m_InsectIndex = insectIndex;
		m_InsectKind = insectKind;
		m_InsectSize = insectSize;
		m_LocateObject = locateObj;
		// Marking the spot active is what makes a second Initialize on the same spot fail the
		// check above.
		m_LocateObject.active = true;
		transform.parent = m_LocateObject.transform;
		// This position and rotation last only until the first unpaused Update, because
		// ExecAppearance overwrites both each frame.
		Vector3 locPos = m_LocateObject.transform.localPosition;
		locPos.y -= 1.5f;
		transform.localPosition = locPos;
		transform.localRotation = m_LocateObject.transform.localRotation;
		// Zero scale keeps the insect invisible until ExecAppearance grows it.
		transform.localScale = Vector3.zero;

		//遊んでいるかフラグ
		m_SizeMax = new Vector3( 2.0f, 2.0f, 2.0f );
		m_Size = Vector3.zero;
		m_Alive = true;

		//状態移行
		m_State = STATE.APPEARANCE;

		return true;
	}
	
	/// <summary>
	/// Clears the model texture, frees the spot and destroys at once, skipping the shrink and the
	/// manager's Release; m_Param and m_LocateObject must already be set by Initialize.
	/// </summary>
	public bool Release()
	{
		SetTexture( m_Param.Kind, null );
		m_Texture = null;

		m_LocateObject.active = false;
		Destroy( this.gameObject );
		return true;
	}

	/// <summary>
	/// Maps each ID to a texture under Resources; an ID with no case returns null, logged outside
	/// release builds, which makes Initialize fail.
	/// </summary>
	private Texture2D Load( InsectParam.ID id )
	{
		Texture2D tex = null;

		switch( id )
		{
			case InsectParam.ID.BEETLE_GOLDEN:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_001/i_001_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.STAG_BEETLE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_003/i_003_02", typeof(Texture2D) );
				break;
			case InsectParam.ID.DRAGON_FLY:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_004/i_004_02", typeof(Texture2D) );
				break;
			case InsectParam.ID.SWALLOW_BUTTERFLY:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_007/i_007_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.LADY_BUG:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_008/i_008_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.STAG_BEETLE_GOLDEN:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_001/i_001_02", typeof(Texture2D) );
				break;
			case InsectParam.ID.GOLAIUS_BUTTERFLY:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_002/i_002_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.HERACLES_BEETLE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_001/i_001_03", typeof(Texture2D) );
				break;
			case InsectParam.ID.TARANTULA:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_003/i_003_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.HIRATA_BEETLE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_003/i_003_03", typeof(Texture2D) );
				break;
			case InsectParam.ID.STICK_INSECT:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_003/i_003_04", typeof(Texture2D) );
				break;
			case InsectParam.ID.BEETLE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_003/i_003_05", typeof(Texture2D) );
				break;
			case InsectParam.ID.BEE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_004/i_004_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.STAG_BEETLE_SAW:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_004/i_004_03", typeof(Texture2D) );
				break;
			case InsectParam.ID.JEWEL_BEETLE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_006/i_006_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.OORULI_BUTTERFLY:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_005/i_005_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.MANTIS:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_004/i_004_04", typeof(Texture2D) );
				break;
			case InsectParam.ID.ITO_DRAGON_FLY:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_006/i_006_02", typeof(Texture2D) );
				break;
			case InsectParam.ID.PAPER_CUT_INSECT:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_006/i_006_03", typeof(Texture2D) );
				break;
			case InsectParam.ID.ROBUST_CICADA:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_006/i_006_04", typeof(Texture2D) );
				break;
			case InsectParam.ID.CABBAGE_WHITE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_009/i_009_01", typeof(Texture2D) );
				break;
			case InsectParam.ID.HIGURASI:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_008/i_008_02", typeof(Texture2D) );
				break;
			case InsectParam.ID.HONEY_BEE:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_008/i_008_03", typeof(Texture2D) );
				break;
			case InsectParam.ID.KANABUN:
				tex = (Texture2D)Resources.Load( "Model/Insect/i_008/i_008_04", typeof(Texture2D) );
				break;

			default:
				if( !Property.release )
				{
					Debug.LogError( "InsectControl Load Error " + id );
				}
				break;
		}

		return tex;
	}


	/// <summary>
	/// Kinds I002, I005, I007 and I009 use the W_Root child and the other listed kinds use joint2;
	/// passing a null texture clears the one shown.
	/// </summary>
	private bool SetTexture( InsectParam.KIND kind, Texture2D tex )
	{
		//モデル持ち替え
		if( kind == InsectParam.KIND.I001 )
		{
			m_Mesh = transform.FindChild("joint2");
		}
		if( kind == InsectParam.KIND.I002 )
		{
			m_Mesh = transform.FindChild("W_Root");
		}
		if( kind == InsectParam.KIND.I003 )
		{
			m_Mesh = transform.FindChild("joint2");
		}
		if( kind == InsectParam.KIND.I004 )
		{
			m_Mesh = transform.FindChild("joint2");
		}
		if( kind == InsectParam.KIND.I005 )
		{
			m_Mesh = transform.FindChild("W_Root");
		}
		if( kind == InsectParam.KIND.I006 )
		{
			m_Mesh = transform.FindChild("joint2");
		}
		if( kind == InsectParam.KIND.I007 )
		{
			m_Mesh = transform.FindChild("W_Root");
		}
		if( kind == InsectParam.KIND.I008 )
		{
			m_Mesh = transform.FindChild("joint2");
		}
		if( kind == InsectParam.KIND.I009 )
		{
			m_Mesh = transform.FindChild("W_Root");
		}
		// m_Mesh is only reset by Clear, so this fails only for a kind with no branch or a model
		// missing that child.
		if( m_Mesh == null )
		{
			if( !Property.release )
			{
				Debug.LogError( "InsectControl SetTexture Error " + kind );
			}
			return false;
		}
		 
		//テクスチャ更新
		m_Mesh.renderer.material.mainTexture = tex;

		return true;
	}

	public void SetPause( bool pause )
	{
		m_Pause = pause;
	}

	public int GetInsectKind()
	{
		return m_InsectKind;
	}
	
	public int GetInsectSize()
	{
		return m_InsectSize;
	}

	/// <summary>
	/// Accepted only while the insect idles in either normal state; starts the shrink in
	/// ExecCatchHide.
	/// </summary>
	public bool ReqPlayerCatch00()
	{
		if( (m_State != STATE.NORMAL_00) && (m_State != STATE.NORMAL_01) ) return false;
		m_State = STATE.CATCH_HIDE;
		return true;
	}
	
	/// <summary>
	/// Second catch step, accepted only after the hide shrink has finished.
	/// </summary>
	public bool ReqPlayerCatch01()
	{
		if( m_State != STATE.CATCH_HIDE_WAIT ) return false;
		m_State = STATE.CATCH_VISIBLE;
		return true;
	}

	/// <summary>
	/// True once the insect has shrunk away and left its spot, the point at which ReqPlayerCatch01
	/// becomes valid.
	/// </summary>
	public bool IsPlayerCatch00()
	{
		if( m_State != STATE.CATCH_HIDE_WAIT ) return false;
		return true;
	}
	
	/// <summary>
	/// True once the caught insect has fully grown in front of the player's head.
	/// </summary>
	public bool IsPlayerCatch01()
	{
		if( m_State != STATE.CATCH_VISIBLE_WAIT ) return false;
		return true;
	}
	
	/// <summary>
	/// The same two normal states that ReqPlayerCatch00 accepts.
	/// </summary>
	public bool IsEnable()
	{
		if( (m_State != STATE.NORMAL_00) && (m_State != STATE.NORMAL_01) ) return false;
		return true;
	}

	/// <summary>
	/// Set by Initialize and cleared only by Dead; this class never reads it except here.
	/// </summary>
	public bool IsAlive()
	{
		return m_Alive;
	}

	public void Dead()
	{
		m_Alive = false;
	}

	/// <summary>
	/// Accepted from any other state, including mid-catch; the shrink continues from the current
	/// m_SizeTime, so an insect at half size vanishes in half a second.
	/// </summary>
	public bool ReqRelease()
	{
		if( (m_State == STATE.LEAVING ) || (m_State == STATE.RELEASE ) ) return false;
		m_State = STATE.LEAVING;
		return true;
	}

	void Start()
	{
	}

	void Update()
	{
		// While paused no deltaTime is consumed, so all growth, shrink and wait timers freeze.
		if( m_Pause == true )
			return;

		switch( m_State )
		{
		case STATE.READY:
			break;
			
		case STATE.APPEARANCE:
			ExecAppearance();
			break;
			
		case STATE.NORMAL_00:
			ExecNormal00();
			break;
			
		case STATE.NORMAL_01:
			ExecNormal01();
			break;
			
		case STATE.CATCH_HIDE:
			ExecCatchHide();
			break;
			
		case STATE.CATCH_VISIBLE:
			ExecCatchVisible();
			break;
			
		case STATE.LEAVING:
			ExecLeaving();
			break;
			
		case STATE.RELEASE:
			ExecRelease();
			break;
		// The wait states have no case and simply hold.
		default:
			break;
		}
	}

	private void ExecAppearance()
	{
		m_SizeTime += Time.deltaTime;
		if( m_SizeTime >= 1.0f )
		{
			m_SizeTime = 1.0f;
		}
		m_Size = Vector3.Lerp( Vector3.zero, m_SizeMax, m_SizeTime );
		// Each frame the rotation turns to 180 degrees of yaw and the position to (0,0,-0.2) under
		// the spot. After 0.25 s the scale is (0.5,0.5,0.5).
		Quaternion local_rot = Quaternion.Euler( 0f, 180f, 0f );

		transform.localScale = m_Size;
		transform.localRotation = local_rot;
		transform.localPosition = new Vector3( 0f, 0f, -0.2f );
		m_Mesh.localPosition = Vector3.zero;

		if( m_SizeTime >= 1.0f )
		{
			m_State = STATE.NORMAL_00;
		}
	}

	private void ExecNormal00()
	{
		m_WaitTime -= Time.deltaTime;
		if( m_WaitTime <= 0.0f )
		{
			animation.CrossFade( "move", 0.1f, PlayMode.StopAll );
			// Random.Range with floats returns a wait between 6 and 12 seconds; each normal state
			// starts the other animation and hands over, so they alternate.
			m_WaitTime = Random.Range( 6.0f, 12.0f );
			m_State = STATE.NORMAL_01;
		}
	}
	
	private void ExecNormal01()
	{
		m_WaitTime -= Time.deltaTime;
		if( m_WaitTime <= 0.0f )
		{
			animation.CrossFade( "idle", 0.1f, PlayMode.StopAll );
			m_WaitTime = Random.Range( 6.0f, 12.0f );
			m_State = STATE.NORMAL_00;
		}
	}

	private void ExecCatchHide()
	{
		// Counts down from 1 after a finished appearance, so the insect shrinks to zero in one
		// second.
		m_SizeTime -= Time.deltaTime;
		if( m_SizeTime <= 0.0f )
		{
			m_SizeTime = 0.0f;
		}
		m_Size = Vector3.Lerp( Vector3.zero, m_SizeMax, m_SizeTime );
		transform.localScale = m_Size;

		if( m_SizeTime <= 0.0f )
		{
			// Detaching frees the spot for another insect and leaves transform.parent null, which
			// ExecLeaving checks to keep following the head.
			transform.parent = null;
			m_LocateObject.active = false;
			m_SizeTime = 0.0f;
			m_State = STATE.CATCH_HIDE_WAIT;
		}
	}

	private void PlayerPositionApply()
	{
		// Uses the player's head bone and the unit vector toward the main camera; the insect faces
		// the camera and sits 0.1 units in front of the head, in world space because it has no
		// parent.
		KumaControl player = sGameManager.GetPlayer();
		//目線の高さ
		Vector3 head_pos = player.GetBoneTransform( KumaControl.BONE.ID_19 ).position;
		Vector3 board_vec = Camera.mainCamera.transform.position - head_pos;
		board_vec.Normalize();
		
		//プレイヤー頭の中央
		transform.rotation = Quaternion.LookRotation( board_vec );
		transform.position = head_pos + board_vec*0.1f;
	}

	private void ExecCatchVisible()
	{
		// Starts from zero left by ExecCatchHide, so the grow-in at the head takes one second.
		m_SizeTime += Time.deltaTime;
		if( m_SizeTime >= 1.0f )
		{
			m_SizeTime = 1.0f;
		}
		m_Size = Vector3.Lerp( Vector3.zero, m_SizeMax, m_SizeTime );
		transform.localScale = m_Size;

		PlayerPositionApply();

		if( m_SizeTime >= 1.0f )
		{
			m_State = STATE.CATCH_VISIBLE_WAIT;
		}
	}

	private void ExecLeaving()
	{
		m_SizeTime -= Time.deltaTime;
		if( m_SizeTime <= 0.0f )
		{
			m_SizeTime = 0.0f;
		}
		m_Size = Vector3.Lerp( Vector3.zero, m_SizeMax, m_SizeTime );
		transform.localScale = m_Size;

		// A caught insect, taken off its spot by ExecCatchHide, keeps following the head while it
		// shrinks away; one never caught shrinks at its spot.
		if( transform.parent == null )
		{
			PlayerPositionApply();
		}

		if( m_SizeTime <= 0.0f )
		{
			m_SizeTime = 0.0f;
			m_State = STATE.RELEASE;
		}
	}

	private void ExecRelease()
	{
		// If the manager refuses, the state stays RELEASE and the call is retried every unpaused
		// frame.
		if( m_InsectManager.Release( m_InsectIndex ) )
		{
			m_LocateObject.active = false;
			m_State = STATE.READY;
			Destroy( this.gameObject );
		}
	}

	/// <summary>
	/// Reads the parameters again by kind; both outputs are zeroed first, so a missing parameter
	/// leaves them at 0 rather than unchanged.
	/// </summary>
	public void GetStatus( ref int exp, ref int money )
	{
		InsectParam param = ParamMan.Get().GetInsectParam( m_InsectKind );

		exp = 0;
		money = 0;
		if( param == null )
		{
			return;
		}

		money = param.SellPrice;
		exp = param.Experience;
	}
}
