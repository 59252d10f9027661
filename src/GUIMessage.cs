using UnityEngine;

/// <summary>
/// GUIメッセージ（GUIController.SetMessage / SetPrizeMessage が積む）
/// </summary>
public class GUIMessage
{
	public MESSAGETYPE MessageId;
	public int AttributeId;
}
