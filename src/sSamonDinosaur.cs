/*
 * Plays a summoning sequence in which a dinosaur grows in place among four particle effects.
 * Initialize creates the effects under this object and makes the dinosaur through the dinosaur
 * manager at zero scale, leaving the state at WAIT. ReqStart starts a timed state machine, which
 * Update steps each frame through the rune, star-core, guard-sphere, sparkle and cry stages.
 * m_WaitTime is the one timer shared by the stages, and IsEnd reports reaching END. Release
 * destroys the effects and the dinosaur.
 */
using System;
using UnityEngine;

public class sSamonDinosaur : MonoBehaviour
{
	public GameObject p_EffectDataRune;
	public GameObject p_EffectStarCore;
	public GameObject p_EffectGuardSphere;
	public GameObject p_EffectSparkels;
	/// <summary>
	/// Starts at WAIT, the enum's default, so nothing plays until ReqStart.
	/// </summary>
	private sSamonDinosaur.STATE m_State;
	private GameObject m_EffectDataRune;
	private GameObject m_EffectStarCore;
	private GameObject m_EffectGuardSphere;
	private GameObject m_EffectSparkels;
	private DinosaurBase m_Dinosaur;
	private float m_WaitTime;
	/// <summary>
	/// Target scale for the growth in GUARD_SPHERE, replaced by the parameter's SamonScale when one
	/// exists.
	/// </summary>
	private Vector3 m_DinosaurMax = new Vector3(1.3f, 1.3f, 1.3f);

	private enum STATE
	{
		WAIT,
		START,
		RUNE_DATA_WAIT,
		RUNE_DATA,
		STAR_CORE,
		GUARD_SPHERE,
		SPARKLES,
		CRY,
		END,
		NUM
	}

	private void Update()
	{
		switch (this.m_State)
		{
		case sSamonDinosaur.STATE.WAIT:
			this.ExecWait();
			break;
		case sSamonDinosaur.STATE.START:
			this.ExecStart();
			break;
		case sSamonDinosaur.STATE.RUNE_DATA_WAIT:
			this.ExecRuneDataWait();
			break;
		case sSamonDinosaur.STATE.RUNE_DATA:
			this.ExecRuneData();
			break;
		case sSamonDinosaur.STATE.STAR_CORE:
			this.ExecStarCore();
			break;
		case sSamonDinosaur.STATE.GUARD_SPHERE:
			this.ExecGuardSphere();
			break;
		case sSamonDinosaur.STATE.SPARKLES:
			this.ExecSparkles();
			break;
		case sSamonDinosaur.STATE.CRY:
			this.ExecCry();
			break;
		case sSamonDinosaur.STATE.END:
			break;
		default:
			return;
		}
	}

	public bool Initialize(DinosaurParam.ID id)
	{
		// The effects and the dinosaur both sit 9 units below this object's origin.
		Vector3 localPosition = new Vector3(0f, -9f, 0f);
		this.m_EffectDataRune = (GameObject)UnityEngine.Object.Instantiate(this.p_EffectDataRune);
		this.m_EffectStarCore = (GameObject)UnityEngine.Object.Instantiate(this.p_EffectStarCore);
		this.m_EffectGuardSphere = (GameObject)UnityEngine.Object.Instantiate(this.p_EffectGuardSphere);
		this.m_EffectSparkels = (GameObject)UnityEngine.Object.Instantiate(this.p_EffectSparkels);
		this.m_EffectDataRune.transform.parent = base.transform;
		this.m_EffectStarCore.transform.parent = base.transform;
		this.m_EffectGuardSphere.transform.parent = base.transform;
		this.m_EffectSparkels.transform.parent = base.transform;
		this.m_EffectDataRune.transform.localPosition = localPosition;
		this.m_EffectStarCore.transform.localPosition = localPosition;
		this.m_EffectGuardSphere.transform.localPosition = localPosition;
		this.m_EffectSparkels.transform.localPosition = localPosition;
		sDinosaurManager dinosaurManger = sGameManager.GetDinosaurManger();
		// Returning false here leaves the four effects instantiated; Release still destroys them.
		if (!dinosaurManger)
		{
			return false;
		}
		Vector3 position = base.transform.position;
		position.y -= 9f;
		DinosaurParam dinosaurParam = ParamMan.Get().GetDinosaurParam((int)id);
		if (dinosaurParam != null)
		{
			position += dinosaurParam.SamonOffset;
			this.m_DinosaurMax = dinosaurParam.SamonScale;
		}
		this.m_Dinosaur = dinosaurManger.FreeCreate(id, position, Quaternion.identity);
		if (!this.m_Dinosaur)
		{
			return false;
		}
		// Zero scale hides the dinosaur until ExecGuardSphere grows it. The idle lock and disabled
		// navigation keep it standing at yaw 225.
		this.m_Dinosaur.transform.localScale = Vector3.zero;
		this.m_Dinosaur.transform.rotation = Quaternion.Euler(0f, 225f, 0f);
		this.m_Dinosaur.SetIdleLock();
		this.m_Dinosaur.SetNaviEnable(false);
		return true;
	}

