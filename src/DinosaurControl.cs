/*
 * Provides a concrete dinosaur that skins itself and wanders at random. Awake resets all fields.
 * During Initialize, Load finds the "obj" and "obj_ita" children under "chr_null", keeps the eye
 * material, and loads and applies two textures for TREX IDs only, and Init then shows the normal
 * eye. Update runs a state machine: READY waits for initialization, WANDERING_00 picks a reachable
 * random point, WANDERING_01 walks to it, and WANDERING_02 waits before looping back. SetIdleLock
 * moves the dinosaur into IDLE_LOCK, which no shown state leaves.
 */
using UnityEngine;

public class DinosaurControl : DinosaurBase {

    public enum STATE
    {
        IDLE_LOCK = 0,	// 動かない
        READY = 1,
        WANDERING_00 = 2,
        WANDERING_01 = 3,
        WANDERING_02 = 4,

        NUM
    }

    /// <summary>
    /// Starting in READY keeps Update from wandering until Initialize has finished.
    /// </summary>
    private STATE			m_State = STATE.READY;

    private Texture2D		m_Texture1 = null;
    private Texture2D		m_Texture2 = null;
    private Transform		m_TextureTrans1 = null;
    private Transform		m_TextureTrans2 = null;
	/// <summary>
	/// Element 1 of the "obj" renderer's materials, whose texture offset ChangeEye rewrites.
	/// </summary>
	private Material		m_EyeMaterial = null;

    private float m_RepathTime = 0.0f;
    private float m_WaitTime = 0.0f;

	void Awake()
	{
		// Awake runs before any Initialize call, so the state machine and cached references start
		// from a known reset.
		ParamClear();
	}

	private void ParamClear()
	{
		Clear();

        m_State = STATE.READY;
        m_Texture1 = null;
        m_Texture2 = null;
        m_TextureTrans1 = null;
        m_TextureTrans2 = null;
		m_EyeMaterial = null;

		m_RepathTime = 0.0f;
		m_WaitTime = 0.0f;
	}

    /// <summary>
    /// リリース
    /// </summary>
    /// <returns>bool</returns>
	public override bool Release()
	{
		// Removes the textures from both renderers before the GameObject is destroyed.
		ChangeMaterial(null,null);

        if (m_Texture1)
        {
            m_Texture1 = null;
        }

        if (m_Texture2)
        {
            m_Texture2 = null;
        }

		GameObject.Destroy(this.gameObject);

		return true;
	}

    private bool ReadyMaterial()
    {
        Transform defChrNull = null;

        // All lookups must succeed, or Load and therefore Initialize fail.
        defChrNull = gameObject.transform.Find("chr_null");

        if (!defChrNull)
            return false;

        m_TextureTrans1 = defChrNull.FindChild("obj");
        if (!m_TextureTrans1)
            return false;

        m_TextureTrans2 = defChrNull.FindChild("obj_ita");
        if (!m_TextureTrans2)
            return false;

		// Renderer.materials returns per-renderer material instances, so changing this eye's
		// offset affects only this dinosaur.
		m_EyeMaterial = m_TextureTrans1.renderer.materials[1];
		if( !m_EyeMaterial ){
			return false;
		}

        return true;
    }

	public override bool Init()
	{
		// The eye material is already cached here because Initialize calls Load before Init.
		ChangeEye(ref m_EyeMaterial, EYE.NORMAL);

		return true;
	}

