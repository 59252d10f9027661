/*
 * Runs a pteranodon as a per-frame state machine on top of the navigation and animation helpers.
 * It wanders to random nearby points, pauses, sometimes takes off, glides a random number of times
 * with the agent switched off, and lands again. A player touch during wandering switches it to a
 * bark sequence that stops navigation, turns toward the player, plays a cry and then resumes.
 * Animation events registered in Awake set flags that the per-frame code consumes for footsteps
 * and glides. Load picks textures by kind after ReadyMaterial has found the renderers, and Release
 * clears them and destroys the object.
 */
using UnityEngine;

public class PteranodonControl : DinosaurBase
{
	/////////////////
	//  定数 ENUM  //
	/////////////////
	public enum STATE
	{
		READY,
		IDLE_LOCK,

		WANDERING_00,
		WANDERING_01,
		WANDERING_02,
		TAKE_OFF,
		FLYING,
		LANDING,

		BARKS_00,
		BARKS_01,
		BARKS_02,
		BARKS_03,
		BARKS_04,
		BARKS_END,

		NUM,
	};

	////////////////
	//  メンバー  //
	////////////////
	private STATE 		m_State;								// 自身の管理ステイト

	private Texture2D 	m_Texture1;								// テクスチャマネージャ
	private Texture2D	m_Texture2;								// テクスチャマネージャ
	/// <summary>
	/// Renderers found by ReadyMaterial; ChangeMaterial skips either one that is null.
	/// </summary>
	private Transform	m_TextureTrans1;
	private Transform	m_TextureTrans2;
	private Material 	m_EyeMaterial;							// 目のマテリアル

	/// <summary>
	/// Seconds spent walking toward the current wander point, used in WANDERING_01.
	/// </summary>
	private float		m_RepathTime;							// リパス用
	/// <summary>
	/// Shared by two phases: it counts down the pause in WANDERING_02 and serves as the 0 to 1 turn
	/// factor in BARKS_01. ClearWandering zeroes it so the bark turn starts from 0.
	/// </summary>
	private float		m_WaitTime;								// 技や動きを行う時の調整用
	private Transform 	m_TransShadow = null;					// 影

	/// <summary>
	/// Glides left before landing is considered; set to 2, 3 or 4 on take-off.
	/// </summary>
	private int			m_FlyingCount;							// 滑空回数
	/// <summary>
	/// Handle of the take-off and landing sound so that the next state can stop it; 0 means none.
	/// </summary>
	private int			m_hSound;								// 再生中のSEハンドル

	// アニメーション用イベント
	private bool 		m_EvtTriWalkLeft;							// イベント用
	/// <summary>
	/// Raised by animation event callbacks and cleared by the code that reacts to them, so each
	/// event is handled once.
	/// </summary>
	private bool 		m_EvtTriWalkRight;							// イベント用
	private bool 		m_EvtTriRunLeft;							// イベント用
	private bool 		m_EvtTriRunRight;							// イベント用
	private bool 		m_EvtTriFlying;								// イベント用


	//-------------------------------------------------------------------
	// Monobehaviour 特殊メソッド
	//-------------------------------------------------------------------

	//--------------------------------
	// 初期化初期化処理
	//--------------------------------
	void Awake () {
		// State is reset first, then the event callbacks are added to the walk, run and flying
		// clips at the given times in seconds.
		ParamClear();

		RegEvent( "walk",	"Event_WalkLeft",	0.6f );
		RegEvent( "walk",	"Event_WalkRight",	1.2f );
		RegEvent( "run",	"Event_RunLeft",	0.6f );
		RegEvent( "run",	"Event_RunRight",	1.2f );
		RegEvent( "flying",	"Event_Flying",		3.36f );
	}

