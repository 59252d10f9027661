/*
 * Drives one apatosaurus as a per-frame state machine. It waits in READY until the base reports
 * initialization, then loops: pick a random nav-mesh destination, walk there, pause, and pick
 * again. UpdateAnimationBlend chooses run, walk or idle from the agent's speed and plays a
 * footstep sound when an animation-event flag is set. A touch accepted by ReqPlayerTouch clears
 * wandering and runs the BARKS states, which stop navigation, turn toward the player, bark and
 * then resume wandering. Init hands m_EyeMaterial to ChangeEye, and only ReadyMaterial, reached
 * through Load, fills that field.
 */
using UnityEngine;

public class ApatoSaurusControl : DinosaurBase {
	public enum STATE{
		IDLE_LOCK,			//	選択中
		READY,				//	準備中
		
		WANDERING_00,		//	うろつき
		WANDERING_01,		//	うろつき
		WANDERING_02,		//	うろつき
		
		BARKS_00,			//	吠え
		BARKS_01,			//	吠え
		BARKS_02,			//	吠え
		BARKS_03,			//	吠え
		BARKS_04,			//	吠え
		BARKS_END,			//	吠え
		
		NUM
	};
	
	/// <summary>
	/// Current step of the behaviour. ParamClear sets it to READY, and Update dispatches on it
	/// every frame that is not paused.
	/// </summary>
	STATE					m_State;
	
	//	メッシュ
	Texture2D				m_Texture1			= null;
	Texture2D				m_Texture2			= null;
	
	Transform				m_TextureTrans1		= null;
	Transform				m_TextureTrans2		= null;
	
	Material				m_EyeMaterial		= null;
	
	/// <summary>
	/// Seconds spent walking toward the current destination; once WANDERING_01 reaches 10 it gives
	/// up on that destination.
	/// </summary>
	float					m_RepathTime;
	/// <summary>
	/// Holds different meanings in different states. WANDERING_02 counts it down as a 5–10 second
	/// pause. BARKS_01 counts it up from 0, clamped at 1, and uses it as the turning value.
	/// </summary>
	float					m_WaitTime;

	//	Animation Event
	bool					m_EvtTriWalkLeft;
	/// <summary>
	/// The matching Event_ callbacks set these flags. UpdateAnimationBlend plays a single footstep
	/// sound if any of them is set, then clears all four, so two events in one frame give one
	/// sound.
	/// </summary>
	bool					m_EvtTriWalkRight;
	bool					m_EvtTriRunLeft;
	bool					m_EvtTriRunRight;
	
	//--------------------------------------------------------------
	//	MUNU
	//--------------------------------------------------------------
	void Awake(){
		// ParamClear runs before the events are registered. Each of walk and run gets one callback
		// at 0.6 s and one at 1.2 s into the clip.
		ParamClear();
		RegEvent("walk", "Event_WalkLeft", 0.6f);
		RegEvent("walk", "Event_WalkRight", 1.2f);
		RegEvent("run", "Event_RunLeft", 0.6f);
		RegEvent("run", "Event_RunRight", 1.2f);
	}
	
	/// <summary>
	/// Adds an event to the named clip that calls func by name at the given time. Outside release
	/// builds it logs an error when time is past the clip length, but the event is still added. It
	/// returns false only if the event object is null.
	/// </summary>
	bool RegEvent(string anim, string func, float time){
		AnimationEvent	evt = new AnimationEvent();
		if(null == evt){
			return false;
		}
		
		if(Property.release == false){
			if(animation[anim].clip.length < time){
				Debug.LogError("RegEvent Error Over Time!!!! animation " + anim + " length " + animation[anim].clip.length + " time " + time);
			} else {
				Debug.Log("RegEvent " + this.transform + "  animation " + anim + " time " + animation[anim].clip.length + " time " + time);
			}
		}
		
		evt.time = time;
		evt.functionName = func;
		animation[anim].clip.AddEvent(evt);
		
		return true;
	}
	
	
	/// <summary>
	/// The handlers only raise flags; the sound itself is played later in UpdateAnimationBlend.
	/// </summary>
	void Event_WalkLeft(AnimationEvent evt){
		m_EvtTriWalkLeft = true;
	}
	
