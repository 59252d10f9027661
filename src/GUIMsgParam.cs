/*
 * Holds one queued GUI message: its type, delay, texts, dialog buttons, sound and prize details.
 */
using UnityEngine;

/// <summary>
/// GUIメッセージ設定情報
/// </summary>
public class GUIMsgParam
{
	public MSG_TYPE MessageType = MSG_TYPE.NUM;
	public float DelayTime;
	public string Title = string.Empty;
	public string Message = string.Empty;
	public EZGUI_Dialog.ButtonType ButtonType;
	public MSG_SENUM SeNum;
	
	public ResourcesStrings.KIND PrizeKind;
	public int PrizeId;
	public int Size;
	public bool Crown;
}
