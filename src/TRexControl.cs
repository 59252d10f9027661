/*
 * Runs one tyrannosaurus as a per-frame state machine without sleep states. Update dispatches on
 * m_State, and wandering loops through choosing a point, walking to it, and pausing.
 * ReqPlayerTouch switches a wandering creature into a bark that turns toward the player, cries,
 * and then resumes movement. Animation events added in Awake raise footstep flags, which
 * UpdateAnimationBlend turns into at most one sound per frame. Load caches the body renderers and
 * eye material, applies one of four texture pairs, and fails unless both textures loaded.
 */
using UnityEngine;

public class TRexControl : DinosaurBase
{
	/// <summary>
	/// Current step of the state machine. Update runs only the Exec method that matches it.
	/// </summary>
	private STATE m_State;
	public enum STATE
	{
		READY			= 0,
		IDLE_LOCK		,
		WANDERING_00	,
		WANDERING_01	,
		WANDERING_02	,
		BARKS_00		,
		BARKS_01		,
		BARKS_02		,
		BARKS_03		,
		BARKS_04		,
		BARKS_END		,
		NUM				,
	};

	// テクスチャ
	Texture2D	m_Texture1			= null;
	/// <summary>
	/// The texture for material 0 of the obj renderer and the texture for the obj_ita renderer.
	/// Load returns false unless both are set.
	/// </summary>
	Texture2D	m_Texture2			= null;
	Transform	m_TextureTrans1		= null;
	Transform	m_TextureTrans2		= null;
	/// <summary>
	/// Material index 1 of the obj renderer, set only by ReadyMaterial. Init needs a successful
	/// Load first.
	/// </summary>
	Material	m_EyeMaterial		= null;
	
	// 徘徊
	float	m_RepathTime		= 0.0f;
	/// <summary>
	/// m_WaitTime counts down the pause in WANDERING_02 and counts up turn progress in BARKS_01.
	/// m_RepathTime counts seconds on the current destination.
	/// </summary>
	float	m_WaitTime			= 0.0f;
	
	// イベント
	bool	m_EvtTriWalkLeft	= false;
	/// <summary>
	/// Set by the animation event callbacks and cleared together after one footstep sound.
	/// </summary>
	bool	m_EvtTriWalkRight	= false;
	bool	m_EvtTriRunLeft		= false;
	bool	m_EvtTriRunRight	= false;
	
	void Awake()
	{
		ParamClear();
		// Each walk and run cycle gets events at 0.6 and 1.2 seconds into the clip, one per foot.
		RegEvent( "walk", "Event_WalkLeft", 0.6f );
		RegEvent( "walk", "Event_WalkRight", 1.2f );
		RegEvent( "run",  "Event_RunLeft", 0.6f );
		RegEvent( "run",  "Event_RunRight", 1.2f );
	}

