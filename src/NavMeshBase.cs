/*
 * Wraps a NavMeshAgent with a counted stop/resume lock, a per-frame orientation step and crossfade
 * animation helpers, for characters whose up direction is worked out around a field centre point.
 * BaseStart must run first: it finds the agent, the chr_null child used for visual rotation, and
 * the field_center object. BaseUpdate is then called each frame. It applies queued rotation
 * requests, recomputes the up and forward vectors, and tilts chr_null to match. TurnTarget and
 * SetNavNonUpRot store a yaw that CalcUpper writes back to the transform while the agent's own
 * rotation updates are off. The animation helpers remember the last crossfaded clip name so that
 * IsAnimFinish can test that clip.
 */
using UnityEngine;

public class NavMeshBase : MonoBehaviour
{
	////////////////
	//  メンバー  //
	////////////////
	public NavMeshAgent m_NaviMeshAgent;				// ナビメッシュ
	public string m_AnimationName = string.Empty;		// アニメーション名

	/// <summary>
	/// When false, BaseUpdate returns at once, so no rotation requests, up-vector tilting or target
	/// checks happen.
	/// </summary>
	private bool m_NaviEnable = true;					// ナビメッシュ用制御フラグ
	private bool m_NaviPause = false;					// ナビメッシュ停止フラグ
	private bool m_TargetFlag = false;					// 目標にたどり着いたフラグ
	private Vector3 m_TargetPosition = Vector3.zero;	// 目標位置
	private Transform m_CharNull = null;				// 角度調整用
	private Vector3 m_Upper = Vector3.up;				// 角度計算用の上方向
	private Vector3 m_Forward = Vector3.forward;		// 角度計算用の前方向
	/// <summary>
	/// The two request flags are set by SetUpdateRotation and consumed by BaseUpdate, so the switch
	/// of agent.updateRotation happens on the next update rather than immediately.
	/// </summary>
	private bool m_ReqNavUpRotEnable = false;			// 角度計算用フラグ
	private bool m_ReqNavUpRotDisable = false;			// 角度計算用フラグ
	/// <summary>
	/// Yaw held while agent rotation is off; CalcUpper copies it into transform.rotation on each
	/// successful up calculation, and TurnTarget overwrites it.
	/// </summary>
	private Quaternion m_NavNonUpRot = Quaternion.identity;	//  角度計算無しの値を保持
	private bool m_CenterUpDisable = false;				// 角度計算中心を無効にするフラグ
	private GameObject m_FiledCenter  = null;			// フィールドの中心
	/// <summary>
	/// Number of outstanding NaviMeshStop calls; the agent is stopped while this is above zero, and
	/// every stop needs a matching NaviMeshResume.
	/// </summary>
	private int m_NaviLockRefCount = 0;					// ナビメッシュ用ロック


	/////////////////////
	//  public メソッド  //
	/////////////////////

	//--------------------------------
	// ナビメッシュ用制御フラグの切り替え
	// enable	制御フラグ
	//--------------------------------
	public void SetNaviEnable( bool enable ) {
		// Each call adds or removes one lock, so true and false calls must pair; two false calls
		// followed by one true call leave the agent stopped.
		m_NaviEnable = enable;

		if ( m_NaviEnable ) { NaviMeshResume( false ); }
		else{ NaviMeshStop(); }
	}

	//--------------------------------
	// ナビメッシュ用制御フラグの切り替え
	// sw	制御フラグ
	//--------------------------------
	public void SetNavEnable( bool sw ) {
		// Switches the agent component itself; NaviMeshStop and NaviMeshResume skip the agent call
		// while it is disabled but still change the lock count.
		m_NaviMeshAgent.enabled = sw;
	}

	//--------------------------------
	// ナビメッシュ一停止用に切り替え
	// pause	停止フラグ
	//--------------------------------
	public void SetNaviPause( bool pause ) {
		m_NaviPause = pause;

		if ( m_NaviPause ) {
			NaviMeshStop();
		} else {
			NaviMeshResume( false );
		}
	}

	//--------------------------------
	// ナビメッシュを停止状態に
	//--------------------------------
	public void NaviMeshStop() {
		  // Only the 0 to 1 transition actually stops the agent; nested stops just raise the
		  // count.
		  if ( m_NaviLockRefCount == 0 && m_NaviMeshAgent.enabled ) {
			m_NaviMeshAgent.Stop();
		}
		m_NaviLockRefCount ++;
	}

