/*
 * Drives one stegosaurus as a per-frame state machine. Update runs BaseUpdate, returns while
 * paused, then dispatches on m_State to one Exec method, which does a single step and sets the
 * next state. Once IsInitialize reports true, the creature loops: it picks a random point, walks
 * there on the nav mesh, then waits. ReqPlayerTouch interrupts that loop only while wandering and
 * starts a bark sequence that turns toward the player, cries, may grant a first-touch present, and
 * returns to wandering. Footstep sounds come from animation events added in Awake, which set flags
 * that UpdateAnimationBlend consumes.
 */
using UnityEngine;

public class StegosaurusControl : DinosaurBase
{
	private STATE m_State;
	/// <summary>
	/// Order matters only for READY = 0, the state ParamClear resets to; the sleep states are
	/// entered by no code path.
	/// </summary>
	public enum STATE
	{
		READY			= 0,
		IDLE_LOCK		,
		WANDERING_00	,
		WANDERING_01	,
		WANDERING_02	,
		SLEEP_00		,
		SLEEP_01		,
		SLEEP_02		,
		SLEEP_03		,
		BARKS_00		,
		BARKS_01		,
		BARKS_02		,
		BARKS_03		,
		BARKS_04		,
		BARKS_END		,
		/// <summary>
		/// NUM is a count of states, not a state. Update has no case for it.
		/// </summary>
		NUM				,
	};

	// テクスチャ
	Texture2D	m_Texture1			= null;
	/// <summary>
	/// The texture for material 0 of the obj renderer and the texture for the obj_ita renderer. For
	/// kind 0 both fields hold the same texture.
	/// </summary>
	Texture2D	m_Texture2			= null;
	/// <summary>
	/// ReadyMaterial caches these transforms. ChangeMaterial skips a renderer whose transform is
	/// still null.
	/// </summary>
	Transform	m_TextureTrans1		= null;
	Transform	m_TextureTrans2		= null;
	/// <summary>
	/// Material index 1 of the obj renderer, set only by ReadyMaterial. Init passes it by ref to
	/// ChangeEye, so Init needs a successful Load first.
	/// </summary>
	Material	m_EyeMaterial		= null;

	// 徘徊
	float	m_RepathTime		= 0.0f;
	/// <summary>
	/// m_WaitTime serves two phases: it counts down the pause in WANDERING_02 and counts up turn
	/// progress in BARKS_01. m_RepathTime counts seconds since the current destination was set.
	/// </summary>
	float	m_WaitTime			= 0.0f;
	/// <summary>
	/// Seconds left in the sleep loop, counted down by ExecSleep02.
	/// </summary>
	float	m_SleepTime			= 0.0f;

	// イベント
	bool	m_EvtTriWalkLeft	= false;
	/// <summary>
	/// Animation event callbacks set these flags, and UpdateAnimationBlend clears them together
	/// after one sound. Several events landing in one frame therefore give a single footstep.
	/// </summary>
	bool	m_EvtTriWalkRight	= false;
	bool	m_EvtTriRunLeft		= false;
	bool	m_EvtTriRunRight	= false;

	void Awake()
	{
		// ParamClear runs before the events are added, so the state starts at READY and all flags
		// start false.
		ParamClear();
		RegEvent( "walk", "Event_WalkLeft",		0.2f );
		RegEvent( "walk", "Event_WalkRight",	1.6f );
		RegEvent( "run",  "Event_RunLeft",		0.2f );
		RegEvent( "run",  "Event_RunRight",		1.6f );
	}

	/// <summary>
	/// Adds an event that Unity calls by method name on this object when playback passes time
	/// seconds into the clip. Outside release builds, a time past the clip end (for example 1.6
	/// against a 1.2 second clip) logs an error, but the event is still added.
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
	/// Awake refers to this method only by its name string, so renaming it silently breaks the
	/// footstep link.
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
	/// Calls the base Clear, then resets every field of this class. Setting the state to READY
	/// makes Update wait for IsInitialize again.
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
		m_SleepTime			= 0.0f;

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
	/// Looks up chr_null, then its children obj and obj_ita, then material 1 of obj's renderer. It
	/// returns false at the first missing piece and leaves any fields found before that point set.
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
	/// m_EyeMaterial is set only by ReadyMaterial, which Load calls, so calling Init before Load
	/// passes null to ChangeEye.
	/// </summary>
	override public bool Init()
	{
		// 目
		ChangeEye( ref m_EyeMaterial, EYE.NORMAL );
		return true;
	}

