/*
 * Opens and closes the UI_Menu panels through static state, so other code can call BootMenu,
 * TermCurrentMenu and the query methods without a reference. Awake must run first to copy m_Menus
 * into sMenus, which eMENU_NUM values index directly. BootMenu opens a menu only when every menu
 * is READY or EXEC, fills its labels through assignHeader and remembers the previous menu in
 * sOldMenu, which Update keeps trying to terminate while it still runs. m_CloseMenuTime is -1
 * while a menu is open and is set when one closes, so Update can release the menu background and
 * tutorial panel five seconds later. Non-release builds also map keys to test actions.
 */
using UnityEngine;

public class sMenuManager : MonoBehaviour {
    public sParameterManager m_Param;
    public UI_Menu[] m_Menus;

    static UI_Menu[] sMenus;
    static eMENU_NUM sCurrentMenu;
    static eMENU_NUM sOldMenu;
    /// <summary>
    /// Counts successful boots; only BootMenu and AddBootMenuCnt change it, and IsMenu needs it
    /// above zero.
    /// </summary>
    static int sBootMenuCnt;
    public static Texture2D sQuestion;
    public static GameObject sMiniMap;
    public static UIButton sMapBtn;

    private Texture2D m_EquipTexture;
    /// <summary>
    /// -1 means no release is scheduled; otherwise it holds the Time.time when the last menu closed
    /// or Awake ran.
    /// </summary>
    private static float m_CloseMenuTime;

    public static int GetBootMenuCnt() { return sBootMenuCnt; }
    public static void AddBootMenuCnt(int add) { sBootMenuCnt += add; }
    public static eMENU_NUM GetCurrentMenuNum() { return sCurrentMenu; }
    public static void onPressItemButton(ref POINTER_INFO ptr)
	{
        // Only taps act; the tapped button's Data is cast to int and sent as the purchase request
        // id.
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
        {
            return;
        }

        UIButton btn = (UIButton)ptr.targetObj;

        if (!Property.release)
        {
            Debug.Log("RequestId : " + btn.Data);
        }
        Native.RequestPurchase((int)btn.Data);

		return;
	}

	// Use this for initialization
	void Awake () {
        sMenus = m_Menus;
        sOldMenu = eMENU_NUM.MENU_NONE;
        sCurrentMenu = eMENU_NUM.MENU_NONE;

        // Every non-null menu begins READY, which BootMenu requires of its target.
        for (int i = 0; i < sMenus.Length; ++i)
        {
            if (sMenus[i] != null)
            {
                sMenus[i].State = eMENU_STATE.READY;
            }
        }
        sQuestion = (Texture2D)Resources.Load("Texture/question");
        
        sMiniMap = GameObject.Find("MiniMap");
        if (sMiniMap != null)
        {
            // The minimap starts paused and is unpaused when the map menu's header is assigned.
            SetMinimapActive(false);
        }

        sMapBtn = GameObject.Find("MapButton").GetComponent<UIButton>();

		// Starting the timer here schedules one release of the menu background and tutorial panel
		// five seconds after load.
		m_CloseMenuTime = Time.time;
	}

    public static bool IsMenu()
    {
        if ((GetBootMenuCnt() > 0)
         && (GetCurrentMenuNum() != eMENU_NUM.MENU_NONE))
        {
            return true;
        }
        return false;
    }

    public static bool IsMenuCanBoot()
    {
        for (int i = 0; i < sMenus.Length; ++i)
        {
            if (sMenus[i] == null)
            {
                continue;
            }
            // Any menu in another state blocks all boots, not just its own.
            if ((sMenus[i].State != eMENU_STATE.READY) &&
                (sMenus[i].State != eMENU_STATE.EXEC))
            {
                return false;
            }
        }
        return true;
    }

