/*
 * Runs once on Awake: it scales the panel by aspect ratio plus 0.4, shifts it vertically, then
 * removes itself.
 */
using UnityEngine;

public class PanelResizer : MonoBehaviour 
{
	public float AdjustMentSize = 0.05f;
	
	void Awake () 
	{
		float scale = (float)Screen.width /(float) Screen.height;
		scale = scale + 0.4f;										//widescale
		
		Vector3 scaleVector = gameObject.transform.localScale;
		Vector3 afterScaleVector = new Vector3(scale * scaleVector.x, scale * scaleVector.y, 1.0f);
		gameObject.transform.localScale = afterScaleVector;
		
		// At 16:9 the scale is about 2.18, so an orthographic size of 5 moves the panel down about
		// 5.9.
		float offsetY = transform.root.gameObject.camera.orthographicSize * (scale - 1) * -1f;
		transform.Translate(0.0f,offsetY, 0.0f);
		
		
		Destroy(this);
	}
}
