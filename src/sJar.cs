/*
 * Sets up a jar item for the HONEY or SCATTER kind. It loads that kind's texture from Resources,
 * puts it on the child named obj, and attaches the jar to a bone at its origin, turned 180 degrees
 * about Y. Release clears the texture, detaches the jar and resets the kind to NONE.
 */
using UnityEngine;

public class sJar : MonoBehaviour
{
    //=============================================================================
    //	変数宣言
    //=============================================================================
    bool m_Pause;
    Texture2D m_Texture;
    ItemParam.KIND m_Kind = ItemParam.KIND.NONE;


    //=============================================================================
    //	メソッド
    //=============================================================================

    /**
     * ポーズ
     */
    public void SetPause(bool pause)
    {
        m_Pause = pause;
        return;
    }

    /**
     * 出現
     */
    public bool Initialize(Transform bone, ItemParam.KIND kind)
    {
		// Any other kind is refused before anything is loaded or changed.
		if( kind != ItemParam.KIND.HONEY && 
			kind != ItemParam.KIND.SCATTER ){
        		return false;
		}
        if (kind == ItemParam.KIND.HONEY)
        {
            m_Texture = Resources.Load("Model/Item/f_009_01_tex", typeof(Texture2D)) as Texture2D;
        }
        if (kind == ItemParam.KIND.SCATTER)
        {
            m_Texture = Resources.Load("Model/Item/f_009_02_tex", typeof(Texture2D)) as Texture2D;
        }
		// A missing texture is logged only when Property.release is false; Initialize then fails
		// without attaching the jar.
		if(m_Texture == null){
            if (Property.release == false)
            {
		    	Debug.LogError("m_Texture "+kind+" "+m_Texture);
            }
			return false;
		}

        Transform obj = transform.FindChild("obj");
        if (obj == null)
        {
            return false;
        }

		// Reading Renderer.material gives this renderer its own material instance, so other
		// objects sharing the original material keep their texture.
		obj.renderer.material.mainTexture = m_Texture;

        SetTransform(bone);

		m_Kind	= kind;
        return true;
    }

    /**
     * 解放
     */
    public void Release()
    {
        // If the obj child is missing, Release returns before clearing the texture, the parent or
        // the kind.
        Transform obj = transform.FindChild("obj");
        if (obj == null)
        {
            return;
        }

		obj.renderer.material.mainTexture = null;
		m_Texture = null;
        SetTransform(null);

		m_Kind	= ItemParam.KIND.NONE;
    }

    /**
     * 親オブジェ変更
     */
    public void SetTransform(Transform trans)
    {
        //トランスフォーム設定
        transform.parent		= trans;
        transform.localPosition	= Vector3.zero;
        transform.localRotation	= Quaternion.Euler(0, 180, 0);
    }
};
