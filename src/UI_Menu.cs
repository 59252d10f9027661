/*
 * Drives a menu panel through an open and close cycle. SetBoot plays the boot clip and moves to
 * AWAKE, and Update moves to EXEC once the clip stops. SetTerm plays the close clip and moves to
 * EXIT; when that stops, Update returns to READY and calls StateExit. SetBoot raises a shared
 * open-menu count in sMenuManager, and SetTerm and StateExit each lower it. Opening and closing
 * also play sound effects through SoundManager.
 */
using UnityEngine;


public class UI_Menu : MonoBehaviour
{
    public eMENU_ANIM_NAME[] AnimKind;
    public eMENU_NUM MenuNum;
    public bool TermAfterActive;
    public GameObject[] AlwaysActiveObjects;
    public SpriteText HeaderLabel;
    public SpriteText CounterLabel;
    public SpriteText PersentLabel;
    public UIProgressBar PersentGauge;
    public SpriteText ParentHeaderLabel;
    public SpriteText ParentPersentLabel;
    public UIProgressBar ParentPersentGauge;

    string[] AnimationName = new string[2];
    /// <summary>
    /// The order must match eMENU_ANIM_NAME, because Initialize indexes this array with those enum
    /// values cast to int.
    /// </summary>
    string[] MENU_ANIMNAME = new string[]{
        "MenuBoot",
        "MenuTerm",
        "MenuItemBoot",
        "MenuItemTerm",
        "MenuMapBoot",
        "MenuMapTerm",
        string.Empty,
    };

    eMENU_STATE m_state;
    public eMENU_STATE State
    {
        set { m_state = value; }
        get { return m_state; }
    }
    public virtual void Initialize()
    {
        m_state = eMENU_STATE.READY;
        // With fewer than two AnimKind entries the defaults MenuBoot and MenuTerm are used;
        // otherwise only the first two entries count.
        if (AnimKind.Length < 2)
        {
            AnimationName[0] = MENU_ANIMNAME[(int)eMENU_ANIM_NAME.MENU_BOOT];
            AnimationName[1] = MENU_ANIMNAME[(int)eMENU_ANIM_NAME.MENU_TERM];
        }
        else
        {
            AnimationName[0] = MENU_ANIMNAME[(int)AnimKind[0]];
            AnimationName[1] = MENU_ANIMNAME[(int)AnimKind[1]];
        }
    }
    public virtual void StateExit()
    {
        sMenuManager.AddBootMenuCnt(-1);
        if (!TermAfterActive)
        {
            // The whole hierarchy is switched off first and AlwaysActiveObjects are switched back
            // on afterwards, so any of them under this object stay visible; null entries are
            // skipped.
            gameObject.SetActiveRecursively(false);
            for (int i = 0; i < AlwaysActiveObjects.Length; i++)
            {
                if (AlwaysActiveObjects[i] == null)
                {
                    continue;
                }
                AlwaysActiveObjects[i].SetActiveRecursively(true);
            }
        }
    }

    public virtual bool SetBoot(bool iClose)
    {
        // The current state is not checked here, so the boot clip can be restarted from any state.
        // SE_15 plays when iClose is false, SE_16 when it is true.
        animation.Play(AnimationName[(int)eMENU_ANIM.BOOT]);
        State = eMENU_STATE.AWAKE;
        sMenuManager.AddBootMenuCnt(1);
        if (sMenuManager.GetBootMenuCnt() == 0)
        {
        }
		if(!iClose){
        	SoundManager.PlaySE("SE_15", 0f, SoundManager.g_VolumeSE, false);
		}else{
		    SoundManager.PlaySE("SE_16", 0f, SoundManager.g_VolumeSE, false);
		}
        return true;
    }
    public virtual bool SetTerm(bool iPlay)
    {
        // Closing is allowed only from EXEC, after the boot clip has finished; otherwise nothing
        // changes and false is returned.
        if (State != eMENU_STATE.EXEC)
        {
            return false;
        }
        animation.Play(AnimationName[(int)eMENU_ANIM.TERM]);
        State = eMENU_STATE.EXIT;
        sMenuManager.AddBootMenuCnt(-1);
        // The close sound plays only when the count left after this decrement is exactly 1 and
        // iPlay is true.
        if (sMenuManager.GetBootMenuCnt() == 1)
        {
		    if(iPlay)
			{
            	SoundManager.PlaySE("SE_16", 0f, SoundManager.g_VolumeSE, false);
			}
        }

        // Closing side effects for each menu: the map menu pauses the mini map, and the shop menu
        // passes false to Native.SetShopMenuButton.
        switch (MenuNum)
        {
            case eMENU_NUM.MENU_MAP:
                sMenuManager.sMiniMap.GetComponent<GUIMiniMap>().SetPause(true);
                break;
            case eMENU_NUM.MENU_SHOP:
                Native.SetShopMenuButton(false);
                break;
        }

        return true;
    }

    protected virtual void Awake()
    {
        Initialize();
    }
    protected virtual void Update()
    {
        switch (State)
        {
            case eMENU_STATE.WAIT:
                break;
            case eMENU_STATE.READY:
                break;
            case eMENU_STATE.AWAKE:
                // AWAKE and EXIT poll animation.isPlaying every frame, so the state advances on
                // the first frame after the clip stops.
                if (animation.isPlaying == true)
                    break;
                State = eMENU_STATE.EXEC;
                break;
            case eMENU_STATE.EXEC:
                break;
            case eMENU_STATE.EXIT:
                if (animation.isPlaying == true)
                    break;
                State = eMENU_STATE.READY;
                StateExit();
                break;
            default:
                break;
        }
    }
};
