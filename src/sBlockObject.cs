/*
 * Represents one block of a parent sExcavationObject. It forwards durability, item and ground
 * queries to that parent, returning false, null or zero while none is assigned. SetParam must be
 * called first to link the parent and index. Update deactivates the block once its collider is
 * disabled and it has fallen to y -10 or below.
 */
using UnityEngine;

public class sBlockObject : MonoBehaviour
{
    private sExcavationObject m_Object;
    public int                m_BlockIndex;

	void Start ()
	{
	}
	
	void Update ()
	{
        // Only a block whose collider is turned off is checked, so a block still in place is never
        // deactivated by its height.
        if ( gameObject.collider.enabled == false )
        {
            if ( transform.position.y <= -10.0f  )
            {
                gameObject.active = false;
            }
        }
	}

    public bool IsEnable()
    {
        if ( m_Object == null )
        {
            return false;
        }
        return m_Object.IsEnable();
    }

    //==============================================
    //  パラメータセット
    //==============================================
    public bool SetParam( sExcavationObject obj, int blockIndex )
    {
        // A null or destroyed parent is refused, and the previous link and index stay unchanged.
        if ( !obj )
        {
            return false;
        }
        m_Object = obj;
        m_BlockIndex = blockIndex;
        return true;
    }
    //==============================================
    //  親の取得
    //==============================================
    public sExcavationObject GetExcavationObject()
    {
        return m_Object;
    }

    //==============================================
    //  耐腫点の追加
    //==============================================
    public bool AddDurablePoint( int point, ref int totalExp )
    {
        // totalExp is passed by reference so the parent can update it; without a parent it is left
        // untouched and false is returned.
        if ( !m_Object )
        {
            return false;
        }
        return m_Object.AddDurablePoint( point, ref totalExp );
    }
    //==============================================
    //  親掘削オブジェクトから
    //  アイテムを取得できるかどうか
    //==============================================
    public bool CheckGetItem( ref ExcavationParam.ITEM_KIND itemKind, ref int itemNumber )
    {
        if ( !m_Object )
        {
            return false;
        }
        return m_Object.CheckGetItem( ref itemKind, ref itemNumber );
    }
    //==============================================
    //  地面パラメータの取得
    //==============================================
    public GroundParam GetGroundParam()
    {
        if ( !m_Object )
        {
            return null;
        }
        return m_Object.GetGroundParam();
    }
    //==============================================
    //  親の位置を取得(ブロック破壊時のオブジェの表示位置に使用)
    //==============================================
    public Vector3 GetParentPos()
    {
        if ( !m_Object )
        {
            // Vector2.zero converts to a zero Vector3, which is the fallback when no parent is
            // set.
            return Vector2.zero;
        }
        return m_Object.transform.position;
    }

    //==============================================
    //  ブロックのインデックスを取得
    //==============================================
    public int GetBlockIndex()
    {
        return m_BlockIndex;
    }
    //==============================================
    //  ブロックのインデックスを比較
    //==============================================
    public bool CheckBlockIndex( int blockIndex )
    {
        // True only when the given index equals the one stored by SetParam.
        if ( m_BlockIndex != blockIndex )
        {
            return false;
        }
        return true;
    }
}
