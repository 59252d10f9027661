/*
 * Drives one triceratops: loads its textures, matches walk, run and idle to its NavMeshAgent
 * speed, and runs a state machine from Update. Wandering cycles WANDERING_00 to 02 to pick a
 * random reachable spot, walk there and rest. ReqPlayerTouch, accepted only while wandering,
 * starts the sequence BARKS_00 to BARKS_END, which turns toward the player, plays the cry and
 * returns to WANDERING_00. Animation events registered in Awake set four step flags that
 * UpdateAnimationBlend consumes to play a footstep sound. Load needs ReadyMaterial to find the
 * child meshes before ChangeMaterial can apply textures.
 */
using UnityEngine;

public class TriceratopsControl : DinosaurBase {
	public enum STATE {
		READY = 0,		// クリエイト直後.
		IDLE_LOCK,		// 行動を押さえ込む.
		WANDERING_00,	// 徘徊開始(遠くを探しに行く.).
		WANDERING_01,	// 徘徊開始(止まるまで見張る).
		WANDERING_02,	// 徘徊開始(少し止まる).
		BARKS_00,		// 鳴き声開始(煽り).
		BARKS_01,		// 鳴き声開始(フレームスキップ).
		BARKS_02,		// 鳴き声開始(msm準備).
		BARKS_03,		// 鳴き声開始(アチアチ).
		BARKS_04,		// 鳴き声開始(テンイン終了).
		BARKS_END,		// 鳴き声開始(終了).
		NUM				// 総数.
	}
	/// <summary>
	/// Starts at READY; Update moves to WANDERING_00 once IsInitialize is true.
	/// </summary>
	private STATE m_State = STATE.READY;
	
	// テクスチャ郡.
	Texture2D m_Texture1 = null;
	Texture2D m_Texture2 = null;

	// 描画Transform.
	Transform m_TextureTrans1 = null;
	Transform m_TextureTrans2 = null;
	Transform m_TextureTrans3 = null;
	Transform m_TextureTrans4 = null;
	Transform m_TextureTrans5 = null;
	Transform m_TextureTrans6 = null;
	
	// 目のマテリアル.
	Material m_EyeMaterial = null;

	// 徘徊関係.
	float m_RepathTime = 0.0f;
	/// <summary>
	/// Serves as the rest countdown in WANDERING_02 and as the 0 to 1 turn progress in BARKS_01.
	/// </summary>
	float m_WaitTime = 0.0f;

	/// <summary>
	/// Set by animation events and cleared by UpdateAnimationBlend after at most one footstep
	/// sound.
	/// </summary>
	bool m_EvtTriWalkLeft = false;
	bool m_EvtTriWalkRight = false;
	bool m_EvtTriRunLeft = false;
	bool m_EvtTriRunRight = false;

	// Awake is called when the script instance is being loaded.
	void Awake () {

		// パラメータ初期化.
		ParamClear ();

		// Events fire 0.6 s and 1.5 s into the walk and run clips, one per foot.
		RegEvent ("walk", "Event_WalkLeft", 0.6f);
		RegEvent ("walk", "Event_WalkRight", 1.5f);
		RegEvent ("run", "Event_RunLeft", 0.6f);
		RegEvent ("run", "Event_RunRight", 1.5f);
	}

	private bool RegEvent(string anim , string func , float time) {
		AnimationEvent evt = new AnimationEvent ();
		if (evt == null) return false;

		// Outside release builds, an event time past the clip length is logged as an error; the
		// event is still added.
		if (!Property.release) {
			if (animation [anim].clip.length < time) {
				Debug.LogError ("RegEvent Error Over Time!!!! animation " + anim + " length " + animation [anim].clip.length + " time " + time);
			} else {
				Debug.Log ("RegEvent " + transform + "  animation " + anim + " time " + animation [anim].clip.length + " time " + time);
			}
		}

		evt.time = time;
		evt.functionName = func;
		animation [anim].clip.AddEvent (evt);

		return true;
	}
	void Event_WalkLeft(AnimationEvent evt) { m_EvtTriWalkLeft = true; }
	void Event_WalkRight(AnimationEvent evt) { m_EvtTriWalkRight = true; }
	void Event_RunLeft(AnimationEvent evt) { m_EvtTriRunLeft = true; }
	void Event_RunRight(AnimationEvent evt) { m_EvtTriRunRight = true; }