    public static bool BootMenu(eMENU_NUM iMenu,bool iClose)
    {
        // The target must be READY, so a menu that is already open cannot be booted again.
        if (sMenus[(int)iMenu].State != eMENU_STATE.READY)
        {
            return false;
        }

        if (!IsMenuCanBoot())
        {
            return false;
        }

        sMenus[(int)iMenu].gameObject.SetActiveRecursively(true);
        // If SetBoot fails, the object activated just above is switched off again and no static
        // state changes.
        if (!sMenus[(int)iMenu].SetBoot(iClose))
        {
            sMenus[(int)iMenu].gameObject.SetActiveRecursively(false);
            return false;
        }
        assignHeader(iMenu);
        sBootMenuCnt++;
        // The menu that was current becomes old; Update terminates it later if it is still in
        // EXEC.
        sOldMenu = sCurrentMenu;
        sCurrentMenu = iMenu;
        if (iMenu == eMENU_NUM.MENU_SHOP)
        {
            Native.SetShopMenuButton(true);
        }

		//チュートリアルパネルを解放
		GUIController.releaseTutorialPanel();
		//メニュー背景を解放
		GUIController.loadMenuBG();

		// -1 cancels any pending background release so it cannot fire while this menu is open.
		m_CloseMenuTime = -1.0f;

		return true;
    }

    public static bool TermCurrentMenu(bool iPlay)
    {
        if (sCurrentMenu == eMENU_NUM.MENU_NONE)
        {
            return false;
        }

        // Only a menu in EXEC can be closed; otherwise false is returned and sCurrentMenu is kept.
        if (sMenus[(int)sCurrentMenu].State != eMENU_STATE.EXEC)
        {
            return false;
        }

        //再生成ダイナソーチェック
        sGameManager.CheckDinosaur();
        sMenus[(int)sCurrentMenu].SetTerm(iPlay);
        Common.GarbageCollection();

        if (sCurrentMenu == eMENU_NUM.MENU_SHOP)
        {
            Native.SetShopMenuButton(false);
        }

        sCurrentMenu = eMENU_NUM.MENU_NONE;
        //メニューを閉じる
        GUIController.Get().finishMenu((GUIController.Get().GetRebornDinoID() != DinosaurParam.ID.NONE)? 2 : 0);
        //チュートリアルパネルの解放
        GUIController.ClearTutorialObject();
		// Restarts the five-second countdown that Update uses to release the menu background.
		m_CloseMenuTime = Time.time;
        return true;
    }

    private void CheckToTermOldMenu()
    {
        if (sOldMenu == eMENU_NUM.MENU_NONE)
        {
            return;
        }
        if (sMenus[(int)sOldMenu].State != eMENU_STATE.EXEC)
        {
            return;
        }
        // The old menu is cleared only once SetTerm succeeds, so a refused attempt is retried on
        // the next frame.
        if (sMenus[(int)sOldMenu].SetTerm(true))
        {
            sOldMenu = eMENU_NUM.MENU_NONE;
        }
    }

