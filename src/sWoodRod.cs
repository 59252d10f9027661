/*
 * Wooden rod equipment model with no texture setup. SetRender shows or hides the child mesh obj,
 * and SetTransform attaches the rod to a given transform at zero local position with a fixed
 * rotation.
 */
using UnityEngine;

public class sWoodRod : MonoBehaviour
{
    //-------------------------------------------------------
    //  プライベート変数
    //-------------------------------------------------------   
    private bool m_Pause;
    //--------------------------------------
    //  更新
    //--------------------------------------
    void Update()
    {
      
    }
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
        // Without the obj child nothing changes: an error is logged outside release builds and
        // false is returned.
        Transform render = transform.FindChild("obj");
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
        // Differs from the shovel and pick-ax rotation only in the Y angle, 50 instead of 180.
        transform.localRotation = Quaternion.Euler( 90.0f, 50.0f, 0.0f );
    }
}
