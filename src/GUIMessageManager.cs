using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queues messages and plays them one at a time; queue keys are kept as 0..Count-1 so the head is
/// always key 0.
/// </summary>
public class GUIMessageManager : MonoBehaviour
{
	/*===========PRIVATE==============================================*/
	//! 演出Prefab
	public GameObject[] m_MessageObjects = new GameObject[6];


	/// <summary>
	/// 取得時のメッセージ
	/// </summary>
	private const string STR_GET_EXP = "EXP {0} Pts.";
	private const string STR_GET_MONEY = "Money {0}.";
	private const string STR_GET_HUNGRY = "Hungry {0} Pts.";
	/// <summary>
	/// 取得時エフェクト
	/// </summary>
	public GameObject[] m_GetMessage;
	/// <summary>
	/// 共通のパラメーターの管理クラス
	/// </summary>
	public sParameterManager m_Parameter;
	/// <summary>
	/// ダイアログの後ろの透明ボタン
	/// </summary>
	public GameObject m_DialogBack;
	/// <summary>
	/// メニューボタン
	/// </summary>
	public GameObject[] m_ItemMenuIcons;
	
	/// <summary>
	/// 表示対象リスト
	/// </summary>
	private Dictionary<int, GUIMsgParam> m_MessageList;
	
	/// <summary>
	/// 表示対象監視オブジェクト
	/// </summary>
	private GUIMessager m_CurrentMsg;
	/// <summary>
	/// 表示対象パラメータ
	/// </summary>
	private GUIMsgParam m_CurrentMsgParam;
	/// <summary>
	/// 再生中？
	/// </summary>
	private bool m_play;
	/// <summary>
	/// 最終再生時間
	/// </summary>
	private float m_lastTime;
	/*===========PRIVATE==============================================*/
	/// <summary>
	/// 表示タイプ
	/// </summary>
	private MSG_TYPE m_CurrentType = MSG_TYPE.NONE;
	
	/// <summary>
	/// ポーズ
	/// </summary>
	private static bool m_pause = false;
	
	/// <summary>
	/// インスタンス
	/// </summary>
	private static GUIMessageManager s_Instance = null;
	
	
	//! 演出のSE
	public static string[] MsgSe = { string.Empty,
										"SE_17",
										"SE_67",
									};
	
	/*---------PUBLIC---------------------------------------------------*/
	/// <summary>
	/// シングルトンインスタンスの取得
	/// </summary>
	/// <returns>
	/// The instance.
	/// </returns>
	public static GUIMessageManager GetInstance()
	{
		// Null until Awake has run; the static getters below assume it has.
		return s_Instance;
	}
	
	/// <summary>
	/// ダイアログの背景を返す
	/// </summary>
	/// <returns>
	/// The dialog back.
	/// </returns>
	public static GameObject GetDialogBack()
	{
		return s_Instance.m_DialogBack;
	}
	
	/// <summary>
	/// メニューボタン群を返す
	/// </summary>
	/// <returns>
	/// The item menu icons.
	/// </returns>
	public static GameObject[] GetItemMenuIcons()
	{
		return s_Instance.m_ItemMenuIcons;
	}

	/// <summary>
	/// ポーズのセット
	/// </summary>
	/// <param name='iPause'>
	/// i pause.
	/// </param>
	public static void SetPause(bool iPause)
	{
		m_pause = iPause;
	}
	
	/// <summary>
	/// 表示中のメッセージを返す
	/// </summary>
	/// <returns>
	/// The current message prm.
	/// </returns>
	public GUIMsgParam GetCurrentMsgPrm()
	{
		return m_CurrentMsgParam;
	}
	
	/// <summary>
	/// 表示対象の件数を返す
	/// </summary>
	/// <returns>
	/// The message cnt.
	/// </returns>
	public int GetMessageCnt()
	{
		return m_MessageList.Count;
	}
	