	//--------------------------------
	// イベントの登録
	// anim		アニメーションの名称
	// func		コールバック関数名
	// time		送出する時間
	//--------------------------------
	bool RegEvent( string anim, string func, float time ){
		AnimationEvent ev = new AnimationEvent();
		if( ev == null ){ return false; }

		// In non-release builds, an event time beyond the clip length is reported as an error.
		if ( Property.release == false ) {
			if ( animation[anim].clip.length < time ) {
				Debug.LogError( "RegEvent Error Over Time!!!! animation " + anim + " length " + animation[anim].clip.length + " time " + time );
			} else {
				Debug.Log( "RegEvent " + this.transform + "  animation " + anim + " time " + animation[anim].clip.length + " time " + time );
			}
		}
		
		ev.time = time;
		ev.functionName = func;
		animation[anim].clip.AddEvent( ev );
	
		return true;
	}
	
	//--------------------------------
	// アニメーションイベント：左足地面ついたとき
	//--------------------------------
	void Event_WalkLeft( AnimationEvent evt ){
		m_EvtTriWalkLeft = true;
	}
	
	//--------------------------------
	// アニメーションイベント：右足地面ついたとき
	//--------------------------------
	void Event_WalkRight( AnimationEvent evt ){
		m_EvtTriWalkRight = true;
	}
	
	//--------------------------------
	// アニメーションイベント：左足地面ついたとき
	//--------------------------------
	void Event_RunLeft( AnimationEvent evt ){
		m_EvtTriRunLeft = true;
	}
	
	//--------------------------------
	// アニメーションイベント：右足地面ついたとき
	//--------------------------------
	void Event_RunRight( AnimationEvent evt ){
		m_EvtTriRunRight = true;
	}

	//--------------------------------
	// アニメーションイベント：flyingで滑空したとき
	//--------------------------------
	void Event_Flying( AnimationEvent evt ){
		m_EvtTriFlying = true;
	}


	//-------------------------------------------------------------------
	// public メソッド
	//-------------------------------------------------------------------
	//--------------------------------
	// パラメーターのクリア
	//--------------------------------
	private void ParamClear() {
		// NavMeshBase初期化
		Clear();

		// READY waits for IsInitialize before wandering begins.
		m_State = STATE.READY;
		m_Texture1 = null;
		m_Texture2 = null;
		m_TextureTrans1 = null;
		m_TextureTrans2 = null;
		m_EyeMaterial = null;
		m_RepathTime = 0f;
		m_WaitTime = 0f;
		m_TransShadow = null;

		m_FlyingCount = 0;
		m_hSound = 0;

		m_EvtTriWalkLeft = false;
		m_EvtTriWalkRight = false;
		m_EvtTriRunLeft = false;
		m_EvtTriRunRight = false;
		m_EvtTriFlying = false;
	}

	//--------------------------------
	// 放棄
	// return	成功したかどうか
	//--------------------------------
	public override bool Release() {

		// テクスチャ入れ替え
		ChangeMaterial( null, null );

		// テクスチャ破棄
		if ( m_Texture1 ) { m_Texture1 = null; }
		if ( m_Texture2 ) { m_Texture2 = null; }

		// ゲームオブジェクトを削除
 		Object.Destroy( gameObject );
		
		// SEの停止
		if ( m_hSound != 0 ) {
			SoundManager.StopSE( m_hSound );
			m_hSound = 0;
		}

		return true;
	}

	//--------------------------------
	// マテリアル絡みの設定
	//--------------------------------
	bool ReadyMaterial() {
		// chr_null の下
		Transform _tempTrans = null;

		// The renderers are expected at chr_null/fry/obj and chr_null/fry/obj_ita; any missing
		// node makes Load fail.
		_tempTrans = this.gameObject.transform.Find( "chr_null" );
		if ( !_tempTrans ) { return false; }

		_tempTrans = _tempTrans.transform.Find( "fry" );
		if ( !_tempTrans ) { return false; }

		// 中に入っているテクスチャオブジェクトのトランスフォーム取得
		m_TextureTrans1 = _tempTrans.FindChild( "obj" );// ピンクテクスチャ
		if ( !m_TextureTrans1 ) { return false; }

		m_TextureTrans2 = _tempTrans.FindChild( "obj_ita" );// イタリ～テクスチャ
		if ( !m_TextureTrans2 ) { return false; }

		// 目のマテリアルを取得
		m_EyeMaterial = m_TextureTrans1.renderer.materials[1];
		// The eye is the second material on the obj renderer.
		if ( !m_EyeMaterial ) { return false; }

		return true;
	}