	public void Release()
	{
		if (this.m_EffectDataRune != null)
		{
			UnityEngine.Object.Destroy(this.m_EffectDataRune);
			this.m_EffectDataRune = null;
		}
		if (this.m_EffectStarCore != null)
		{
			UnityEngine.Object.Destroy(this.m_EffectStarCore);
			this.m_EffectStarCore = null;
		}
		if (this.m_EffectGuardSphere != null)
		{
			UnityEngine.Object.Destroy(this.m_EffectGuardSphere);
			this.m_EffectGuardSphere = null;
		}
		if (this.m_EffectSparkels != null)
		{
			UnityEngine.Object.Destroy(this.m_EffectSparkels);
			this.m_EffectSparkels = null;
		}
		if (this.m_Dinosaur != null)
		{
			UnityEngine.Object.Destroy(this.m_Dinosaur.gameObject);
			this.m_Dinosaur = null;
		}
	}

	private bool Load(int caveNumber)
	{
		return true;
	}

	private bool SetTexture(Texture2D tex)
	{
		return true;
	}

	private void PlayRuneData()
	{
		if (!this.m_EffectDataRune)
		{
			return;
		}
		// Each emitter child is optional, and a missing one is skipped.
		Transform child = this.m_EffectDataRune.transform.FindChild("Rune");
		if (child != null)
		{
			child.particleEmitter.emit = true;
		}
		child = this.m_EffectDataRune.transform.FindChild("RuneSpin");
		if (child != null)
		{
			child.particleEmitter.emit = true;
		}
		child = this.m_EffectDataRune.transform.FindChild("Circuit");
		if (child != null)
		{
			child.particleEmitter.emit = true;
		}
	}

	public void ReqStart()
	{
		this.m_State = sSamonDinosaur.STATE.START;
	}

	public bool IsEnd()
	{
		return this.m_State == sSamonDinosaur.STATE.END;
	}

	private void ExecWait()
	{
	}

	private void ExecStart()
	{
		SoundManager.PlaySE("SE_60", 0f, SoundManager.g_VolumeSE, false);
		// RUNE_DATA comes next even though RUNE_DATA_WAIT comes first in the enum; the waiting
		// state follows the rune effect.
		this.m_State = sSamonDinosaur.STATE.RUNE_DATA;
	}

	private void ExecRuneData()
	{
		this.m_WaitTime += Time.deltaTime;
		if (this.m_WaitTime >= 1f)
		{
			this.m_WaitTime = 0f;
			this.PlayRuneData();
			this.m_State = sSamonDinosaur.STATE.RUNE_DATA_WAIT;
		}
	}

	private void ExecRuneDataWait()
	{
		this.m_WaitTime += Time.deltaTime;
		// 1.5 seconds after the runes, SE_54 plays and the star core emits. The timer goes back to
		// 0 for the next stages.
		if (this.m_WaitTime >= 1.5f)
		{
			this.m_WaitTime = 0f;
			SoundManager.PlaySE("SE_54", 0f, SoundManager.g_VolumeSE, false);
			this.m_EffectStarCore.particleEmitter.emit = true;
			this.m_State = sSamonDinosaur.STATE.STAR_CORE;
		}
	}

	private void ExecStarCore()
	{
		// This stage has no timer. It waits until the star-core object tests false, which for a
		// Unity object happens once it is destroyed.
		if (!this.m_EffectStarCore)
		{
			SoundManager.PlaySE("SE_62", 0f, SoundManager.g_VolumeSE, false);
			this.m_EffectGuardSphere.particleEmitter.emit = true;
			this.m_State = sSamonDinosaur.STATE.GUARD_SPHERE;
		}
	}

	private void ExecGuardSphere()
	{
		this.m_WaitTime += Time.deltaTime;
		// Vector3.Lerp clamps its factor to 0..1, so with a maximum of 1.3 the scale is 0.65 at
		// 0.5 seconds and stays 1.3 from 1 second on.
		this.m_Dinosaur.transform.localScale = Vector3.Lerp(Vector3.zero, this.m_DinosaurMax, this.m_WaitTime);
		if (this.m_WaitTime >= 1f)
		{
			this.m_WaitTime = 1f;
		}
		// Moving on needs both the guard sphere gone and the full-size timer reached.
		if (!this.m_EffectGuardSphere && this.m_WaitTime >= 1f)
		{
			this.m_EffectSparkels.particleEmitter.emit = true;
			this.m_State = sSamonDinosaur.STATE.SPARKLES;
		}
	}

	private void ExecSparkles()
	{
		// The timer enters this stage at 1, not 0, because GUARD_SPHERE clamps it there without a
		// reset. The cry therefore comes 2.5 seconds after the sparkles start.
		this.m_WaitTime += Time.deltaTime;
		if (this.m_WaitTime >= 3.5f)
		{
			this.m_Dinosaur.PlaySoundCry();
			this.m_WaitTime = 0f;
			this.m_State = sSamonDinosaur.STATE.CRY;
		}
	}

	private void ExecCry()
	{
		this.m_WaitTime += Time.deltaTime;
		// CheckFossilComp runs once, and the state then stays at END, which Update ignores.
		if (this.m_WaitTime >= 2f)
		{
			this.m_WaitTime = 0f;
			GUIController.CheckFossilComp();
			this.m_State = sSamonDinosaur.STATE.END;
		}
	}
}