	/// <summary>
	/// Resets base and local state; Awake calls it before registering events.
	/// </summary>
	private void ParamClear() {

		// 基底クラスのパラメータクリア.
		Clear ();

		// ローカルクラスのパラメータクリア.
		m_State = STATE.READY;

		// テクスチャ郡.
		m_Texture1 = null;
		m_Texture2 = null;
		
		// 描画Transform.
		m_TextureTrans1 = null;
		m_TextureTrans2 = null;
		m_TextureTrans3 = null;
		m_TextureTrans4 = null;
		m_TextureTrans5 = null;
		m_TextureTrans6 = null;
		
		// 目のマテリアル.
		m_EyeMaterial = null;
		
		// 徘徊関係.
		m_RepathTime = 0.0f;
		m_WaitTime = 0.0f;

		m_EvtTriWalkLeft = false;
		m_EvtTriWalkRight = false;
		m_EvtTriRunLeft = false;
		m_EvtTriRunRight = false;
	}

	// 解放.
	public override bool Release() {

		// マテリアルの解除.
		ChangeMaterial (null, null);
		
		// テクスチャのアンロード.
		if (m_Texture1) {
			// Drops the texture references after ChangeMaterial(null, null) has taken them off the
			// renderers.
			m_Texture1 = null;
		}
		if (m_Texture2) {
			m_Texture2 = null;
		}

		// Transformの解除.
		m_TextureTrans1 = null;
		m_TextureTrans2 = null;
		m_TextureTrans3 = null;
		m_TextureTrans4 = null;
		m_TextureTrans5 = null;
		m_TextureTrans6 = null;

		// GameObjectの解除.
		GameObject.Destroy (gameObject);
		
		return true;
	}

	// Use this for initialization.
	private bool ReadyMaterial() {

		// 諸々.
		Transform work = null;
		
		// Transformの取得.
		work = gameObject.transform.Find ("chr_null");
		// Every lookup must succeed: a missing chr_null or any of obj_a to obj_f makes
		// ReadyMaterial, and so Load, return false.
		if (!work) return false;
		m_TextureTrans1 = work.FindChild ("obj_a");
		if (!m_TextureTrans1) return false;
		m_TextureTrans2 = work.FindChild ("obj_b");
		if (!m_TextureTrans2) return false;
		m_TextureTrans3 = work.FindChild ("obj_c");
		if (!m_TextureTrans3) return false;
		m_TextureTrans4 = work.FindChild ("obj_d");
		if (!m_TextureTrans4) return false;
		m_TextureTrans5 = work.FindChild ("obj_e");
		if (!m_TextureTrans5) return false;
		m_TextureTrans6 = work.FindChild ("obj_f");
		if (!m_TextureTrans6) return false;
		
		// α対応シェーダ.
		m_TextureTrans2.renderer.material.shader = Shader.Find ("Transparent/Diffuse");
		m_TextureTrans6.renderer.material.shader = Shader.Find ("Transparent/Diffuse");

		// 目材質を取得.
		m_EyeMaterial = m_TextureTrans1.renderer.materials [1];
		if (!m_EyeMaterial) return false;

		return true;
	}
	/// <summary>
	/// Sets the eye to NORMAL through m_EyeMaterial, which ReadyMaterial fills during Load.
	/// </summary>
	public override bool Init() {
		
		// マテリアルスタート.
		ChangeEye (ref m_EyeMaterial, DinosaurBase.EYE.NORMAL);

		return true;
	}
	public override bool Load(DinosaurParam.ID kind) {

		if (!Property.release) Debug.Log("TriceratopsControl Load " + kind);

		// マテリアルの準備.
		if (!ReadyMaterial ()) return false;

		// テクスチャのロード.
		if (kind == DinosaurParam.ID.DINOSAUR_TRICERATOPS_0) {
			// Each of the four triceratops kinds picks a body texture and an ita texture by its
			// folder number; any other kind loads neither.
			m_Texture1 = Resources.Load ("Model/Dinosaur/d_002/d_002_01_tex", typeof(Texture2D)) as Texture2D;
			m_Texture2 = Resources.Load ("Model/Dinosaur/d_002/d_002_01_ita_tex", typeof(Texture2D)) as Texture2D;
		}
		if (kind == DinosaurParam.ID.DINOSAUR_TRICERATOPS_1) {
			m_Texture1 = Resources.Load ("Model/Dinosaur/d_002/d_002_02_tex", typeof(Texture2D)) as Texture2D;
			m_Texture2 = Resources.Load ("Model/Dinosaur/d_002/d_002_02_ita_tex", typeof(Texture2D)) as Texture2D;
		}
		if (kind == DinosaurParam.ID.DINOSAUR_TRICERATOPS_2) {
			m_Texture1 = Resources.Load ("Model/Dinosaur/d_002/d_002_03_tex", typeof(Texture2D)) as Texture2D;
			m_Texture2 = Resources.Load ("Model/Dinosaur/d_002/d_002_03_ita_tex", typeof(Texture2D)) as Texture2D;
		}
		if (kind == DinosaurParam.ID.DINOSAUR_TRICERATOPS_3) {
			m_Texture1 = Resources.Load ("Model/Dinosaur/d_002/d_002_04_tex", typeof(Texture2D)) as Texture2D;
			m_Texture2 = Resources.Load ("Model/Dinosaur/d_002/d_002_04_ita_tex", typeof(Texture2D)) as Texture2D;
		}

		// マテリアル.
		if (m_Texture1 && m_Texture2) {
			if (!ChangeMaterial (m_Texture1, m_Texture2)) {
				if (!Property.release) Debug.LogError("Error");
				return false;
			}
			return true;
		}

		// Reached when either texture failed to load or the kind matched none of the four, leaving
		// the materials untouched.
		return false;
	}
	/// <summary>
	/// Puts tex1 on obj_a's first material and tex2 on obj_b to obj_f, skipping any null Transform;
	/// Release passes nulls to clear them.
	/// </summary>
	private bool ChangeMaterial(Texture2D tex1 , Texture2D tex2) {
		
		// マテリアルの変更 １つ目.
		if (m_TextureTrans1) {
			m_TextureTrans1.renderer.materials [0].mainTexture = tex1;
		}
		
		// マテリアルの変更 ２つ目.
		if (m_TextureTrans2) {
			m_TextureTrans2.renderer.material.mainTexture = tex2;
		}
		
		// マテリアルの変更 ３つ目.
		if (m_TextureTrans3) {
			m_TextureTrans3.renderer.material.mainTexture = tex2;
		}
		
		// マテリアルの変更 ４つ目.
		if (m_TextureTrans4) {
			m_TextureTrans4.renderer.material.mainTexture = tex2;
		}
		
		// マテリアルの変更 ５つ目.
		if (m_TextureTrans5) {
			m_TextureTrans5.renderer.material.mainTexture = tex2;
		}
		
		// マテリアルの変更 ６つ目.
		if (m_TextureTrans6) {
			m_TextureTrans6.renderer.material.mainTexture = tex2;
		}
		
		return true;
	}
	
