/*
 * Shows one of two emotion particle effects, love or anger, over the player's head. Start spawns
 * one instance of each prefab. ReqStart turns one emitter on, clears and stops the other, and sets
 * a shared ten-second timer. Update counts that timer down while moving the active effect to a
 * head bone plus m_Compensation, and stops it at zero. ReqEnd stops both at once. There is only
 * one timer, so starting a new feeling restarts the countdown for whichever kind is now emitting.
 */
using UnityEngine;

public class FeelingManager : MonoBehaviour {
    //-------------------------------------------------------
    //  外部変数
    //-------------------------------------------------------
    public GameObject p_FeelingLoveParticle;    //	愛情パーティクル
    public GameObject p_FeelingAngerParticle;   //	怒ったパーティクル
    public GameObject feelingObject;
    /// <summary>
    /// World-space offset added to the bone position on each frame the effect is shown.
    /// </summary>
    public Vector3 m_Compensation;              //	補正位置

    //-------------------------------------------------------
    //  プライベート変数
    //-------------------------------------------------------
    private SkinnedMeshRenderer m_KumaSkin;     //	クマのテクスチャ
    private GameObject m_LoveParticle;          //	愛情のパーティクル
    private GameObject m_AngerParticle;         //	怒りのパーティクル
    /// <summary>
    /// Seconds left for the emitting effect; both particles share it because ReqStart leaves only
    /// one emitting.
    /// </summary>
    private float m_LifeTime;                 //  生存時間

	    //===============================================
	    //  スタート
	    //=============================================== 
    void Start () {
        // Start needs the player head from sGameManager; its SkinnedMeshRenderer supplies the
        // bones read by GetKumaPosition.
        Transform kumaHead = sGameManager.GetPlayerHead();
		m_KumaSkin = kumaHead.GetComponent<SkinnedMeshRenderer>();

        //	クマのベローチ
        if ( p_FeelingLoveParticle != false ) {
            m_LoveParticle = (GameObject)Instantiate( p_FeelingLoveParticle );
        }
        //	クマの怒りマーク
        if ( p_FeelingAngerParticle != false ) {
            m_AngerParticle = (GameObject)Instantiate( p_FeelingAngerParticle );
        }
        m_LifeTime = 0.0f;
        if ( m_AngerParticle != false )
        {
            // Clears the fresh anger instance so it starts with no particles before ReqStart.
            m_AngerParticle.particleEmitter.ClearParticles();
        }
	}

//===============================================
//  更新
//=============================================== 
	void Update () {

        //	音符
        if ( m_LoveParticle == false || m_AngerParticle == false )
        {
            return;
        }
        //	ベローチだったら
        if ( m_LoveParticle.particleEmitter.emit == true )
        {
            m_LifeTime -= Time.deltaTime;
            m_LoveParticle.transform.position = GetKumaPosition() + m_Compensation;
            // At 60 frames per second, the 10-second timer from ReqStart reaches zero after about
            // 600 frames.
            if ( m_LifeTime <= 0.0f )
            {
                m_LoveParticle.particleEmitter.emit = false;
                m_LifeTime = 0.0f;
            }
        }
        //	怒りの時
        else if ( m_AngerParticle.particleEmitter.emit == true )
        {
            m_LifeTime -= Time.deltaTime;
            m_AngerParticle.transform.position = GetKumaPosition() + m_Compensation;
            if ( m_LifeTime <= 0.0f )
            {
                m_AngerParticle.particleEmitter.emit = false;
                m_LifeTime = 0.0f;
            }
        }
	}

    //------------------------------------------
    //  スタート
    //------------------------------------------
    public bool ReqStart( FeelingObjectCtrl.KIND kind )
    {
        // Duration in seconds; Update subtracts Time.deltaTime from it each frame.
        float lifeTime = 10.0f;

        m_LifeTime = lifeTime;
        // Any kind other than ANGER, including NUM, shows the love effect.
        if ( kind == FeelingObjectCtrl.KIND.ANGER )
        {
            m_LoveParticle.particleEmitter.ClearParticles();
            m_LoveParticle.particleEmitter.emit = false;
            m_AngerParticle.particleEmitter.emit = true;
        }
        else
        {
            m_AngerParticle.particleEmitter.ClearParticles();
            m_AngerParticle.particleEmitter.emit = false;
            m_LoveParticle.particleEmitter.emit = true;
        }
        // Returns false in both branches, while ReqEnd returns true.
        return false;
    }
    //------------------------------------------
    //  終了
    //------------------------------------------
    public bool ReqEnd()
    {
        m_LifeTime = 0.0f;
        m_LoveParticle.particleEmitter.emit = false;
        m_AngerParticle.particleEmitter.emit = false;

        return true;
    }

    //-----------------------------------------------
    //  クマの位置を取得する
    //-----------------------------------------------
    private Vector3 GetKumaPosition()
    {
        // Uses bone index 6 of the head mesh as the anchor; the mesh needs at least seven bones or
        // the array access throws.
        Vector3 bonesPosition = m_KumaSkin.bones[6].position;

        return bonesPosition;
    }
}
