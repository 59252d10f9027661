/*
 * Debug screen that edits saved player values through named buttons and shows them in text fields.
 * OnButtonPressed applies a change through PlayerStatus and Data, or through Data alone for level,
 * and then sets a static flag. On the next Update that flag triggers PlayerStatus.DataLoad, and
 * each text whose value differs from its static cache is rewritten. The caches are static, so
 * every instance shares them, and Initialize sets them to -1 so the first Update writes every
 * text.
 */
using UnityEngine;

public class DebugMenu : EZGUI_Controller {
	
	public SpriteText TextAllFree = null;

	public SpriteText TextPlayerMoney = null;		//所持金
	public SpriteText TextPlayerLevel = null;		//レベル
	public SpriteText TextPlayerExp = null;			//現在の経験値
	public SpriteText TextPlayerStmach = null;
	
	static private bool m_onPress = false;
	static private bool m_initialize = false;
	static private bool m_allFree = false;
	
	static private int m_PlayerMoney;			//所持金
	static private int m_PlayerLevel;			//レベル
	static private int m_PlayerExp;			//現在の経験値
	static private int m_PlayerStmach;
	
	public override void OnButtonPressed( EZGUI_Button iButton ) {

		// Only buttons whose SystemButtonID is NULL reach the switch; others return before the
		// press flag or the sound.
		if(iButton.SystemButtonID!=ButtonIDs.NULL) {
			return;
		}
		Debug.Log("pressed : "+iButton.name);
		
		switch( iButton.name ) {
		case "00_Quit":
			Application.Quit();
			break;
		case "01_AllFree":
			Property.allFree = !Property.allFree;
		    break;
		case "02_Coinleft0":
			// Decrease guards read the cache that Update last filled, not PlayerStatus, so with 0
			// coins shown the -1 button does nothing.
			if (m_PlayerMoney >= 1) {
				PlayerStatus.AddMoney (-1);
				Data.SetPlayerMoney (PlayerStatus.GetMoney());
			}
			break;
		case "02_Coinleft1":
			if (m_PlayerMoney >= 100) {
				PlayerStatus.AddMoney (-100);
				Data.SetPlayerMoney (PlayerStatus.GetMoney());
			}
			break;
		case "02_Coinright0":
			PlayerStatus.AddMoney (1);
			Data.SetPlayerMoney (PlayerStatus.GetMoney());
			break;
		case "02_Coinright1":
			PlayerStatus.AddMoney (100);
			Data.SetPlayerMoney (PlayerStatus.GetMoney());
			break;
		// Level buttons write Data only. Limits: -1 stops at 1, -10 needs more than 10 (11 becomes
		// 1), +1 stops at 99, and +5 needs level+5 below 100 (94 becomes 99, 95 is refused).
		case "03_Levelleft0":
			if (m_PlayerLevel > 1) {
				Data.SetPlayerLevel(Data.GetPlayerLevel()-1);
			}
			break;
		case "03_Levelleft1":
			if (m_PlayerLevel > 10) {
				Data.SetPlayerLevel(Data.GetPlayerLevel()-10);
			}
			break;
		case "03_Levelright0":
			if ((m_PlayerLevel+1) < 100) {
				Data.SetPlayerLevel(Data.GetPlayerLevel()+1);
			}
			break;
		case "03_Levelright1":
			if ((m_PlayerLevel+5) < 100) {
				Data.SetPlayerLevel(Data.GetPlayerLevel()+5);
			}
			break;
		case "04_Expleft0":
			if (m_PlayerExp >= 1) {
				PlayerStatus.AddExp (-1);
				Data.SetPlayerExperience (PlayerStatus.GetExp());
			}
			break;
		case "04_Expleft1":
			// The large step is a tenth of GetNextExp by integer division: with 200 needed the
			// step is 20, and 15 experience can't go down by it.
			if (m_PlayerExp >= PlayerStatus.GetNextExp()/10) {
				PlayerStatus.AddExp (-PlayerStatus.GetNextExp()/10);
				Data.SetPlayerExperience (PlayerStatus.GetExp());
			}
			break;
		case "04_Expright0":
			// Increases stop one short of GetNextExp: with 200 needed, 198 goes to 199 and 199 is
			// refused, so these buttons never reach the next-level amount.
			if (m_PlayerExp + 1 < PlayerStatus.GetNextExp()) {
				PlayerStatus.AddExp (1);
				Data.SetPlayerExperience (PlayerStatus.GetExp());
			}
			break;
		case "04_Expright1":
			if (m_PlayerExp + PlayerStatus.GetNextExp()/10 < PlayerStatus.GetNextExp()) {
				PlayerStatus.AddExp (PlayerStatus.GetNextExp()/10);
				Data.SetPlayerExperience (PlayerStatus.GetExp());
			}
			break;
		// Stomach buttons apply the change with no check against the cached value.
		case "05_Stmachleft0":
			PlayerStatus.AddStomach (-1);
			Data.SetPlayerStomach (PlayerStatus.GetStomach());
			break;
		case "05_Stmachleft1":
			PlayerStatus.AddStomach (-10);
			Data.SetPlayerStomach (PlayerStatus.GetStomach());
			break;
		case "05_Stmachright0":
			PlayerStatus.AddStomach (1);
			Data.SetPlayerStomach (PlayerStatus.GetStomach());
			break;
		case "05_Stmachright1":
			PlayerStatus.AddStomach (10);
			Data.SetPlayerStomach (PlayerStatus.GetStomach());
			break;
		case "06_Drink":
			Data.AddDrinkFoodCount (10);
			break;
		case "07_Honey":
			Data.AddInsectFoodCount (10);
			break;
		case "08_Scatter":
			Data.AddFishFoodCount (10);
			break;
		// Each equipment button adds one item and sets that item's hit points to the DurablePoint
		// from ParamMan's parameters.
		case "09_ShovelHigh":
			Data.AddEquipCount (EquipmentParam.ID.SHOVEL_HIGH , 1);
			Data.SetEquipHitPoint (EquipmentParam.ID.SHOVEL_HIGH , ParamMan.Get ().GetEquipParam ((int)EquipmentParam.ID.SHOVEL_HIGH).DurablePoint);
			break;
		case "09_ShovelLow":
			Data.AddEquipCount (EquipmentParam.ID.SHOVEL_LOW , 1);
			Data.SetEquipHitPoint (EquipmentParam.ID.SHOVEL_LOW , ParamMan.Get ().GetEquipParam ((int)EquipmentParam.ID.SHOVEL_LOW).DurablePoint);
			break;
		case "10_PickaxHigh":
			Data.AddEquipCount (EquipmentParam.ID.PICKAX_HIGH , 1);
			Data.SetEquipHitPoint (EquipmentParam.ID.PICKAX_HIGH , ParamMan.Get ().GetEquipParam ((int)EquipmentParam.ID.PICKAX_HIGH).DurablePoint);
			break;
		case "10_PickaxLow":
			Data.AddEquipCount (EquipmentParam.ID.PICKAX_LOW , 1);
			Data.SetEquipHitPoint (EquipmentParam.ID.PICKAX_LOW , ParamMan.Get ().GetEquipParam ((int)EquipmentParam.ID.PICKAX_LOW).DurablePoint);
			break;
		case "11_Drill":
			Data.AddEquipCount (EquipmentParam.ID.DRILL , 1);
			Data.SetEquipHitPoint (EquipmentParam.ID.DRILL , ParamMan.Get ().GetEquipParam ((int)EquipmentParam.ID.DRILL).DurablePoint);
			break;
		case "99_Initialize":
			// Deletes every PlayerPrefs key before quitting, wiping all values saved there.
			PlayerPrefs.DeleteAll();
			Application.Quit();
			break;
		}

		// Set for every button that passed the first check, including names that match no case.
		m_onPress = true;

		// The cancel sound plays only for buttons that fire on TAP.
		if (iButton.GetComponent<UIButton> ().whenToInvoke == POINTER_INFO.INPUT_EVENT.TAP)
			GUIController.playCancelSE();

	}

