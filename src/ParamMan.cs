/*
 * Looks up the scene object named ParameterManager, caches its sParameterManager component, and
 * returns that component.
 */
using UnityEngine;

/// パラメータ管理取得クラス
public static class ParamMan {
	static sParameterManager m_ParamMan = null;		//! パラメータ管理

	//! パラメータ管理オブジェクトを取得する
	public static sParameterManager Get() {
		if ( !m_ParamMan ) {
			GameObject obj = GameObject.Find( "ParameterManager" );
			m_ParamMan = obj.GetComponent<sParameterManager>();
		}
		return m_ParamMan;
	}
}
