/*
 * Runs one river fish's behaviour as a per-frame state machine that Update dispatches on m_State.
 * The fish wanders the NavMesh, and when a cast fishing float comes within range it turns toward
 * it, swims up to it and nibbles. It then gives the player a timed window to set the hook, and the
 * outcome is either a catch through FishGet or an escape that shrinks the fish and destroys it.
 * The float's cast, trace and lock flags are shared with other fish and coordinate which fish may
 * approach. Initialize must run after spawning, because Awake leaves the fish in READY, which does
 * nothing.
 */
using UnityEngine;

public class FishControl : NavMeshBase
{
	/// <summary>
	/// READY, EAT_FINISH and NUM have no handler in Update, so a fish in them stays idle.
	/// FISH_EAT_00 and FISH_GET_01 are never set inside this class and are reached only through
	/// ReqState.
	/// </summary>
	public enum STATE
	{
		READY,
		WANDERING_00,
		WANDERING_01,
		WANDERING_02,
		TRACE_00,
		TRACE_01,
		EXPLORES_00,
		BITES_00,
		HOOK_00,
		FISH_EAT_00,
		FISH_EAT_01,
		FISH_GET_00,
		FISH_GET_01,
		EAT_FINISH,
		ESCAPE_00,
		ESCAPE_01,
		NUM,
	};

	// 餌を食べるまでの演出
	public GameObject		g_SplashParticle = null;
	public GameObject		g_DurationSplashParticle = null;

	private STATE			m_State;		// ステータス
	private bool			m_Pause;		// ポーズ

	
	// 魚の情報
	private int				m_FishKind;
	private int				m_FishSize;
	
	/// <summary>
	/// Shared with every fish, which reads and sets its cast, trace and lock flags to coordinate
	/// which fish may approach the hook.
	/// </summary>
	sFishingFloat			m_FishingFloat;
	sFishManager			m_FishManager;

	// 動作変数
	private float			m_WaitTime;
	private float			m_MoveTimeOut;
	private float			m_ExploresTime;
	private float			m_HookTime;
	private float			m_BitesTime;
	private float			m_TurnTime;

	private GameObject		m_InstSplash;
	private GameObject		m_InstDurationSplash;

	private bool			m_EscapeFlag;
	/// <summary>
	/// Slot index received from the manager in Initialize and handed back to the manager's Release.
	/// </summary>
	private int				m_ObjectsIndex;

	// 食べる演出用
	private float			m_EatTime;
	
	// 逃げる演出
	private float			m_EscapeTime;

	private bool			m_Alive;		// 生存

	private FishParam		m_Param;

	/// <summary>
	/// Base size that both shrink effects lerp from, so it must hold the fish's full scale.
	/// </summary>
	private Vector3			m_Scale;

	// 体力管理用
	private Vector3			m_StrongScale;
	/// <summary>
	/// Base durability plus a size-kind bonus, exposed through GetDurablePoint.
	/// </summary>
	private int				m_DurablePoint;

	// SE用
	private int				m_hSound;

	// 釣りの状態を検索する為にランダムで入る
	private bool			m_HookFlag = false;

	private NavMeshHit		m_NavMeshHit;

#region [MonoBehaviourオーバーロード]

	void Awake()
	{
		// Gives every field its default before Initialize runs, so an uninitialized fish sits in
		// READY.
		Clear();
	}
	

#endregion

	// 変数初期化
	private void Clear()
	{
		m_State = STATE.READY;
		m_Pause = false;

		m_FishKind = -1;
		m_FishSize = -1;
		m_FishingFloat = null;
		m_FishManager = null;

		m_WaitTime = 0.0f;
		m_MoveTimeOut = 0.0f;

		m_ExploresTime = 0.0f;
		m_HookTime = 0.0f;
		m_BitesTime = 0.0f;
		m_TurnTime = 0.0f;

		m_InstSplash = null;
		m_InstDurationSplash = null;

		m_EscapeTime = 0.0f;
		m_EscapeFlag = false;

		m_ObjectsIndex = -1;

		m_EatTime = 0.0f;

		m_Alive = false;

		m_Param = null;
		m_Scale = new Vector3(0.5f, 0.5f, 0.5f);

		m_StrongScale = new Vector3(0.5f, 0.5f, 0.5f);
		// Resetting to the base value here keeps the size bonus from stacking when Initialize runs
		// again, since Initialize calls Clear first.
		m_DurablePoint = ParamMan.Get().FishBaseDurable;

		m_hSound = 0;
		
		m_HookFlag = false;
	}

