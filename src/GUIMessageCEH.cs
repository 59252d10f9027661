/*
 * Moves a spawned pickup icon along a three-point Curve.Bezier path chosen by its object name,
 * while shrinking it along a separate scale curve. Start records the start time and strips the
 * name. Update advances the curve and destroys the object after maxTime seconds, or once the curve
 * value exceeds 1.
 */
using UnityEngine;

/// <summary>
/// アイコンなどが飛んでいく演出をする
/// </summary>
public class GUIMessageCEH : MonoBehaviour
{
	/// <summary>
	/// 演出時間
	/// </summary>
	public float maxTime = 0.6f;
	/// <summary>
	/// 演出開始時刻
	/// </summary>
	private float fastTime;
	
	/// <summary>
	/// 曲線カウンタ
	/// </summary>
	private float m_CurveTime;
	/// <summary>
	/// 名前
	/// </summary>
	string m_Name;
		
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start ()
	{
		//開始時刻記録
		fastTime = Time.time;
		
		m_CurveTime = 0.0f;
		// A clone named "ExpMessageGet(Clone)" becomes "Exp", which is a key matched in Update.
		m_Name = gameObject.name.Replace("MessageGet", string.Empty);
		m_Name = m_Name.Replace("(Clone)", string.Empty);
	}
	
	/// <summary>
	/// フレーム更新処理
	/// </summary>
	void Update ()
	{
		//指定秒数よりも経過時間を比較
		if ((Time.time - fastTime) > maxTime) {
			//アイコン破棄
			Destroy(this.gameObject);
			return;
		}
		
		// The curve value grows by one per second of frame time, so with the default maxTime of
		// 0.6 the time check above fires first.
		if (m_CurveTime > 1.0f) {
			//アイコン破棄
			Destroy(this.gameObject);
			return;
		}
		
		Vector3[] expPoints = {
			new Vector3(0f,1f,0f),
			new Vector3(10f,15f,0f),
			new Vector3(3f,18f,0f),
		};
		Vector3[] heartPoints = {
			new Vector3(0f,0f,0f),
			new Vector3(7f,14f,0f),
			new Vector3(0f,17f,0f),
		};
		Vector3[] coinPoints = {
			new Vector3(0f,-1f,0f),
			new Vector3(4f,13f,0f),
			new Vector3(-3f,16f,0f),
		};
		
		Vector3[] scalePoints = {
			new Vector3(1f,1f,0f),
			new Vector3(1f,1f,0f),
			new Vector3(0.3f,0.3f,0f),
		};

		m_CurveTime += Time.deltaTime;
		transform.localScale = Curve.Bezier(scalePoints, m_CurveTime);

		// Names other than these three keep their position, and only their scale animates.
		switch (m_Name)
		{
			case "Exp":
				transform.localPosition = Curve.Bezier(expPoints, m_CurveTime);
				break;
			case "Heart":
				transform.localPosition = Curve.Bezier(heartPoints, m_CurveTime);
				break;
			case "Coin":
				transform.localPosition = Curve.Bezier(coinPoints, m_CurveTime);
				break;
		}
	}
}