	static public void Initialize() {
		m_onPress = false;
		m_initialize = false;
		m_allFree = false;
		m_PlayerMoney = -1;
		m_PlayerLevel = -1;
		m_PlayerExp = -1;
		m_PlayerStmach = -1;
	}

	// Use this for initialization
	void Start () {
		Initialize();
	}	
	// Update is called once per frame
	void Update () {

		// ボタンを押された.
		if (m_onPress) {
			// Cleared first so one press leads to a single DataLoad.
			m_onPress = false;

			PlayerStatus.DataLoad();
		}

		// 初期化チェック.
		if (m_initialize) {

			// YES resets data through Data.Initialize, any other result except NONE just drops the
			// check, and NONE keeps waiting.
			if( GUIController.GetDialogResult() == EZGUI_Dialog.Result.YES ){
		    	m_initialize = false;
		    	Data.Initialize ();
			} else if (GUIController.GetDialogResult() != EZGUI_Dialog.Result.NONE) {
				m_initialize = false;
			}
		}

		// 全制御解除.
		if (m_allFree != Property.allFree) {
			m_allFree = Property.allFree;
			// Shows the flag as bool text, True or False.
			TextAllFree.Text = Property.allFree.ToString();
		}

		// 所持金.
		if (m_PlayerMoney != PlayerStatus.GetMoney()) {
			m_PlayerMoney = PlayerStatus.GetMoney();
			TextPlayerMoney.Text = PlayerStatus.GetMoney().ToString();
		}
		
		// レベル.
		if (m_PlayerLevel != PlayerStatus.GetLevel()) {
			m_PlayerLevel = PlayerStatus.GetLevel();
			TextPlayerLevel.Text = PlayerStatus.GetLevel().ToString();
			// The experience and hunger texts show this level's limits, so they are refreshed too.
			m_PlayerExp = -1;
			m_PlayerStmach = -1;
		}
		
		// Shows current and next-level amounts, e.g. "120 / 200".
		if (m_PlayerExp != PlayerStatus.GetExp()) {
			m_PlayerExp = PlayerStatus.GetExp();
			TextPlayerExp.Text = PlayerStatus.GetExp().ToString() + " / " + PlayerStatus.GetNextExp().ToString();
		}
		if (m_PlayerStmach != PlayerStatus.GetStomach()) {
			m_PlayerStmach = PlayerStatus.GetStomach();

			// The upper figure is the current level's HungryPoint.
			TextPlayerStmach.Text = PlayerStatus.GetStomach().ToString ()+ " / " + ParamMan.Get().GetLevelParam (PlayerStatus.GetLevel()).HungryPoint.ToString() ;
		}
	}
}
