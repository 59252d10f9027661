using UnityEngine;

/// <summary>
/// ダイアログ: Boot shows it with a button set; a press records the answer and closes it.
/// Result NONE and ButtonType NONE share the value 0: both read as "no answer yet".
/// </summary>
public class EZGUI_Dialog : MonoBehaviour
{
	public enum Result {
		NONE,
		OK,
		YES,
	}

	public enum ButtonType {
		NONE,
		OK,
		OKCANCEL,
		YESNO,
	}

	public SpriteText TitleText;
	public SpriteText MessageText;
	public SpriteText[] SubMessageText;
	public UIButton OkButton;
	public UIButton CancelButton;
	public UIButton YesButton;
	public UIButton NoButton;

	private bool m_Boot = false;
	private Result m_Result = Result.NONE;
	private ButtonType m_ButtonType = ButtonType.NONE;

	void Awake()
	{
		if (OkButton) OkButton.SetInputDelegate(onPressOK);
		if (YesButton) YesButton.SetInputDelegate(onPressYes);
		// No result stands for a refusal: Cancel and No close the dialog unanswered.
		if (CancelButton) CancelButton.SetInputDelegate(onPressClose);
		if (NoButton) NoButton.SetInputDelegate(onPressClose);
	}

	// The caller's object is not called back: callers poll IsBoot and GetResult.
	public void Boot(GameObject resumeObject, ButtonType type)
	{
		m_Boot = true;
		m_Result = Result.NONE;
		m_ButtonType = type;
		gameObject.SetActiveRecursively(true);
		SetButtonActive(OkButton, type == ButtonType.OK || type == ButtonType.OKCANCEL);
		SetButtonActive(CancelButton, type == ButtonType.OKCANCEL);
		SetButtonActive(YesButton, type == ButtonType.YESNO);
		SetButtonActive(NoButton, type == ButtonType.YESNO);
	}

	public void Terminate()
	{
		m_Boot = false;
		gameObject.SetActiveRecursively(false);
	}

	public bool IsBoot()						{ return m_Boot; }
	public ButtonType GetButtonType()			{ return m_ButtonType; }
	public Result GetResult()					{ return m_Result; }
	public void SetResult(Result iResult)		{ m_Result = iResult; }

	public void SetTitle(string iTitle)
	{
		if (TitleText) TitleText.Text = iTitle;
	}

	public void SetMessage(string iMessage)
	{
		if (MessageText) MessageText.Text = iMessage;
	}

	public void SetSubMessage(string iSub0, string iSub1)
	{
		if (SubMessageText == null) return;
		if (SubMessageText.Length > 0 && SubMessageText[0]) SubMessageText[0].Text = iSub0;
		if (SubMessageText.Length > 1 && SubMessageText[1]) SubMessageText[1].Text = iSub1;
	}

	private static void SetButtonActive(UIButton iButton, bool iActive)
	{
		if (iButton) iButton.gameObject.SetActiveRecursively(iActive);
	}

	private void onPressOK(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		SetResult(Result.OK);
		Terminate();
	}

	private void onPressYes(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		SetResult(Result.YES);
		Terminate();
	}

	private void onPressClose(ref POINTER_INFO ptr)
	{
		if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		Terminate();
	}
}