	//--------------------------------
	// 初期化設定
	// return	ロード成功したかどうか
	//--------------------------------
	public override bool Init() {
		// 目の状態の指定
		ChangeEye( ref m_EyeMaterial, EYE.NORMAL );

		// The shadow under chr_null is hidden during flight and shown again on landing.
		Transform _tempTrans = transform.FindChild( "chr_null" );
		m_TransShadow = _tempTrans.FindChild( "Shadow" );

		return true;
	}

	//--------------------------------
	// ローティング用
	// kind		恐竜の種類
	// return	ロード成功したかどうか
	//--------------------------------
	public override bool Load( DinosaurParam.ID kind ) {

		if ( Property.release == false ) {
			Debug.Log( "PteranodonControl Load " + kind );
		}

		// 動的参照
		if ( !ReadyMaterial() ) { return false; }

		// 種類によってテクスチャの差し替え

		if( kind == DinosaurParam.ID.DINOSAUR_PTERANODON_0 ) {
			// ピンク種と青種
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_005/d005_01_tex", typeof( Texture2D ) ) as Texture2D;
			// Kind 0 uses separate textures for the two renderers.
			m_Texture2 = Resources.Load( "Model/Dinosaur/d_005/d005_01_tex_ita", typeof( Texture2D ) ) as Texture2D;
		}
		// Kinds 1 and 2 put a single texture on both renderers; other kinds leave both null.
		if( kind == DinosaurParam.ID.DINOSAUR_PTERANODON_1 ) {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_005/d_005_02_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = m_Texture1;
		}
		if( kind == DinosaurParam.ID.DINOSAUR_PTERANODON_2 ) {
			m_Texture1 = Resources.Load( "Model/Dinosaur/d_005/d_005_03_tex", typeof( Texture2D ) ) as Texture2D;
			m_Texture2 = m_Texture1;
		}

		// ChangeMaterial always returns true as written, so this branch is not reached.
		if ( !ChangeMaterial( m_Texture1, m_Texture2 ) ) {
			if ( Property.release == false ) {
				Debug.LogError( "Error" );
			}
			return false;
		}

		return true;
	}

	//--------------------------------
	// マテリアルの差し替え
	// tex1		テクスチャ１
	// tex2		テクスチャ２
	// return	処理が完了したかどうか
	//--------------------------------
	private bool ChangeMaterial( Texture2D tex1, Texture2D tex2 ) {
		// The first renderer's first material and the second renderer's material receive the
		// textures; Release passes nulls to clear them.
		if ( m_TextureTrans1 ) {
			m_TextureTrans1.renderer.materials[0].mainTexture = tex1;
		}
		if ( m_TextureTrans2 ) {
			m_TextureTrans2.renderer.material.mainTexture = tex2;
		}

		return true;
	}

	//--------------------------------
	// 移動速度でブレンド
	//--------------------------------
	void UpdateAnimationBlend() {
		float speed_walk = 1.5f;
		float speed_run  = 4.0f;
		float speed_min = 0.1f;
		// Vertical velocity is dropped so that only horizontal movement drives the blend.
		Vector3 vel = new Vector3( m_NaviMeshAgent.velocity.x, 0f, m_NaviMeshAgent.velocity.z );
		float velmag = vel.magnitude;

		// アニメーション速度
		animation["run"].speed = velmag / speed_run;
		animation["walk"].speed = velmag / speed_walk;

		// 足音
		if ( m_EvtTriWalkLeft || m_EvtTriWalkRight || m_EvtTriRunLeft || m_EvtTriRunRight ) {
			// Any foot event plays one footstep sound if the player or camera is close enough; all
			// four flags are cleared either way.
			if ( IsSndDis( transform.position ) ) {
				SoundManager.PlaySE( "SE_26", 0f, SoundManager.g_VolumeSE, false );
			}
			m_EvtTriWalkLeft = false;
			m_EvtTriWalkRight = false;
			m_EvtTriRunLeft = false;
			m_EvtTriRunRight = false;
		}
		
		// Same 2.75 and 0.1 thresholds as CommonMoveBlend, but with 0.1 second fades.
		if ( velmag > ( speed_walk + speed_run ) / 2 ) {
			AnimCrossFade( "run", 0.1f, PlayMode.StopSameLayer );
		} else if ( velmag > speed_min ) {
			AnimCrossFade( "walk", 0.1f, PlayMode.StopSameLayer );
		} else {
			AnimCrossFade( "idle", 0.1f, PlayMode.StopAll );
		}
	}
	