	void Event_WalkRight(AnimationEvent evt){
		m_EvtTriWalkRight = true;
	}
	
	void Event_RunLeft(AnimationEvent evt){
		m_EvtTriRunLeft = true;
	}
	
	void Event_RunRight(AnimationEvent evt){
		m_EvtTriRunRight = true;
	}
	
	// 変数初期化
	void ParamClear(){
		// Clear resets the base first. Setting READY then makes Update wait for IsInitialize
		// before any wandering starts.
		Clear();
		
		m_State				= STATE.READY;
		
		//	メッシュ
		m_Texture1			= null;
		m_Texture2			= null;
		
		m_TextureTrans1		= null;
		m_TextureTrans2		= null;
		
		m_EyeMaterial		= null;
		
		m_RepathTime		= 0.0f;
		m_WaitTime			= 0.0f;
		
		//	Animation Event
		m_EvtTriWalkLeft	= false;
		m_EvtTriWalkRight	= false;
		m_EvtTriRunLeft		= false;
		m_EvtTriRunRight	= false;
	}

	//	解放時の処理
	override public bool Release(){
		// Takes the textures off the renderer materials before the references are dropped and the
		// object is destroyed.
		ChangeMaterial(null, null);
		
		//	テクスチャをクリアしておく
		if(m_Texture1){
			m_Texture1 = null;
		}
		if(m_Texture2){
			m_Texture2 = null;
		}
		
		// ゲームオブジェクトを削除する
		GameObject.Destroy(gameObject);
		
		return true;
	}
	
	// 素材の集合体作成(最後にリリースする)
	bool ReadyMaterial(){
		//	素材の集合体作成
		Transform trans = null;
		// Looks up chr_null, then its children obj and obj_ita, then the eye material at index 1
		// of obj's materials. It returns false at the first missing piece, keeping whatever fields
		// were already filled.
		trans = gameObject.transform.Find("chr_null");
		
		if (!trans){
			return false;
		}
		
		m_TextureTrans1		= trans.FindChild("obj");
		if (!m_TextureTrans1){
			return false;
		}
		
		m_TextureTrans2		= trans.FindChild("obj_ita");
		if (!m_TextureTrans2){
			return false;
		}
		
		//	目玉のメッシュ取得
		m_EyeMaterial		= m_TextureTrans1.renderer.materials[1];
		if (!m_EyeMaterial){
			return false;
		}
		
		return true;
	}
	
	//	インスタンスが作成された時の処理
	override public bool Init(){
		// 目表現処理
		ChangeEye(ref m_EyeMaterial, DinosaurBase.EYE.NORMAL);
		return true;
	}
	
