using UnityEngine;

/// <summary>
/// 感情アイコン / ゲージ: an icon goes away after its life time; a gauge previews its next value.
/// </summary>
public class Emotion : MonoBehaviour
{
	public UIProgressBar NextGauge;		// !< 次の一撃の後の値
	public float LifeTime = 0.0f;		// !< 0 なら消えない

	private float m_Time = 0.0f;

	void Update()
	{
		if (LifeTime <= 0.0f) return;
		m_Time += Time.deltaTime;
		if (m_Time >= LifeTime) {
			Destroy(gameObject);
		}
	}

	// The ratio may go below zero when the next hit exceeds what is left; the bar clamps it.
	public void SetGaugeNextValue(float ratio)
	{
		NextGauge.Value = ratio;
	}
}
