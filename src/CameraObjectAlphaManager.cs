/*
 * Fades objects tagged FiledAlpha that lie along the line from the main camera through the
 * character object found in Start, and lets the others recover. Start caches that object and the
 * tagged objects. Each LateUpdate casts a ray, lowers alpha on tagged hits, then raises alpha on
 * all tagged objects, and SetMaterialColor keeps alpha within 0.5..1.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraObjectAlphaManager : MonoBehaviour {
	private GameObject			m_Player;					//!< キャラクター情報
	private RaycastHit			m_RaycastHit;
	private Dictionary<int, GameObject>		m_AlphaList;	//!< 透明リスト
	public Color				AlphaColor    = Color.white;

	void Start () {
		m_AlphaList = new Dictionary<int,GameObject>();
		m_Player = GameObject.Find("Kuma02");

		GameObject[] objs = GameObject.FindGameObjectsWithTag("FiledAlpha");
		for( int n = 0; n < objs.Length; n++ ){
			m_AlphaList.Add( objs[n].GetInstanceID(), objs[n] );
		}
	}
	
	void LateUpdate ()
	{
		CheckObject();
	}
	
	private void CheckObject()
	{
		if( m_Player == null ){
			return;
		}
		//カメラの座標を画面座標に変換
		Vector3 pos = Camera.main.WorldToScreenPoint(m_Player.transform.position);
		// Converting the character's position to a screen point and back gives a ray from the
		// camera through the character; it runs 100 units, so objects beyond the character can be
		// hit too.
		Ray ray = Camera.main.ScreenPointToRay(pos);
		float distance1 = Vector3.Distance(m_Player.transform.position, Camera.main.transform.position);
		float distance0 = 0.0f;
		Vector3 objpos = Vector3.zero;
		//画面範囲
		Rect deviceScreen = Rect.MinMaxRect(0.0f, 0.0f, 800.0f, 480.0f);


		int searchLayer = LayerMask.NameToLayer("Filed");//Layer名から取得
		LayerMask layerMask = 1<<searchLayer;
		RaycastHit[] hits = Physics.RaycastAll(ray,100.0f,layerMask);
		for( int n = 0; n < hits.Length; n++ ){
			GameObject obj = hits[n].transform.gameObject;
			if( obj.tag == "FiledAlpha" ){
				for (int m = 0; m < obj.renderer.materials.Length; m++)
				{
					if (obj.renderer.materials[m].HasProperty("_Color"))
					{
						// A hit object loses 0.04 here and regains 0.01 in the loop below, a net
						// loss of 0.03 per frame: alpha 1.0 falls to about 0.52 after 16 frames
						// and then settles at 0.51 at the end of each frame.
						obj.renderer.materials[m].color = SetMaterialColor(obj.renderer.materials[m],-0.04f);
					}
				}
			}
		}

		GameObject[] objs = GameObject.FindGameObjectsWithTag("FiledAlpha");
		for( int n = 0; n < objs.Length; n++ ){
			distance0 = Vector3.Distance(objs[n].transform.position, Camera.main.transform.position);
			objpos = Camera.main.WorldToScreenPoint(objs[n].transform.position);
			GameObject alphaObj = m_AlphaList[objs[n].GetInstanceID()];
			for (int m = 0; m < objs[n].renderer.materials.Length; m++)
			{
				if (objs[n].renderer.materials[m].HasProperty("_Color"))
				{
					// Objects that are not hit regain 0.01 per frame, capped at 1.0, so from 0.5
					// they need 50 frames to recover fully.
					objs[n].renderer.materials[m].color = SetMaterialColor(objs[n].renderer.materials[m],0.01f);
				}
			}
            if (alphaObj != null) {         //!< そもそもオブジェクトが存在しているかチェック
				continue;
			}
			if(distance1 < distance0){	//キャラとカメラより手前だったか
				continue;
			}
			if(deviceScreen.Contains(objpos)){	//画面に映っているかどうか
				continue;
			}

			for (int m = 0; m < objs[n].renderer.materials.Length; m++)
			{
				if (objs[n].renderer.materials[m].HasProperty("_Color"))
				{
					objs[n].renderer.materials[m].color = SetMaterialColor(objs[n].renderer.materials[m],-0.04f);
				}
			}
		}
	}

	private Color SetMaterialColor (Material material,float alpha)
	{
		Color color = material.GetColor("_Color");
		
		color.a = color.a + alpha;
		// Alpha stays within 0.5..1 whatever the step.
		if( color.a < 0.5f){	//指定値より薄くならない
			color.a = 0.5f;
		}
		if( color.a >= 1.0f){	//上限値
			color.a = 1.0f;
		}
		
		return color;
	}
}