	//--------------------------------
	// ナビメッシュを再開状態に
	// flag	クリア通知
	//--------------------------------
	public void NaviMeshResume( bool flag ) {
		// A resume with no outstanding stop is logged in non-release builds; the count is then
		// left at zero rather than going negative.
		if ( Property.release == false && m_NaviLockRefCount == 0 ) {
			Debug.LogError( "m_NaviLockRefCount " + flag + " Error " + transform.tag );
		}
		// Only releasing the last lock resumes the agent. For example, Stop, Stop, Resume leaves
		// the count at 1 and the agent stopped; a second Resume restarts it.
		if ( m_NaviLockRefCount == 1 && m_NaviMeshAgent.enabled ) {
			m_NaviMeshAgent.Resume();
		}
		if ( m_NaviLockRefCount > 0 ) { m_NaviLockRefCount --; }
		// A true flag also resets the destination to the current position, so the agent does not
		// continue toward a path set before the stop.
		if ( flag ) {
			NaviMeshClear( true );
		}
	}

	//--------------------------------
	// ナビメッシュをクリアして初期位置に矯正
	// flag	クリア通知
	//--------------------------------
	public void NaviMeshClear( bool flag ) {
		// The two branches do different things: true retargets the agent onto its own position,
		// while false only resets chr_null's local rotation.
		if ( flag ) {
			m_NaviMeshAgent.SetDestination( transform.position );
		} else if ( m_CharNull != null ) {
			m_CharNull.localRotation = Quaternion.identity;
		}
	}

	//--------------------------------
	// ナビメッシュロックペア用
	// return	ロック数
	//--------------------------------
	public int GetNaviLockRefCount() {
		return m_NaviLockRefCount;
	}

	//--------------------------------
	// 初期設定
	//--------------------------------
	public bool BaseStart() {
		// 角度用
		m_CharNull = transform.FindChild( "chr_null" );
		// navmesh用
		m_NaviMeshAgent = GetComponent<NavMeshAgent>();

		// 中央のNULLを取得
		GameObject naviCoreGroundObject = GameObject.Find( ParamMan.Get().FieldName );
		// If the field object is not found yet, m_FiledCenter stays null and BaseUpdate keeps
		// retrying the lookup each frame.
		if ( naviCoreGroundObject ) {
			m_FiledCenter = naviCoreGroundObject.transform.FindChild( "field_center" ).gameObject;
		}

		return true;
	}

	//--------------------------------
	// 更新
	//--------------------------------
	public void BaseUpdate() {
		if ( m_NaviEnable == false ) { return; }

		// 一回だけ角度計算をOFFに
		if ( m_ReqNavUpRotEnable ) {
			// Only one request is handled per update; if both flags were set, enable is applied
			// now and disable on the following update.
			m_ReqNavUpRotEnable = false;
			// 上を考慮しない非物理的に計算していた値を現在値にする
			transform.rotation = m_NavNonUpRot;
			// 角度計算をON
			m_NaviMeshAgent.updateRotation = true;
		}
		else if ( m_ReqNavUpRotDisable ) {
			// The rotation at the moment of disabling becomes the held yaw that CalcUpper keeps
			// restoring.
			m_ReqNavUpRotDisable = false;
			// 角度計算結果を保持
			m_NavNonUpRot = transform.rotation;
			// 角度計算をOFF
			m_NaviMeshAgent.updateRotation = false;
		}

		// メシュを保持していなかったらロード
		if ( !m_FiledCenter ) {
			// 中央のNULLを取得
			GameObject naviCoreGroundObject = GameObject.Find( ParamMan.Get().FieldName );
			if ( naviCoreGroundObject ) {
				m_FiledCenter = naviCoreGroundObject.transform.FindChild( "field_center" ).gameObject;
			}
		}
		// The up direction is refreshed before the target check each frame.
		CalcUpper();

		CheckMoveTarget();
	}

	//-------------------------------
	// ナビメッシュマスクの適用
	// str	適用するマスク
	// return	マスクの成否
	//-------------------------------
	public bool ApplyNavWalkMask( string str ) {
		int navIndex = NavMesh.GetNavMeshLayerFromName( str );
		int mask=0;

		// An unknown layer name returns false and leaves the mask unchanged.
		if ( navIndex == -1 ) { return false; }

	    mask = m_NaviMeshAgent.walkableMask;

		// A mask of -1 (all layers) is reset first, so the result allows only the named layer; for
		// example, index 3 from -1 gives 8, while an existing mask of 1 becomes 9.
		if ( mask == -1 ) { mask = 0; }

		mask |= 1 << navIndex;
		m_NaviMeshAgent.walkableMask = mask;

		return true;
	}