	// 初期処理
	public bool Initialize( int index, GameObject manager, int fishKind, int fishSize, Vector3 pos )
	{
		Clear();

		// On failure the fish is left in READY, where Update does nothing.
		if( manager == null )	return false;

		m_FishManager = manager.GetComponent<sFishManager>();
		if( !m_FishManager )	return false;

		m_FishingFloat = sGameManager.GetFishingFloat();

		BaseStart();
		// Limits movement to the NavMesh area named "River".
		ApplyNavWalkMask( "River" );

		transform.position = pos;										// 座標
		// Spawns facing world -Z.
		transform.rotation = Quaternion.LookRotation( -Vector3.forward );	// 回転

		CommonAnimationSetup();		// アニメーション設定

		SetNavEnable( true );		// 移動可能にする

		m_FishKind		= fishKind;
		m_FishSize		= fishSize;

		m_Param = ParamMan.Get().GetFishParam( m_FishKind );
		// If no parameters exist for the kind, the fish keeps the default 0.5 scale and base
		// stamina, and the hook window of an unknown rarity.
		if( m_Param != null )
		{
			// 大きさ変更
			m_Scale = new Vector3(	m_Param.SizeScale,
									m_Param.SizeScale,
									m_Param.SizeScale );

			// 体力管理
			if( m_Param.SizeKind == FishParam.SIZE_KIND.SMALL )
			{
				m_DurablePoint += ParamMan.Get().FishSmallDurable;
			}
			else if( m_Param.SizeKind == FishParam.SIZE_KIND.MEDIUM )
			{
				m_DurablePoint += ParamMan.Get().FishMediumDurable;
			}
			else if( m_Param.SizeKind == FishParam.SIZE_KIND.BIG )
			{
				m_DurablePoint += ParamMan.Get().FishBigDurable;
			}
			else
			{
				// A size kind not listed above gets the medium bonus.
				m_DurablePoint += ParamMan.Get().FishMediumDurable;
			}

			transform.localScale = m_Scale;
		}

		m_ObjectsIndex = index;

		m_Alive = true;

		// ポーズ
		sFishManager fishManager = sGameManager.GetFishManger();
		// A fish spawned while the game is paused starts paused, so it neither moves nor animates.
		if( fishManager != null && fishManager.GetPause() == true )
		{
			SetPause( true );
		}

		// Set last, so the state machine only starts once setup has succeeded.
		m_State = STATE.WANDERING_00;

		return true;
	}

	//! 解放
	public bool Release()
	{
		// If the manager refuses the slot, the fish is left untouched and false is returned.
		if( !m_FishManager.Release( m_ObjectsIndex ) )
		{
			return false;
		}

		if( m_hSound != 0 )
		{
			SoundManager.StopSE( m_hSound );
		}

		ParamClear();

		Destroy( gameObject );

		return true;
	}

	//! ポーズ
	public void SetPause( bool pause )
	{
		m_Pause = pause;
		// Update keeps calling BaseUpdate while paused but skips the state handlers.
		SetNaviPause( m_Pause );

		if( m_Pause == true )	
		{	animation.enabled = false;	}
		else					
		{	animation.enabled = true;	}
	}

	//! パラメータ初期化
	private void ParamClear()
	{
		// 時間初期化
		m_WaitTime = 0.0f;
		m_MoveTimeOut = 0.0f;
		m_ExploresTime = 0.0f;
		m_HookTime = 0.0f;
		m_BitesTime = 0.0f;
		m_TurnTime = 0.0f;

		m_HookFlag = false;

		// 波紋
		if( m_InstSplash != null )
		{
			Destroy( m_InstSplash );
			m_InstSplash = null;
		}
		
		ReleaseDurationSplash();

		// Detaches the fish from any parent transform.
		transform.parent = null;

		// プレイヤー
		KumaControl kuma = sGameManager.GetPlayer();
		// Clears the player's hooked-fish reference. This also happens when a fish starts tracing,
		// because CheckFloat calls ParamClear.
		if( kuma != null )
		{	kuma.SetHookFish( null );	}
	}

	// 魚の種類を取得する
	public int GetFishKind()
	{
		return m_FishKind;
	}
	
	// 魚のサイズを取得する
	public int GetFishSize()
	{
		return m_FishSize;
	}
	
