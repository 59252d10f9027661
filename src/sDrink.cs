/*
 * Attaches this object to a given parent at its origin with a fixed local rotation of (0, 120,
 * 180) degrees. Release detaches it, and SetPause only records a flag.
 */
using UnityEngine;

public class sDrink : MonoBehaviour
{
	//=============================================================================
	//	変数宣言
	//=============================================================================
	bool m_Pause;


	//=============================================================================
	//	メソッド
	//=============================================================================

	/**
	 * ポーズ
	 */
	public void SetPause(bool pause)
	{	
		m_Pause	= pause;
		return;
	}
	
	/**
	 * 出現
	 */
	public bool Initialize(Transform trans)
	{
		SetTransform(trans);
		return true;
	}

	/**
	 * 解放
	 */
	public void Release()
	{
		SetTransform(null);
	}

	/**
	 * 親オブジェ変更
	 */
	public void SetTransform(Transform trans)
	{
		//トランスフォーム設定
		transform.parent		= trans;
		// Position and rotation are reset on every call, including Release, where the object
		// becomes a root object.
		transform.localPosition	= Vector3.zero;
		transform.localRotation	= Quaternion.Euler(0, 120, 180);
	}
};