    /// <summary>
    /// テクスチャロード
    /// </summary>
    public override bool Load(DinosaurParam.ID kind)
    {
		if(!Property.release)
        Debug.Log("DinosaurControl Load " + kind);

        if (!ReadyMaterial())
            return false;

        // Only the four TREX IDs load textures; any other kind leaves both null, so Load returns
        // false and Initialize fails.
        if (kind == DinosaurParam.ID.DINOSAUR_TREX_0)
        {
            m_Texture1 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_01_tex", typeof(Texture2D));

            m_Texture2 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_01_ita_tex", typeof(Texture2D));
        }

        if (kind == DinosaurParam.ID.DINOSAUR_TREX_1)
        {
            m_Texture1 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_02_tex", typeof(Texture2D));

            m_Texture2 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_02_ita_tex", typeof(Texture2D));
        }

        if (kind == DinosaurParam.ID.DINOSAUR_TREX_2)
        {
            m_Texture1 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_03_tex", typeof(Texture2D));

            m_Texture2 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_03_ita_tex", typeof(Texture2D));
        }

        if (kind == DinosaurParam.ID.DINOSAUR_TREX_3)
        {
            m_Texture1 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_04_tex", typeof(Texture2D));

            m_Texture2 = (Texture2D)Resources.Load("Model/Dinosaur/d_001/d_001_04_ita_tex", typeof(Texture2D));
        }

        // Both textures are required; if only one loads, nothing is applied.
        if (m_Texture1 && m_Texture2)
        {
            if (!ChangeMaterial(m_Texture1, m_Texture2))
            {
				if(!Property.release)
                Debug.LogError("Error");
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// マテリアルチェンジ
    /// </summary>
    /// <param name="tex1">テクスチャ</param>
    /// <param name="tex2">テクスチャ</param>
    private bool ChangeMaterial(Texture2D tex1, Texture2D tex2)
    {
        if (m_TextureTrans1)
        {
            // The body texture goes on material 0 of "obj", which keeps the eye on material 1
            // separate.
            m_TextureTrans1.renderer.materials[0].mainTexture = tex1;
        }

        if (m_TextureTrans2)
        {
            m_TextureTrans2.renderer.material.mainTexture = tex2;
        }

        return true;
    }

    void Update()
    {
        // BaseUpdate runs every frame, even while paused; only the state machine stops.
        BaseUpdate();

        if (IsPause())
        {
            return;
        }

        switch (m_State)
        {
            case STATE.READY:
                if (IsInitialize())
                {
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
        }
    }

	private void ExecIdleLock()
	{
		CommonMoveBlend();
	}

    // 待機
    private void ExecWandering00()
    {
		CommonMoveBlend();

        // Turns world forward by a random angle around world up and goes 3 to 10 units from the
        // current position. For example, 90 degrees and 6 gives a point 6 units out along that
        // turned direction.
        Quaternion rot = Quaternion.AngleAxis(Random.Range(0.0f, 360.0f), GetWorldUpper());
        Vector3 pos = GetWorldForward();
        Vector3 axis = rot * pos;

        Vector3 dest;

        dest = axis * Random.Range(3.0f, 10.0f) + transform.position;

        // A point outside the area is dropped, and a new one is tried next frame.
        if (!IsDinosaurArea(dest))
            return;

        if (m_NaviMeshAgent.SetDestination(dest))
        {
            // The repath timer restarts only when the agent accepts the destination.
            m_RepathTime = 0.0f;
            m_State = STATE.WANDERING_01;
        }
    }

    // 歩いている
    private void ExecWandering01()
    {
		CommonMoveBlend();
        
		m_RepathTime += Time.deltaTime;

        // Stops walking on arrival, or after 10 seconds so an unreachable target does not hold the
        // dinosaur forever.
        if (m_NaviMeshAgent.remainingDistance <= 0.0f || m_RepathTime >= 10.0f)
        {
            // The pause before the next wander lasts 5 to 10 seconds.
            m_WaitTime = Random.Range(5.0f, 10.0f);

            m_State = STATE.WANDERING_02;
        }
    }

    // 止まっている
    private void ExecWandering02()
    {
		CommonMoveBlend();

        m_WaitTime -= Time.deltaTime;

        if (m_WaitTime <= 0.0f)
        {
            m_WaitTime = 0.0f;

            m_State = STATE.WANDERING_00;
        }
    }

	public override void SetIdleLock()
	{
        // Only movement blending runs from here on, since no shown code changes the state back.
        m_State = STATE.IDLE_LOCK;
	}
}