	// ブレンド更新.
	void UpdateAnimationBlend() {

		// 設定値.
		const float walkSpeed = 1.5f;	// 1.0f = 1.5m/s.
		// Clip speed is velocity divided by these, so 1.5 m/s plays walk at 1.0 and 4 m/s plays
		// run at 1.0.
		const float runSpeed = 4.0f;	// 1.0f = 4.0m/s.
		const float changeBorder = 0.1f;

		// ブレンドアニメーション.
		Vector3 velocity;
		float blend;
		
		// 速度スカラー取得.
		velocity = new Vector3 (m_NaviMeshAgent.velocity.x, 0.0f , m_NaviMeshAgent.velocity.z);
		blend = velocity.magnitude;
		
		// アニメーションをスピードに合わせる.
		animation ["run"].speed = blend / runSpeed;
		animation ["walk"].speed = blend / walkSpeed;

		// アニメーションイベントチェック.
		if (m_EvtTriWalkLeft || m_EvtTriWalkRight || m_EvtTriRunLeft || m_EvtTriRunRight) {
			// Any raised step flag gives one SE_22 this frame, only when IsSndDis accepts this
			// position; all four flags are cleared either way so no step sounds later.
			if (IsSndDis (transform.position)) {
				SoundManager.PlaySE ("SE_22", 0.0f, SoundManager.g_VolumeSE, false);
			}
			m_EvtTriWalkLeft = false;
			m_EvtTriWalkRight = false;
			m_EvtTriRunLeft = false;
			m_EvtTriRunRight = false;
		}
		
		// スピード更新開始.
		if (blend > (walkSpeed + runSpeed) / 2.0f) {
			AnimCrossFade ("run", 0.1f, PlayMode.StopSameLayer);
		} else if (blend > changeBorder) {
			AnimCrossFade ("walk", 0.1f, PlayMode.StopSameLayer);
		} else {
			AnimCrossFade ("idle", 0.1f, PlayMode.StopAll);
		}
	}
	