	//-------------------------------------------------------------------
	// MonoBehavior メソッド
	//-------------------------------------------------------------------
	//--------------------------------
	// 更新処理
	//--------------------------------
	void Update () {
		BaseUpdate();

		// BaseUpdate runs even while paused; only the state machine is skipped.
		if ( IsPause() ) { return; }

		switch ( m_State ) {
		// READY moves to wandering once initialization reports done.
		case STATE.READY: if ( IsInitialize() ) { m_State = STATE.WANDERING_00; } break;
		case STATE.IDLE_LOCK: ExecIdleLock(); break;
		case STATE.WANDERING_00: ExecWandering00(); break;
		case STATE.WANDERING_01: ExecWandering01(); break;
		case STATE.WANDERING_02: ExecWandering02(); break;
		case STATE.TAKE_OFF: ExecTakeOff(); break;
		case STATE.FLYING: ExecFlying(); break;
		case STATE.LANDING: ExecLanding(); break;

		// Barks
		case STATE.BARKS_00: ExecBarks00(); break;
		case STATE.BARKS_01: ExecBarks01(); break;
		case STATE.BARKS_02: ExecBarks02(); break;
		case STATE.BARKS_03: ExecBarks03(); break;
		case STATE.BARKS_04: ExecBarks04(); break;
		case STATE.BARKS_END: ExecBarksEnd(); break;
		}
	}


	//-------------------------------------------------------------------
	// private メソッド
	//-------------------------------------------------------------------

	//--------------------------------
	// IDLE_LOCKの処理
	//--------------------------------
	void ExecIdleLock() {
		UpdateAnimationBlend();
	}

	//--------------------------------
	// WANDERING_00の処理
	//--------------------------------
	void ExecWandering00() {
		UpdateAnimationBlend();

		// ウロウロ徘徊
		Vector3 vec = GetWorldForward();
		// Picks a random direction around the current up vector and a distance of 3 to 10 units
		// from here.
		Quaternion qua = Quaternion.AngleAxis( Random.Range(0.0f, 360.0f ) , GetWorldUpper() );
		Vector3 cros = qua * vec;
		Vector3 pos = cros * Random.Range( 3.0f, 10.0f ) + transform.position;

		// A point outside the allowed area is discarded, and a new one is tried on the next frame.
		if ( IsDinosaurArea( pos ) == false ) {
			return;
		}

		// 目標セット
		if ( m_NaviMeshAgent.SetDestination( pos ) ) {
			// The state advances only if the agent accepts the destination.
			m_State = STATE.WANDERING_01;
		}
	}

	//--------------------------------
	// WANDERING_01の処理
	//--------------------------------
	void ExecWandering01() {
		UpdateAnimationBlend();

		// 止まるタイマーの処理
		m_RepathTime += Time.deltaTime;
		// Gives up after 10 seconds of walking even if the target is not reached; the timer
		// restarts with each walk.
		if ( m_NaviMeshAgent.remainingDistance <= 0.0f || m_RepathTime >= 10.0f ) {
			m_RepathTime = 0.0f;
			// After arriving or timing out, the pteranodon pauses for 5 to 10 seconds.
			m_WaitTime = Random.Range( 5.0f, 10.0f );
			m_State = STATE.WANDERING_02;
		}
	}

