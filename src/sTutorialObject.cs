/*
 * Drives one tutorial step as a plain object whose Update its owner must call each frame. A
 * SetCheck method sets the start and end tutorial flags, the target field and the kind of check,
 * and resets the state to READY. Update waits in READY until the start flag is 1, then runs
 * ExecCheck every frame. ExecCheck aims the shared arrow from sGameManager at an entrance, cave
 * block, nearest fish or nearest insect while the player is on the configured field, and this
 * continues until the end flag is 1. ExecEnd then hides the arrow or turns on auto creation and
 * parks the state at NUM. ExecCheck also passes dialog messages along through static fields of
 * sTutorialManager.
 */
using UnityEngine;

public class sTutorialObject {
    /// <summary>
    /// NUM also serves as the finished state, since Update has no case for it.
    /// </summary>
    public enum STATE
    {
        READY,          //　開始始まで
        CHECK,          //　開始から終了まで
        END,            //　次のフラグまで
        NUM             //　要素数
    }

    public enum CHECK
    {
        NONE,           // 仕様なし
        ENTRANCE,       // ENTRANCE仕様
        CAVE_BLOCK_BREAK, // 夕方にあるカーブ洞くつ　
        FISHING, //釣り矢印表示チェック
        INSECT,  //昆虫矢印表示チェック
        DINOSAUR_MASTER, //恐竜の人矢印表示チェック
        NUM
    }

   
    // プライベート
    private bool m_Pause = false;

    /// <summary>
    /// Flags are read through Data.GetTutorialFlag, where a value of 1 means set.
    /// </summary>
    private sTutorialManager.FLAG m_StartFlag = sTutorialManager.FLAG.NONE;
    private sTutorialManager.FLAG m_EndFlag = sTutorialManager.FLAG.NONE;

    private STATE m_State = STATE.READY;

    private CHECK m_Check = CHECK.NONE;

    /// <summary>
    /// The arrow is aimed only while the field manager reports this field.
    /// </summary>
    private sFiledManager.FILED_KIND m_FieldKind = sFiledManager.FILED_KIND.NONE;

    //  ENTRANCE用のデータ
    private string m_CheckEntranceName = string.Empty;
    //　洞窟ブロック用のデータ
    private int m_CaveBlockIndex = -1;
	
    /// <summary>
    /// Makes the cave-block UI setup run once per CHECK phase; it is cleared when READY moves to
    /// CHECK.
    /// </summary>
    private bool m_CallUI = false;
    /// <summary>
    /// Resets the configuration fields but leaves m_State, m_CallUI and m_Pause unchanged.
    /// </summary>
    private void ParamClear()
    {
        m_StartFlag = sTutorialManager.FLAG.NONE;
        m_EndFlag = sTutorialManager.FLAG.NONE;

        m_CheckEntranceName = string.Empty;
        m_CaveBlockIndex = -1;
        m_Check = CHECK.NONE;
        m_FieldKind = sFiledManager.FILED_KIND.NONE;
    }

    public void SetPause(bool pause)
    {
        m_Pause = pause;
    }

	// Update is called once per frame
	public void Update () 
    {
        // ポーズＯＮ
        if (m_Pause)
        {
            return;
        }

        // StatusMainで処理を分ける
        switch (m_State)
        {
            // READY moves to CHECK on the first Update where the start flag is 1, which can be the
            // very first frame if the flag is already set.
            case STATE.READY:
                {
                    if (Data.GetTutorialFlag(m_StartFlag) == 1)
                    {
                        m_CallUI = false;
                        m_State = STATE.CHECK;
                    }
                    break;
                }
            case STATE.CHECK:
                {
                    ExecCheck();
                    break;
                }
            case STATE.END:
                {
                    ExecEnd();
                    break;
                }
        } // switch()
	}

