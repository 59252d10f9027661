/*
 * Pick-ax equipment model in a low and a high kind, told apart only by the texture set on its
 * child mesh obj. Initialize(kind) loads the matching texture and assigns it. Release removes it
 * and resets the kind to NONE. SetTransform attaches the tool to a given transform.
 * PlayHitParticle spawns an effect at the tip node sentan_R.
 */
using UnityEngine;

public class sPickAx : MonoBehaviour
{
    //-------------------------------------------------------
    //  プライベート変数
    //-------------------------------------------------------   
    public GameObject g_HitParticle;

    private bool m_Pause;
    private Texture2D m_Texture;
    private KumaControl.EQUIP_KIND m_Kind;
    //--------------------------------------
    //  ポーズ
    //--------------------------------------
    public void SetPause( bool pause )
    {
        m_Pause = pause;
    }
    //--------------------------------------
    //  初期化
    //--------------------------------------
    public bool Initialize()
    {
        // The overload without a kind sets nothing and returns false.
        return (false);
    }
    //--------------------------------------
    //  初期化
    //--------------------------------------
    public bool Initialize( KumaControl.EQUIP_KIND kind )
    {
        // Accepts only the two pick-ax kinds; any other kind returns false without loading
        // anything.
        if ( kind != KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_HIGH &&
            kind != KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_LOW )
        {
            return (false);
        }

        if ( kind == KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_LOW )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Excavation/Equip/PickAx/f_006_01_tex", typeof( Texture2D ) );
        }
        if ( kind == KumaControl.EQUIP_KIND.EXCAVATION_PICK_AX_HIGH )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Excavation/Equip/PickAx/f_006_02_tex", typeof( Texture2D ) );
        }
        // A missing resource fails before the renderer is touched, and m_Kind keeps its previous
        // value.
        if ( m_Texture == null )
        {
            if ( Property.release == false )
            {
                Debug.LogError( "m_Texture " + kind + " " + m_Texture );
            }
            return false;
        }
        Transform render = GetRender();
        if ( render == null )
        {
            return false;
        }
        // m_Kind is recorded only after the texture is applied, so it reflects a fully set-up
        // tool.
        render.renderer.material.mainTexture = m_Texture;
        m_Kind = kind;
        return true;
    }

    //--------------------------------------
    //  開放
    //--------------------------------------
    public void Release()
    {
        Transform render = GetRender();
        if ( render == null )
        {
            // Without the obj child nothing is reset, including m_Kind.
            return;
        }
        render.renderer.material.mainTexture = null;
        m_Texture = null;
        m_Kind = KumaControl.EQUIP_KIND.NONE;
    }
    //=============================================
    //  表示するかどうか
    //=============================================
    public bool SetRender( bool enable )
    {
        Transform render = GetRender();
        if ( render )
        {
            render.renderer.enabled = enable;
            return true;
        }
        if ( Property.release == false )
        {
            Debug.LogError( "Shovel Error" );
        }
        return false;
    }

    //========================================================
    //  つける場所をセット
    //========================================================
    public void SetTransform( Transform trans )
    {
        transform.parent = trans;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler( 90.0f, 180.0f, 0.0f );
    }
    private Transform GetRender()
    {
        // The obj child carries both the texture and the visibility toggle.
        return transform.FindChild( "obj" );
    }
    public void PlayHitParticle()
    {
        GameObject particle = (GameObject)Instantiate( g_HitParticle );
        Transform objRoot = null;

        objRoot = transform.FindChild("sentan_R");
        // Parented at the tip with zero local position, the effect follows the tool; if sentan_R
        // is missing, the effect is left unparented at the world origin.
        particle.transform.parent = objRoot;
        particle.transform.localPosition = Vector3.zero;
    }
}
