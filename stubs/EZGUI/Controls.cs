// Replacement of the EZGUI plug-in: sprites and controls (SpriteRoot, UIButton, UIStateToggleBtn, UIProgressBar).
using UnityEngine;

/// <summary>A flat sprite. Art is not drawn: the size is held; colour and texture are given to the renderer when there is one.</summary>
public class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;
	public Color color = Color.white;
	public Texture texture;
	protected bool m_hidden;

	public virtual void Hide(bool tf)
	{
		m_hidden = tf;
		if (renderer != null) renderer.enabled = !tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}

	public virtual void SetColor(Color c)
	{
		color = c;
		if (renderer != null) renderer.material.color = c;
	}

	public virtual void SetTexture(Texture2D tex)
	{
		texture = tex;
		if (renderer != null) renderer.material.mainTexture = tex;
	}

	// Maps the sprite's UVs to the texture's pixels; nothing is drawn, so there is nothing to map.
	public void SetPixelToUV(Texture tex)
	{
	}
}

public class AutoSpriteBase : SpriteRoot
{
}

/// <summary>A control: label, user data and the input delegate.</summary>
public class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
	/// <summary>The control's label (may be null).</summary>
	public SpriteText spriteText;
	protected string m_text = "";
	protected EZInputDelegate inputDelegate;

	public object Data { get; set; }

	public virtual string Text
	{
		get { return spriteText != null ? spriteText.Text : m_text; }
		set
		{
			m_text = value;
			if (spriteText != null) spriteText.Text = value;
		}
	}

	/// <summary>Replaces the input delegate; null removes it.</summary>
	public void SetInputDelegate(EZInputDelegate del)
	{
		inputDelegate = del;
	}

	public override void Hide(bool tf)
	{
		base.Hide(tf);
		if (spriteText != null) spriteText.Hide(tf);
	}

	/// <summary>True when the control can be hit: enabled, its object active, and no collider or an enabled one.</summary>
	protected bool AcceptsInput()
	{
		return enabled && gameObject.active && (collider == null || collider.enabled);
	}

	/// <summary>Host entry: the UI manager passes each pointer event for this control here.</summary>
	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!AcceptsInput()) return;
		if (ptr.targetObj == null) ptr.targetObj = this;
		if (inputDelegate != null) inputDelegate(ref ptr);
	}

	/// <summary>As EZGUI: a hidden control still calls its input delegate but does nothing of its own.</summary>
	protected bool ActsOn()
	{
		return AcceptsInput() && !IsHidden();
	}

	/// <summary>Calls methodToInvoke on script by name after delay seconds, as EZGUI does.</summary>
	protected static void InvokeMethod(MonoBehaviour script, string method, float delay)
	{
		if (script != null && !string.IsNullOrEmpty(method)) script.Invoke(method, delay);
	}
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;

	public CONTROL_STATE controlState
	{
		get { return m_ctrlState; }
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		bool acts = ActsOn();
		if (acts)
		{
			switch (ptr.evt)
			{
				case POINTER_INFO.INPUT_EVENT.PRESS: m_ctrlState = CONTROL_STATE.ACTIVE; break;
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
				case POINTER_INFO.INPUT_EVENT.RELEASE_OFF: m_ctrlState = CONTROL_STATE.NORMAL; break;
			}
		}
		base.OnInput(ref ptr);
		if (acts && ptr.evt == whenToInvoke) InvokeMethod(scriptWithMethodToInvoke, methodToInvoke, delay);
	}
}

/// <summary>A button that steps through named states on each tap.</summary>
public class UIStateToggleBtn : AutoSpriteControlBase
{
	/// <summary>State names in tap order; the host may set its own before use.</summary>
	public string[] states = { "On", "Off" };
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
	public float delay;
	int m_stateIndex;

	public string StateName
	{
		get { return states == null || states.Length == 0 ? "" : states[m_stateIndex % states.Length]; }
	}

	/// <summary>Goes to the state of that name; an unknown name is ignored.</summary>
	public void SetToggleState(string stateName)
	{
		int i = states == null ? -1 : System.Array.IndexOf(states, stateName);
		if (i >= 0) m_stateIndex = i;
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		bool acts = ActsOn() && ptr.evt == whenToInvoke;
		if (acts && states != null && states.Length > 0) m_stateIndex = (m_stateIndex + 1) % states.Length;
		base.OnInput(ref ptr);
		if (acts) InvokeMethod(scriptWithMethodToInvoke, methodToInvoke, delay);
	}
}

public class UIProgressBar : AutoSpriteControlBase
{
	float m_value;

	/// <summary>Fill amount, clamped to 0..1.</summary>
	public float Value
	{
		get { return m_value; }
		set { m_value = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}
