/*
 * Runs a fishing float that hangs from a rod bone until cast, then moves under physics. Each
 * Update turns the float so its up axis comes from UtilMath helpers measured against the field's
 * "field_center" child. It then turns on a fixed push along minus that up vector only when the
 * cast flag is set, the lock flag is clear and the rod is closer than ParamMan's FishingDistance.
 * The float also holds at most one hooked FishControl. Initialize must run before Update,
 * SetEnable or SetRippleEnable.
 */
using System;
using UnityEngine;

public class sFishingFloat : MonoBehaviour
{
	public GameObject m_RippleAnim;
	private bool m_Pause;
	private GameObject m_FiledObj;
	private sFishingRod m_FishingRod;
	/// <summary>
	/// The hooked fish, set through SetHitFish and released through ClearHitFish.
	/// </summary>
	private FishControl m_HitFish;
	private bool m_EnableForce;
	private bool m_CastFlag;
	private bool m_LockFlag;
	private Vector3 m_Upper;
	private Vector3 m_Forward;
	private GameObject m_Ripple1;
	private bool m_TraceFlag;

	private void Clear()
	{
		this.m_Pause = false;
		this.m_FiledObj = null;
		this.m_FishingRod = null;
		this.m_HitFish = null;
		this.m_EnableForce = false;
		this.m_CastFlag = false;
		this.m_LockFlag = false;
		this.m_Upper = Vector3.zero;
		this.m_Forward = Vector3.zero;
		this.m_Ripple1 = null;
		this.m_TraceFlag = false;
	}

	public bool Initialize()
	{
		this.Clear();
		// When no object has the FishingRod tag, m_FishingRod stays null, yet the distance check
		// in Update and SetEnable(true) both read it.
		GameObject rodObj = GameObject.FindGameObjectWithTag("FishingRod");
		if (rodObj)
		{
			this.m_FishingRod = rodObj.GetComponent<sFishingRod>();
		}
		this.m_Ripple1 = (GameObject)UnityEngine.Object.Instantiate(this.m_RippleAnim);
		this.SetEnableForce(false);
		return true;
	}

	private void Update()
	{
		if (this.m_Pause)
		{
			return;
		}
		Vector3 vector = Vector3.zero;
		vector.x = 1f;
		// The field centre is found once and then cached; until the field object named by ParamMan
		// exists, Update returns before touching orientation or force.
		if (!this.m_FiledObj)
		{
			GameObject fieldObj = GameObject.Find(ParamMan.Get().FieldName);
			if (!fieldObj)
			{
				return;
			}
			this.m_FiledObj = fieldObj.transform.FindChild("field_center").gameObject;
		}
		this.m_Upper = UtilMath.GetWorldUpper(base.transform.position, this.m_FiledObj.transform.position, vector);
		this.m_Forward = UtilMath.GetWorldFoward(this.m_Upper, this.m_FiledObj.transform.position, vector);
		base.transform.rotation = Quaternion.LookRotation(this.m_Forward, this.m_Upper);
		base.rigidbody.AddForce(Vector3.zero, ForceMode.VelocityChange);
		// Example: with FishingDistance 10, a cast and unlocked float 12 units from the rod is
		// frozen, while one 8 units away is pushed.
		if (this.m_CastFlag)
		{
			if (!this.m_LockFlag)
			{
				float num = Vector3.Distance(this.m_FishingRod.transform.position, base.transform.position);
				if (num >= ParamMan.Get().FishingDistance)
				{
					this.SetEnableForce(false);
				}
				else
				{
					this.SetEnableForce(true);
				}
			}
			else
			{
				this.SetEnableForce(false);
			}
		}
		else
		{
			this.SetEnableForce(false);
		}
		if (this.m_EnableForce)
		{
			// The push has a fixed strength of 25 and points opposite the up vector computed this
			// frame.
			base.rigidbody.AddForce(-this.m_Upper * 25f);
		}
	}

	public void SetCastFlag(bool sw)
	{
		this.m_CastFlag = sw;
	}

	public bool GetCastFlag()
	{
		return this.m_CastFlag;
	}

	public void SetLockFlag(bool sw)
	{
		this.m_LockFlag = sw;
	}

	public bool GetLockFlag()
	{
		return this.m_LockFlag;
	}

	private void SetEnableForce(bool sw)
	{
		this.m_EnableForce = sw;
		this.SetRigidEnable(this.m_EnableForce);
	}