	// 素材の読み込み(一括でファイルを読み込みキャッシュする)
	override public bool Load(DinosaurParam.ID kind){
		//	素材読み込み
		if ( Property.release == false ){
			Debug.Log("ApatoSaurus Load " + kind);
		}

		//	素材の集合体作成
		if (!ReadyMaterial()){
			return false;
		}
		
		// The kind picks the numbered texture pair; for example, APATOSAURUS_2 loads d_003_03_tex
		// and d_003_03_ita_tex. A kind outside these four leaves both fields as they were.
		if(kind == DinosaurParam.ID.DINOSAUR_APATOSAURUS_0){
			m_Texture1	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_01_tex", typeof(Texture2D));
			m_Texture2	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_01_ita_tex", typeof(Texture2D));
		}
		if(kind == DinosaurParam.ID.DINOSAUR_APATOSAURUS_1){
			m_Texture1	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_02_tex", typeof(Texture2D));
			m_Texture2	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_02_ita_tex", typeof(Texture2D));
		}
		if(kind == DinosaurParam.ID.DINOSAUR_APATOSAURUS_2){
			m_Texture1	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_03_tex", typeof(Texture2D));
			m_Texture2	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_03_ita_tex", typeof(Texture2D));
		}
		if(kind == DinosaurParam.ID.DINOSAUR_APATOSAURUS_3){
			m_Texture1	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_04_tex", typeof(Texture2D));
			m_Texture2	= (Texture2D)Resources.Load("Model/Dinosaur/d_003/d_003_04_ita_tex", typeof(Texture2D));
		}
		
		//	テクスチャ設定
		if(m_Texture1 && m_Texture2){
			if (!ChangeMaterial(m_Texture1, m_Texture2)){
				if(Property.release == false){
					Debug.LogError("Error");
				}
				return false;
			}
			
			return true;
		}
		
		return false;
	}
	
	//	マテリアルの取得
	bool ChangeMaterial(Texture2D tex1, Texture2D tex2){
		//	テクスチャ設定
		if(m_TextureTrans1){
			// Material 0 gets the body texture and material 2 gets the second texture. Material 1,
			// the eye material, is left alone.
			m_TextureTrans1.renderer.materials[0].mainTexture   = tex1;
			m_TextureTrans1.renderer.materials[2].mainTexture   = tex2;
		}
		if(m_TextureTrans2){
			m_TextureTrans2.renderer.material.mainTexture   = tex2;
		}
		
		return true;
	}
	
	//	アニメーションの更新
	void UpdateAnimationBlend(){
		//	移動速度
		float			speedForward	= 1.5f;		// 歩きモーションが適した移動値
		float			speedBlend		= 4.0f;		// 走りモーションが適した移動値
		float			speedIdle		= 0.1f;		// 0.1f以下の動きの場合Idleモーションを採用する
		
		//	現在の移動距離を取得
		Vector3	vNow = new Vector3(m_NaviMeshAgent.velocity.x, 0, m_NaviMeshAgent.velocity.z);
		// Only horizontal velocity counts, so vertical motion on slopes does not change the
		// animation.
		float		speedNow = vNow.magnitude;
		
		//	アニメーションをブレンドさせる際のバランスを設定
		animation["run"].speed = speedNow / speedBlend;
		animation["walk"].speed = speedNow / speedForward;
		
		//	Animation Event Call
		if(m_EvtTriWalkLeft || m_EvtTriWalkRight || m_EvtTriRunLeft || m_EvtTriRunRight){
			//	Sound
			if(IsSndDis(transform.position)){
				// The sound plays only when IsSndDis accepts the position, but the flags are
				// cleared either way, so no step sound is queued for later.
				SoundManager.PlaySE("SE_24", 0.0f, SoundManager.g_VolumeSE, false);
			}
			
			//	Animation Event Release
			m_EvtTriWalkLeft = false;
			m_EvtTriWalkRight = false;
			m_EvtTriRunLeft = false;
			m_EvtTriRunRight = false;
		}
		
		if ( speedNow > (speedForward+speedBlend)/2f ){
			//	移動距離がかなり大きい場合
			AnimCrossFade("run", 0.1f, PlayMode.StopSameLayer);
		} else if ( speedNow > speedIdle){
			//	移動距離がある場合
			AnimCrossFade("walk", 0.1f, PlayMode.StopSameLayer);
		} else {
			//	移動がほぼない場合
			AnimCrossFade("idle", 0.1f, PlayMode.StopAll);
		}
	}
	