	// 生存
	public bool IsAlive()
	{
		return m_Alive;
	}

	// 死亡
	public void Dead()
	{
		m_Alive = false;
	}

	//! 状態変更
	public void ReqState( STATE state )
	{
		m_State = state;
	}

	// 釣りのチェック
	private bool CheckFloat()
	{
		// Returns true only when the fish has switched to TRACE_00, so callers stop their own
		// state work that frame.
		if( m_FishingFloat == null ) { return false; }

		if( !m_FishingFloat.GetCastFlag() )
		{
			return false;
		}

		// Another fish has already claimed the float.
		if( m_FishingFloat.GetTraceFlag() == true )
		{
			return false;
		}

		float length = Vector3.Distance( m_FishingFloat.transform.position, transform.position );
		// For example, with FishingTrace at 2 and the float 1.5 units away, the fish starts
		// tracing.
		if( length <= ParamMan.Get().FishingTrace )
		{
			ParamClear();

			// Rotation is turned off here so TurnTarget can steer the fish during TRACE_00.
			SetUpdateRotation( false );
			NaviMeshStop();

			// Claims the float so other fish skip it in their own CheckFloat.
			m_FishingFloat.SetTraceFlag( true );

			m_State = STATE.TRACE_00;
			return true;
		}
		return false;
	}

	// 逃げたかどうか
	public bool GetEscapeFlag()
	{
		return m_EscapeFlag;
	}

	public void ReleaseClear()
	{
		m_EscapeFlag = false;
	}

	public void SetHookFlag( bool hook )
	{
		m_HookFlag = hook;
	}
	
#region ステート処理関数

	// 更新
	private void Update()
	{
		BaseUpdate();

		if( m_Pause == true )	return;
		
		switch( m_State )
		{
		case STATE.READY:
		{
			break;
		}
		case STATE.WANDERING_00:
		{
			ExecWandering00();
			break;
		}
		case STATE.WANDERING_01:
		{
			ExecWandering01();
			break;
		}
		case STATE.WANDERING_02:
		{
			ExecWandering02();
			break;
		}
		case STATE.TRACE_00:
		{
			ExecTrace00();
			break;
		}
		case STATE.TRACE_01:
		{
			ExecTrace01();
			break;
		}
		case STATE.EXPLORES_00:
		{
			ExecExplores00();
			break;
		}
		case STATE.BITES_00:
		{
			ExecBites00();
			break;
		}
		case STATE.HOOK_00:
		{
			ExecHook00();
			break;
		}
		case STATE.FISH_EAT_00:
		{
			ExecFishEat00();
			break;
		}
		case STATE.FISH_EAT_01:
		{
			ExecFishEat01();
			break;
		}
		case STATE.FISH_GET_00:
		{
			ExecFishGet00();
			break;
		}
		case STATE.FISH_GET_01:
		{
			ExecFishGet01();
			break;
		}
		case STATE.ESCAPE_00:
		{
			ExecEscape00();
			break;
		}
		case STATE.ESCAPE_01:
		{
			ExecEscape01();
			break;
		}
		}
	}

	// 魚との距離チェック
	private bool CheckNearFish( Vector3 pos )
	{
		// Without a manager, every spot counts as free.
		if( !m_FishManager ) { return true; }

		// True from the manager means another fish is within FishWanderingDis of pos, so this
		// returns false.
		if( m_FishManager.CheckNearFish( gameObject, pos, ParamMan.Get().FishWanderingDis ) )
		{
			return false;
		}
		return true;
	}

	//== ステート処理

	private void ExecWandering00()
	{
		// Picks a random heading around world up, then a point 1 to 3 units ahead along it. For
		// example, 90 degrees and 2.0 give a point 2 units to the side.
		Quaternion rayQuanterion = Quaternion.AngleAxis( Random.Range(0.0f, 360.0f), GetWorldUpper());
		Vector3 dir = GetWorldForward();
		Vector3 ray = rayQuanterion * dir;
		Vector3 pos = ray * Random.Range(1.0f, 3.0f) + transform.position;
	
		// 近くに魚がいたら移動しない
		if( !CheckNearFish( pos ) )	{
			// The fish stays in WANDERING_00 and draws a new point on the next frame.
			return;
		}
		
		if( m_NaviMeshAgent.SetDestination( pos ) == true )
		{
			// The pause to take after arriving, spent in WANDERING_02.
			m_WaitTime = Random.Range( 0.5f, 5.0f );

			// 動き状態にする
			m_State = STATE.WANDERING_01;
		}
	}

