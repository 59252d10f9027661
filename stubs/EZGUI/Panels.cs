// Replacement of the EZGUI plug-in: panels and the UI manager (UIPanelBase, UIPanel, UIPanelManager, UIManager).
using System.Collections.Generic;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);
}

public class UIPanel : UIPanelBase
{
	readonly List<TransitionCompleteDelegate> m_tempDelegates = new List<TransitionCompleteDelegate>();

	/// <summary>
	/// Stores a delegate to be called once when the panel's next transition completes. Nothing in
	/// src starts a panel transition, so here the delegates are only kept.
	/// </summary>
	public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
	{
		if (del != null) m_tempDelegates.Add(del);
	}
}

/// <summary>src only names the type.</summary>
public class UIPanelManager : MonoBehaviour
{
}

/// <summary>The UI manager: the camera and depth of the UI's ray cast.</summary>
public class UIManager : MonoBehaviour
{
	public Camera rayCamera;
	public float rayDepth = float.PositiveInfinity;
}
