/*
 * Wraps the rod's animation and the skinned mesh found by name, whose bone at index 3 is where the
 * float attaches. Awake registers an event on the "cast" clip that calls Event_CastTiming, which
 * sets the flag read by IsCastTiming. Clear resets that flag and goes back to idle.
 */
using UnityEngine;

public class sFishingRod : MonoBehaviour
{
	public enum BONE
	{
		ROOT,
		A,
		ROTATION_0,
		B,
		ROTATION_END,
		C,
		D,
		E,
		F,
		NUM
	}

	private SkinnedMeshRenderer m_FishingRodSkin;
	private bool m_CastFlag;
	private bool m_Pause;
	private string m_AnimName = string.Empty;

	private void Awake()
	{
		Transform rodRoot = GameObject.Find("b_tsuri_root").transform;
		this.m_FishingRodSkin = rodRoot.GetComponent<SkinnedMeshRenderer>();
		base.animation["cast"].speed = 2f;
		// The cast clip runs at speed 2, so the event at clip time 2.8 fires about 1.4 seconds
		// after the clip starts.
		this.RegEvent("cast", "Event_CastTiming", 2.8f);
	}

	private void Start()
	{
		if (!Property.release && this.m_FishingRodSkin)
		{
			for (int i = 0; i < this.m_FishingRodSkin.bones.Length; i++)
			{
				Debug.Log("bone " + i + " : " + this.m_FishingRodSkin.bones[i]);
			}
		}
	}

	private void Update()
	{
	}

	public void Clear()
	{
		this.m_CastFlag = false;
		this.PlayAnim("idle", 0.1f);
	}

	/// <summary>
	/// In non-release builds an event time beyond the clip length is logged as an error, but the
	/// event is added anyway.
	/// </summary>
	private bool RegEvent(string anim, string func, float time)
	{
		AnimationEvent animationEvent = new AnimationEvent();
		if (animationEvent == null)
		{
			return false;
		}
		if (!Property.release)
		{
			if (base.animation[anim].clip.length < time)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"RegEvent Error Over Time!!!! animation ",
					anim,
					" length ",
					base.animation[anim].clip.length,
					" time ",
					time
				}));
			}
			else
			{
				Debug.Log(string.Concat(new object[]
				{
					"RegEvent animation ",
					anim,
					" time ",
					base.animation[anim].clip.length,
					" time ",
					time
				}));
			}
		}
		animationEvent.time = time;
		animationEvent.functionName = func;
		base.animation[anim].clip.AddEvent(animationEvent);
		return true;
	}

	private void Event_CastTiming()
	{
		this.m_CastFlag = true;
		if (!Property.release)
		{
			Debug.Log("Event_CastTiming " + this.m_CastFlag);
		}
	}

	public bool IsCastTiming()
	{
		return this.m_CastFlag;
	}

	public void SetPause(bool pause)
	{
		this.m_Pause = pause;
		if (this.m_Pause)
		{
			base.animation.enabled = false;
		}
		else
		{
			base.animation.enabled = true;
		}
	}

	public void SetEnable(bool enable, Transform parent)
	{
		// Local position and rotation are zeroed after reparenting so the rod sits exactly at the
		// parent's origin.
		base.transform.parent = parent;
		base.transform.localPosition = Vector3.zero;
		base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		base.gameObject.SetActiveRecursively(enable);
	}

	public Vector3 GetFloatPosition()
	{
		if (this.m_FishingRodSkin == null)
		{
			return Vector3.zero;
		}
		// Index 3 matches BONE.B in the enum above. With no skinned mesh, the position is zero.
		return this.m_FishingRodSkin.bones[3].position;
	}

	public Transform GetFloatTrans()
	{
		if (this.m_FishingRodSkin == null)
		{
			return null;
		}
		return this.m_FishingRodSkin.bones[3];
	}

	public void PlayAnim(string anim, float speed)
	{
		this.m_AnimName = anim;
		// StopAll stops the other animations started on this component before the cross-fade.
		base.animation.CrossFade(this.m_AnimName, speed, PlayMode.StopAll);
	}
}
