/*
 * Drill equipment model. SetTransform attaches it to a given transform with a fixed local
 * rotation. SetRender stops its animation and shows or hides the mesh under doril_root.
 * PlayHitParticle spawns a hit effect at the tip of the bit.
 */
using UnityEngine;

public class sDrill : MonoBehaviour
{
    //-------------------------------------------------------
    //  プライベート変数
    //-------------------------------------------------------   
    public GameObject g_HitParticle;

    private bool m_Pause;
    //--------------------------------------
    //  ポーズ
    //--------------------------------------
    public void SetPause( bool pause )
    {
        m_Pause = pause;
    }

    //=============================================
    //  表示するかどうか
    //=============================================
    public bool SetRender( bool enable )
    {
        Transform render = transform.FindChild( "doril_root" );

        // The animation is stopped on every call, whether showing or hiding, and even when
        // doril_root is missing.
        animation.Stop();
        if ( render )
        {
            render.renderer.enabled = enable;
            return true;
        }
        if ( Property.release == false )
        {
            Debug.LogError( "Drill Error" );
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
        // Fixed rotation so the drill lines up with the attach point, with its position placed
        // exactly on it.
        transform.localRotation = Quaternion.Euler( 0.0f, 90.0f, 270.0f );
    }
    //========================================================
    //  あたり判定が出た時のパーティクル
    //========================================================
    public void PlayHitParticle()
    {
        GameObject particle = (GameObject)Instantiate( g_HitParticle );
        Transform objRoot = null;

        // Walks the bone chain down to the tip node sentan; every link must exist or the next
        // FindChild call throws.
        objRoot = transform.FindChild("doril_root");
        objRoot = objRoot.FindChild("doril_R");
        objRoot = objRoot.FindChild( "doril_rotation" );
        objRoot = objRoot.FindChild( "doril_rotatin_end" );
        objRoot = objRoot.FindChild( "sentan" );
        // Parenting at the tip with zero local position makes the effect follow the drill as it
        // moves.
        particle.transform.parent = objRoot;
        particle.transform.localPosition = Vector3.zero;
    }
}
