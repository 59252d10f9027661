/*
 * Each frame, aims a child directional light opposite to the player's upward axis, so the lighting
 * follows the player's own orientation. SetActive shows or hides the manager and the light
 * together.
 */
using UnityEngine;


public class sLightManager : MonoBehaviour {
	GameObject		m_DirectionalLight;		// ディレクショナルライトのGameObject
	KumaControl		m_KumaControl;

	//=============================================================================
	//	初期化処理
	//=============================================================================
	void Start () {
		Transform trans = transform.FindChild("Directional light");
		m_DirectionalLight = trans.gameObject;

		m_KumaControl = sGameManager.GetPlayer();		// クマ取得
	}
	
	//=============================================================================
	//	表示・非表示
	//=============================================================================
	public void SetActive(bool active){
		gameObject.active = active;
		if( m_DirectionalLight != null){
			m_DirectionalLight.active = active;
		}
	}

	//=============================================================================
	//	更新
	//=============================================================================
	void Update () {
		// Unity's object-to-bool test also treats destroyed objects as missing. LookRotation(-up)
		// points the light's forward axis, along which a directional light shines, opposite to the
		// player's up.
		if( m_DirectionalLight && m_KumaControl){
			Vector3 up = m_KumaControl.GetWorldUpper();
			m_DirectionalLight.transform.rotation = Quaternion.LookRotation( -up );
		}
	}
}
