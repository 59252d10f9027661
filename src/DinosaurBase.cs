/*
 * Builds the shared layer for a dinosaur on top of NavMeshBase. It holds the dinosaur's ID and
 * slot, a pause flag and an initialized flag, and exposes virtual hooks (Load, Init, Release,
 * SetIdleLock, PlaySoundCry, ReqPlayerTouch, TouchPresent) for derived classes to fill in.
 * Initialize first gets the field manager from sGameManager and then calls Load. After that it
 * stores the identity and runs BaseStart, the "Default" walk mask, the nav enable and the Init
 * hook, and sets the initialized flag last. ChangeEye turns the ID and an EYE value into a texture
 * offset, and IsDinosaurArea checks a point by ray casting for objects tagged "DinosaurArea".
 */
using UnityEngine;

public class DinosaurBase : NavMeshBase {

    // 考察パーティクル
    public GameObject						g_BarksParticle1;
    public GameObject						g_BarksParticle2;
	//口オブジェクト（眼）
	public GameObject						g_MouthObject;

	/// <summary>
	/// ChangeEye uses each value as a row: the vertical offset grows by 0.1 per step, so NORMAL is
	/// 0 and LOVE is 0.4 before the flip; NUM only counts the entries.
	/// </summary>
	public enum EYE{
		NORMAL,	//ノーマル
		ANGER,	//怒り
		CLOSE,	//閉じ
		CONFUSION,	//混乱
		LOVE,	//LOVE
		NUM
	};

    /// <summary>
    /// Set only as the last step of a successful Initialize; DinosaurControl's READY state waits on
    /// it through IsInitialize.
    /// </summary>
    private bool							m_Intialize = false;
    private bool							m_Pause = false;
	private DinosaurParam.ID				m_DinosaurID = DinosaurParam.ID.NONE;
    /// <summary>
    /// Only the validated Initialize overload sets this, so after Clear the other overload leaves
    /// it at -1.
    /// </summary>
    private int								m_DinosaurSlot = -1;
    private NavMeshHit						m_NavMeshHit;

    /// <summary>
    /// IsDinosaurArea dereferences this, so that method must not be called before an Initialize has
    /// stored it.
    /// </summary>
    private sFiledManager					m_FiledManager = null;

    /// <summary>
    /// クリア
    /// </summary>
    public void Clear()
    {
        // Resets only this class's fields; DinosaurControl.ParamClear calls this and then resets
        // its own fields.
        m_Intialize = false;
        m_Pause = false;
        m_DinosaurID = DinosaurParam.ID.NONE;
        m_DinosaurSlot = -1;
        m_FiledManager = null;
    }

	/// <summary>
	/// 表示・非表示
	/// </summary>
	public void SetActive(bool active)
	{
		this.gameObject.active = active;
	}