	private void ExecWandering01()
	{
		CommonMoveBlend();
		// The float check runs while moving and while waiting, so the fish can break off wandering
		// at either point.
		if( CheckFloat() ) { return; }

		m_MoveTimeOut += Time.deltaTime;

		// The fish either arrives or gives up after 10 seconds of travel.
		if( m_NaviMeshAgent.remainingDistance <= 0.0f ||
			m_MoveTimeOut > 10.0f )
		{
			NaviMeshStop();
			
			m_MoveTimeOut = 0.0f;
			m_State = STATE.WANDERING_02;
		}
	}

	private void ExecWandering02()
	{
		CommonMoveBlend();
		if( CheckFloat() ) { return; }

		m_WaitTime -= Time.deltaTime;

		if( m_WaitTime <= 0.0f )
		{
			NaviMeshResume( false );

			m_WaitTime = 0.0f;
			m_State = STATE.WANDERING_00;
		}
	}

	private void ExecTrace00()
	{
		Vector3 pos = transform.position;
	
		// 振込待ちの時もう一度時間を並進させる
		if( !m_FishingFloat.GetCastFlag() ||
			m_FishingFloat.GetLockFlag() )
		{	
			CommonRevert();

			m_State = STATE.WANDERING_00;
			return;
		}

		// 釣り浮くまで向く
		m_TurnTime += Time.deltaTime;
		
		m_FishingFloat.GetFishHookPos( ref pos );

		// Turns toward the hook over one second. m_TurnTime is reset before TRACE_01, which leaves
		// it free for BITES_00.
		TurnTarget( pos, transform.position, m_TurnTime / 1.0f );
		if( m_TurnTime >= 1.0f )
		{
			// 動きの再開
			NaviMeshResume( false );

			// 魚が釣れるのでアニメーションを元に戻す
			SetUpdateRotation( true );

			// TRACE_01 recomputes this destination every frame as the hook moves.
			m_NaviMeshAgent.SetDestination( pos );

			m_TurnTime = 0.0f;
			m_State = STATE.TRACE_01;
		}
	}

	private void ExecTrace01()
	{
		Vector3 pos = transform.position;

		// 振込待ちの時もう一度時間を並進させる
		if( !m_FishingFloat.GetCastFlag() ||
			m_FishingFloat.GetLockFlag() )
		{	
			CommonRevert();

			m_State = STATE.WANDERING_00;
			return;
		}

		// 着水ポイント到達チェック
		m_FishingFloat.GetFishHookPos( ref pos );

		// 針から離れた位置に向かわせる
		Vector3 around = pos - transform.position;
		around.Normalize();
		// Stops short of the hook by half the fish's x scale. A 0.5 scale stops it 0.25 units
		// before the hook along its approach.
		pos -= around * ( 0.5f * Mathf.Abs( transform.localScale.x ));

		m_NaviMeshAgent.SetDestination( pos );
		// Counts as arrived within 0.1 units.
		if( m_NaviMeshAgent.remainingDistance <= 0.1f )
		{
			// Locking the float makes any other fish in TRACE_00 or TRACE_01 give up and return to
			// wandering.
			m_FishingFloat.SetLockFlag( true );

			// 釣り浮を動かす
			m_FishingFloat.PlayAnim( "explores", 0.1f );

			// さぐり時間を設定
			m_ExploresTime = Random.Range( 1.0f, 5.0f );

			AnimCrossFade( "attack", 0.1f, PlayMode.StopAll );

			m_State = STATE.EXPLORES_00;
		}
	}

