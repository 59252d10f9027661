/*
 * Rescales the object from its Awake scale: ratios below 1 shrink its height, and other ratios
 * shrink its width.
 */
using UnityEngine;

public class ResolutionAdjustment : MonoBehaviour
{
	private Vector3		mDefaultScale;
	
	/// <param name='iScaleWidth'>
	/// i scale width.
	/// </param>
	void OnResolutionAdjustment(float iScaleWidth)
	{
		Vector3 newScale = mDefaultScale;
		
		if (iScaleWidth < 1.0f)
		{
			newScale.y = newScale.y * iScaleWidth;
		}
		else
		{
			// A ratio of 1.25 scales x by 0.8, and exactly 1 leaves the scale unchanged.
			newScale.x = newScale.x * (1.0f / iScaleWidth);
		}

		
		transform.localScale = newScale;
	}
	/*---------PUBLIC---------------------------------------------------*/
	void Awake()
	{
		mDefaultScale = transform.localScale;
	}
}