	void Update(){
		BaseUpdate();
		// BaseUpdate still runs while paused; only the state machine stops.
		if(IsPause() == true){
			return;
		}
		
		switch(m_State){
		// Wandering starts only once the base reports it is initialized.
		case STATE.READY:		if(IsInitialize()){m_State = STATE.WANDERING_00;}		break;
			
		case STATE.IDLE_LOCK:	ExecIdleLock();		break;
			
		case STATE.WANDERING_00:	ExecWandering00();		break;
		case STATE.WANDERING_01:	ExecWandering01();		break;
		case STATE.WANDERING_02:	ExecWandering02();		break;
			
		case STATE.BARKS_00:	ExecBarks00();		break;
		case STATE.BARKS_01:	ExecBarks01();		break;
		case STATE.BARKS_02:	ExecBarks02();		break;
		case STATE.BARKS_03:	ExecBarks03();		break;
		case STATE.BARKS_04:	ExecBarks04();		break;
		case STATE.BARKS_END:	ExecBarksEnd();		break;
		}
	}
	
	//	ロック時
	void ExecIdleLock(){
		UpdateAnimationBlend();
	}
	
	// うろうろの処理
	void ExecWandering00(){
		UpdateAnimationBlend();
		
		//	置換値取得
		Quaternion	qua		= Quaternion.AngleAxis(Random.Range(0.0f, 360.0f), GetWorldUpper());
		Vector3		front	= GetWorldForward();
		
		//	ターゲットとなる方向を抽出
		Vector3		moveDir	= qua * front;
		
		//	ターゲットとなるポジションを抽出
		Vector3		targetPos = moveDir * Random.Range(3.0f, 10.0f) + transform.position;
		
		//	歩いていい場所か確認
		if(IsDinosaurArea(targetPos) == false){
			// A rejected point leaves the state unchanged, so the next frame tries another random
			// point.
			return;
		}
		
		//	ターゲット設置完了
		if(m_NaviMeshAgent.SetDestination(targetPos) == true){
			//	プレーヤーと恐竜の距離が近い場合鳴き声ランダムを出す
			KumaControl	player = sGameManager.GetPlayer();
			float dis = Vector3.Distance(player.transform.position, transform.position);
			if(dis <= ParamMan.Get().DinoSndDis){
				// The integer Range(0, 10) gives 0–9, so values 0 and 1 give a 2-in-10 chance of a
				// cry when the player is within DinoSndDis.
				if(Random.Range(0, 10) <= 1){
					PlaySoundCry();
				}
			}
			
			//	次の状態に移行
			m_State = STATE.WANDERING_01;
		}
	}
	
	// ターゲットに移動中の処理
	void ExecWandering01(){
		UpdateAnimationBlend();
		
		//	経過時間取得
		m_RepathTime += Time.deltaTime;
		
		//	ターゲットに行けていない場合もしくは行けているが10秒以上経過してしまう場合
		if(m_NaviMeshAgent.remainingDistance <= 0.0f || m_RepathTime >= 10.0f){
			m_RepathTime = 0.0f;
			//	次の目的地までの待ち時間設定
			m_WaitTime = Random.Range(5.0f, 10.0f);
			
			m_State = STATE.WANDERING_02;
		}
	}
	
	// 次の目的地へ移動するまでの待ち時間の処理
	void ExecWandering02(){
		UpdateAnimationBlend();
		
		m_WaitTime -= Time.deltaTime;
		
		// When the pause expires, the value is clamped back to 0 and the next destination is
		// chosen.
		if(m_WaitTime <= 0.0f){
			m_WaitTime = 0.0f;
			m_State = STATE.WANDERING_00;
		}
	}
	
	//	吠え00
	void ExecBarks00(){
		//	回転ストップ
		SetUpdateRotation(false);
		
		// 歩行処理停止
		NaviMeshStop();
		
		// With rotation updates off and navigation stopped, only TurnTarget orients the body. Idle
		// plays for one frame, then BARKS_01 runs.
		AnimCrossFade("idle", 0.1f, PlayMode.StopAll);
		m_State = STATE.BARKS_01;
	}
	
