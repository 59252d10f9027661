using UnityEngine;

/// <summary>
/// Base of a panel: every EZGUI_Button under it reports its presses to OnButtonPressed, at the
/// event its UIButton invokes on.
/// </summary>
public class EZGUI_Controller : MonoBehaviour
{
	void Awake()
	{
		foreach (EZGUI_Button button in gameObject.GetComponentsInChildren<EZGUI_Button>()) {
			EZGUI_Button pressed = button;
			UIButton ui = button.GetComponent<UIButton>();
			ui.SetInputDelegate(delegate(ref POINTER_INFO ptr) {
				if (ptr.evt == ui.whenToInvoke) OnButtonPressed(pressed);
			});
		}
	}

	public virtual void OnButtonPressed(EZGUI_Button iButton)
	{
	}
}