    /// <summary>
    /// Pauseの設定
    /// </summary>
    /// <param name="pause">true=pause false=not</param>
    public void SetPause(bool pause)
    {
        m_Pause = pause;

        // Pausing stops the Animation component and the navigation agent together;
        // DinosaurControl.Update also returns early while paused.
        if (m_Pause)
        {
            animation.enabled = false;	// アニメーションも止める

            SetNaviPause(true);
        }
        else
        {
            animation.enabled = true;	// アニメーションも再生

            SetNaviPause(false);
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="dinosaurID"></param>
    /// <param name="dinosaurSlot"></param>
    /// <param name="manager"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
	public bool Initialize(DinosaurParam.ID dinosaurID, int dinosaurSlot,
                            GameObject manager, Vector3 pos)
	{
        // Each check returns false before any state changes, so a rejected call leaves the object
        // as it was.
        if (manager == null)
            return false;

		// Accepts only IDs from 0 to NUM-1, which keeps the int cast in TouchPresent and the ID
		// switch in ChangeEye within the enum's range.
		if( (int)dinosaurID <= -1 ||
			(int)dinosaurID >= (int)DinosaurParam.ID.NUM ) return false;

        if (dinosaurSlot < 0 || dinosaurSlot >= DinosaurParam.SlotMax)
            return false;

        m_FiledManager = sGameManager.GetFiledManager();
        if (m_FiledManager == null)
            return false;

        // Load runs before m_DinosaurID is stored, so overrides must use their id argument; if
        // Load fails, m_FiledManager stays set but the initialized flag stays false.
        if (!Load(dinosaurID))
            return false;

		m_DinosaurID = dinosaurID;
        m_DinosaurSlot = dinosaurSlot;
        transform.position = pos;

        // Base setup comes first, then the walk mask and nav enable, and the Init hook comes last
        // because DinosaurControl.Init needs the eye material that Load found.
        BaseStart();

		ApplyNavWalkMask("Default");
		SetNavEnable(true);
		Init();

        // Gives code that holds the "chr_null" child a way back to this object through
        // DinosaurChrNull.GetDinoBase; a missing child or component is skipped silently.
        Transform l_ChrNull = transform.FindChild("chr_null");
        if (l_ChrNull != null)
        {
            DinosaurChrNull l_DinosaurChrNull = l_ChrNull.GetComponent<DinosaurChrNull>();
            if (l_DinosaurChrNull != null)
            {
                l_DinosaurChrNull.SetDinoBase(this);
            }
        }

		m_Intialize = true;

		return true;
	}

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="dinosaurID"></param>
    /// <param name="naviEnable"></param>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <returns></returns>
    public bool Initialize(DinosaurParam.ID dinosaurID, bool naviEnable,
							Vector3 pos, Quaternion rot )
    {
        // Unlike the overload above, this one does no range checks and does not touch the slot. It
        // also sets rotation, lets the caller choose whether navigation is enabled, and does not
        // link the "chr_null" child.
        m_FiledManager = sGameManager.GetFiledManager();
        if (m_FiledManager == null)
            return false;

        if (!Load(dinosaurID))
            return false;

        m_DinosaurID = dinosaurID;
        transform.position = pos;
        transform.rotation = rot;

        BaseStart();

        ApplyNavWalkMask("Default");
		SetNavEnable(naviEnable);
		Init();

        m_Intialize = true;

        return true;
    }

    /// <summary>
    /// DinosaurID取得
    /// </summary>
    /// <returns>DinosaurID</returns>
    public DinosaurParam.ID GetDinosaurID()
    {
        return m_DinosaurID;
    }

    /// <summary>
    /// DinosaurSlot取得
    /// </summary>
    /// <returns>DinosaurSlot</returns>
    public int GetDinosaurSlot()
    {
        return m_DinosaurSlot;
    }

    /// <summary>
    /// Dinosaurのチェック
    /// </summary>
    /// <param name="id">DinosaurID</param>
    /// <param name="slot">DinosaurSlot</param>
    /// <returns>true=一致 false=不一致</returns>
    public bool CheckDinosaur(DinosaurParam.ID id, int slot)
    {
        // Both parts must match, so a dinosaur set up by the second Initialize overload matches
        // only slot -1 after Clear.
        if (m_DinosaurID == id && m_DinosaurSlot == slot)
            return true;

        return false;
    }

    /// <summary>
    /// Gets an up vector from UtilMath.GetCalcUpper using this dinosaur's position and the field's
    /// world center, and returns false if that call fails. It then casts down from 2 units above
    /// pos for a length of 10, which covers 2 above to 8 below when up has unit length. The result
    /// is true if any hit is tagged "DinosaurArea".
    /// </summary>
    public bool IsDinosaurArea(Vector3 pos)
    {
        Vector3 upper = Vector3.up;
        Vector3 forward = Vector3.forward;

        if (!UtilMath.GetCalcUpper(transform.position, m_FiledManager.GetWorldCenter(), true, ref upper, ref forward))
            return false;

        RaycastHit[] hit = Physics.RaycastAll(pos + upper * 2.0f, -(upper * 10.0f), 10);

        for (int i = 0; i < hit.Length; ++i)
        {
            string str = hit[i].transform.tag;
            if (str == "DinosaurArea")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// ポーズ確認
    /// </summary>
    /// <returns></returns>
    public bool IsPause()
    {
        return m_Pause;
    }

    /// <summary>
    /// 初期化確認
    /// </summary>
    /// <returns>true=初期化済み false not</returns>
    public bool IsInitialize()
    {
        return m_Intialize;
    }

    /// <summary>
    /// 目のテクスチャをオフセット値で切り替える
    ///   対応外の恐竜にはOffsetを0とする
    /// </summary>
	public bool	ChangeEye( ref Material eyeMaterial, EYE type){
		
		// A missing material returns false and leaves everything unchanged.
		if(!eyeMaterial) return false;

		float eyeIdX = 0;
		float eyeIdY = 0.1f * (int)type;

		// Within each species, variant _0 to _3 picks column 0.0 to 0.3.
		switch( m_DinosaurID ){
		case DinosaurParam.ID.DINOSAUR_TREX_0:
			eyeIdX = 0.0f;
			break;
		case DinosaurParam.ID.DINOSAUR_TREX_1:
			eyeIdX = 0.1f;
			break;
		case DinosaurParam.ID.DINOSAUR_TREX_2:
			eyeIdX = 0.2f;
			break;
		case DinosaurParam.ID.DINOSAUR_TREX_3:
			eyeIdX = 0.3f;
			break;
		case DinosaurParam.ID.DINOSAUR_TRICERATOPS_0:
			eyeIdX = 0.0f;
			break;
		case DinosaurParam.ID.DINOSAUR_TRICERATOPS_1:
			eyeIdX = 0.1f;
			break;
		case DinosaurParam.ID.DINOSAUR_TRICERATOPS_2:
			eyeIdX = 0.2f;
			break;
		case DinosaurParam.ID.DINOSAUR_TRICERATOPS_3:
			eyeIdX = 0.3f;
			break;
		case DinosaurParam.ID.DINOSAUR_APATOSAURUS_0:
			eyeIdX = 0.0f;
			break;
		case DinosaurParam.ID.DINOSAUR_APATOSAURUS_1:
			eyeIdX = 0.1f;
			break;
		case DinosaurParam.ID.DINOSAUR_APATOSAURUS_2:
			// The last two Apatosaurus variants read rows 0.5 further down the sheet.
			eyeIdX = 0.2f;
			eyeIdY += 0.5f;
			break;
		case DinosaurParam.ID.DINOSAUR_APATOSAURUS_3:
			eyeIdX = 0.3f;
			eyeIdY += 0.5f;
			break;
		case DinosaurParam.ID.DINOSAUR_STEGOSAURUS_0:
			eyeIdX = 0.0f;
			break;
		case DinosaurParam.ID.DINOSAUR_STEGOSAURUS_1:
			eyeIdX = 0.1f;
			break;
		case DinosaurParam.ID.DINOSAUR_STEGOSAURUS_2:
			eyeIdX = 0.2f;
			break;
		case DinosaurParam.ID.DINOSAUR_PTERANODON_0:
			eyeIdX = 0.0f;
			break;
		case DinosaurParam.ID.DINOSAUR_PTERANODON_1:
			eyeIdX = 0.1f;
			break;
		case DinosaurParam.ID.DINOSAUR_PTERANODON_2:
			eyeIdX = 0.2f;
			break;
		
		// Any other ID keeps column 0 and only logs outside release builds.
		default:
			if( !Property.release )
			Debug.Log("m_DinosaurID " + m_DinosaurID);
			break;
		}
		
		// Flips Y so row 0 is at the top. For example, APATOSAURUS_2 with LOVE gives 0.4 + 0.5 =
		// 0.9, which becomes 0.1, for an offset of (0.2, 0.1); TREX_0 with NORMAL gives (0, 1).
		eyeIdY = 1.0f - eyeIdY;
		
        eyeMaterial.mainTextureOffset = new Vector2(eyeIdX, eyeIdY);
		
        return true;
    }

    /// <summary>
    /// 派生クラスで上書き用
    /// </summary>
    /// <returns></returns>
    public virtual bool Load(DinosaurParam.ID id)
    {
        // The base version only logs and returns true, so Initialize continues when a derived
        // class does not override it.
        if( !Property.release )
		Debug.Log("DinosaurBase Load " + id);

        return true;
    }

    /// <summary>
    /// Base hook with no work; DinosaurControl overrides it to strip textures and destroy the
    /// object.
    /// </summary>
    public virtual bool Release()
    {
        return true;
    }

    /// <summary>
    /// Called last in both Initialize overloads, after Load and the navigation setup.
    /// </summary>
    public virtual bool Init()
    {
        return true;
    }

	public virtual void SetIdleLock()
	{
	}

    //! 鳴き声再生
	public virtual void PlaySoundCry()
	{
		// Default cry plays "SE_49" at the global SE volume; derived classes can override this.
		SoundManager.PlaySE("SE_49", 0.0f, SoundManager.g_VolumeSE, false);
	}

	// リクエスト可能か
	public virtual bool ReqPlayerTouch()
	{
		// The base dinosaur never accepts a player touch request.
		return false;
	}

    // たまご
    public virtual void TouchPresent()
    {
		ItemParam.KIND kind;
		int count;

		// Looks up this dinosaur's parameters by its ID as an int; if none are found, no dialog is
		// shown.
		DinosaurParam param = ParamMan.Get().GetDinosaurParam((int)m_DinosaurID);

		if( param == null ){
			return;
		}

		kind = param.PresentId;
		count = param.PresentValue;

		GUIController.PresentItemDialog(kind, count);
    }
}