	/// <summary>
	/// 表示種類だけ実行
	/// </summary>
	/// <param name='iType'>
	/// i type.
	/// </param>
	public void SetMessage(MSG_TYPE iType)
	{
		// Type-only messages wait one second after becoming current before they play.
		GUIMsgParam prm = new GUIMsgParam();
		prm.MessageType = iType;
		prm.DelayTime = 1.0f;
		prm.Title = string.Empty;
		prm.Message = string.Empty;
		
		// Count is used as the next key, so this relies on keys staying contiguous from 0; a gap
		// would make Add throw on a duplicate key.
		m_MessageList.Add(m_MessageList.Count, prm);
	}
	
	/// <summary>
	/// ダイアログを表示
	/// </summary>
	/// <param name='iButnType'>
	/// i butn type.
	/// </param>
	/// <param name='iTitle'>
	/// i title.
	/// </param>
	/// <param name='iMessage'>
	/// i message.
	/// </param>
	public void SetMessageDialog(EZGUI_Dialog.ButtonType iButnType, string iTitle, string iMessage)
	{
		GUIMsgParam prm = new GUIMsgParam();
		prm.MessageType = MSG_TYPE.MSG_DIALOG;
		prm.DelayTime = 0.0f;
		prm.Title = iTitle;
		prm.Message = iMessage;
		prm.ButtonType = iButnType;
		
		m_MessageList.Add(m_MessageList.Count, prm);
	}
	
	/// <summary>
	/// メッセージダイアログを表示
	/// </summary>
	/// <param name='iButnType'>
	/// i butn type.
	/// </param>
	/// <param name='iMessage'>
	/// i message.
	/// </param>
	public void SetMessagMsgDialog(EZGUI_Dialog.ButtonType iButnType, string iMessage)
	{
		GUIMsgParam prm = new GUIMsgParam();
		prm.MessageType = MSG_TYPE.MSG_MSGDIALOG;
		prm.DelayTime = 0.0f;
		prm.Message = iMessage;
		// The button type passed in is ignored.
		prm.ButtonType = EZGUI_Dialog.ButtonType.OK;	//メッセージダイアログはOKボタン固定
		
		m_MessageList.Add(m_MessageList.Count, prm);
	}
	
	/// <summary>
	/// 取得演出のメッセージセット
	/// </summary>
	/// <param name='iKind'>
	/// i kind.
	/// </param>
	/// <param name='iID'>
	/// i i.
	/// </param>
	/// <param name='iSize'>
	/// i size.
	/// </param>
	public void SetMessagePrize(ResourcesStrings.KIND iKind, int iID, int iSize)
	{
		GUIMsgParam prm = new GUIMsgParam();
		prm.MessageType = MSG_TYPE.MSG_GET_PRIZE;
		prm.DelayTime = 0.0f;
		prm.Title = string.Empty;
		prm.Message = string.Empty;
		
		prm.Crown = false;
		// A size of -1 means no size, so no crown check is made.
		if (iKind == ResourcesStrings.KIND.FISH && iSize != -1) {
			prm.Size = iSize;
			
			FishParam fp = ParamMan.Get().GetFishParam(iID);
			// Crown when the size is within a tenth of the size range of the maximum, e.g. min 10,
			// max 50: 46 + 4 = 50 is not above 50, 47 + 4 = 51 gets a crown.
			if (iSize + (fp.SizeMax - fp.SizeMin) / 10f > fp.SizeMax){
				prm.Crown = true;
			}
		}

		prm.PrizeKind = iKind;
		prm.PrizeId = iID;
		
		m_MessageList.Add(m_MessageList.Count, prm);
	}