	/// <summary>
	/// Adds an event that Unity calls by method name when playback passes time. Outside release
	/// builds, a time past the clip length logs an error, but the event is still added.
	/// </summary>
	bool RegEvent( string anim, string func, float time )
	{
		AnimationEvent evt = new AnimationEvent();
		if( evt == null ) {
			return false;
		}
		if( !Property.release ) {
			if( animation[anim].clip.length < time) {
				Debug.LogError( "RegEvent Error Over Time!!!! animation " + anim + " length " + animation[anim].clip.length + " time " + time );
			} else {
				Debug.Log( "RegEvent " + transform + "  animation " + anim + " time " + animation[anim].clip.length + " time " + time );
			}
		}
		evt.time = time;
		evt.functionName = func;
		animation[anim].clip.AddEvent(evt);
		return true;
	}
	/// <summary>
	/// Awake refers to this method only by its name string, so renaming it breaks the link.
	/// </summary>
	void Event_WalkLeft(AnimationEvent evt)
	{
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

	/// <summary>
	/// Resets the base through Clear and every field here, returning the state to READY.
	/// </summary>
	void ParamClear()
	{
		Clear();
		m_State				= STATE.READY;
		m_Texture1			= null;
		m_Texture2			= null;
		m_TextureTrans1		= null;
		m_TextureTrans2		= null;
		m_EyeMaterial		= null;
		m_RepathTime		= 0.0f;
		m_WaitTime			= 0.0f;
		
		// イベント
		m_EvtTriWalkLeft	= false;
		m_EvtTriWalkRight	= false;
		m_EvtTriRunLeft		= false;
		m_EvtTriRunRight	= false;

	}

	/// <summary>
	/// Removes the textures from both renderers before dropping the references and destroying the
	/// game object.
	/// </summary>
	override public bool Release()
	{
		ChangeMaterial( null, null );
		if( m_Texture1 ) {
			m_Texture1 = null;
		}
		if( m_Texture2 ) {
			m_Texture2 = null;
		}
		Destroy( gameObject );
		return true;
	}

	/// <summary>
	/// Returns false at the first missing transform or material, leaving any fields found before
	/// that point set.
	/// </summary>
	bool ReadyMaterial()
	{
		Transform trans = null;
		trans = gameObject.transform.Find( "chr_null" );
		if( !trans ) { return false; }
		m_TextureTrans1 = trans.FindChild( "obj" );
		if( !m_TextureTrans1 ) { return false; }
		m_TextureTrans2 = trans.FindChild( "obj_ita" );
		if( !m_TextureTrans2 ) { return false; }
		m_EyeMaterial = m_TextureTrans1.renderer.materials[ 1 ];
		if( !m_EyeMaterial ) { return false; }
		return true;
	}

	/// <summary>
	/// Depends on m_EyeMaterial from ReadyMaterial, which runs only inside Load.
	/// </summary>
	override public bool Init()
	{
		// 目
		ChangeEye( ref m_EyeMaterial, EYE.NORMAL );
		return true;
	}

	/// <summary>
	/// Finds the renderers, then picks a texture pair by kind. Each of the four kinds loads its own
	/// body and obj_ita texture. An unknown kind, or a path that fails to load, leaves a texture
	/// null, and the method then returns false without touching the renderers.
	/// </summary>
	override public bool Load(DinosaurParam.ID kind)
	{
		if( !Property.release ) {
		Debug.Log( "TRexControl Load " + kind );
		}
		// マテリアルを読み込む
		if( !ReadyMaterial() ) {
			return false;
		}
		// ベ）
        if (kind == DinosaurParam.ID.DINOSAUR_TREX_0)
        {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_001/d_001_01_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = Resources.Load( "Model/Dinosaur/d_001/d_001_01_ita_tex", typeof( Texture2D ) ) as Texture2D;
        }
        // アイ
        if (kind == DinosaurParam.ID.DINOSAUR_TREX_1)
        {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_001/d_001_02_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = Resources.Load( "Model/Dinosaur/d_001/d_001_02_ita_tex", typeof( Texture2D ) ) as Texture2D;
        }
        // ゲン
        if (kind == DinosaurParam.ID.DINOSAUR_TREX_2)
        {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_001/d_001_03_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = Resources.Load( "Model/Dinosaur/d_001/d_001_03_ita_tex", typeof( Texture2D ) ) as Texture2D;
        }
        // キョー
        if (kind == DinosaurParam.ID.DINOSAUR_TREX_3)
        {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_001/d_001_04_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = Resources.Load( "Model/Dinosaur/d_001/d_001_04_ita_tex", typeof( Texture2D ) ) as Texture2D;
        }
		if( m_Texture1 && m_Texture2 ) {
			if( !ChangeMaterial( m_Texture1, m_Texture2 ) ) {
				if( !Property.release ) {
					Debug.LogError( "Error" );
				}
				return false;
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Sets mainTexture on material 0 of obj and on the obj_ita material, and skips missing
	/// transforms. Null clears a texture, and the result is always true.
	/// </summary>
	bool ChangeMaterial( Texture2D tex1, Texture2D tex2 )
	{
		if( m_TextureTrans1 ) {
			m_TextureTrans1.renderer.materials[ 0 ].mainTexture = tex1;
		}
		if( m_TextureTrans2 ) {
			m_TextureTrans2.renderer.material.mainTexture = tex2;
		}
		return true;
	}
	
	/// <summary>
	/// Scales walk and run playback to horizontal agent speed, plays at most one footstep per
	/// frame, and picks a clip. Example: at 3.0 units/s, run plays at 0.75 and walk at 2.0, and
	/// since 3.0 exceeds the 2.75 midpoint, run fades in.
	/// </summary>
	void UpdateAnimationBlend()
	{
		const float walkSpeed = 1.5f;
		const float runSpeed  = 4.0f;
		const float idleSpeed = 0.1f;
		
		// 移動速度を元にアニメーションブレンディング
		Vector3 velocityXZ = new Vector3 ( m_NaviMeshAgent.velocity.x, 0, m_NaviMeshAgent.velocity.z );
		float speed    = velocityXZ.magnitude;
		animation["run" ].speed = speed / runSpeed;
		animation["walk"].speed = speed / walkSpeed;
		if( m_EvtTriWalkLeft || m_EvtTriWalkRight || m_EvtTriRunLeft || m_EvtTriRunRight ) {
			// Flags are cleared even when IsSndDis rejects the position, so distant steps make no
			// later sound.
			if( IsSndDis( transform.position ) ) {
				SoundManager.PlaySE( "SE_23", 0.0f, SoundManager.g_VolumeSE, false );
			}
			m_EvtTriWalkLeft	= false;
			m_EvtTriWalkRight	= false;
			m_EvtTriRunLeft		= false;
			m_EvtTriRunRight	= false;
		}
		
		if( speed > ( walkSpeed + runSpeed ) / 2.0f ) {
			AnimCrossFade( "run", 0.1f, PlayMode.StopAll );
		} else {
			if( speed > idleSpeed ) {
				AnimCrossFade( "walk", 0.1f, PlayMode.StopAll );
			} else {
				AnimCrossFade( "idle", 0.1f, PlayMode.StopSameLayer );
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// BaseUpdate runs even while paused, but states advance only when not paused.
		BaseUpdate();
		if( IsPause() ) {
			return;
		}
		switch( m_State )
		{
		case STATE.READY:
			if( IsInitialize() ) {
				m_State = STATE.WANDERING_00;
			}
			break;
		case STATE.IDLE_LOCK:
			ExecIdleLock();
			break;
		case STATE.WANDERING_00:
			ExecWandering00();
			break;
		case STATE.WANDERING_01:
			ExecWandering01();
			break;
		case STATE.WANDERING_02:
			ExecWandering02();
			break;
		case STATE.BARKS_00:
			ExecBarks00();
			break;
		case STATE.BARKS_01:
			ExecBarks01();
			break;
		case STATE.BARKS_02:
			ExecBarks02();
			break;
		case STATE.BARKS_03:
			ExecBarks03();
			break;
		case STATE.BARKS_04:
			ExecBarks04();
			break;
		case STATE.BARKS_END:
			ExecBarksEnd();
			break;
		}
	}
	
	/// <summary>
	/// Only animation blending runs here. No code in this class leaves IDLE_LOCK.
	/// </summary>
	void ExecIdleLock()
	{
		UpdateAnimationBlend();
	}

	/// <summary>
	/// Aims 3 to 10 units along a randomly rotated world forward. If the point is outside the area
	/// or SetDestination fails, the method retries next frame. On success, a player within
	/// DinoSndDis hears a cry when Random.Range(0, 10) gives 0 or 1.
	/// </summary>
	void ExecWandering00()
	{
		UpdateAnimationBlend();
		// 次の目的地
		Quaternion toQ = Quaternion.AngleAxis( Random.Range( 0.0f, 360.0f ), GetWorldUpper() );
		Vector3 toV = GetWorldForward();
		Vector3 toRotV = toQ * toV;
		Vector3 newPos = toRotV * Random.Range( 3.0f, 10.0f ) + transform.position;
		if( !IsDinosaurArea( newPos ) ) {
			return;
		}
		if( m_NaviMeshAgent.SetDestination( newPos ) ) {
			// サウンド
			KumaControl player = sGameManager.GetPlayer();
			float dist = Vector3.Distance( player.transform.position, transform.position );
			if( dist <= ParamMan.Get().DinoSndDis && Random.Range( 0, 10 ) <= 1 ) {
				PlaySoundCry();
			}
			m_State = STATE.WANDERING_01;
		}
	}

	void ExecWandering01()
	{
		UpdateAnimationBlend();
		// 目的地に到着したか又は再計算時間が経過した
		m_RepathTime += Time.deltaTime;
		// Moves on after arrival or 10 seconds on one path, then draws a 5 to 10 second pause.
		if( m_NaviMeshAgent.remainingDistance <= 0.0f || m_RepathTime >= 10.0f ) {
			m_RepathTime = 0.0f;
			m_WaitTime = Random.Range( 5.0f, 10.0f );
			m_State = STATE.WANDERING_02;
		}
	}

	void ExecWandering02()
	{
		UpdateAnimationBlend();
		// 次の目的地を決めるまで待機
		m_WaitTime -= Time.deltaTime;
		if( m_WaitTime <= 0.0f ) {
			// 次の目的地を決めに行く
			m_WaitTime = 0.0f;
			m_State = STATE.WANDERING_00;
		}
	}

	/// <summary>
	/// Turn duration in seconds, used as the cap for m_WaitTime in BARKS_01.
	/// </summary>
	const float 	ROT_TIME		= 1.0f;

	/// <summary>
	/// Stops agent movement and rotation so TurnTarget alone controls facing.
	/// </summary>
	void ExecBarks00()
	{
		// NaviMeshによる移動を不許可
		SetUpdateRotation( false );
		NaviMeshStop();
		
		AnimCrossFade( "idle", 0.1f, PlayMode.StopSameLayer );
		m_State = STATE.BARKS_01;
	}
	
	/// <summary>
	/// A missing player skips to BARKS_END so movement resumes. Otherwise turn progress grows by
	/// frame time up to ROT_TIME, and the state advances once progress is full and the clip has
	/// finished.
	/// </summary>
	void ExecBarks01()
	{
		// プレイヤをロスト
		KumaControl player = sGameManager.GetPlayer();
		if( !player ) {
			m_State = STATE.BARKS_END;
			return;
		}
		
		// プレイヤ方向へ回る
		m_WaitTime += Time.deltaTime;
		if( m_WaitTime >= ROT_TIME ) {
			m_WaitTime = ROT_TIME;
		}
		TurnTarget( player.transform.position, transform.position, m_WaitTime );
		if( m_WaitTime >= ROT_TIME && IsAnimFinish() ) {
			m_WaitTime = 0.0f;
			m_State = STATE.BARKS_02;
		}
	}
	
	/// <summary>
	/// Plays the bark clip and cry once, then leaves so they do not restart.
	/// </summary>
	void ExecBarks02()
	{
		AnimCrossFade( "barks", 0.1f, PlayMode.StopSameLayer );
		PlaySoundCry();
		m_State = STATE.BARKS_03;
	}

	void ExecBarks03()
	{
		if( IsAnimFinish() ) {
			// Fades to idle over one second after the bark ends, and BARKS_04 waits for that clip
			// to finish.
			AnimCrossFade( "idle", 1.0f, PlayMode.StopSameLayer );
			m_State = STATE.BARKS_04;
		}
	}

	void ExecBarks04()
	{
		if( IsAnimFinish() ) {
			m_State = STATE.BARKS_END;
		}
	}

	/// <summary>
	/// Grants TouchPresent only on the first bark for this dinosaur ID, then restores agent
	/// rotation and movement.
	/// </summary>
	void ExecBarksEnd()
	{
		// 初触りならどうぐくれとく
		if( Data.GetFirstBarks( GetDinosaurID() ) == 0 ) {
			Data.SetFirstBarks( GetDinosaurID() );
			TouchPresent();
		}
		// NaviMeshによる移動を許可
		SetUpdateRotation( true );
		NaviMeshResume( true );
		m_State = STATE.WANDERING_00;
	}

	/// <summary>
	/// Resets both timers and the agent path before a bark, so the turn starts from zero.
	/// </summary>
	void ClearWandering()
	{
		m_RepathTime = 0.0f;
		m_WaitTime = 0.0f;
		NaviMeshClear( true );
	}

	/// <summary>
	/// True only while wandering, so touches are refused in READY, idle lock or mid-bark.
	/// </summary>
	bool IsReady()
	{
		if( m_State == STATE.WANDERING_00 ||
		    m_State == STATE.WANDERING_01 || 
		    m_State == STATE.WANDERING_02 ) {
			return true;
		}
		return false;
	}

	override public void SetIdleLock()
	{
		m_State = STATE.IDLE_LOCK;
	}

	/// <summary>
	/// Attaches both bark particle instances to the mouth object at its origin, then plays the cry
	/// sound.
	/// </summary>
	override public void PlaySoundCry()
	{
		{
			GameObject go = (GameObject)Instantiate( g_BarksParticle1 );
			if( go != null ) {
				go.transform.parent = g_MouthObject.transform;
				go.transform.localPosition = Vector3.zero;
			}
		}
		{
			GameObject go = (GameObject)Instantiate( g_BarksParticle2 );
			if( go != null ) {
				go.transform.parent = g_MouthObject.transform;
				go.transform.localPosition = Vector3.zero;
			}
		}
		SoundManager.PlaySE( "SE_49", 0.0f, SoundManager.g_VolumeSE, false );
	}

	/// <summary>
	/// Returns false unless wandering. Otherwise it clears wandering state and queues the bark for
	/// the next Update.
	/// </summary>
	override public bool ReqPlayerTouch()
	{
		if( !IsReady() ) {
			return false;
		}
		ClearWandering();
		m_State = STATE.BARKS_00;
		return true;
	}
}
