/*
 * Shovel equipment model in a low and a high kind, differing only in the texture set on the child
 * mesh obj. Initialize(kind) loads and applies the matching texture, and Release clears it and
 * resets the kind to NONE. SetRender shows or hides the mesh, and SetTransform attaches it with a
 * fixed rotation. PlayHitParticle spawns an effect parented at the tip node sentan.
 */
using UnityEngine;

public class sShovel : MonoBehaviour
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
    public bool Initialize( KumaControl.EQUIP_KIND kind )
    {
        // Rejects every kind except the two shovel kinds before anything is loaded.
        if ( kind != KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_HIGH &&
            kind != KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_LOW )
        {
            return (false);
        }

        if ( kind == KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_LOW )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Excavation/Equip/Shovel/f_005_01_tex", typeof( Texture2D ) );
        }
        if ( kind == KumaControl.EQUIP_KIND.EXCAVATION_SHOVEL_HIGH )
        {
            m_Texture = ( Texture2D )Resources.Load( "Model/Excavation/Equip/Shovel/f_005_02_tex", typeof( Texture2D ) );
        }
        // A missing resource returns false before the material changes; the error is logged only
        // outside release builds.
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
        // Assigning through renderer.material changes this renderer's own material instance only.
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
            return;
        }
        // Clearing the material first means the tool shows no texture once the reference is
        // dropped.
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
        // Same rotation as the pick-ax, so both tools sit the same way on the attach point.
        transform.localRotation = Quaternion.Euler( 90.0f, 180.0f, 0.0f );
    }
    private Transform GetRender()
    {
        return transform.FindChild( "obj" );
    }
    public void PlayHitParticle()
    {
        GameObject particle = (GameObject)Instantiate( g_HitParticle );
        Transform objRoot = null;

        objRoot = transform.FindChild("sentan");
        // Parented at the tip with zero local position, so the effect follows the tool as it
        // moves.
        particle.transform.parent = objRoot;
        particle.transform.localPosition = Vector3.zero;
    }
}