	void Update() {

		// 基本更新.
		BaseUpdate ();

		// ポーズ中.
		if (IsPause ()) return;

		// Only the current state's handler runs, after BaseUpdate and the pause check.
		switch (m_State) {
		case STATE.READY:		///< クリエイト直後.
			if (IsInitialize()) {
				m_State = STATE.WANDERING_00;
			}
			break;
		// Nothing in this class leaves IDLE_LOCK; only the animation blend keeps running.
		case STATE.IDLE_LOCK:	///< 行動を押さえ込む.
			ExecIdleLock();
			break;
		case STATE.WANDERING_00:	///< 徘徊開始(遠くを探しに行く.).
			ExecWandering00();
			break;
		case STATE.WANDERING_01:	///< 徘徊開始(止まるまで見張る).
			ExecWandering01();
			break;
		case STATE.WANDERING_02:	///< 徘徊開始(少し止まる).
			ExecWandering02();
			break;
		case STATE.BARKS_00:	///< 鳴き声開始(煽り).
			ExecBarks00();
			break;
		case STATE.BARKS_01:	///< 鳴き声開始(フレームスキップ).
			ExecBarks01();
			break;
		case STATE.BARKS_02:	///< 鳴き声開始(msm準備).
			ExecBarks02();
			break;
		case STATE.BARKS_03:	///< 鳴き声開始(アチアチ).
			ExecBarks03();
			break;
		case STATE.BARKS_04:	///< 鳴き声開始(テンイン終了).
			ExecBarks04();
			break;
		case STATE.BARKS_END:	///< 鳴き声開始(終了).
			ExecBarksEnd();
			break;
		}
	}

	// 行動を押さえ込む.
	void ExecIdleLock() {

		// ブレンド更新.
		UpdateAnimationBlend ();
	}
	
	// 徘徊を開始(遠くを探しに行く.)
	void ExecWandering00() {
		
		// アニメーションブレンド.
		UpdateAnimationBlend ();
		
		// 方向ランダム.
		Quaternion rot = Quaternion.AngleAxis (Random.Range (0.0f , 360.0f) , GetWorldUpper ());
		// A random angle around GetWorldUpper turns GetWorldForward, and the target lies 3 to 10 m
		// along it.
		Vector3 forward = GetWorldForward ();
		Vector3 vec = rot * forward;
		
		// 距離ランダム.
		Vector3 dst = vec * Random.Range (3.0f , 10.0f) + transform.position;
		
		// エリア以内チェック.
		if (!IsDinosaurArea (dst)) {
			// A target outside the dinosaur area is dropped and a new one is drawn next frame.
			return;
		}
		
		// 経路探索.
		if (m_NaviMeshAgent.SetDestination (dst)) {
			
			// 鳴きチェック.
			KumaControl player = sGameManager.GetPlayer ();
			float playDis = Vector3.Distance (player.transform.position, this.transform.position);
			// Within DinoSndDis of the player, Random.Range(0, 10) returns 0 to 9, so values 0 and
			// 1 give a 20 percent chance of a cry.
			if (playDis <= ParamMan.Get ().DinoSndDis) {
				if (Random.Range (0 , 10) <= 1) {
					PlaySoundCry();
				}
			}
			
			// 次の遷移.
			m_State = STATE.WANDERING_01;
		}
	}

	// 徘徊を開始(止まるまで見張る)
	void ExecWandering01() {

		// アニメーションブレンド.
		UpdateAnimationBlend ();

		// 経路探索時間更新.
		m_RepathTime += Time.deltaTime;
		
		// 目的地近づいたか? もしくは 経路探索を打ち切る.
		if (m_NaviMeshAgent.remainingDistance <= 0.0f || m_RepathTime >= 10.0f) {
			m_RepathTime = 0.0f;
			m_WaitTime = Random.Range(5.0f , 10.0f);
			m_State = STATE.WANDERING_02;
		}
	}

	// 徘徊を開始(少し止まる)
	void ExecWandering02() {

		// アニメーションブレンド.
		UpdateAnimationBlend ();

		// 移動待ち.
		m_WaitTime -= Time.deltaTime;
		// When the countdown reaches zero, a new target is picked.
		if (m_WaitTime <= 0.0f) {
			m_WaitTime = 0.0f;
			m_State = STATE.WANDERING_00;
		}
	}

