/*
 * Places a 3D arrow above the player each frame and turns it toward a target object or point.
 * SetTarget clears the previous state first, then stores the new target and links the player.
 * Until that happens, and again after Clear, Update does nothing because no player is linked.
 */
using UnityEngine;

public class sArrow : MonoBehaviour {
    // ==========================================
    // 矢印君
    // ==========================================

    // プライベート
    private KumaControl m_Player = null;                // プレイヤーへのリンク

    /// <summary>
    /// Used only while m_TargetObject is null; Clear resets it to the world origin.
    /// </summary>
    private Vector3 m_TargetPosition = Vector3.zero;    // とりあえず
    private GameObject m_TargetObject = null;           // ターゲット位置にする

    private bool m_Pause = false;

    public float p_Height = 2.0f;                       // 高さ

	// Use this for initialization
	void Awake () {
        Clear();
	}
	
	// Update is called once per frame
	void Update () {
        // ポーズＯＮ
        if (m_Pause)
        {
            return;
        }

        if (!m_Player)
        {
            return;
        }

        // 表示と方向を指定する
        Vector3 dir;
        Vector3 up;

        // プレイヤーの座標を与える
        Vector3 tmp = m_Player.transform.position;
		Vector3 targetPos = Vector3.zero;

        dir = m_Player.GetWorldForward();
        up = m_Player.GetWorldUpper();

        // The arrow hovers p_Height units along the player's own up vector, not world up.
        tmp += up * p_Height;
        transform.position = tmp;

        // ターゲット位置を出す
        if (m_TargetObject != null)
        {
            targetPos = m_TargetObject.transform.position - transform.position;
 
        }
        else
        {
            targetPos = m_TargetPosition - transform.position;
        }

        targetPos.Normalize();

        // The rotation starts from the player's forward and up, then its yaw is replaced by the
        // yaw toward the target. The arrow therefore keeps the player's pitch and roll while
        // pointing at the target horizontally.
        Quaternion local = Quaternion.identity;
        Quaternion targetRot = Quaternion.LookRotation(targetPos);

        local.SetLookRotation(dir, up);

        Vector3 rot = local.eulerAngles;
        rot.y = targetRot.eulerAngles.y;

        transform.rotation = Quaternion.Euler(rot);
    }


    public void Clear()
    {
        // Besides resetting targets, Clear sets the idle animation to double speed and unlinks the
        // player, which halts Update.
        animation["idle"].speed = 2.0f;
        m_TargetPosition = Vector3.zero;

        m_Player = null;
        m_TargetObject = null;
    }

    public void SetRender(bool sw)
    {
        // Visibility toggles only the renderer on the child named "joint1"; if that child is
        // missing, nothing happens.
        Transform trs = transform.FindChild("joint1");
        if (trs != null)
        {
            trs.renderer.enabled = sw;
        }
    }

    public void SetTarget(Vector3 pos)
    {
        Clear();
        m_TargetPosition = pos;
        m_Player = sGameManager.GetPlayer();

    }

    /// <summary>
    /// Passing null leaves the target position at zero after Clear, so the arrow points toward the
    /// world origin.
    /// </summary>
    public void SetTarget(GameObject obj)
    {
        Clear();
        m_TargetObject = obj;
        m_Player = sGameManager.GetPlayer();

    }

    public void SetPause( bool pause )
    {
        m_Pause = pause;
    }

    public void SetActive(bool active)
    {
        gameObject.active = active;
    }
}
