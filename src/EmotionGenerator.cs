using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 感情アイコンとゲージの生成: icons float above a character, gauges sit on the GUI.
/// </summary>
public class EmotionGenerator : MonoBehaviour
{
	public GameObject EmotionPrefab;	// !< 感情アイコン（UIButton と Emotion）
	public GameObject GaugePrefab;		// !< ゲージ（UIProgressBar と Emotion）
	public float EmotionTime = 2.0f;	// !< 感情アイコンの表示時間

	private static List<GameObject> s_Emotions = new List<GameObject>();

	public void ShowEmotion(eEMT_KIND kind, GameObject target, Vector3 offset)
	{
		GameObject obj = (GameObject)Instantiate(EmotionPrefab);
		obj.transform.parent = target.transform;
		obj.transform.localPosition = offset;
		Texture2D tex = (Texture2D)Resources.Load(ResourcesStrings.GetTexturePass(ResourcesStrings.KIND.EMOTION, (int)kind), typeof(Texture2D));
		UIButton icon = obj.GetComponent<UIButton>();
		icon.SetTexture(tex);
		icon.SetPixelToUV(tex);
		obj.GetComponent<Emotion>().LifeTime = EmotionTime;
		s_Emotions.Add(obj);
	}

	public static void DismissEmotionAll()
	{
		foreach (GameObject obj in s_Emotions) {
			Destroy(obj);
		}
		s_Emotions.Clear();
	}

	// The caller destroys the gauge when the dig or the catch ends.
	public GameObject ShowGauge(GameObject guiObject, Vector3 pos)
	{
		GameObject obj = (GameObject)Instantiate(GaugePrefab);
		obj.transform.parent = guiObject.transform;
		obj.transform.localPosition = pos;
		return obj;
	}
}