	// 鳴き声開始(煽り).
	void ExecBarks00() {

		// 回転更新停止.
		SetUpdateRotation (false);
		
		// ポーズ.
		NaviMeshStop ();
		
		// ステイ.
		AnimCrossFade ("idle", 0.1f, PlayMode.StopAll);

		// 次へ.
		m_State = STATE.BARKS_01;
	}
	// 鳴き声開始(フレームスキップ).
	void ExecBarks01() {

		// プレイヤー取得.
		KumaControl player = sGameManager.GetPlayer ();
		// With no player the sequence skips to BARKS_END so rotation and navigation resume.
		if (!player) {
			m_State = STATE.BARKS_END;
			return;
		}

		// ワンフレーム待つ.
		m_WaitTime += Time.deltaTime;
		// Starts at 0 because ClearWandering zeroed it; capped at 1, it is passed to TurnTarget as
		// a value growing from 0 to 1 over about a second.
		if (m_WaitTime >= 1.0f) {
			m_WaitTime = 1.0f;
		}
		
		// プレイヤー方向ターゲット回転.
		TurnTarget (player.transform.position , transform.position , m_WaitTime);
		
		// 次へ.
		if (m_WaitTime >= 1.0f && IsAnimFinish()) {
			// Advances only after that second and once IsAnimFinish is true.
			m_WaitTime = 0.0f;
			m_State = STATE.BARKS_02;
		}
	}
	// 鳴き声開始(msm準備).
	void ExecBarks02() {
		
		// 振りかぶる.
		AnimCrossFade ("barks", 0.1f, PlayMode.StopAll);
		
		// サウンド再生.
		PlaySoundCry ();

		// 次へ.
		m_State = STATE.BARKS_03;
	}
	// 鳴き声開始(アチアチ).
	void ExecBarks03() {

		// Waits for the barks clip, then crossfades to idle over a full second.
		if (IsAnimFinish ()) {
			// 立ち止まり.
			AnimCrossFade ("idle", 1.0f, PlayMode.StopAll);
			
			// 次へ.
			m_State = STATE.BARKS_04;
		}
	}
	// 鳴き声開始(テンイン終了).
	void ExecBarks04() {

		// Waits for IsAnimFinish again before ending.
		if (IsAnimFinish ()) {
			// 終了処理.
			m_State = STATE.BARKS_END;
		}
	}

	// 鳴き声開始(終了).
	void ExecBarksEnd() {

		// 初鳴き.
		if (Data.GetFirstBarks (GetDinosaurID ()) == 0) {
			// The first bark for this dinosaur ID is recorded, and TouchPresent runs only that
			// first time.
			Data.SetFirstBarks (GetDinosaurID ());
			TouchPresent ();
		}

		// 回転更新開始.
		SetUpdateRotation (true);
		
		// ポーズ解除.
		NaviMeshResume (true);

		// 次へ.
		m_State = STATE.WANDERING_00;
	}

	// 徘徊をクリア.
	void ClearWandering() {
		// Zeroes both timers so the next wander and the bark turn start from 0.
		m_RepathTime = 0.0f;
		m_WaitTime = 0.0f;
		NaviMeshClear (true);
	}

	// 準備OKかチェック.
	bool IsReady() {
		// Touch is accepted only from the three wandering states, so a bark can't restart
		// mid-sequence or from IDLE_LOCK.
		if (m_State == STATE.WANDERING_00 ||
			m_State == STATE.WANDERING_01 ||
			m_State == STATE.WANDERING_02) {
			return true;
		}
		return false;
	}

	// 行動を止める.
	public override void SetIdleLock() {
		m_State = STATE.IDLE_LOCK;
	}

	// 鳴き声
	public override void PlaySoundCry() {
		// Two particle effects are attached at the mouth's origin; this also runs from wandering,
		// not only during barks.
		GameObject effect1 = GameObject.Instantiate (g_BarksParticle1) as GameObject;
		if (effect1 != null) {
			effect1.transform.parent = g_MouthObject.transform;
			effect1.transform.localPosition = Vector3.zero;
		}
		GameObject effect2 = GameObject.Instantiate (g_BarksParticle2) as GameObject;
		if (effect2 != null) {
			effect2.transform.parent = g_MouthObject.transform;
			effect2.transform.localPosition = Vector3.zero;
		}
		SoundManager.PlaySE ("SE_50", 0.0f, SoundManager.g_VolumeSE, false);
	}

	// プレイヤーが触った瞬間に叩かれる.
	public override bool ReqPlayerTouch () {

		// 準備OKかチェック.
		if (!IsReady ()) return false;

		// 徘徊をクリア.
		ClearWandering ();

		// 煽りを開始.
		m_State = STATE.BARKS_00;

		return true;
	}
}