	private void ExecExplores00()
	{
		// Reeling in during the nibble makes the fish escape.
		if( !m_FishingFloat.GetCastFlag() )
		{
			InitEscape();
			return;
		}

		// さぐり時間後もう一度時間を並進させる
		m_ExploresTime -= Time.deltaTime;
		if( m_ExploresTime <= 0.0f )
		{
			// 釣りを行ったことを通知
			KumaControl kuma = sGameManager.GetPlayer();
			// Registers this fish with the player as the one now on the hook.
			if( kuma != null )
			{	kuma.SetHookFish(this);	}

			// 釣り浮を動かす
			m_FishingFloat.PlayAnim( "hook", 0.1f );

			m_ExploresTime = 0.0f;

			// Unknown rarities, and a kind with no parameters, fall back to the same 3.0-3.5 s hook
			// window as LEVEL_1. Higher levels give a shorter window, e.g. LEVEL_5 leaves at most
			// 0.7 s to set the hook.
			if( m_Param == null || m_Param.Rarity == FishParam.RARITY.LEVEL_1 )
			{
				// The 3.0 to 3.5 second window applies here and in the final else.
				m_HookTime = Random.Range( 3.0f, 3.5f ); 
			}
			else if( m_Param.Rarity == FishParam.RARITY.LEVEL_2 )
			{
				m_HookTime = Random.Range( 2.0f, 2.5f ); 
			}
			else if( m_Param.Rarity == FishParam.RARITY.LEVEL_3 )
			{
				m_HookTime = Random.Range( 1.0f, 1.5f ); 
			}
			else if( m_Param.Rarity == FishParam.RARITY.LEVEL_4 )
			{
				m_HookTime = Random.Range( 0.4f, 0.9f ); 
			}
			else if( m_Param.Rarity == FishParam.RARITY.LEVEL_5 )
			{
				m_HookTime = Random.Range( 0.3f, 0.7f ); 
			}
			else
			{
				m_HookTime = Random.Range( 3.0f, 3.5f ); 
			}

			// 釣り始めの浮いた時のSE
			SoundManager.PlaySE( "SE_31", 0.0f, SoundManager.g_VolumeSE, false );

			m_State = STATE.HOOK_00;
		}
	}

	private void ExecHook00()
	{
		// 釣り浮振り込み待ち
		m_HookTime -= Time.deltaTime;
		// m_HookFlag is set from outside through SetHookFlag. While it is set, SetHitFish is
		// retried every frame and the timeout below is skipped, so the window cannot expire.
		if( m_HookFlag )
		{
			// 魚の当たり判定
			if( m_FishingFloat.SetHitFish( this ) )
			{
				// 魚が食いついた時の演出
				Common.Vibrate();

				// Only one splash is created.
				if( m_InstSplash == null )
				{
					// 波紋
					m_InstSplash = Instantiate( g_SplashParticle ) as GameObject;
					m_InstSplash.transform.position = transform.position;
				}

				// The handle is kept so the looping sound can be stopped on escape, catch or
				// release.
				m_hSound = SoundManager.PlaySE( "SE_32", 0.0f, SoundManager.g_VolumeSE, true );

				NaviMeshStop();	// 止める

				SetUpdateRotation( false );
				AnimCrossFade( "escape", 0.5f, PlayMode.StopAll );

				// 釣り浮を動かす
				m_FishingFloat.PlayAnim( "hit", 0.1f );

				// The player has 3 seconds to land the fish with FishGet before it breaks free.
				m_BitesTime = 3.0f;
				m_State = STATE.BITES_00;
			}
			return;
		}

		// 失敗
		if( m_HookTime <= 0.0f )
		{
			InitEscape();
			return;
		}
	}

	private void ExecBites00()
	{
		KumaControl kuma = sGameManager.GetPlayer();

		// Clamped at 1 so the turn completes and then holds.
		m_TurnTime += Time.deltaTime;
		if( m_TurnTime >= 1.0f )
		{	m_TurnTime = 1.0f;	}
		
		if( kuma != null )
		{
			// 逃げるように回転
			Vector3 vec = transform.position + ( transform.position - kuma.transform.position );
			TurnTarget( vec, transform.position, m_TurnTime );
		}

		// 振込待ちの時もう一度時間を並進させる
		if( !m_FishingFloat.GetCastFlag() )
		{	
			SoundManager.StopSE( m_hSound );

			NaviMeshResume( false );
				
			InitEscape();
			return;
		}
		
		// 時間まで逃げられないでいたら元の動作に戻る
		m_BitesTime -= Time.deltaTime;
		if( m_BitesTime <= 0.0f )
		{
			SoundManager.StopSE( m_hSound );

			NaviMeshResume( false );

			// Marks a fish that broke away after biting. FishGet then refuses it, and
			// GetEscapeFlag reports it until ReleaseClear.
			m_EscapeFlag = true;
			InitEscape();
			return;
		}
	}

	private void ExecFishEat00()
	{
		AnimCrossFade( "eat", 0.5f, PlayMode.StopAll );
		// FISH_EAT_01 does nothing, so the fish stays there until another state is requested.
		m_State = STATE.FISH_EAT_01;
	}
	
