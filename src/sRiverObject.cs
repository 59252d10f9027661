/*
 * Scrolls this object's texture every frame to animate flowing water, and pushes one touching
 * object tagged FishingFloat along g_RiverVector. The collision callbacks record which float is in
 * contact, and Update applies the force every frame while that contact lasts.
 */
using UnityEngine;

public class sRiverObject : MonoBehaviour {

	public Vector3 g_RiverVector = Vector3.zero;

	private GameObject m_FloatObject = null;
	private GameObject m_HitObject = null;
	private bool m_CollisionHit = false;
	
	/// <summary>
	/// Multiplier on g_RiverVector; with a vector of (1,0,0), the float gets a force of (5,0,0)
	/// every frame.
	/// </summary>
	private float g_Power = 5.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector2 uv = Vector2.zero;

		//UVのオフセット値取得
		uv = renderer.material.mainTextureOffset;

		//オフセット代入
		renderer.material.mainTextureOffset = UtilMath.UVAnimation(uv, 0.5f);

		if(m_CollisionHit)
		{
			m_FloatObject = m_HitObject;
		}
		else
		{
			m_FloatObject = null;
		}

		// 浮きオブジェクトがある
		if(m_FloatObject)
		{
			Vector3 power = g_RiverVector * g_Power;

			// 力加
			m_FloatObject.rigidbody.AddForce(power);
		}


		// デバック
		if(!Property.release && m_FloatObject)
		{
			Vector3 pos = m_FloatObject.transform.position;

			Debug.DrawRay(pos, g_RiverVector);
			Debug.DrawLine(pos, pos + g_RiverVector);
		}
	}

	// 両オブジェクトがコリジョンを持っていないと発生しない
	void OnCollisionEnter(Collision collision)
	{
		// 浮き物
		if(collision.transform.tag == "FishingFloat")
		{
			// Only the first float is tracked; a second float arriving while the first one still
			// touches is ignored.
			if(!m_CollisionHit)
			{
				m_HitObject = collision.gameObject;
				m_CollisionHit = true;

			}
		}
	}

	
	void OnCollisionExit(Collision collision)
	{
		if(collision.transform.tag == "FishingFloat")
		{
			// Any float leaving clears the contact, even one that is not the tracked float.
			if(m_CollisionHit)
			{
				m_HitObject = null;
				m_CollisionHit = false;
			}
		}
	}


	// めり込みはする
	void OnTriggerEnter(Collider collider)
	{
		// 浮き物
		if(collider.tag == "FishingFloat")
		{

		}
	}
}
