/*
 * Each frame passes the main texture offset and 0.3 to UtilMath.UVAnimation and writes back the
 * result.
 */
using UnityEngine;

public class sSeaObject : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		Vector2 mainTextureOffset = base.renderer.material.mainTextureOffset;
		base.renderer.material.mainTextureOffset = UtilMath.UVAnimation(mainTextureOffset, 0.3f);
	}
}