	/// <summary>
	/// 化石達成演出のメッセージセット
	/// </summary>
	/// <param name='iID'>
	/// i i.
	/// </param>
	public void SetMessageFossilComp(int iID)
	{
		GUIMsgParam prm = new GUIMsgParam();
		prm.MessageType = MSG_TYPE.MSG_COMPLETE;
		prm.DelayTime = 0.0f;
		prm.Title = string.Empty;
		prm.Message = string.Empty;
		
		prm.Crown = false;
		prm.PrizeKind = ResourcesStrings.KIND.DINO;
		prm.PrizeId = iID;
		
		m_MessageList.Add(m_MessageList.Count, prm);
	}
	
	/// <summary>
	/// 全達成演出のメッセージセット
	/// </summary>
	/// <param name='iKind'>
	/// i kind.
	/// </param>
	public void SetMessageCompleteAll(ResourcesStrings.KIND iKind)
	{
		GUIMsgParam prm = new GUIMsgParam();
		prm.MessageType = MSG_TYPE.MSG_COMPLETEALL;
		prm.DelayTime = 0.0f;
		prm.Title = string.Empty;
		prm.Message = string.Empty;
		
		prm.Crown = false;
		
		prm.PrizeKind = iKind;
		// The prize id here selects the complete image: 0 dino, 1 fish, 2 insect.
		if (iKind == ResourcesStrings.KIND.DINO) {
			prm.PrizeId = 0;
		} else if (iKind == ResourcesStrings.KIND.FISH) {
			prm.PrizeId = 1;
		} else if (iKind == ResourcesStrings.KIND.INSECT) {
			prm.PrizeId = 2;
		} else {
			// Other kinds are not queued at all.
			return;
		}
		
		m_MessageList.Add(m_MessageList.Count, prm);
	}
	
	/// <summary>
	/// EXP・お金の演出
	/// </summary>
	/// <param name='iEXP'>
	/// i E.
	/// </param>
	/// <param name='iMoney'>
	/// i money.
	/// </param>
	public void SetMessageEXPMoney(int iEXP, int iMoney, int iHungry)
	{
		//! exp
		if (iEXP > 0){
			// Element order of m_GetMessage is exp, heart, coin; only the exp icon plays a sound.
			GameObject EMObj = (GameObject)Instantiate(m_GetMessage[(int)GETMSG_TYPE.EXP]);
			EMObj.transform.parent = transform;
			// Icons are stacked 1.5 units apart vertically so all three can show at once.
			EMObj.transform.position = new Vector3(1.5f, -98.5f, -199.0f);
			EMObj.GetComponentInChildren<SpriteText>().Text = "+" + iEXP;
			
			SoundManager.PlaySE(MsgSe[(int)MSG_SENUM.SE_GETEXP], 0.0f, SoundManager.g_VolumeSE, false);
		}
		
		//! ハート
		if (iHungry > 0){
			GameObject EMObj = (GameObject)Instantiate(m_GetMessage[(int)GETMSG_TYPE.HEART]);
			EMObj.transform.parent = transform;
			EMObj.transform.position = new Vector3(1.5f, -100.0f, -199.0f);
			EMObj.GetComponentInChildren<SpriteText>().Text = "+" + iHungry;
		}
		
		//! コイン
		if (iMoney > 0){
			GameObject EMObj = (GameObject)Instantiate(m_GetMessage[(int)GETMSG_TYPE.COIN]);
			EMObj.transform.parent = transform;
			EMObj.transform.position = new Vector3(1.5f, -101.5f, -199.0f);
			EMObj.GetComponentInChildren<SpriteText>().Text = "+" + iMoney;
		}
	}
	