	//--------------------------------
	// WANDERING_02の処理
	//--------------------------------
	void ExecWandering02() {
		// ランダムで飛んだりする
		UpdateAnimationBlend();
		// 止まるタイマーの処理
		m_WaitTime -= Time.deltaTime;

		if( m_WaitTime <= 0.0f ) {
			m_WaitTime = 0.0f;

			// Integer Random.Range excludes 10, so values 0 to 9 give a 3 in 10 chance of taking
			// off; otherwise it wanders again.
			if ( Random.Range( 0, 10 ) <= 2 ) {
				m_TransShadow.gameObject.active = false;
				// The integer range excludes 5, so the bird glides 2 to 4 times.
				m_FlyingCount = Random.Range( 2, 5 );
				AnimCrossFade( "takeoff", 0.1f, PlayMode.StopAll );

				if ( IsSndDis( transform.position ) ) {
					m_hSound = SoundManager.PlaySE( "SE_27", 0f, SoundManager.g_VolumeSE, true );
				}

				// 上昇へ
				m_State = STATE.TAKE_OFF;
			} else {
				// 歩く
				m_State = STATE.WANDERING_00;
			}
		}
	}

	//--------------------------------
	// TAKE_OFFの処理
	//--------------------------------
	void ExecTakeOff() {
		
		// When the take-off clip has played through, its sound stops, the flying loop starts and
		// the agent is switched off for the flight.
		if ( IsAnimFinish() ) {
			SoundManager.StopSE( m_hSound );

			AnimCrossFade( "flying", 0.1f, PlayMode.StopAll );
			SetNavEnable( false );

			m_State = STATE.FLYING;
		}
	}

	//--------------------------------
	// FLYINGの処理
	//--------------------------------
	void ExecFlying() {
		// Each glide event uses up one glide and plays the cry unless the count has just reached
		// zero.
		if ( m_EvtTriFlying ) {
			m_EvtTriFlying = false;
			-- m_FlyingCount;

			if ( m_FlyingCount !=0 ) {
				PlaySoundCry();
			}

			// 回数終わり
			if ( m_FlyingCount <= 0 ) {
				// Later glides take the count to -1 before it is reset here, so the cry plays on
				// those glides and the landing check repeats.
				m_FlyingCount =0 ;// 保険

				// プレイヤーの距離が一定たったら近づいて降りる
				KumaControl player = sGameManager.GetPlayer();
				if ( player != null ) {
					float dis = Vector3.Distance( player.transform.position, transform.position );
					// Landing starts only when the player is at least 10 units away; otherwise, or
					// with no player, the flight continues.
					if ( dis >= 10.0f ) {

						m_TransShadow.gameObject.active = true;

						AnimCrossFade( "landing", 0.1f, PlayMode.StopAll );

						if ( IsSndDis( transform.position ) ) {
							m_hSound = SoundManager.PlaySE( "SE_27", 0f, SoundManager.g_VolumeSE, true );
						}

						// 近づき
						m_State = STATE.LANDING;
					}
				}
			}
		}
	}

	//--------------------------------
	// LANDINGの処理
	//--------------------------------
	void ExecLanding() {
		// When the landing clip finishes, the agent is switched back on before wandering resumes.
		if ( IsAnimFinish() ) {
			SetNavEnable( true );
			SoundManager.StopSE( m_hSound );

			// 歩き
			m_State = STATE.WANDERING_00;
		}
	}