	private void ExecFishEat01()
	{
	}

	/// <summary>
	/// After FishGet the fish idles here until ReqState moves it on.
	/// </summary>
	private void ExecFishGet00()
	{
	}
	
	// 取得時の縮小演出
	private void ExecFishGet01()
	{
		m_EatTime += Time.deltaTime;
		
		if( m_EatTime >= 1.0f )
		{	m_EatTime = 1.0f;	}
		
		// Shrinks to zero over one second. At 0.5 seconds, a 0.5 scale has become 0.25.
		transform.localScale = Vector3.Lerp( m_Scale, Vector3.zero, m_EatTime );
		
		// 食べた演出が終了
		if( m_EatTime >= 1.0f )
		{
			m_EatTime = 0.0f;
			// EAT_FINISH has no handler, so the fish stays at zero scale.
			m_State = STATE.EAT_FINISH;
		}
	}

	private void ExecEscape00()
	{
		m_EscapeTime += Time.deltaTime;
		
		if( m_EscapeTime >= 1.0f )
		{	m_EscapeTime = 1.0f;	}
		
		transform.localScale = Vector3.Lerp( m_Scale, Vector3.zero, m_EscapeTime );
		
		// 逃げる演出が終了
		if( m_EscapeTime >= 1.0f )
		{
			m_EscapeTime = 0.0f;
			m_State = STATE.ESCAPE_01;
		}
	}

	private void ExecEscape01()
	{
		// Unity destroys the object at the end of the frame, so setting the state afterwards still
		// happens.
		Destroy( gameObject );

		m_State = STATE.EAT_FINISH;
	}

#endregion

	// 共通元に戻す
	private void CommonRevert()
	{
		// Releases the float so it can move and be claimed again, and hands rotation back to the
		// agent.
		ParamClear();

		// 釣り浮を動かせるようにする
		m_FishingFloat.SetLockFlag( false );

		// 魚が釣れたのでアニメーションを元に戻す
		SetUpdateRotation( true );
	}

	// 逃げる初期化
	private void InitEscape()
	{
		CommonRevert();

		// 止まる挙動に戻す
		animation.CrossFade("idle");

		NaviMeshStop();

		// Marks the fish not alive before it shrinks, so IsAlive already reports false during the
		// escape effect.
		Dead();

		SoundManager.PlaySE( "SE_64", 0.0f, SoundManager.g_VolumeSE, false );
		m_State = STATE.ESCAPE_00;
	}

	// アニメーション設定
	public override void AnimationSetup()
	{
	}

	//! 取得
	public bool FishGet()
	{
		// A catch is accepted only during the bite and only if the fish has not already broken
		// away.
		if( m_State != STATE.BITES_00 )
		{
			return false;
		}

		if( m_EscapeFlag )
		{
			return false;
		}

		if( m_InstSplash != null )
		{
			Destroy( m_InstSplash );
			m_InstSplash = null;
		}

		// The splash is placed only if Instantiate returned an object.
		m_InstDurationSplash = Instantiate( g_DurationSplashParticle ) as GameObject;
		if( m_InstDurationSplash != null )
		{
			m_InstDurationSplash.transform.position = transform.position;
		}
		
		// 取得状態になったので自動移動OFF
		SetNavEnable( false );

		SoundManager.StopSE( m_hSound );

		// 取得時のアニメーション
		AnimCrossFade( "get", 0.5f, PlayMode.StopAll );
		m_State = STATE.FISH_GET_00;
		return true;
	}

	//! パラメータ設定 : 経験値再取得
	public void GetStatus( ref int exp, ref int stomach )
	{
		// Looks the parameters up again by kind. Both outputs are 0 when the kind has no
		// parameters.
		FishParam param = ParamMan.Get().GetFishParam( m_FishKind );

		exp = 0;
		stomach = 0;

		if( param == null ) { return; }

		exp = param.Exp;
		stomach = param.Stomach;
	}

	//! 体力ポイント取得
	public int GetDurablePoint()
	{
		return m_DurablePoint;
	}


	/// <summary>
	/// Public so the duration splash can be removed on its own. ParamClear also calls it.
	/// </summary>
	public void ReleaseDurationSplash()
	{
		if( m_InstDurationSplash != null )
		{
			Destroy( m_InstDurationSplash );
			m_InstDurationSplash = null;
		}
	}

}
