/*
 * Turns collected items into rewards through a small per-frame state machine. SetActive(true) sets
 * READY, the next Update moves to EXEC, and each EXEC frame looks first for a dinosaur whose
 * fossil parts are all owned and then for an ore held three or more times. A hit is stored in
 * m_GetDinosaurID or m_GetOreID and handled on the following frame by the matching GET state,
 * which updates Data and returns to EXEC. At most one reward is found and applied per two frames,
 * and fossils are checked before ore.
 */
using UnityEngine;

public class sItemManager : MonoBehaviour {
    public enum STATE
    {
        WAIT            = 0,
        READY           = 1,
        EXEC            = 2,
        GET_FOSSIL_COMP = 3,
        GET_ORE_COMP    = 4,
        NUM             = 5,
    }

    private bool m_Pause = false;
    private STATE m_State = STATE.WAIT;

    DinosaurParam.ID m_GetDinosaurID = DinosaurParam.ID.NONE;
    PreciousMetalsParam.ID m_GetOreID = PreciousMetalsParam.ID.NONE;
	public void SetActive(bool active)
	{
		if(!active)
		{
			m_State		= STATE.WAIT;
		}
		else
		{
			m_State		= STATE.READY;
		}
		gameObject.active	= active;
				
	}

	public void SetPause(bool pause)
	{
		m_Pause	= pause;
	}

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        if (m_Pause) {
            return;
        }
        switch (m_State) {
            case STATE.READY:
                m_State = STATE.EXEC;
                break;
            case STATE.EXEC:
                StateExec();
                break;
            case STATE.GET_FOSSIL_COMP:
                StateGetFossilComp();
                break;
            case STATE.GET_ORE_COMP:
                StateGetOreComp();
                break;
        }
	}

    void StateExec()
    {
        // 新しい化石が完成したかどうか
        DinosaurParam.ID fossilComp = CheckFossilComp();
        if (fossilComp != DinosaurParam.ID.NONE) {
            GUIController.GetExcavation("Fossil Complete " + fossilComp);
            m_GetDinosaurID = fossilComp;
            m_State = STATE.GET_FOSSIL_COMP;
            return;
        }

        // 新しい鉱石が完成したかどうか
        PreciousMetalsParam.ID oreComp = CheckOreComp();
        if (oreComp != PreciousMetalsParam.ID.NONE) {
            GUIController.GetExcavation("Ore Complete " + oreComp);
            m_GetOreID = oreComp;
            m_State = STATE.GET_ORE_COMP;
            return;
        }
    }
    
    // 化石を完成させるチェック
    void StateGetFossilComp(){
        // Marking the fossil complete first makes CheckFossilComp skip this dinosaur on the next
        // EXEC frame, so the reward is not repeated.
        Data.AddFossilComplete(m_GetDinosaurID);
        // ダイナソー復活判定
        GUIController.CheckFossilComp();
        // 化石パーツ完成のメッセージ登録
        GUIMessageManager.GetInstance().SetMessageFossilComp((int)m_GetDinosaurID);
        
        m_GetDinosaurID = DinosaurParam.ID.NONE;
        m_State = STATE.EXEC;
    }

    // 鉱石取得
    void StateGetOreComp()
    {
        PreciousMetalsParam oreParam = ParamMan.Get().GetPreciousParam((int)m_GetOreID);
        if (oreParam != null) {
            // Trades three ore for one of its Union entry: 7 held becomes 4 after one pass and 1
            // after another, each pass adding one Union. With no param, nothing is traded.
            Data.AddOre(oreParam.Union,1);
            Data.AddOre(m_GetOreID,-3);
        }
        m_GetOreID = PreciousMetalsParam.ID.NONE;
        m_State = STATE.EXEC;
    }

    public DinosaurParam.ID CheckFossilComp()
    {
        // Returns the first dinosaur in ID order that is not yet complete and whose every FossilId
        // part has a count above zero; a dinosaur with an empty FossilId list counts as complete
        // at once.
        for (int dinoCnt = 0; dinoCnt < (int)DinosaurParam.ID.NUM; dinoCnt++)
        {
            //既に化石が完成しているものはスルー
            bool hitFlag = false;

            DinosaurParam param = ParamMan.Get().GetDinosaurParam(dinoCnt);
            if (null == param)
            {
                continue;
            }
            if(Data.GetFossilComplete(param.Id)>0)
            {
                //既に化石が完成しているものはスルー
                continue;
            }
            for(int fossilCnt =0; fossilCnt < param.FossilId.Length; fossilCnt++)
            {
                if (Data.GetFossilParts(param.FossilId[fossilCnt]) <= 0)
                {
                    hitFlag = true; //化石部位未所持
                    break;
                }
            }
            if (!hitFlag)
            {
                //復活念願の化石完成
                return param.Id;
            }
        }
        return DinosaurParam.ID.NONE;
    }

    public PreciousMetalsParam.ID CheckOreComp()
    {
        // 所持数からレアリティを見て変換
        int cnt = 0;
        PreciousMetalsParam param = null;
        for (int i = 0; i < (int)PreciousMetalsParam.ID.NUM; i++)
        {
            param = ParamMan.Get().GetPreciousParam(i);
            if (param.Kind == PreciousMetalsParam.KIND.ORE) {
                cnt = Data.GetOre((PreciousMetalsParam.ID)i);
                if (cnt >= 3) {
                    return (PreciousMetalsParam.ID)i;
                }
            }
        }
        return PreciousMetalsParam.ID.NONE;
    }

}