	//-------------------------------
	// ワールド空間の上方向を取得
	// return	ベクトル
	//-------------------------------
	public Vector3 GetWorldUpper() {
		return m_Upper;
	}

	//-------------------------------
	// ローカルの前方向を取得
	// charnullを基準に
	// return	ベクトル
	//-------------------------------
	public Vector3 GetForward() {
		// Needs BaseStart to have found chr_null.
		return m_CharNull.forward;
	}

	//-------------------------------
	// ワールド前方向を取得
	// return	ベクトル
	//-------------------------------
	public Vector3 GetWorldForward() {
		return m_Forward;
	}

	//-------------------------------
	// ローカルの回転用Nullをオブジェクトを返す
	// charnullを基準に
	// return	ワールド
	//-------------------------------
	public Transform CharNull() {
		return m_CharNull;
	}

	////////////////////
	//  private メソッド //
	////////////////////

	//-------------------------------
	// 上方向を計算
	//-------------------------------
	private void CalcUpper() {
		Vector3 Core = Vector3.zero;

		// Without chr_null there is nothing to tilt. Without a field centre, the world origin is
		// used as the centre.
		if ( !m_CharNull ) { return; }

		if ( m_FiledCenter != null ) {
			Core = m_FiledCenter.transform.position;
		}

		// m_Upper and m_Forward are updated by reference, and the rotation is applied only when
		// the call returns true.
		if ( UtilMath.GetCalcUpper( transform.position, Core , m_CenterUpDisable, ref m_Upper, ref m_Forward ) ) {
			// Navmesh使用時.
			if ( !m_NaviMeshAgent.updateRotation ) {
				// With agent rotation off, the held yaw is reapplied here. chr_null then gets the
				// up-aligned frame combined with that yaw, while the root transform keeps only the
				// yaw.
				transform.rotation = m_NavNonUpRot;
			}
			// 角度を上方向に合わせて回転.
			m_CharNull.rotation = Quaternion.LookRotation( m_Forward, m_Upper ) * transform.rotation;
		}
	}

	//--------------------------------
	// 目標点があるか判別
	// return	移動完了しているかどうか
	//--------------------------------
	private bool CheckMoveTarget() {
		// Runs only while a target is flagged and the agent reports no remaining path.
		if ( m_TargetFlag == false ) { return false; }

		if ( m_NaviMeshAgent.remainingDistance > 0 ) { return false; }

		float dis = Vector3.Distance( m_TargetPosition, transform.position );
		// Within 0.5 units counts as arrived and clears the target; otherwise the destination is
		// issued again.
		if ( dis < 0.5f ) {
			m_TargetFlag = false;
			m_TargetPosition = Vector3.zero;
			return true;
		} else {
			if( !m_NaviMeshAgent.SetDestination( m_TargetPosition ) ){
				return false;
			}
		}
		return true;
	}

	//--------------------------------
	// 目標点を指定
	// pos		目標点
	// return	成功しているかどうか
	//--------------------------------
	public bool SetTarget( Vector3 pos ) {
		// Stores the position and returns whether the agent accepted it as a destination.
		m_TargetPosition = pos;

		if( !m_NaviMeshAgent.SetDestination( m_TargetPosition ) ){
			return false;
		}
		return true;
	}

	//--------------------------------
	// 上方向の回転を禁止
	// sw	禁止したいときはfalse
	//--------------------------------
	public void SetUpdateRotation( bool sw ) {
		// True asks BaseUpdate to re-enable agent rotation, and false asks it to disable rotation;
		// neither request takes effect until the next update.
		if ( sw ) { m_ReqNavUpRotEnable = true; }
		else { m_ReqNavUpRotDisable = true; }
	}

	//--------------------------------
	// 上方向の回転を禁止したときの回転値保持
	// qua		回転値
	//--------------------------------
	public void SetNavNonUpRot( Quaternion qua ) {
		m_NavNonUpRot = qua;
	}

	//--------------------------------
	// ローカルの回転用Nullの回転を行うための回転値を直接セット
	// rot		回転値
	//--------------------------------
	public void SetCharRotation( Vector3 rot ) {
		m_CharNull.localRotation = Quaternion.Euler( rot );
	}