	/*---------PUBLIC---------------------------------------------------*/
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake()
	{
		m_MessageList = new Dictionary<int, GUIMsgParam>();
		m_MessageList.Clear();
		
		m_pause = false;
		m_play = false;
		m_lastTime = 0.0f;
		//! インスタンスの設定
		s_Instance = this;
		// The queue and instance survive scene loads; a second manager would replace s_Instance.
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// 実行
	/// </summary>
	public void Exec()
	{
		// Nothing advances while paused, a dialog is open, or a fade runs; the current message
		// stays where it is.
		if (m_pause) {
			return;
		}
		
		if (GUIController.IsOpenDialog()) {
			return;
		}
		
		if (GUIController.IsOpenMsgDialog()) {
			return;
		}
		
		if (GUIController.IsFade()) {
			return;
		}

		if (m_MessageList.Count > 0) {
			//! NULLの場合
			if (m_CurrentMsg == null) {
				// Takes the head of the queue; the message type doubles as the index into
				// m_MessageObjects, so its order must match the enum.
				if (m_MessageList.ContainsKey(0)) {
					//! 表示対象パラメータ取得
					m_CurrentMsgParam = m_MessageList[0];
					//! 表示対象セット
					m_CurrentType = m_CurrentMsgParam.MessageType;
					//! 表示対象画面領域
					m_MessageObjects[(int)m_CurrentType].SetActiveRecursively(true);
					//! 画面要素取得
					m_CurrentMsg = m_MessageObjects[(int)m_CurrentType].GetComponent<GUIMessager>();
					//! 演出実行フラグリセット
					m_play = false;
					//! 再生時間
					m_lastTime = Time.time;
				}
			}
			//! 演出開始
			else if (m_play == false) {
				
				// Complete messages are held until the game is running.
				if (m_CurrentMsg.MessageType == MSG_TYPE.MSG_COMPLETE || m_CurrentMsg.MessageType == MSG_TYPE.MSG_COMPLETEALL) {
					if (sGameManager.IsGame() == false) {
						return;
					}
				}
				
				//! 演出開始時間
				if (Time.time - m_lastTime > m_CurrentMsgParam.DelayTime) {
					//! 演出中フラグオン
					m_play = true;
					
					//! 演出プレイ
					m_CurrentMsg.SetMsgParam(m_CurrentMsgParam);
					m_CurrentMsg.Play();
					
					//! SE再生リクエスト
					MSG_SENUM se = m_MessageObjects[(int)m_CurrentType].GetComponent<GUIMessager>().SeNum;
					// Index 0 of MsgSe is the empty "no sound" entry and is skipped.
					if ((int)se > 0 && (int)se < MsgSe.Length) {
						SoundManager.PlaySE(MsgSe[(int)se],
											0.0f,
											SoundManager.g_VolumeSE,
											false
											);
					}
				}
			}
			//! 演出動作中
			else {
				if (m_CurrentMsg.MessageType == MSG_TYPE.MSG_COMPLETE || m_CurrentMsg.MessageType == MSG_TYPE.MSG_COMPLETEALL) {
					if (sGameManager.IsGame() == false) {
						return;
					}
				}
				
				//! 演出更新
				m_CurrentMsg.Exec();
				if (m_CurrentMsg.IsFinish()) {
					//! 演出クリア
					m_CurrentMsg.Clear();
					//! 演出モニター初期化
					m_CurrentMsg = null;
					// After removing the head the remaining entries are shifted down so keys are
					// again 0..Count-1, e.g. keys 1,2 become 0,1.
					m_MessageList.Remove(0);
					
					int leng = m_MessageList.Count;
					
					int cnt = 0;
					int key = 0;
					if (leng > 0){
						int i = 1;
						while(true){
							//! 存在した場合、前詰め
							if (m_MessageList.ContainsKey(i)) {
								m_MessageList[key] = m_MessageList[i];
								m_MessageList.Remove(i);
								key = i;
								
								cnt++;
								if (cnt >= leng) {
									break;
								}
							}
							
							// Stops after scanning past the old highest key even if fewer entries
							// were found.
							if (i > leng) {
								break;
							}
							
							i++;
						}
					}
					
					//! 演出非表示
					m_MessageObjects[(int)m_CurrentType].SetActiveRecursively(false);
					//! 演出タイプ初期化
					m_CurrentType = MSG_TYPE.NONE;
				}
			}
		}


	}
	/*---------PUBLIC---------------------------------------------------*/
}
