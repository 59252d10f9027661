using UnityEngine;

/// <summary>
/// A button of an EZGUI_Controller panel; sits beside the UIButton it names.
/// </summary>
public class EZGUI_Button : MonoBehaviour
{
	public ButtonIDs SystemButtonID = ButtonIDs.NULL;	// !< システムボタンの役割
}
