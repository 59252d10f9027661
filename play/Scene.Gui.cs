// The GUI part of the scene: the message manager, the GUI camera (GUIController) with its HUD, fades,
// dialogs, tutorial pointers, minimap, menus and list prefabs, the title, the opening panel and the
// emotion generator.
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    public static partial class Scene
    {
        static void BuildGui()
        {
            // Objects that start switched off: made active, then switched off with all their children
            // at the end (each object has its own flag).
            var hidden = new List<GameObject>();
            // GameObject.Find returns null when no object named ParameterManager is active in the
            // scene, so the GetComponent call then throws. The object must exist before BuildGui
            // runs, and the component found here is handed to the GUI controller further down.
            sParameterManager parameters = GameObject.Find("ParameterManager").GetComponent<sParameterManager>();

            // A picture: a UIButton that takes no touch.
            UIButton Picture(string name, GameObject parent, bool active = true) { return Obj(name, parent, active).AddComponent<UIButton>(); }
            // The z is always set to 0, so the button lies in its parent's plane. x and y are in
            // GUI camera units: with the screen spanning x -15..15 and y -10..10, (13, -8) lands
            // near the bottom-right corner and (13, 8) near the top-right.
            UIButton Place(UIButton b, float x, float y) { b.transform.localPosition = new Vector3(x, y, 0); return b; }
            // Makes n texts named by appending the index. For example, Texts("DialogSubMessage",
            // dialogObj, 2) gives DialogSubMessage0 and DialogSubMessage1, at array positions 0
            // and 1.
            SpriteText[] Texts(string name, GameObject parent, int n)
            {
                var texts = new SpriteText[n];
                for (int i = 0; i < n; i++) texts[i] = Text(name + i, parent);
                return texts;
            }
            // Like Texts, but it returns the picture's GameObject rather than the button. The
            // callers' arrays then hold objects that can be switched on and off directly.
            GameObject[] Pictures(string name, GameObject parent, int n)
            {
                var pictures = new GameObject[n];
                for (int i = 0; i < n; i++) pictures[i] = Picture(name + i, parent).gameObject;
                return pictures;
            }

            // ---- messages (made before the GUI camera: GUIController.Awake reads the menu icons) ----
            GameObject messages = Obj("GUIMessageManager", null, 0, -100, -199);
            GUIMessageManager gmm = messages.AddComponent<GUIMessageManager>();
            // MSG_TYPE.NONE, cast to int, acts as the count. Each slot i holds the object for
            // (MSG_TYPE)i, so lookups by enum value only line up when the values before NONE run
            // from 0 without gaps.
            gmm.m_MessageObjects = new GameObject[(int)MSG_TYPE.NONE];
            for (int i = 0; i < gmm.m_MessageObjects.Length; i++)
            {
                MSG_TYPE type = (MSG_TYPE)i;
                // The object is named by the enum value's ToString, for example MSG_GET_EXP. It is
                // stored in the manager's array and kept in a local at the same time.
                GameObject go = gmm.m_MessageObjects[i] = Picture(type.ToString(), messages).gameObject;
                GUIMessager messager = go.AddComponent<GUIMessager>();
                messager.MessageType = type;
                // Three outcomes: MSG_GET_EXP and MSG_GET_PRIZE get SE_GETEXP, the two dialog
                // types get SE_NONE, and every other type falls through to SE_LVUP. That last
                // group includes MSG_COMPLETE and MSG_COMPLETEALL.
                messager.SeNum = type == MSG_TYPE.MSG_GET_EXP || type == MSG_TYPE.MSG_GET_PRIZE ? MSG_SENUM.SE_GETEXP
                    : type == MSG_TYPE.MSG_DIALOG || type == MSG_TYPE.MSG_MSGDIALOG ? MSG_SENUM.SE_NONE : MSG_SENUM.SE_LVUP;
                // A dialog message ends with its dialog; any other ends with its clip.
                if (messager.SeNum != MSG_SENUM.SE_NONE) Clips(go, type + "=2");
                // Every message object is queued for switching off. This includes the prize and
                // complete messages, whose child pictures are only added much later.
                hidden.Add(go);
            }
            // These three are read back by enum index from the array filled above, so they must
            // come after that loop. Their children (prize image, name and size texts, complete
            // pictures) are attached near the end of BuildGui.
            GameObject prizeMsg = gmm.m_MessageObjects[(int)MSG_TYPE.MSG_GET_PRIZE];
            GameObject completeMsg = gmm.m_MessageObjects[(int)MSG_TYPE.MSG_COMPLETE];
            GameObject completeAllMsg = gmm.m_MessageObjects[(int)MSG_TYPE.MSG_COMPLETEALL];
            // The three get messages are indexed in the order of gets: 0 is Exp, 1 is Heart, 2 is
            // Coin. Each one gets a GUIMessageCEH and a single child text named "Text".
            gmm.m_GetMessage = new GameObject[3];
            string[] gets = { "Exp", "Heart", "Coin" };
            for (int i = 0; i < 3; i++)
            {
                GameObject get = gmm.m_GetMessage[i] = Prefab("MessageGet" + gets[i]);
                get.AddComponent<GUIMessageCEH>();
                Text("Text", get);
            }
            // The dialog backdrop belongs to the message manager, not to either dialog, and starts
            // hidden like the messages.
            gmm.m_DialogBack = Button("DialogBack", messages).gameObject;
            hidden.Add(gmm.m_DialogBack);

            // ---- the GUI camera and its HUD ----
            GameObject gui = Obj("GUICamera", null, 0, -100, -210);
            Camera camera = gui.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 10;   // the screen spans x -15..15, y -10..10 at z 10
            UIManager uiManager = gui.AddComponent<UIManager>();
            // Touches are ray-cast through this same orthographic camera, so only objects in its
            // view can be hit.
            uiManager.rayCamera = camera;
            GUIController gc = gui.AddComponent<GUIController>();
            gc.GUIManager = uiManager;
            gc.ParameterManager = parameters;
            gc.LocalizeMaterial = new Material();
            gc.HelpMaterial = new Material();
            gc.MenuBGMaterial = new Material();
            gc.TutPanelMaterial = new Material();
            // Wires a button to a method on the GUI controller by name. Handler("MenuButton",
            // face, "onPressMenuButton") targets gc.onPressMenuButton. The name is a plain string,
            // so a misspelt handler name is not caught when compiling.
            UIButton Handler(string name, GameObject parent, string method) { return Button(name, parent, gc, method); }
            // Builds a two-state button from a bare object with a 1×1×0.1 box. Its
            // scriptWithMethodToInvoke and methodToInvoke make it call the named method on gc, so
            // the same string rule as Handler applies.
            UIStateToggleBtn Toggle(string name, GameObject parent, string method)
            {
                GameObject go = Obj(name, parent);
                Box(go, new Vector3(1, 1, 0.1f), "EZGUI");
                UIStateToggleBtn toggle = go.AddComponent<UIStateToggleBtn>();
                toggle.scriptWithMethodToInvoke = gc;
                toggle.methodToInvoke = method;
                return toggle;
            }

            // The panels are stacked by their local z under the GUI camera. Nearer the camera
            // (smaller z) means in front: fades at 1, opening 3, message dialog 4, dialog 5, menus
            // 8, tutorial pointers 9, HUD and minimap 10. For example, a fade at z 1 covers the
            // HUD at z 10.
            GameObject face = gc.FacePanel = Obj("FacePanel", gui, 0, 0, 10);
            gc.TextPlayerLevel = Text("TextPlayerLevel", face);
            gc.GaugePlayerExp = Bar("GaugePlayerExp", face);
            gc.TextPlayerMoney = Text("TextPlayerMoney", face);
            gc.GaugePlayerMoney = Bar("GaugePlayerMoney", face);
            gc.TextPlayerStmach = Text("TextPlayerStmach", face);
            gc.GaugePlayerStmach = Bar("GaugePlayerStmach", face);
            gc.TextDinoCollectPer = Text("TextDinoCollectPer", face);
            gc.GaugeDinoCollectPer = Bar("GaugeDinoCollectPer", face);
            gc.EmotionEmptyStmach = Obj("EmotionEmptyStmach", face);
            // The empty-stomach text is a child of its emotion object, so switching
            // EmotionEmptyStmach off hides the text as well.
            gc.TextEmptyStmach = Text("TextEmptyStmach", gc.EmotionEmptyStmach);
            gc.NewIconDino = Picture("NewIconDino", face).gameObject;
            Clips(gc.NewIconDino, "UIScaleUpDown=1:loop");
            // Only the new-dino icon is hidden on the HUD; the other face elements start active.
            hidden.Add(gc.NewIconDino);
            gc.EquipImageFace = Picture("EquipImageFace", face);
            Clips(gc.EquipImageFace.gameObject, "UIScaleUpDownOnce=0.5");
            gc.GaugeFaceEquipHP = Bar("GaugeFaceEquipHP", face);
            // The HUD buttons sit at the screen's edges, so a touch on the field is not taken as a GUI touch.
            gmm.m_ItemMenuIcons = new[] {
                Place(Handler("MenuButton", face, "onPressMenuButton"), 13, -8).gameObject,
                Place(Handler("ItemButton", face, "onPressItemButton"), 10.5f, -8).gameObject,
                Place(Handler("MapButton", face, "onPressMapButton"), 13, 8).gameObject };
            // "More games" answers only in play, so it sits on the HUD (GUIController removes it
            // outside Japanese).
            Place(Handler("MoreGames", face, "onPressMoreGamesButton"), 10.5f, 8);

            gc.FadeInPanel = Obj("FadeInPanel", gui, 0, 0, 1);
            // The fade-in and fade-out panels are separate objects at the same depth, each with
            // its own clip. Both start hidden, so neither covers the screen until it is switched
            // on.
            Clips(gc.FadeInPanel, "FadeIn=0.5");
            gc.FadeOutPanel = Obj("FadeOutPanel", gui, 0, 0, 1);
            Clips(gc.FadeOutPanel, "FadeOut=0.5");
            hidden.Add(gc.FadeInPanel);
            hidden.Add(gc.FadeOutPanel);

            // The minimap: icons follow the world at a tenth of its size, from the corner of MapBg.
            GameObject mini = Obj("MiniMap", gui, -14, 4, 10);
            // The minimap sits at (-14, 4), the upper-left corner of the screen. Its background is
            // 5×5 units, which is a sixth of the 30-unit screen width.
            GUIMiniMap miniMap = mini.AddComponent<GUIMiniMap>();
            UIButton mapBg = Picture("MapBg", mini);
            mapBg.width = mapBg.height = 5;
            miniMap.IconKuma = Picture("IconKuma", mini).gameObject;
            // Three dino icons, named IconDino0 to IconDino2. The bear has a single icon.
            miniMap.IconDino = Pictures("IconDino", mini, 3);
            // The target circle lives under the minimap but is given to the GUI controller, not to
            // GUIMiniMap. It starts hidden.
            gc.MapTargetCircle = Picture("MapTargetCircle", mini).gameObject;
            hidden.Add(gc.MapTargetCircle);

            // The dialog (OK / OK-cancel / yes-no) with the prize detail rows it shows.
            GameObject dialogObj = Obj("GUIDialog", gui, 0, 0, 5);
            EZGUI_Dialog dialog = gc.Dialog = dialogObj.AddComponent<EZGUI_Dialog>();
            dialog.TitleText = Text("DialogTitle", dialogObj);
            dialog.MessageText = Text("DialogMessage", dialogObj);
            // Two sub-message lines. The equip message texts below are a second, separate pair.
            dialog.SubMessageText = Texts("DialogSubMessage", dialogObj, 2);
            dialog.OkButton = Button("DialogOK", dialogObj);
            dialog.CancelButton = Button("DialogCancel", dialogObj);
            dialog.YesButton = Button("DialogYes", dialogObj);
            dialog.NoButton = Button("DialogNo", dialogObj);
            gc.DialogPrizeImage = Picture("DialogPrizeImage", dialogObj);
            gc.DialogPrizeNameText = Text("DialogPrizeNameText", dialogObj);
            gc.DialogPrizeDescriptionText = Text("DialogPrizeDescriptionText", dialogObj);
            gc.DialogEquipMessageText = Texts("DialogEquipMessageText", dialogObj, 2);
            gc.DialogNormalBg = Picture("DialogNormalBg", dialogObj);
            // Three slot buttons, each calling its own numbered handler on gc. Position i in
            // DialogDinoMaps belongs to onPressDinoSlot0(i+1)Button.
            gc.DialogDinoMaps = new[] {
                Handler("DinoSlot01Button", dialogObj, "onPressDinoSlot01Button"),
                Handler("DinoSlot02Button", dialogObj, "onPressDinoSlot02Button"),
                Handler("DinoSlot03Button", dialogObj, "onPressDinoSlot03Button") };
            // The item rows as SetDialogRate shows them: [0] to the shop, [1] no use, [2] use (its
            // method is set by the item button); for equipment with (3, 4) or without (5, 6) a shop
            // price: coins short, buy with coins.
            gc.DialogItems = new[] {
                Handler("DialogToShop", dialogObj, "onPressItemToShop"),
                Button("DialogNoUse", dialogObj),
                Button("DialogUse", dialogObj),
                Button("DialogCoinShort", dialogObj),
                Handler("DialogBuyCoin", dialogObj, "onPressGetEquipCoin"),
                Button("DialogCoinShortNoShop", dialogObj),
                Handler("DialogBuyCoinNoShop", dialogObj, "onPressGetEquipCoin") };
            // All rate rows share one parent, so Rate can be shown or hidden as a whole. RateBase,
            // RateLabel, RateStar and RateHeart are built in parallel, three each, so index i of
            // each array names the pieces of row i.
            gc.RateParent = Obj("Rate", dialogObj);
            gc.RateBase = Pictures("RateBase", gc.RateParent, 3);
            gc.RateLabel = Texts("RateLabel", gc.RateParent, 3);
            gc.RateStar = Pictures("RateStar", gc.RateParent, 3);
            gc.RateHeart = Pictures("RateHeart", gc.RateParent, 3);
            gc.RateCoinText = Text("RateCoinText", gc.RateParent);
            // Switching the dialog off at the end also switches off every child made above: the
            // buttons, the item rows and the rate group.
            hidden.Add(dialogObj);

            // The message dialog (OK only); tutorial messages go to it because their text sits under it.
            GameObject msgDialogObj = Obj("GUIMsgDialog", gui, 0, 0, 4);
            // At z 4 the message dialog lies nearer the camera than the main dialog at z 5, so it
            // draws in front when both are shown.
            EZGUI_Dialog msgDialog = gc.DialogMsg = msgDialogObj.AddComponent<EZGUI_Dialog>();
            msgDialog.MessageText = Text("MsgDialogText", msgDialogObj);
            msgDialog.OkButton = Button("MsgDialogOK", msgDialogObj);
            // This base object is not given to the dialog component. It is reached only as
            // tutorial object 5 below.
            GameObject msgDialogBase = Obj("MsgDialogBase", msgDialogObj);
            hidden.Add(msgDialogObj);

            // Tutorial pointers, indexed by GUIController.TUTOBJ (Awake switches them off).
            GameObject pointers = gc.TutoObjParent = Obj("TutoObjParent", gui, 0, 0, 9);
            GameObject arrow = Obj("TutorialArrow", pointers);
            Clips(arrow, "TutorialArrowTopToBottom=1:loop");
            GameObject finger = Obj("TutorialFinger", pointers);
            Clips(finger, "TutorialFinger=1:loop", "TutorialFingerHigh=1:loop");
            // The order must follow GUIController.TUTOBJ: 0 right balloon, 1 under balloon, 2 the
            // message dialog's text, 3 arrow, 4 finger, 5 message dialog base, 6 sign finger.
            // Entry 2 is the same object as msgDialog.MessageText, so switching that pointer off
            // also hides the dialog's message.
            gc.TutorialObjects = new[] {
                Picture("TutorialBalloonRight", pointers).gameObject, Picture("TutorialBalloonUnder", pointers).gameObject,
                msgDialog.MessageText.gameObject, arrow, finger, msgDialogBase, Obj("SignFinger", pointers) };

            // The opening panel (sGameManager switches it off in Awake and on for a new game).
            GameObject opening = Obj("GUIOpeningPanel", gui, 0, 0, 3);
            // The opening panel sits at z 3, in front of every panel except the fades. Its text
            // and touch button are its own children.
            sOpeningManeger openingManager = opening.AddComponent<sOpeningManeger>();
            openingManager.BGMaterial = new Material();
            openingManager.OpString = Text("OpeningText", opening);
            openingManager.Button = Button("OpeningTouch", opening);
            openingManager.LineCount = 5;   // the lines of "Opening_Scrol"

            // ---- menus, indexed by eMENU_NUM ----
            GameObject menuRoot = Obj("MenuManager", gui, 0, 0, 8);
            // MENU_NONE, cast to int, is the menu count, and slot i holds the menu for
            // (eMENU_NUM)i. Every later lookup through M relies on that match.
            UI_Menu[] menus = menuRoot.AddComponent<sMenuManager>().m_Menus = new UI_Menu[(int)eMENU_NUM.MENU_NONE];
            // These names are indexed by eMENU_ANIM_NAME values, so the enum's int values must
            // equal these positions, with each boot immediately followed by its term. For example,
            // if MENUITEM_BOOT is 2, the item menu gets MenuItemBoot and MenuItemTerm.
            string[] animNames = { "MenuBoot", "MenuTerm", "MenuItemBoot", "MenuItemTerm", "MenuMapBoot", "MenuMapTerm" };
            for (int i = 0; i < menus.Length; i++)
            {
                eMENU_NUM num = (eMENU_NUM)i;
                UI_Menu menu = menus[i] = Obj(num.ToString(), menuRoot).AddComponent<UI_Menu>();
                menu.MenuNum = num;
                // Only the item and map menus get their own animations. All other menus, including
                // the help, collection and debug menus, use MENU_BOOT.
                eMENU_ANIM_NAME boot = num == eMENU_NUM.MENU_ITEM ? eMENU_ANIM_NAME.MENUITEM_BOOT
                    : num == eMENU_NUM.MENU_MAP ? eMENU_ANIM_NAME.MENUMAP_BOOT : eMENU_ANIM_NAME.MENU_BOOT;
                // Boot and term form a pair, with term taken as boot + 1. The clips on the next
                // lines are added in the same order.
                menu.AnimKind = new[] { boot, boot + 1 };
                // An empty array, not null, so code that walks the always-active list finds
                // nothing instead of failing.
                menu.AlwaysActiveObjects = new GameObject[0];
                Clips(menu.gameObject, animNames[(int)boot] + "=0.3", animNames[(int)boot + 1] + "=0.3");
                hidden.Add(menu.gameObject);
            }
            // Looks a menu's object up by its enum value. It reads menus, so it is only valid
            // after the loop above has filled every slot.
            GameObject M(eMENU_NUM num) { return menus[(int)num].gameObject; }
            // The scroll list is added to a new child of the menu, not to the menu object itself.
            UIScrollList List(string name, eMENU_NUM num) { return Obj(name, M(num)).AddComponent<UIScrollList>(); }

            // MENU_SYNTHE holds the main menu's buttons, which open the collection, equip, help,
            // option and shop menus.
            GameObject main = M(eMENU_NUM.MENU_SYNTHE);
            Handler("CollectionMenu", main, "onPressCollectionMenu");
            Handler("EquipButton", main, "onPressEquipButton");
            Handler("HelpButton", main, "onPressHelpButton");
            Handler("OptionButton", main, "onPressOptionButton");
            Handler("ShopButton", main, "onPressShopButton");
            // Each level has its own back handler. The main menu uses onPressBackButton, its
            // direct sub-menus onPressBackMenuButton, collection pages
            // onPressBackCollectionButton, help pages onPressBackHelpButton, the shop
            // onPressBackButtonSub, and the item and map menus onPressBackButtonMapAndItems.
            Handler("MenuBack", main, "onPressBackButton");

            GameObject collection = gc.CollectionPanel = M(eMENU_NUM.MENU_COLLECTION);
            collection.AddComponent<UIPanel>();
            Handler("CollectionBack", collection, "onPressBackMenuButton");
            string[] kinds = { "Dino", "Fish", "Insect", "Metal" };
            for (int k = 0; k < 4; k++)
            {
                // The collection sub-menus 7..10: a button in the collection menu with the parent
                // labels, and the sub-menu's own header labels.
                UI_Menu sub = menus[(int)eMENU_NUM.MENU_COLLECTION_DINO + k];
                // The opening button lives in the collection menu and calls, for example,
                // onPressFishMenu. The parent labels are its children, while the header, counter
                // and percent labels belong to the sub-menu itself.
                GameObject open = Handler(kinds[k] + "Menu", collection, "onPress" + kinds[k] + "Menu").gameObject;
                sub.ParentHeaderLabel = Text(kinds[k] + "MenuLabel", open);
                sub.ParentPersentLabel = Text(kinds[k] + "MenuPersent", open);
                sub.ParentPersentGauge = Bar(kinds[k] + "MenuGauge", open);
                sub.HeaderLabel = Text(kinds[k] + "Header", sub.gameObject);
                sub.CounterLabel = Text(kinds[k] + "Counter", sub.gameObject);
                sub.PersentLabel = Text(kinds[k] + "Persent", sub.gameObject);
                sub.PersentGauge = Bar(kinds[k] + "Gauge", sub.gameObject);
                // For this loop to pair menus and kinds, MENU_COLLECTION_DINO + k must step
                // through the enum in the order Dino, Fish, Insect, Metal. With k = 3 the menu
                // must be MENU_COLLECTION_METAL, which is where the gem list goes below.
                Handler(kinds[k] + "Back", sub.gameObject, "onPressBackCollectionButton");
            }
            gc.DinoMenuScrollList = List("DinoMenuScrollList", eMENU_NUM.MENU_COLLECTION_DINO);
            gc.FishMenuScrollList = List("FishMenuScrollList", eMENU_NUM.MENU_COLLECTION_FISH);
            gc.InsectMenuScrollList = List("InsectMenuScrollList", eMENU_NUM.MENU_COLLECTION_INSECT);
            gc.GemMenuScrollList = List("GemMenuScrollList", eMENU_NUM.MENU_COLLECTION_METAL);
            // Each name serves twice: as the toggle's object name and, with "onPress" in front, as
            // its handler. For example, DinosaurSlot02 calls onPressDinosaurSlot02.
            string[] slotHandlers = { "DinosaurSlot01", "DinosaurSlot02", "DinosaurSlot03" };
            var slots = new UIStateToggleBtn[3];
            for (int i = 0; i < 3; i++)
            {
                slots[i] = Toggle(slotHandlers[i], M(eMENU_NUM.MENU_COLLECTION_DINO), "onPress" + slotHandlers[i]);
                // Each toggle's text is its own child, made after the toggle so it can be attached
                // to it.
                slots[i].spriteText = Text(slotHandlers[i] + "Text", slots[i].gameObject);
            }
            // Array positions 0 to 2 become the controller's three slot fields in order.
            gc.Slot01Button = slots[0];
            gc.Slot02Button = slots[1];
            gc.Slot03Button = slots[2];

            GameObject equip = M(eMENU_NUM.MENU_EQUIP);
            gc.EquipMenuScrollList = List("EquipMenuScrollList", eMENU_NUM.MENU_EQUIP);
            gc.TextEquipment = Text("TextEquipment", equip);
            gc.TextPlayerMoneyEquipMenu = Text("TextPlayerMoneyEquipMenu", equip);
            gc.TextEquipRemain = Text("TextEquipRemain", equip);
            gc.TextEquipName = Text("TextEquipName", equip);
            gc.GaugePlayerEquipHP = Bar("GaugePlayerEquipHP", equip);
            gc.EquipImageMenu = Picture("EquipImageMenu", equip);
            // The menu's equip image gets the same one-shot scale clip as the HUD's equip image.
            Clips(gc.EquipImageMenu.gameObject, "UIScaleUpDownOnce=0.5");
            Handler("EquipToShop", equip, "onPressEquipToShop");
            Handler("EquipBack", equip, "onPressBackMenuButton");

            GameObject help = gc.HelpPanel = M(eMENU_NUM.MENU_HELP);
            help.AddComponent<UIPanel>();
            gc.HelpScrollLists = new UIScrollList[3];
            gc.HelpItem = new GameObject[1];   // help items per page; only the count is read
            for (int i = 0; i < 3; i++)
            {
                // With i = 0 this makes Help0Button calling onPressHelp0Button and a list in
                // MENU_HELP_0, and registers the prefab under the key Help/Help1_1. The resource
                // names count from 1 while everything else counts from 0. MENU_HELP_0 + i also
                // needs the three help menus to be consecutive.
                Handler("Help" + i + "Button", help, "onPressHelp" + i + "Button");
                gc.HelpScrollLists[i] = List("HelpScrollList" + i, eMENU_NUM.MENU_HELP_0 + i);
                Handler("Help" + i + "Back", M(eMENU_NUM.MENU_HELP_0 + i), "onPressBackHelpButton");
                Resources.Register("Help/Help" + (i + 1) + "_1", Prefab("Help" + (i + 1) + "_1"));
            }
            Handler("HelpBack", help, "onPressBackMenuButton");

            GameObject option = M(eMENU_NUM.MENU_OPTION);
            // All four option toggles invoke the same onPressOptionToggleButton, so which option
            // changed is not carried by the method name.
            gc.OptionSEButton = Toggle("OptionSEButton", option, "onPressOptionToggleButton");
            gc.OptionBGMButton = Toggle("OptionBGMButton", option, "onPressOptionToggleButton");
            gc.OptionVibeButton = Toggle("OptionVibeButton", option, "onPressOptionToggleButton");
            gc.OptionWakeLockButton = Toggle("OptionWakeLockButton", option, "onPressOptionToggleButton");
            Handler("OptionBack", option, "onPressBackMenuButton");

            gc.ShopMenuScrollList = List("ShopMenuScrollList", eMENU_NUM.MENU_SHOP);
            Handler("ShopBack", M(eMENU_NUM.MENU_SHOP), "onPressBackButtonSub");

            // The item and map menus leave the game running, so their buttons sit at the edges too.
            UI_Menu items = menus[(int)eMENU_NUM.MENU_ITEM];
            // The item menu reuses the collection-style label fields to show counts: HeaderLabel
            // for drink, CounterLabel for honey, PersentLabel for makie.
            items.HeaderLabel = Text("ItemDrinkCount", items.gameObject);
            items.CounterLabel = Text("ItemHoneyCount", items.gameObject);
            items.PersentLabel = Text("ItemMakieCount", items.gameObject);
            // The item buttons run along y -8 at x -6, -4, -2 and 0, two units apart, with back at
            // 8. That keeps them clear of the HUD's item button at 10.5 and menu button at 13.
            Place(Handler("ItemDrinkButton", items.gameObject, "onPressItemDrinkButton"), -6, -8);
            Place(Handler("ItemHoneyButton", items.gameObject, "onPressItemHoneyButton"), -4, -8);
            Place(Handler("ItemMakieButton", items.gameObject, "onPressItemMakieButton"), -2, -8);
            Place(Handler("ItemToShop", items.gameObject, "onPressItemToShop"), 0, -8);
            Place(Handler("ItemBack", items.gameObject, "onPressBackButtonMapAndItems"), 8, -8);
            Place(Handler("MapBack", M(eMENU_NUM.MENU_MAP), "onPressBackButtonMapAndItems"), 10.5f, 8);
            // The tutorial panel's back button shares the main menu's handler.
            Handler("TutPanelBack", M(eMENU_NUM.TUT_PANEL), "onPressBackButton");

            // The debug panel (opened by Escape only when Property.release is off).
            GameObject debug = M(eMENU_NUM.MENU_DEBUG);
            // The debug texts are fields of DebugMenu, not of the GUI controller.
            DebugMenu debugMenu = debug.AddComponent<DebugMenu>();
            debugMenu.TextAllFree = Text("DebugAllFree", debug);
            debugMenu.TextPlayerMoney = Text("DebugMoney", debug);
            debugMenu.TextPlayerLevel = Text("DebugLevel", debug);
            debugMenu.TextPlayerExp = Text("DebugExp", debug);
            debugMenu.TextPlayerStmach = Text("DebugStmach", debug);
            // Its buttons, which the panel tells apart by name.
            foreach (string name in new[] { "00_Quit", "01_AllFree", "02_Coinleft0", "02_Coinleft1", "02_Coinright0", "02_Coinright1",
                "03_Levelleft0", "03_Levelleft1", "03_Levelright0", "03_Levelright1", "04_Expleft0", "04_Expleft1", "04_Expright0",
                "04_Expright1", "05_Stmachleft0", "05_Stmachleft1", "05_Stmachright0", "05_Stmachright1", "06_Drink", "07_Honey",
                "08_Scatter", "09_ShovelHigh", "09_ShovelLow", "10_PickaxHigh", "10_PickaxLow", "11_Drill", "99_Initialize" })
                Button(name, debug).gameObject.AddComponent<EZGUI_Button>();

            // The messages' prize and complete pictures.
            gc.GetPrizeImage = Picture("GetPrizeImage", prizeMsg);
            // These pictures are children of message objects that were put in the hidden list
            // earlier. Because the final switch-off is recursive and runs last, they start hidden
            // too.
            gc.GetPrizeNameText = Text("GetPrizeNameText", prizeMsg);
            gc.GetPrizeSizeText = Text("GetPrizeSizeText", prizeMsg);
            gc.GetPrizeSizeCrown = Picture("GetPrizeSizeCrown", prizeMsg);
            gc.CompFossilImage = Picture("CompFossilImage", completeMsg);
            gc.CompMsgImage = Picture("CompMsgImage", completeAllMsg);
            gc.CompMsgMaster = Picture("CompMsgMaster", completeAllMsg);

            // ---- list row prefabs ----
            GameObject dinoRow = gc.DinoItemListPrefab = Prefab("DinoItemList");
            // The dino row gets its list-item script and a UIListItemContainer. Its pieces are
            // then assigned to the script's fields.
            ListItemDino dinoItem = dinoRow.AddComponent<ListItemDino>();
            dinoRow.AddComponent<UIListItemContainer>();
            dinoItem.label = Text("Label", dinoRow);
            dinoItem.thumb_u = Picture("ThumbU", dinoRow);
            Render(dinoItem.thumb_u.gameObject);
            dinoItem.thumb_q = Button("ThumbQ", dinoRow);
            dinoItem.item_u = new UIButton[DinosaurParam.FossilNum];   // one per DinosaurParam.FossilId
            for (int j = 0; j < DinosaurParam.FossilNum; j++) dinoItem.item_u[j] = Picture("Bone" + j, dinoRow);
            // The reborn and set-map pairs follow one pattern: [0] is a picture that takes no
            // touch, for the unavailable state, and [1] is the live button. The equip row's
            // GetEquipBtn and EquipmentBtn below use the same layout.
            dinoItem.reborn = new[] { Picture("RebornOff", dinoRow), Button("Reborn", dinoRow) };
            dinoItem.setmap = new[] { Picture("SetMapOff", dinoRow), Button("SetMap", dinoRow) };

            // Three fish, insects or gems per row.
            GameObject fishRow = gc.FishItemListPrefab = Prefab("FishItemList");
            ListItemFish fishItem = fishRow.AddComponent<ListItemFish>();
            fishRow.AddComponent<UIListItemContainer>();
            // Index j of thumb_u, thumb_q and label all describe entry j of the row's three
            // entries.
            fishItem.thumb_u = new UIButton[3];
            fishItem.thumb_q = new UIButton[3];
            fishItem.label = Texts("Label", fishRow, 3);
            for (int j = 0; j < 3; j++)
            {
                fishItem.thumb_u[j] = Button("ThumbU" + j, fishRow);
                Render(fishItem.thumb_u[j].gameObject);
                fishItem.thumb_q[j] = Button("ThumbQ" + j, fishRow);
            }
            // Two gem section labels: [0] is ore and [1] is jewel.
            gc.GemLabelItemPrefab = new[] { Prefab("GemLabelOre"), Prefab("GemLabelJewel") };
            gc.BlankListItem = Prefab("BlankListItem");

            GameObject equipRow = gc.EquipItemListPrefab = Prefab("EquipItemList");
            ListItemEquip equipItem = equipRow.AddComponent<ListItemEquip>();
            equipRow.AddComponent<UIListItemContainer>();
            equipItem.labelName = Text("LabelName", equipRow);
            equipItem.labelPower = Text("LabelPower", equipRow);
            equipItem.labelDurable = Text("LabelDurable", equipRow);
            equipItem.thumbEquip = Picture("ThumbEquip", equipRow);
            Render(equipItem.thumbEquip.gameObject);
            Clips(equipItem.thumbEquip.gameObject, "UIEquipCountUp=0.5");
            equipItem.Price = Text("Price", equipRow);
            equipItem.DurableRankText = Text("DurableRankText", equipRow);
            equipItem.EquipCountText = Text("EquipCountText", equipRow);
            Clips(equipItem.EquipCountText.gameObject, "UIEquipCountUp=0.5");
            // The equip row's rate array is empty. Its stars come from the separate five-entry
            // RateStar array.
            equipItem.rate = new GameObject[0];
            equipItem.RateStar = Pictures("RateStar", equipRow, 5);
            equipItem.GetEquipBtn = new[] { Picture("GetEquipLock", equipRow), Button("GetEquip", equipRow) };
            equipItem.EquipmentBtn = new[] { Picture("EquipmentOff", equipRow), Button("Equipment", equipRow) };

            GameObject shopRow = gc.ShopItemListPrefab = Prefab("ShopItemList");
            ListItemShop shopItem = shopRow.AddComponent<ListItemShop>();
            shopRow.AddComponent<UIListItemContainer>();
            shopItem.labelName = Text("LabelName", shopRow);
            shopItem.labelDetail = Text("LabelDetail", shopRow);
            shopItem.ItemParent = new GameObject[3];
            shopItem.thumbItem = new UIButton[3];
            for (int j = 0; j < 3; j++)
            {
                // Each item thumbnail is a child of its own Item parent, so switching
                // ItemParent[j] off hides thumbItem[j] with it.
                shopItem.ItemParent[j] = Obj("Item" + j, shopRow);
                shopItem.thumbItem[j] = Button("ThumbItem" + j, shopItem.ItemParent[j]);
                Render(shopItem.thumbItem[j].gameObject);
            }
            // Item names and piece labels are three each, matching the three item slots. A single
            // center-piece label stands apart.
            shopItem.labelItemName = Texts("LabelItemName", shopRow, 3);
            shopItem.labelCenterPiece = Text("LabelCenterPiece", shopRow);
            shopItem.labelPieces = Texts("LabelPieces", shopRow, 3);

            // ---- the title: LOGO, KUMA, DINO and BUTTON come in one after another ----
            GameObject title = Obj("Title");
            // The title object has no parent, so it sits outside the GUI camera's hierarchy.
            sTitleManager titleManager = title.AddComponent<sTitleManager>();
            string[] pictures = { "LOGO", "KUMA", "DINO", "BUTTON" };
            titleManager.Objects = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // The false is passed on to Obj as its active argument. The title pictures are not
                // switched off through the hidden list.
                GameObject picture = titleManager.Objects[i] = Picture(pictures[i], title, false).gameObject;
                // Clip names are built from the picture names. For LOGO they are LOGOAppear and
                // LOGOExec.
                Clips(picture, pictures[i] + "Appear=1", pictures[i] + "Exec=2:loop");
            }
            // The call order matches the Objects array order, so entry i in CallObject refers to
            // Objects[i].
            titleManager.CallObject = new[] { sTitleManager.TITLEOBJ.LOGO, sTitleManager.TITLEOBJ.KUMA, sTitleManager.TITLEOBJ.DINO, sTitleManager.TITLEOBJ.BUTTON };
            // This button's target is the title manager, not the GUI controller.
            titleManager.BgObj = Button("TitleTouch", title, titleManager, "onPressTouchStart");
            // Five texture names for four pictures: the background comes first, then one per
            // picture in the same order.
            titleManager.TextureNameList = new[] { "title_bg", "title_logo", "title_kuma", "title_dino", "title_button" };
            // A single sound entry: BGM_00 played as background music, with its time given as the
            // string "0".
            titleManager.SeList = new[] { new sTitleManager.SeTime { m_Name = "TitleBGM", m_Time = "0", m_SeName = "BGM_00", m_isBGM = true } };

            // ---- emotion icons over the characters and gauges on the GUI ----
            EmotionGenerator emotions = Obj("EmotionGenerator").AddComponent<EmotionGenerator>();
            emotions.EmotionPrefab = Prefab("Emotion");
            emotions.EmotionPrefab.AddComponent<UIButton>();
            // The emotion prefab gets a UIButton and an Emotion.
            emotions.EmotionPrefab.AddComponent<Emotion>();
            emotions.GaugePrefab = Prefab("EmotionGauge");
            emotions.GaugePrefab.AddComponent<UIProgressBar>();
            // The gauge prefab also carries an Emotion, but with a UIProgressBar. Only the gauge's
            // Emotion gets NextGauge, a bar made as the prefab's child.
            emotions.GaugePrefab.AddComponent<Emotion>().NextGauge = Bar("NextGauge", emotions.GaugePrefab);

            // This must run last. SetActiveRecursively switches each listed object and all its
            // descendants off, including children attached after it was listed, such as the prize
            // pictures and the dialog's rows.
            foreach (GameObject go in hidden) go.SetActiveRecursively(false);
        }
    }
}