	//	吠え01
	void ExecBarks01(){
		KumaControl	player = sGameManager.GetPlayer();
		if(!player){
			// With no player, the bark is skipped but BARKS_END still restores rotation and
			// navigation.
			m_State = STATE.BARKS_END;
			return;
		}
		
		// ClearWandering zeroed this value, so it rises from 0 to 1 over about a second as the
		// TurnTarget argument. The bark starts only once it reaches 1 and the current animation is
		// finished.
		m_WaitTime += Time.deltaTime;
		if(m_WaitTime >= 1.0f){
			m_WaitTime = 1.0f;
		}
		
		TurnTarget(player.transform.position, transform.position, m_WaitTime);
		
		if( m_WaitTime >= 1.0f && IsAnimFinish()){
			m_WaitTime = 0.0f;
			m_State = STATE.BARKS_02;
		}
	}
	
	//	吠え02
	void ExecBarks02(){
		// One-frame state: starts the bark animation and the cry together, then BARKS_03 waits for
		// the bark to finish.
		AnimCrossFade("barks", 0.1f, PlayMode.StopAll);
		PlaySoundCry();
		
		m_State = STATE.BARKS_03;
	}
	
	//	吠え03
	void ExecBarks03(){
		if(IsAnimFinish()){
			// A one-second fade back to idle; BARKS_04 waits for it to finish before ending.
			AnimCrossFade("idle", 1.0f, PlayMode.StopAll);
			m_State = STATE.BARKS_04;
		}
	}
	
	//	吠え04
	void ExecBarks04(){
		if(IsAnimFinish()){
			m_State = STATE.BARKS_END;
		}
	}
	
	//吠え
	void ExecBarksEnd(){
		//	初めて鳴いた処理
		if(Data.GetFirstBarks(GetDinosaurID()) == 0){
			Data.SetFirstBarks(GetDinosaurID());
			TouchPresent();
		}
		
		//	回転再開
		SetUpdateRotation(true);
		
		//	歩行処理再開
		NaviMeshResume(true);
		
		m_State = STATE.WANDERING_00;
	}
	
	// うろつき設定をすべてリセット
	void ClearWandering(){
		// Drops any walk in progress and both timers, so the bark sequence starts from a clean
		// state.
		m_RepathTime	= 0.0f;
		m_WaitTime		= 0.0f;
		NaviMeshClear(true);
	}
	
	//	今開始できる状態か判断する処理
	bool IsReady(){
		// Only the wandering states accept a touch. READY, IDLE_LOCK and the bark states refuse
		// it, so touching during a bark does not restart the bark.
		if(m_State == STATE.WANDERING_00 || m_State == STATE.WANDERING_01 || m_State == STATE.WANDERING_02){
			return true;
		}
		return false;
	}
	
	//	ロック状態にする
	override public void SetIdleLock(){m_State = STATE.IDLE_LOCK;}
	
	//	吠える音をならす
	override public void PlaySoundCry(){
		GameObject obj;
		
		// Each particle prefab is parented to the mouth object at zero local offset so it follows
		// the head. Both random wandering cries and BARKS_02 use this method.
		obj = (GameObject)Instantiate(g_BarksParticle1);
		if(null != obj){
			obj.transform.parent = g_MouthObject.transform;
			obj.transform.localPosition = Vector3.zero;
		}
		obj = (GameObject)Instantiate(g_BarksParticle2);
		if(null != obj){
			obj.transform.parent = g_MouthObject.transform;
			obj.transform.localPosition = Vector3.zero;
		}
		
		SoundManager.PlaySE("SE_51", 0.0f, SoundManager.g_VolumeSE, false);
	}
	
	//	プレーヤーに触られた時の処理
	override public bool ReqPlayerTouch(){
		// On refusal the state is left untouched. On acceptance BARKS_00 runs on the next Update.
		if(IsReady() == false){
			return false;
		}
		
		ClearWandering();
		
		m_State = STATE.BARKS_00;
		
		return true;
	}
}
