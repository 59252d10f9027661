using UnityEngine;

/// <summary>
/// GUIメッセージ演出
/// </summary>
public class GUIMessager : MonoBehaviour
{
	/*===========ENUM=================================================*/
	//! ステート
	public enum MSG_STATE
	{
		WAIT = 0,
		PLAY,
		FINISH,
		NUM,
	}
	/*===========ENUM=================================================*/
	
	//! 演出タイプ
	public MSG_TYPE MessageType = MSG_TYPE.NUM;
	//! 演出パラメータ
	public GUIMsgParam MsgParam;
	//! 演出SE番号
	public MSG_SENUM SeNum;
	//! 演出速度
	public float DelayTime;
	//! アニメーション再生中フラグ
	private bool m_play;
	//! 演出状態
	private MSG_STATE m_state;
	
	//! メッセージ文
	public SpriteText m_Message;
	
	/*---------PUBLIC---------------------------------------------------*/
	/// <summary>
	/// 待機中？
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is wait; otherwise, <c>false</c>.
	/// </returns>
	public bool IsWait()
	{
		// NUM also counts as waiting so a fresh state can start.
		return (m_state == MSG_STATE.WAIT || m_state == MSG_STATE.NUM);
	}
	
	/// <summary>
	/// プレイ中／
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is play; otherwise, <c>false</c>.
	/// </returns>
	public bool IsPlay()
	{
		return (m_state == MSG_STATE.PLAY);
	}
	
	/// <summary>
	/// 終了？
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is finish; otherwise, <c>false</c>.
	/// </returns>
	public bool IsFinish()
	{
		return (m_state == MSG_STATE.FINISH);
	}
	
	/// <summary>
	/// 演出パラメータセット
	/// </summary>
	/// <param name='iParam'>
	/// i param.
	/// </param>
	public void SetMsgParam(GUIMsgParam iParam)
	{
		MsgParam = iParam;
		//! メッセージテキストアリの場合
		if (m_Message){
			m_Message.Text = MsgParam.Message;
		}
	}
	
	/// <summary>
	/// 演出プレイ開始
	/// </summary>
	public void Play()
	{
		// Play only starts from a waiting state; a playing or finished message must be cleared
		// first.
		if (IsWait() == false) {
			return;
		}
		m_play = false;
		m_state = MSG_STATE.PLAY;
		
	}
	
	/// <summary>
	/// 演出クリア
	/// </summary>
	public void Clear()
	{
		m_state = MSG_STATE.WAIT;
	}

	public void Exec()
	{
		if (IsPlay() == false) {
			return;
		}
		
		//! アニメーション開始フラグ判定
		if (m_play == false) {
			//! メッセージ表示の場合
			if (MessageType == MSG_TYPE.MSG_DIALOG) {
				// Dialog types open a dialog and show the backing button so taps outside it are
				// caught; others play the attached animation.
				GUIController.OpenDialog(GUIMessageManager.GetInstance().gameObject,
											MsgParam.ButtonType,
											MsgParam.Title,
											MsgParam.Message
											);
				GameObject dialogback = GUIMessageManager.GetDialogBack();
				dialogback.SetActiveRecursively(true);
				// The backing button is sized from the screen in tenths, e.g. 960x640 gives 96 by
				// 64.
				dialogback.GetComponent<UIButton>().width = Screen.width / 10;
				dialogback.GetComponent<UIButton>().height = Screen.height / 10;
			}
			else if (MessageType == MSG_TYPE.MSG_MSGDIALOG) {
				GUIController.OpenMessageDialog(GUIMessageManager.GetInstance().gameObject,
												MsgParam.Message
												);
			}
			else {
				//! アニメーション再生開始
				animation.Play();
				
				//! SE再生
				if (MsgParam.SeNum != MSG_SENUM.SE_NONE) {
					// Played at full volume, unlike the manager's request which uses the SE volume
					// setting.
					SoundManager.PlaySE(GUIMessageManager.MsgSe[(int)MsgParam.SeNum], 0.0f, 1.0f, false);
				}
				
				if (MsgParam.MessageType == MSG_TYPE.MSG_GET_PRIZE ||
					MsgParam.MessageType == MSG_TYPE.MSG_COMPLETE) {
					GUIController.SetPrizeImageID(true, MsgParam.PrizeKind, MsgParam.PrizeId);
				}
				else if (MsgParam.MessageType == MSG_TYPE.MSG_COMPLETEALL) {
					GUIController.SetCompleteImageID(MsgParam.PrizeId);
				}
			}
			m_play = true;
		}
		//! ダイアログの結果が出たか、アニメーションが終了したら終了
		else if ((MessageType == MSG_TYPE.MSG_DIALOG && GUIController.GetDialogResult() != EZGUI_Dialog.Result.NONE) ||
				(MessageType == MSG_TYPE.MSG_MSGDIALOG && GUIController.GetMsgDialogResult() != EZGUI_Dialog.Result.NONE) ||
				(animation && animation.isPlaying == false)) {
			//! メッセージダイアログならボタン表示を有効に戻す
			if (MessageType == MSG_TYPE.MSG_DIALOG || MessageType == MSG_TYPE.MSG_MSGDIALOG) {
				// On closing a dialog the backing is hidden and the menu buttons are re-enabled.
				GUIMessageManager.GetDialogBack().SetActiveRecursively(false);
				
				GameObject[] menuArray = GUIMessageManager.GetItemMenuIcons();
				foreach (GameObject menu in menuArray) {
					menu.collider.enabled = true;
					menu.GetComponent<UIButton>().enabled = true;
				}
			}
			else if (MessageType == MSG_TYPE.MSG_COMPLETE) {
				GUIController.CheckFossilComp();
			}
			else if (MsgParam.MessageType == MSG_TYPE.MSG_COMPLETEALL) {
				// -1 clears the complete image shown at start.
				GUIController.SetCompleteImageID(-1);
			}
			//! 動作修了
			m_state = MSG_STATE.FINISH;
			return;
		}
	}
	/*---------PUBLIC---------------------------------------------------*/
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake()
	{
		Initialize();
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	void Initialize()
	{
		m_state = MSG_STATE.WAIT;
	}
}