	//--------------------------------
	// 座標に向かって回転
	// now		方向の判別に使う自分
	// target	回転姿勢を合わせる対象
	// per		指定が0.0 〜 1.0で指定
	//--------------------------------
	public bool TurnTarget( Vector3 now, Vector3 target, float per ) {
		// now minus target, so passing (player, self) makes the look direction point from self
		// toward the player.
		Vector3 vec = now - target;
		Vector3 up = Vector3.up;
		vec.Normalize();

		if ( per < 0.0f ) { per = 0.0f; }
		if ( per > 1.0f ) { per = 1.0f; }

		// With centre-based up disabled, plain world up is used as the look-up vector.
		if(!m_CenterUpDisable){ up = m_Upper; }

		Quaternion qua = Quaternion.LookRotation( vec, up );
		Quaternion Ans = Quaternion.Lerp( m_CharNull.transform.rotation, qua, per );

		// ノーマルベクトル関係を消すために局所的に回転を合わせる必要がある.
		Vector3 eul = Ans.eulerAngles;
		// Pitch and roll are dropped so that only the yaw is kept; the up tilt is supplied
		// separately by CalcUpper.
		eul.x = 0.0f;
		eul.z = 0.0f;

		Ans.eulerAngles = eul;

		// navmesh計算用の回転値を保持
		SetNavNonUpRot( Ans );

		return true;
	}

	//--------------------------------
	// 角度計算用の原点を無効化
	// disable	falseで有効にする
	//--------------------------------
	public void SetCenterUpDisable ( bool disable ) {
		m_CenterUpDisable = disable;
	}

	//--------------------------------
	// 共通のアニメーションセットアップ
	//--------------------------------
	public void CommonAnimationSetup() {
		// Walk and run play on layer 1 with synced timing. The AnimationSetup override runs next,
		// and then idle is started with StopAll.
		animation["walk"].layer = 1;
		animation["run"].layer = 1;
		animation.SyncLayer(1);

		AnimationSetup();
		AnimCrossFade("idle", 0.5f, PlayMode.StopAll );
	}

	//--------------------------------
	// 派生先のアニメーションセットアップ
	//--------------------------------
	public virtual void AnimationSetup() {}

	//--------------------------------
	// 移動速度でブレンド
	//--------------------------------
	public void CommonMoveBlend() {
		// Clip speed scales with agent speed, so at 3 units/s run plays at 0.75 and walk at 2.0.
		float speed_walk = 1.5f;
		float speed_run  = 4.0f;
		float speed_min = 0.1f;
		Vector3 vel = m_NaviMeshAgent.velocity;
		float velmag = vel.magnitude;

		// アニメーション速度
		animation["run"].speed = velmag / speed_run;
		animation["walk"].speed = velmag / speed_walk;

		// The run threshold is the midpoint 2.75; above 0.1 it walks, and at or below 0.1 it
		// idles.
		if ( velmag > ( speed_walk + speed_run ) / 2 ) {
			AnimCrossFade( "run", 0.3f, PlayMode.StopSameLayer );
		} else if ( velmag > speed_min ) {
			AnimCrossFade( "walk", 0.3f, PlayMode.StopSameLayer );
		} else {
			AnimCrossFade( "idle", 0.5f, PlayMode.StopAll );
		}
	}

	//--------------------------------
	// クロスフェードアニメーション
	// str		アニメーションの名前
	// mode		アニメーションのミックスの仕方
	//--------------------------------
	public bool AnimCrossFade( string str, float time, PlayMode mode ) {
		if ( Property.release == false && m_AnimationName == str ) { }

		// Records the clip so IsAnimFinish checks the most recently requested animation.
		m_AnimationName = str;
		animation.CrossFade( m_AnimationName, time, mode );

		return true;
	}

	//--------------------------------
	// アニメーションが終わったか判別用
	// return	終わったかどうか
	//--------------------------------
	public bool IsAnimFinish() {
		// normalizedTime reaches 1 at the end of the first pass, so for a looping clip this
		// becomes true after one loop.
		if ( animation[m_AnimationName].normalizedTime >= 1.0f ) {
			return true;
		}
		return false;
	}

	//--------------------------------
	// 静物SE再生できる音かどうか
	// target	判別したい座標
	// return	SEを再生し良いかどうか
	//--------------------------------
	public bool IsSndDis( Vector3 target ) {
		// Falls back to the main camera's position when there is no player.
		Transform now = null;
		KumaControl player = sGameManager.GetPlayer();

		// プレイヤーがn以内なら再生する
		if ( player != null ) {
			now = player.transform;
		} else {
			now = Camera.mainCamera.transform;
		}

		float dis = Vector3.Distance( target, now.position );
		// The limit is inclusive and comes from ParamMan's DinoSndDis.
		if ( dis <= ParamMan.Get().DinoSndDis ) { return true; }

		return false;
	}
}