    public static void assignHeader(eMENU_NUM iMenu)
    {
        int collmax = 0;
        float persent = 0.0f;

        switch( iMenu )
        {
		
		case eMENU_NUM.MENU_ITEM:
            sMenus[(int)iMenu].HeaderLabel.Text     = "x"+ Data.GetDrinkFoodCount();
            sMenus[(int)iMenu].CounterLabel.Text    = "x"+ Data.GetInsectFoodCount();
            sMenus[(int)iMenu].PersentLabel.Text    = "x"+ Data.GetFishFoodCount();
			break;
		
        // Fills the parent labels and gauges of the four collection sub-menus, each count rebuilt
        // from zero.
        case eMENU_NUM.MENU_COLLECTION:
			//チュートリアルパネルを解放
			GUIController.ClearTutorialObject();

            collmax = 0;
            for (int i = 0; i < ParamMan.Get().DinosaurPrm.Length; i++)
            {
                collmax += Data.GetDinosaurRevival(i);
            }
            // The percentage is integer division before it becomes a float: 7 of 30 gives 700/30 =
            // 23, shown as "23%" with a gauge of 0.23.
            persent = collmax * 100 / ParamMan.Get().DinosaurPrm.Length;
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_DINO].ParentHeaderLabel.Text = GameString.GetString("Collection_ButtonDino");
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_DINO].ParentPersentLabel.Text = persent + "%";
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_DINO].ParentPersentGauge.Value = persent / 100.0f;
			
			collmax = 0;
			// GUIController writes the collected count into collmax through ref, which is reset to
			// 0 before each such call.
			GUIController.GetFishCollect(ref collmax);
            persent = collmax * 100 / ParamMan.Get().FishPrm.Length;
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_FISH].ParentHeaderLabel.Text = GameString.GetString("Collection_ButtonFish");
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_FISH].ParentPersentLabel.Text = persent + "%";
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_FISH].ParentPersentGauge.Value = persent / 100.0f;
            
            collmax = 0;
            GUIController.GetInsectCollect(ref collmax);
            persent = collmax * 100 / ParamMan.Get().InsectPrm.Length;
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_INSECT].ParentHeaderLabel.Text = GameString.GetString("Collection_ButtonInsect");
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_INSECT].ParentPersentLabel.Text = persent + "%";
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_INSECT].ParentPersentGauge.Value = persent / 100.0f;
            collmax = 0;

            GUIController.GetMetalCollect(ref collmax);
            persent = collmax * 100 / ParamMan.Get().PreciousMetalsPrm.Length;
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_METAL].ParentHeaderLabel.Text = GameString.GetString("Collection_ButtonMetal");
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_METAL].ParentPersentLabel.Text = persent + "%";
            sMenus[(int)eMENU_NUM.MENU_COLLECTION_METAL].ParentPersentGauge.Value = persent / 100.0f;

            break;

        case eMENU_NUM.MENU_COLLECTION_DINO:
            collmax = 0;
            for (int i = 0; i < ParamMan.Get().DinosaurPrm.Length; i++)
            {
                collmax += Data.GetDinosaurRevival(i);
            }
            persent = collmax * 100 / ParamMan.Get().DinosaurPrm.Length;
            sMenus[(int)iMenu].HeaderLabel.Text = GameString.GetString("Collection_HeadDino");
            sMenus[(int)iMenu].CounterLabel.Text = collmax + " / " + ParamMan.Get().DinosaurPrm.Length;
            sMenus[(int)iMenu].PersentLabel.Text = persent + "%";
            sMenus[(int)iMenu].PersentGauge.Value = persent / 100.0f;
            break;

        case eMENU_NUM.MENU_COLLECTION_FISH:

			// collmax is still 0 from its declaration here, because only one case runs per call.
			GUIController.GetFishCollect(ref collmax);
			persent = collmax * 100 / ParamMan.Get().FishPrm.Length;
            sMenus[(int)iMenu].HeaderLabel.Text = GameString.GetString("Collection_HeadFish");
            sMenus[(int)iMenu].CounterLabel.Text = collmax + " / " + ParamMan.Get().FishPrm.Length;
            sMenus[(int)iMenu].PersentLabel.Text = persent + "%";
            sMenus[(int)iMenu].PersentGauge.Value = persent / 100.0f;
            break;

        case eMENU_NUM.MENU_COLLECTION_INSECT:
			
			GUIController.GetInsectCollect(ref collmax);
            persent = collmax * 100 / ParamMan.Get().InsectPrm.Length;
            sMenus[(int)iMenu].HeaderLabel.Text = GameString.GetString("Collection_HeadInsect");
            sMenus[(int)iMenu].CounterLabel.Text = collmax + " / " + ParamMan.Get().InsectPrm.Length;
            sMenus[(int)iMenu].PersentLabel.Text = persent + "%";
            sMenus[(int)iMenu].PersentGauge.Value = persent / 100.0f;
            break;

        case eMENU_NUM.MENU_COLLECTION_METAL:
            collmax = 0;

            GUIController.GetMetalCollect(ref collmax);
            persent = collmax * 100 / ParamMan.Get().PreciousMetalsPrm.Length;
            sMenus[(int)iMenu].HeaderLabel.Text = GameString.GetString("Collection_HeadMetal");
            sMenus[(int)iMenu].CounterLabel.Text = collmax + " / " + ParamMan.Get().PreciousMetalsPrm.Length;
            sMenus[(int)iMenu].PersentLabel.Text = persent + "%";
            sMenus[(int)iMenu].PersentGauge.Value = persent / 100.0f;
            break;

        case eMENU_NUM.MENU_MAP:
            // Unpausing the minimap before the icon check lets the map menu show current player
            // and dinosaur icons.
            SetMinimapActive(true);
            CheckMinimapIcons();
            break;

        case eMENU_NUM.MENU_HELP_0:
        case eMENU_NUM.MENU_HELP_1:
        case eMENU_NUM.MENU_HELP_2:
            break;

        case eMENU_NUM.MENU_DEBUG:
            DebugMenu.Initialize();
            break;
        
		case eMENU_NUM.TUT_PANEL:
		case eMENU_NUM.OP_PANEL:
			break;

        default:
            break;
        }

        return;
    }

    public static void SetMinimapActive(bool state)
    {
        if (sMiniMap != null)
        {
            // The minimap is paused whenever state is false; if no MiniMap was found in Awake,
            // this does nothing.
            sMiniMap.GetComponent<GUIMiniMap>().SetPause(!state);
        }
    }

    public static void CheckMinimapIcons()
    {
        GUIMiniMap minimap = sMiniMap.GetComponent<GUIMiniMap>();
        minimap.CheckActiveKumaIcon();
        minimap.CheckActiveDinoIconAll();
    }

    public static void SetTermMinimap()
    {
        // Closes only when the map is current, and TermCurrentMenu still requires it to be in
        // EXEC.
        if (GetCurrentMenuNum() == eMENU_NUM.MENU_MAP)
        {
            TermCurrentMenu(false);
        }
    }

    public static void SetMapBtnGray(bool state)
    {
        // false restores a full white tint; true darkens the button to half brightness with alpha
        // kept at 1.
        if (state == false)
        {
            sMapBtn.SetColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        }
        else
        {
            sMapBtn.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
        }
    }

    void Update()
    {
		//メニュー閉じた時に動いてたらOFFに
        CheckToTermOldMenu();
		// Fires once, more than five seconds after the last close, and is then disarmed with -1;
		// booting a menu before then cancels it.
		if(m_CloseMenuTime >=0 && Time.time - m_CloseMenuTime > 5.0f)
		{
			//メニュー背景を解放
			GUIController.releaseMenuBG();
			//チュートリアルパネルを解放
			GUIController.releaseTutorialPanel();
			m_CloseMenuTime = -1.0f;
		}

		//デバッグ用ボタンアクション
        if (!Property.release)
        {
			//Debug
			if (Input.GetKeyDown(KeyCode.Q))
			{
				GameObject go = GameObject.Find("ItemShop");
				// DontRequireReceiver keeps the broadcast from logging an error when no component
				// on ItemShop handles buyItem.
				go.BroadcastMessage("buyItem",Property.BundleIdentifier +".drink10", SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetKeyDown(KeyCode.W))
			{
				GameObject go = GameObject.Find("ItemShop");
				go.BroadcastMessage("buyItem",Property.BundleIdentifier +".honey10", SendMessageOptions.DontRequireReceiver);
			}
			if (Input.GetKeyDown(KeyCode.E))
			{
				GameObject go = GameObject.Find("ItemShop");
				go.BroadcastMessage("buyItem",Property.BundleIdentifier +".fish10", SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyDown(KeyCode.A))
            {
                GUIMessageManager.GetInstance().SetMessageCompleteAll(ResourcesStrings.KIND.DINO);
            }
            if (Input.GetKeyDown(KeyCode.S))
            {
                GUIMessageManager.GetInstance().SetMessageCompleteAll(ResourcesStrings.KIND.FISH);
            }
            if (Input.GetKeyDown(KeyCode.D))
            {
                GUIMessageManager.GetInstance().SetMessageCompleteAll(ResourcesStrings.KIND.INSECT);
            }
            if (Input.GetKeyDown(KeyCode.F))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.NUTRITIONAL_DRINK, 1);

            }

            if (Input.GetKeyDown(KeyCode.G))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.HONEY, 1);
            }
            if (Input.GetKeyDown(KeyCode.H))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.SCATTER, 1);
            }
            if (Input.GetKeyDown(KeyCode.R))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.SHOVEL_LOW, 1);
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.SHOVEL_HIGH, 1);
            }
            if (Input.GetKeyDown(KeyCode.Y))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.PICK_AX_LOW, 1);
            }
            if (Input.GetKeyDown(KeyCode.U))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.PICK_AX_HIGH, 1);
            }
            if (Input.GetKeyDown(KeyCode.I))
            {
                GUIController.PresentItemDialog(ItemParam.KIND.DRILL, 1);
            }
        }
    }
}