	//--------------------------------
	// BARKSの処理
	//--------------------------------
	void ExecBarks00() {
		// プレイヤーに体の向きを合わせる
		SetUpdateRotation( false );
		// Adds one navigation lock, which ExecBarksEnd releases. The rotation request makes the
		// held yaw from TurnTarget drive the body while stopped.
		NaviMeshStop();
		AnimCrossFade( "idle", 0.1f, PlayMode.StopAll );

		m_State = STATE.BARKS_01;
	}
	void ExecBarks01() {
		KumaControl player = sGameManager.GetPlayer();
		// Without a player it skips to the end, which still releases the lock.
		if ( !player ) {
			m_State = STATE.BARKS_END;
			return;
		}
		// 向き合う.
		m_WaitTime += Time.deltaTime;
		// m_WaitTime rises from 0 to 1 over about a second and serves as the turn blend toward the
		// player.
		if ( m_WaitTime >= 1.0f ) {
			m_WaitTime = 1.0f;
		}
		TurnTarget( player.transform.position, transform.position, m_WaitTime );
		// Both the completed turn and the end of the idle clip are needed before barking.
		if ( m_WaitTime >= 1.0f  && IsAnimFinish() ) {
			// 待機アニメーション終わり
			m_WaitTime = 0.0f;
			m_State = STATE.BARKS_02;
		}
	}
	void ExecBarks02() {
		// Starts the bark clip and cry once, then waits in BARKS_03.
		AnimCrossFade( "barks", 0.1f, PlayMode.StopAll );
		PlaySoundCry();
		m_State = STATE.BARKS_03;
	}
	void ExecBarks03() {
		if ( IsAnimFinish() ) {
			// After barking, it fades to idle over 1 second and waits for that idle pass to end.
			AnimCrossFade( "idle", 1.0f, PlayMode.StopAll );
			m_State = STATE.BARKS_04;
		}
	}
	void ExecBarks04() {
		if ( IsAnimFinish() ) {
			m_State = STATE.BARKS_END;
		}
	}
	void ExecBarksEnd() {
		// A present is given only on the first bark recorded for this dinosaur ID.
		if ( Data.GetFirstBarks( GetDinosaurID() ) == 0 ) {
			Data.SetFirstBarks( GetDinosaurID() );
			TouchPresent();
		}
		SetUpdateRotation( true );
		// Restores agent rotation and releases the lock from BARKS_00, and the true flag also
		// resets the destination to the current position.
		NaviMeshResume( true );
		m_State = STATE.WANDERING_00;
	}

	//--------------------------------
	// ウロウロ歩いている状態をクリア
	//--------------------------------
	private void ClearWandering() {
		// Resets the timers and sets the destination to the current position so that wandering
		// restarts cleanly after the barks.
		m_RepathTime = 0.0f;
		m_WaitTime = 0.0f;
		NaviMeshClear( true );
	}

	//--------------------------------
	// Readyの処理
	// return	処理が終了したかどうか
	//--------------------------------
	private bool IsReady() {
		// Only the three wandering states accept a player touch.
		if ( m_State == STATE.WANDERING_00 ||
			 m_State == STATE.WANDERING_01 ||
			 m_State == STATE.WANDERING_02 ) {
			return true;
		}

		return false;
	}

	//--------------------------------
	// プレイヤーが捕まえた用＆近づく用
	//--------------------------------
	public override void SetIdleLock() {
		// IDLE_LOCK only updates the animation blend; nothing in this class moves the state out of
		// it.
		m_State = STATE.IDLE_LOCK;
	}

	//--------------------------------
	// 自身が持つ音声を発する
	//--------------------------------
	public override void PlaySoundCry() {
		// Two particle instances are attached to the mouth at zero offset, then the cry sound
		// plays.
		GameObject obj1 = (GameObject)Instantiate( g_BarksParticle1 );

		if ( obj1 != null ) {
			obj1.transform.parent = g_MouthObject.transform;
			obj1.transform.localPosition = Vector3.zero;
		}

		GameObject obj2 = (GameObject)Instantiate( g_BarksParticle2 );
		if ( obj2 != null ) {
			obj2.transform.parent = g_MouthObject.transform;
			obj2.transform.localPosition = Vector3.zero;
		}

		SoundManager.PlaySE( "SE_53", 0f, SoundManager.g_VolumeSE, false );
	}

	//--------------------------------
	// プレイヤーが触った
	// return	反応できる状態にあるか
	//--------------------------------
	public override bool ReqPlayerTouch() {
		// Outside the wandering states the touch is refused and false is returned.
		if ( !IsReady() ) {
			return false;
		}

		ClearWandering();
		m_State = STATE.BARKS_00;

		return true;
	}
}
