/*
 * Tracks every object tagged Entrance by name and decides when the player, by touching one, should
 * warp. Initialize builds the name lookup. Update tests the player against each entrance and calls
 * SetWarp, which raises the warp flag and remembers the entrance. A caller then reads the
 * destination with GetWarp and resets the flag with ClearWarp. m_NowEntranceName holds the
 * entrance the player stands in, so that entrance cannot fire again until the player leaves it.
 * SetEnable shows or hides an entrance depending on whether its destination cave is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * エントランスマネージャー
 */
public class sEntranceManager : MonoBehaviour
{
	//-------------------------------------------------------
	//  プライベート変数
	//-------------------------------------------------------	
    private bool m_Pause;
    /// <summary>
    /// While set, touching an entrance only records its name and never starts a warp.
    /// </summary>
    private bool                        m_IsLock;                   //ロック判定
    private KumaControl                 m_Player;                   //ブーちゃんの制御クラス
	private bool						m_WarpFlag;					//ワープフラグ
    private string                      m_NowEntranceName;          //現在はいっている扉の名前
    private EntranceBase                m_EntBase;                  //通った洞穴情報
    private Dictionary<string,EntranceBase> m_ObjectDic;            //エントランスのオブジェクト

    /// <summary>
    /// With true, everything is reset and a new empty lookup is created; with false, only the warp
    /// flag is cleared and the current entrance name is kept.
    /// </summary>
    void Clear( bool flag )
    {
        if ( flag == true )
        {
            m_Pause = false;
            m_IsLock = false;
            m_NowEntranceName = string.Empty;
            m_EntBase = null;
            m_Player = null;
            m_ObjectDic = new Dictionary<string, EntranceBase>();
        }
        m_WarpFlag = false;
    }

    public bool Initialize()
    {       Clear(true);
        m_Player = sGameManager.GetPlayer();
		if ( m_Player == null )
		{
			return false;
		}

        GameObject[] buf = GameObject.FindGameObjectsWithTag("Entrance");

        if ( buf.Length > 0 )
        {
            for ( int i = 0; i < buf.Length; i++ )
            {
                // Dictionary.Add throws if two tagged objects share a name.
                m_ObjectDic.Add( buf[i].name, buf[i].GetComponent<EntranceBase>() );
            }
        }
        return true;
    }
    //----------------------------------------
    //  ロック
    //----------------------------------------
    public void SetLock( bool sw )
    {
        m_IsLock = sw;
    }
    //----------------------------------------
    //  アクティブ
    //----------------------------------------
    public void SetActive( bool active )
    {
        gameObject.active = active;

        // Guards against a call before Initialize; SetPause and Update have no such guard and need
        // Initialize to have run first.
        if ( m_ObjectDic == null )
        {
            return;
        }

        foreach ( var data in m_ObjectDic.Values )
        {
            data.gameObject.active = active;
        }
    }
    //-------------------------------------
    //  ポーズ
    //-------------------------------------
    public void SetPause( bool pause )
    {
        m_Pause = pause;
        foreach ( var data in m_ObjectDic.Values )
        {
            data.SetPause( pause );
        }
    }

	void Update()
	{
        bool isIn = false;
        if ( m_Pause == true )
        {
            return;
        }
		// While a warp is pending, no entrance is checked until ClearWarp.
		if ( CheckWarp() == false )
		{
            foreach ( var data in m_ObjectDic.Values )
            {
                if ( data.CheckHit( m_Player.transform.position ) == true )
                {
                    isIn = true;
                    if ( m_IsLock == true )
                    {
                        // Recording the name while locked means this entrance cannot fire right
                        // after unlocking until the player steps out of it.
                        m_NowEntranceName = data.name;
                        continue;
                    }
                    if ( m_Player.GetEnable() == false )
                    {
                        continue;
                    }
                    if ( SetWarp( data ) == true )
                    {
                        // Stops at the first entrance that starts a warp; if SetWarp refuses, the
                        // loop moves on to the next entrance.
                        break;
                    }
                }
            }
        }
        // Leaving every entrance clears the name, so the last entrance can fire again.
        if ( isIn == false )
        {
            m_NowEntranceName = string.Empty;
        }
	}
	//----------------------------------------
	//  掘削画面に飛ばす
	//----------------------------------------
	public bool SetWarp( EntranceBase entBase )
	{
        if ( !entBase )
        {
            return false;
        }
        // Refuses the entrance the player is already inside, which after GetWarp is the arrival
        // entrance.
        if ( m_NowEntranceName == entBase.name )
        {
            return false;
        }
		// An entrance whose field kind is NONE can never start a warp.
		if ( entBase.m_FiledKind == sFiledManager.FILED_KIND.NONE )
		{
			return false;
		}
		m_WarpFlag = true;
        m_EntBase = entBase;

		sTutorialManager tutorialMan = sGameManager.GetTutorialManager();
        if ( tutorialMan != null )
        {
            tutorialMan.CheckEntrance( entBase.name );
        }

		return (true);
	}
	//----------------------------------------
	//  ワープしたかどうか
	//----------------------------------------
	public bool CheckWarp()
	{
		return (m_WarpFlag);
	}