    private void ExecCheck()
    {
        // check開始

        // 終了フラグが立ったら終了する
        if (Data.GetTutorialFlag(m_EndFlag) == 1)
        {
            // The end flag is tested before anything else, so no targeting happens on that frame
            // and ExecEnd runs from the next Update.
            m_State = STATE.END;
            return;
        }

        // The arrow, field manager and player are fetched fresh each frame; if the arrow or field
        // manager is missing, the whole check is skipped for that frame.
        sArrow m_Arrow = sGameManager.GetArrow();
        sFiledManager m_FieldMan = sGameManager.GetFiledManager();
        KumaControl player = sGameManager.GetPlayer();

        // オブジェクトががない場合処理しない
	   	if (!m_Arrow ) { 
            return; 
        }
        // オブジェクトががない場合処理しない
	   	if (!m_FieldMan ) { 
            return; 
        }

        //矢印君がある場合、ダイアログを表示する bug 1307
        if (sTutorialManager.m_DialogMessage > -1 && sGameManager.IsGame())
        {
            // The current message is shown and reset to -1 only while sGameManager.IsGame() is
            // true; otherwise it waits. The else branch refills the current slot from the next
            // slot, so a promoted message can be shown no sooner than the following frame.
            GUIController.SetTutorialMessageText((int)GUIController.TUTOBJ.MSGDLG_TEXT, sTutorialManager.m_DialogMessage);
            sTutorialManager.m_DialogMessage = -1;
        }else if( sTutorialManager.m_DialogMessage == -1 && sTutorialManager.m_DialogMsaNext > -1 )
        {
                sTutorialManager.m_DialogMessage = sTutorialManager.m_DialogMsaNext;
                sTutorialManager.m_DialogMsaNext = -1;
        }


        // The entrance is looked up by name every frame. The arrow is aimed only while on the
        // configured field and is not hidden when off it.
        if (m_Check == CHECK.ENTRANCE)
        {
            EntranceBase check_entrance = null;
            // セットされたEntranceを調べる
            sEntranceManager m_EntMan = sGameManager.GetEntranceManager();
            if (!m_EntMan)
            {
                return;
            }

            check_entrance = m_EntMan.GetEntrance(m_CheckEntranceName);
            if( !check_entrance )
            {
                return;
            }

            // ターゲットをセットする
            if (m_FieldMan.GetFiled() == m_FieldKind)
            {
                m_Arrow.SetTarget(check_entrance.gameObject);
                m_Arrow.SetRender(true);

            }
        }

        // カーブ洞くつブロック破壊
        if (m_Check == CHECK.CAVE_BLOCK_BREAK)
        {
            // セットされたブロックをしらべる
            bool safety = false;
            sExcavationObject exca_block = null;
            // The block is looked up by index each frame; if it is absent, nothing changes that
            // frame.
            exca_block = m_FieldMan.GetFiledBlock(m_CaveBlockIndex);
            if (!exca_block)
            {
                return;
            }

            if (!player)
            {
                return;                
            }

            // When the player is not safe, the arrow and minimap target are cleared and hidden;
            // they are set again on the next safe frame on the right field.
            safety = player.IsSafety();
            if (!safety)
            {
                m_Arrow.SetTarget(null);
                m_Arrow.SetRender(false);
                GUIController.SetMiniMapTarget(null);
                return;
            }

            // ターゲットをセットする
            if (m_FieldMan.GetFiled() == m_FieldKind)
            {
                m_Arrow.SetTarget(exca_block.gameObject);
                m_Arrow.SetRender(true);
                // The first-dig dialog runs once per CHECK phase, and the finger hint appears only
                // if none of the seven block-break flags is set yet.
                if (!m_CallUI)
                {
                    m_CallUI = true;
                    if (Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_FIRST_END) == 0)
                    {
                        Data.SetTutorialFlag(sTutorialManager.FLAG.BLOCK_FIRST_END);
                        // DIALOG_LETSDIG is queued as the next message and only moves into the current
                        // slot on a frame when no current message is pending.
                        sTutorialManager.m_DialogMsaNext = (int)TUTMSG.DIALOG_LETSDIG;
                    }
                    if (Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_0) == 0 &&
                        Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_1) == 0 &&
                        Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_2) == 0 &&
                        Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_3) == 0 &&
                        Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_4) == 0 &&
                        Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_5) == 0 &&
                        Data.GetTutorialFlag(sTutorialManager.FLAG.BLOCK_BREAK_6) == 0)
                    {
                        GUIController.SetTutorialObjectPos((int)GUIController.TUTOBJ.FINGER, null, new Vector3(5, 5, 1), 0);
                    }
                }
            }
        }
        // 釣り
        if (m_Check == CHECK.FISHING)
        {
            // 釣りのポイントしらべる
            bool safety = false;
            FishControl fish = null;
            sFishManager fish_man = sGameManager.GetFishManger();
            if (  !fish_man )
            {
                return;
            }

            if (!player)
            {
                return;
            }

            // SelectArrangement(10, FishParam.AREA.LAKE) is called every frame before the nearest
            // fish is searched; if no fish is found, nothing changes.
            fish_man.SelectArrangement(10, FishParam.AREA.LAKE);
            fish = fish_man.GetNear(player.transform.position);
            if (!fish)
            {
                return;
            }

            safety = player.IsSafety();
            if (!safety)
            {
                m_Arrow.SetTarget(null);
                m_Arrow.SetRender(false);
                return;
            }

            // ターゲットをセットする
            if (m_FieldMan.GetFiled() == m_FieldKind)
            {
                m_Arrow.SetTarget(fish.gameObject);
                m_Arrow.SetRender(true);
            }
        }
        // 昆虫採集
        if (m_Check == CHECK.INSECT)
        {
            // 昆虫のポイントしらべる
            bool safety = false;
            InsectControl insect = null;
            sInsectManager insect_man = sGameManager.GetInsectManger();
            if (  !insect_man)
            {
                return;
            }

            if (!player)
            {
                return;
            }

            // Unlike fishing, a missing insect does not stop the safety check, so an unsafe player
            // still hides the arrow; the arrow is aimed only when an insect was found.
            insect_man.SelectArrangement(1);
            insect = insect_man.GetNear(player.transform.position);

            safety = player.IsSafety();
            if (!safety)
            {
                m_Arrow.SetTarget(null);
                m_Arrow.SetRender(false);
                return;
            }

            // ターゲットをセットする
            if (m_FieldMan.GetFiled() == m_FieldKind && insect != null)
            {
                
                m_Arrow.SetTarget(insect.gameObject);
                m_Arrow.SetRender(true);
                
            }
        }
        //　恐竜の人・ポイントして矢印表示されるチェックこちらでやる

        if (m_Check == CHECK.DINOSAUR_MASTER)
        {
            // The dinosaur-master arrow handling lives in sTutorialManager.CheckDinosaurMaster;
            // this check only calls it each frame.
            sTutorialManager sTMan = sGameManager.GetTutorialManager();
            if (sTMan != null)
            {
                sTMan.CheckDinosaurMaster();
            }
        }
    }

    private void ExecEnd()
    {
        // END開始
        // ターゲットのOFF
        sArrow m_Arrow = sGameManager.GetArrow();

        sFiledManager m_FieldMan = sGameManager.GetFiledManager();

        // オブジェクトががない場合処理しない
        if (!m_Arrow)
        {
            // Returning here keeps the state at END, so ExecEnd is retried every frame until both
            // the arrow and the field manager exist.
            return;
        }

        // オブジェクトががない場合処理しない
        if (!m_FieldMan)
        {
            return;
        }

        if (m_Check == CHECK.ENTRANCE)
        {
            m_Arrow.SetTarget(null);
            m_Arrow.SetRender(false);
        }

        if (m_Check == CHECK.CAVE_BLOCK_BREAK)
        {
            m_Arrow.SetTarget(null);
            m_Arrow.SetRender(false);
        }

        if (m_Check == CHECK.FISHING)
        {
            m_Arrow.SetTarget(null);
            m_Arrow.SetRender(false);
        }

        if (m_Check == CHECK.INSECT)
        {
            m_Arrow.SetTarget(null);
            m_Arrow.SetRender(false);
        }

        if (m_Check == CHECK.DINOSAUR_MASTER)
        {
            // Ending the dinosaur-master step switches on automatic fish and insect creation.
            sFishManager fish_man = sGameManager.GetFishManger();
            sInsectManager insect_man = sGameManager.GetInsectManger();
            if (fish_man != null)
            {
                fish_man.SetAutoCreate(true);
            }
            if (insect_man != null)
            {
                insect_man.SetAutoCreate(true);
            }

        }
        // NUM is terminal, and another SetCheck call is needed to run this object again.
        m_State = STATE.NUM;

    }

    /// <summary>
    /// Only this setter checks its target: if the entrance manager or the named entrance is
    /// missing, it returns false and leaves the previous configuration as it was.
    /// </summary>
    public bool SetCheckEntrance(sTutorialManager.FLAG startFlag, sTutorialManager.FLAG endFlag, string entName, sFiledManager.FILED_KIND kind)
    {
        EntranceBase check_entrance = null;
        // セットされたEntranceを調べる
        sEntranceManager m_EntMan = sGameManager.GetEntranceManager();
        if (!m_EntMan)
        {
            return false;
        }

        check_entrance = m_EntMan.GetEntrance(entName);
        if (!check_entrance)
        {
            return false;
        }

        m_StartFlag = startFlag;
        m_EndFlag = endFlag;

        m_CheckEntranceName = entName;
        
        m_Check = CHECK.ENTRANCE;
        m_FieldKind = kind;

        m_State = STATE.READY;

        return true;
    }

    //  洞窟ブロック壊しの設定
    public bool SetCheckCaveBlockBreak(sTutorialManager.FLAG startFlag, sTutorialManager.FLAG endFlag, int index, sFiledManager.FILED_KIND kind)
    {
        // The block index is not checked here; ExecCheck looks it up each frame and simply waits
        // while it is missing.
        m_StartFlag = startFlag;
        m_EndFlag = endFlag;

        m_Check = CHECK.CAVE_BLOCK_BREAK;
        m_CaveBlockIndex = index;

        m_FieldKind = kind;

        m_State = STATE.READY;

        return true;
    }

    //　釣り開始
    public bool SetCheckFishing(sTutorialManager.FLAG startFlag, sTutorialManager.FLAG endFlag, sFiledManager.FILED_KIND kind)
    {
        m_StartFlag = startFlag;
        m_EndFlag = endFlag;

        m_Check = CHECK.FISHING;

        m_FieldKind = kind;

        m_State = STATE.READY;

        return true;
    }

    //　昆虫採集
    public bool SetCheckInsect(sTutorialManager.FLAG startFlag, sTutorialManager.FLAG endFlag, sFiledManager.FILED_KIND kind)
    {
        m_StartFlag = startFlag;
        m_EndFlag = endFlag;

        m_Check = CHECK.INSECT;

        m_FieldKind = kind;

        m_State = STATE.READY;

        return true;
    }

    //　恐竜の人
    public bool SetCheckDinosaruMaster(sTutorialManager.FLAG startFlag, sTutorialManager.FLAG endFlag, sFiledManager.FILED_KIND kind)
    {
        m_StartFlag = startFlag;
        m_EndFlag = endFlag;

        m_Check = CHECK.DINOSAUR_MASTER;

        m_FieldKind = kind;

        m_State = STATE.READY;

        return true;
    }

}