	/// <summary>
	/// Finds the renderers first, then picks textures by kind. Kind 0 puts one texture on both
	/// renderers, while kinds 1 and 2 load a separate texture for obj_ita. For any other kind both
	/// textures stay null, and ChangeMaterial then clears both renderers.
	/// </summary>
	override public bool Load(DinosaurParam.ID kind)
	{
		if( !Property.release ) {
			Debug.Log( "StegosaurusControl Load " + kind );
		}
		// マテリアルを読み込む
		if( !ReadyMaterial() ) {
			return false;
		}
		// ベ）
		if( kind == DinosaurParam.ID.DINOSAUR_STEGOSAURUS_0 ) {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_004/d_004_01", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = m_Texture1;
		}
		// アイ
		if( kind == DinosaurParam.ID.DINOSAUR_STEGOSAURUS_1 ) {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_004/d_004_02_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = Resources.Load( "Model/Dinosaur/d_004/d_004_02_tex_ita", typeof( Texture2D ) ) as Texture2D;
		}
		// ゲン
		if( kind == DinosaurParam.ID.DINOSAUR_STEGOSAURUS_2 ) {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_004/d_004_03_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = Resources.Load( "Model/Dinosaur/d_004/d_004_03_tex_ita", typeof( Texture2D ) ) as Texture2D;
		}
		if( !ChangeMaterial( m_Texture1, m_Texture2 ) ) {
			if( !Property.release ) {
				Debug.LogError( "Error" );
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Sets mainTexture on material 0 of the obj renderer and on the obj_ita renderer's material.
	/// Release passes null here to clear both. A renderer whose transform is still missing is
	/// skipped, and the method returns true in every case.
	/// </summary>
	bool ChangeMaterial( Texture2D tex1, Texture2D tex2 )
	{
		if( !Property.release ) {
			Debug.Log( "ChangeMaterial tex1" + tex1 + " tex2 " + tex2 );
			Debug.Log( "ChangeMaterial m_TextureTrans1" + m_TextureTrans1 + " m_TextureTrans2 " + m_TextureTrans2 );
		}
		if( m_TextureTrans1 ) {
			m_TextureTrans1.renderer.materials[ 0 ].mainTexture = tex1;
		}
		if( m_TextureTrans2 ) {
			m_TextureTrans2.renderer.material.mainTexture = tex2;
		}
		return true;
	}
	
	/// <summary>
	/// Reads the agent's horizontal speed, scales walk and run playback to it, plays at most one
	/// footstep sound for all pending events, then picks a clip. Example: at 2.0 units/s, run plays
	/// at speed 0.5 and walk at about 1.33. Since 2.0 is below the 2.75 midpoint of walk and run
	/// but above 0.1, walk is faded in.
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
			// The sound plays only when IsSndDis accepts this position. The flags are cleared
			// either way, so far-off steps are dropped rather than saved for later.
			if( IsSndDis( transform.position ) ) {
				SoundManager.PlaySE( "SE_25", 0.0f, SoundManager.g_VolumeSE, false );
			}
			m_EvtTriWalkLeft	= false;
			m_EvtTriWalkRight	= false;
			m_EvtTriRunLeft		= false;
			m_EvtTriRunRight	= false;
		}
		
		if( speed > ( walkSpeed + runSpeed ) / 2.0f ) {
			// Run and walk use StopAll, which also stops clips on other layers, while idle uses
			// StopSameLayer.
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
		// BaseUpdate runs before the pause check, so base work continues while paused but the
		// state machine does not advance.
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
		case STATE.SLEEP_00:
			ExecSleep00();
			break;
		case STATE.SLEEP_01:
			ExecSleep01();
			break;
		case STATE.SLEEP_02:
			ExecSleep02();
			break;
		case STATE.SLEEP_03:
			ExecSleep03();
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
	/// Keeps animation matched to the current velocity. No code in this class leaves IDLE_LOCK, and
	/// ReqPlayerTouch refuses touches while in it.
	/// </summary>
	void ExecIdleLock()
	{
		UpdateAnimationBlend();
	}

	/// <summary>
	/// Turns world forward by a random angle about world up and goes 3 to 10 units along it. If the
	/// point is outside the dinosaur area or SetDestination fails, the state stays and a new point
	/// is tried next frame. On success, when the player is within DinoSndDis, Random.Range(0, 10)
	/// yields 0 to 9 and only 0 or 1 pass, a 2 in 10 chance of a cry.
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
		// Moves on when the agent reports zero remaining distance or after 10 seconds on one
		// destination, whichever comes first, then draws a 5 to 10 second pause.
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
	/// Starts the lie-down clip and moves on immediately, so the cross-fade is requested only once.
	/// </summary>
	void ExecSleep00()
	{
		AnimCrossFade( "down", 0.5f, PlayMode.StopSameLayer );
		m_State = STATE.SLEEP_01;
	}

	void ExecSleep01()
	{
		// After the down clip ends, the sleep lasts a fixed 20 seconds.
		if( IsAnimFinish() ) {
			m_SleepTime = Random.Range( 10.0f, 30.0f );
			m_SleepTime = 20.0f;
			AnimCrossFade( "sleep_loop", 0.1f, PlayMode.StopSameLayer );
			m_State = STATE.SLEEP_02;
		}
	}

	void ExecSleep02()
	{
		m_SleepTime -= Time.deltaTime;
		if( m_SleepTime <= 0.0f ) {
			m_SleepTime = 0.0f;
			// The 5 second cross-fade blends the stand clip in slowly from the sleep loop.
			AnimCrossFade( "stand", 5.0f, PlayMode.StopSameLayer );
			m_State = STATE.SLEEP_03;
		}
	}

	void ExecSleep03()
	{
		if( IsAnimFinish() ) {
			m_State = STATE.WANDERING_00;
		}
	}

	/// <summary>
	/// Seconds the turn toward the player takes. m_WaitTime is clamped to this value and passed to
	/// TurnTarget as progress.
	/// </summary>
	const float 	ROT_TIME		= 1.0f;
	
	/// <summary>
	/// Stops agent movement and rotation so that TurnTarget alone controls facing during the bark.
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
	/// If the player is gone, the state jumps to BARKS_END so movement still resumes. Otherwise
	/// m_WaitTime grows by frame time up to ROT_TIME; for example, 0.4 second frames give 0.4, 0.8,
	/// then 1.0. The state advances only when the wait is full and the current clip has finished.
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
	/// Starts the bark clip and cry once and moves on at once, so neither restarts each frame.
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
			// After the bark ends, fades to idle over one second and waits in BARKS_04 for that
			// clip to report finished.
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
	/// Grants TouchPresent only the first time for this dinosaur ID, recording that in Data before
	/// granting. It then restores agent rotation and movement and goes back to choosing a
	/// destination.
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
	/// Called before a bark so that old timers and the agent path do not carry over. Zeroing
	/// m_WaitTime also makes the turn in BARKS_01 start from zero.
	/// </summary>
	void ClearWandering()
	{
		m_RepathTime = 0.0f;
		m_WaitTime = 0.0f;
		NaviMeshClear( true );
	}

	/// <summary>
	/// True only in the three wandering states, so touches during READY, idle lock, sleep or a bark
	/// are refused.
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
	/// Spawns both bark particle prefabs as children of the mouth object at its local origin, so
	/// they move with it, then plays the cry sound. This runs for barks and for random cries while
	/// wandering.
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
		SoundManager.PlaySE( "SE_52", 0.0f, SoundManager.g_VolumeSE, false );
	}
	
	/// <summary>
	/// Changes nothing and returns false unless wandering. Otherwise it clears wandering state, and
	/// the bark sequence begins on the next Update.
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