	/// <summary>
	/// FreezeRotation lets the body move while its rotation stays under the LookRotation set in
	/// Update; FreezeAll pins it completely.
	/// </summary>
	private void SetRigidEnable(bool sw)
	{
		base.rigidbody.AddForce(Vector3.zero, ForceMode.VelocityChange);
		if (!sw)
		{
			base.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
		else
		{
			base.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		}
	}

	/// <summary>
	/// m_EnableForce is left as it was, so unpausing restores the same constraints; Update returns
	/// early while paused and cannot undo the freeze.
	/// </summary>
	public void SetPause(bool pause)
	{
		this.m_Pause = pause;
		if (this.m_Pause)
		{
			base.animation.enabled = false;
			if (this.m_EnableForce)
			{
				this.SetRigidEnable(false);
			}
		}
		else
		{
			base.animation.enabled = true;
			if (this.m_EnableForce)
			{
				this.SetRigidEnable(true);
			}
		}
	}

	/// <summary>
	/// The hook hangs FishingHook units below the float along m_Upper: position (0,5,0), up (0,1,0)
	/// and FishingHook 2 give (0,3,0). When the float is not cast, pos is left unchanged.
	/// </summary>
	public bool GetFishHookPos(ref Vector3 pos)
	{
		if (!this.m_CastFlag)
		{
			return false;
		}
		pos = base.transform.position;
		pos -= this.m_Upper * ParamMan.Get().FishingHook;
		return true;
	}

	/// <summary>
	/// The first fish wins; later calls return false while a fish is still held.
	/// </summary>
	public bool SetHitFish(FishControl obj)
	{
		if (this.m_HitFish != null)
		{
			return false;
		}
		this.m_HitFish = obj;
		return true;
	}

	public FishControl GetHitFish()
	{
		if (this.m_HitFish == null)
		{
			return null;
		}
		return this.m_HitFish;
	}

	/// <summary>
	/// Returns true when no fish is held or when obj has the same instance ID as the held fish, and
	/// false for any other object.
	/// </summary>
	public bool CheckHitFish(GameObject obj)
	{
		return this.m_HitFish == null || !(this.m_HitFish.gameObject.GetInstanceID() != obj.GetInstanceID() && this.m_HitFish != null);
	}

	/// <summary>
	/// ReleaseClear runs on every clear, and Release runs too only when destroy is true.
	/// </summary>
	public void ClearHitFish(bool destroy)
	{
		if (this.m_HitFish != null)
		{
			this.m_HitFish.ReleaseClear();
			if (destroy)
			{
				this.m_HitFish.Release();
			}
			this.m_HitFish = null;
		}
	}

	public bool FishGet()
	{
		return !(this.m_HitFish == null) && !this.m_HitFish.GetEscapeFlag() && this.m_HitFish.FishGet();
	}

	/// <summary>
	/// Enabling reparents the float under the rod's float bone; the zeroed local position then puts
	/// it on that bone at scale 2, with the f_002 mesh lowered by 0.06.
	/// </summary>
	public void SetEnable(bool enable)
	{
		if (!enable)
		{
			base.transform.parent = null;
		}
		else
		{
			base.transform.parent = this.m_FishingRod.GetFloatTrans();
		}
		base.gameObject.SetActiveRecursively(enable);
		Transform floatMesh = base.transform.FindChild("f_002");
		base.transform.localPosition = new Vector3(0f, 0f, 0f);
		base.transform.localScale = new Vector3(2f, 2f, 2f);
		if (floatMesh != null)
		{
			floatMesh.localPosition = new Vector3(0f, -0.06f, 0f);
		}
	}

	/// <summary>
	/// Uses the ripple instance made in Initialize, attaching it at the float's origin.
	/// </summary>
	public void SetRippleEnable(bool sw)
	{
		if (sw)
		{
			this.m_Ripple1.active = true;
			this.m_Ripple1.transform.parent = base.transform;
			this.m_Ripple1.transform.localPosition = Vector3.zero;
			this.m_Ripple1.particleEmitter.emit = true;
		}
		else
		{
			this.m_Ripple1.transform.parent = null;
			this.m_Ripple1.transform.localPosition = Vector3.zero;
			this.m_Ripple1.active = false;
		}
	}

	public void SetTraceFlag(bool sw)
	{
		this.m_TraceFlag = sw;
	}

	public bool GetTraceFlag()
	{
		return this.m_TraceFlag;
	}

	/// <summary>
	/// Also puts f_002 back to a zero offset, undoing the -0.06 from SetEnable.
	/// </summary>
	public void ClearAnim()
	{
		base.animation.Play("idle");
		base.animation.Stop();
		Transform floatMesh = base.transform.FindChild("f_002");
		if (floatMesh != null)
		{
			floatMesh.localPosition = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// speed is passed as CrossFade's fade length.
	/// </summary>
	public void PlayAnim(string anim, float speed)
	{
		base.animation.CrossFade(anim, speed);
	}
}