    public EntranceBase GetEntrance( string entName )
    {
        // An unknown name gives null, which the callers check.
        EntranceBase buf = null;
        m_ObjectDic.TryGetValue( entName, out buf );
        return buf;
    }
	
	//----------------------------------------
	//  ワープ先を獲得する
	//----------------------------------------
	public bool GetWarp( ref sFiledManager.FILED_KIND kind,
			ref Vector3 pos, ref Vector3 dir, ref int caveNmber,
            ref sFiledManager.BRANCH_NUMBER branchNumber)
	{
        EntranceBase buf = null;
        Vector3 tmp = Vector3.zero;

		if ( m_WarpFlag == false )
		{
			return (false);
		}

        // The destination is the entrance named by the source's m_WarpName; an unknown name
        // returns false with the outputs untouched.
        buf = GetEntrance( m_EntBase.m_WarpName );
        if ( !buf )
        {
            return false;
        }

        // Only the yaw is set, taken from the destination's m_PlayerYAngle.
        tmp.x = 0.0f;
        tmp.y = buf.m_PlayerYAngle;
        tmp.z = 0.0f;

        kind = buf.m_FiledKind;
        pos = buf.transform.position;
        dir = tmp;
        caveNmber = buf.m_CaveNumber;
        branchNumber = buf.m_BranchNumber;	//ミニゲームの分岐

        // Marks the arrival entrance as current, so landing on it does not trigger a warp back.
        m_NowEntranceName = buf.name;
        return true;
	}

	//----------------------------------------
	//  ワープ情報をクリアする
	//----------------------------------------
	public void ClearWarp()
	{

        // Keeps m_EntBase and the lookup; only the warp flag drops.
        Clear(false);
	}

    public bool SetEnable( string str, bool enable )
    {
        bool decEnable = true;
        EntranceBase buf = null;
        EntranceBase buf2 = null;

        buf = GetEntrance( str );
        if ( buf == null )
        {
            return false;
        }
        // Unlock rules come from the destination cave; if the destination is unknown or has no
        // cave parameters, the entrance simply follows enable.
        buf2 = GetEntrance( buf.m_WarpName );
        if ( buf2 != null )
        {
            CaveExcavationParam caveParam = ParamMan.Get().GetECaveParam( buf2.m_CaveNumber );
            if ( caveParam != null )
            {
                // Locked when the player's level is below m_UnlockLevel, or when a required fossil
                // has no revival recorded in Data.
                if ( caveParam.m_UnlockLevel >
                    PlayerStatus.GetLevel() )
                {
                    decEnable = false;
                }
                if ( caveParam.m_UnlockFossil != DinosaurParam.ID.NONE  &&
                    Data.GetDinosaurRevival( (int)caveParam.m_UnlockFossil ) <= 0 )
                {
                    decEnable = false;
                }
                // In non-release builds, the caveFree setting overrides both locks.
                if ( Property.release == false &&
                    Property.caveFree == true )
                {
                    decEnable = true;
                }
            }
        }

        if ( decEnable == true )
        {
            if ( buf.gameObject.active != enable )
            {
                buf.gameObject.active = enable;
            }
        }
        else
        {
            // A locked entrance is forced inactive whatever enable asks.
            if ( buf.gameObject.active == true )
            {
                buf.gameObject.active = false;
            }
        }
        return true;
    }
}
