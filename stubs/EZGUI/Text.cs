// Replacement of the EZGUI plug-in: SpriteText, a text label.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public float characterSpacing = 1f;
	string m_text = "";
	bool m_hidden;

	public string Text
	{
		get { return m_text; }
		set { m_text = value ?? ""; }
	}

	public float CharacterSpacing
	{
		get { return characterSpacing; }
		set { characterSpacing = value; }
	}

	// Nothing is drawn, so the size is not kept.
	public void SetCharacterSize(float size)
	{
	}

	public void Hide(bool tf)
	{
		m_hidden = tf;
		if (renderer != null) renderer.enabled = !tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}
}
