/*
 * Runs the title screen. It loads the background and object textures by name, then reveals the
 * objects listed in CallObject one after another. Each waits until the previous one's Appear clip
 * has finished and switches that one to its Exec clip. Entries in SeList fire once each at their
 * set times after Start. A tap starts a fade-out; when it ends, the next frame stops all sound,
 * clears textures and destroys the title objects.
 */
using UnityEngine;

public class sTitleManager : MonoBehaviour
{

    /// <summary>
    /// Order in which title objects appear; each value indexes Objects directly and indexes
    /// m_Textures and TexSize with one added.
    /// </summary>
    public TITLEOBJ[] CallObject;
    public UnityEngine.GameObject[] Objects;
    public UIButton BgObj;
    public enum TITLEOBJ
    {
        NONE = -1,
        LOGO = 0,
        KUMA,
        DINO,
        BUTTON,
        NUM,
    };

    //*<値型>*********************************************************//
    private const string ANIMNAME_AWAKE = "Appear";
    private const string ANIMNAME_EXEC = "Exec";
    // タスク番号
    private static int m_Task;
    // タイトルロゴ
    private static UnityEngine.GameObject[] m_Objects;

    // 始まったかどうか
    private static bool m_touchStart;

    // タイトル画面修了
    private static bool m_titleEnd;

    // 演出開始時間
    private static float m_playTime;
    //*<オブジェクト型>************************************************//
    //タイトルテクスチャロゴ
    public UnityEngine.Texture2D[] m_Textures;
    /// <summary>
    /// Texture names under Texture/Title. Entry 0 is the background and entry n+1 belongs to the
    /// TITLEOBJ with value n, so TexSize below needs at least five names.
    /// </summary>
    public string[] TextureNameList;
    /// <summary>
    /// Timed sounds, checked every frame until each has played once.
    /// </summary>
    public SeTime[] SeList;
    //テクスチャのサイズ
    public UnityEngine.Vector2[] TexSize;
    // インスタンス
    private static  sTitleManager s_instance;
    //*<関数>*********************************************************//
    public static sTitleManager Get()
    {
        return s_instance;
    }
    public static bool isTitleEnd()
    {
        return m_titleEnd;
    }
    public void onPressTouchStart()
    {
        if (m_touchStart)
        {
            return;
        }
        m_touchStart = true;
        GUIController.FadeOut();
        GUIController.playEnterSE();
    }
    //=============================================================================
    // 起動した時に一回だけ呼ばれます
    //=============================================================================
    void Start()
    {
        m_Task = 0;
        m_touchStart = false;
        m_titleEnd = false;
        m_playTime = Time.time;

        // m_Objects is indexed by reveal step, not by TITLEOBJ, and Update stops stepping once
        // m_Task reaches this length.
        m_Objects = new UnityEngine.GameObject[Objects.Length + 1];
        for (int i = 0;i < m_Objects.Length ; ++i )
        {
            m_Objects[i] = null;
        }

        m_Textures = new Texture2D[TextureNameList.Length];
        for (int i = 0; i < TextureNameList.Length; ++i)
        {
            m_Textures[i] = Resources.Load("Texture/Title/"+ TextureNameList[i] , typeof(Texture2D)) as Texture2D;
        }
        // TexSize is rebuilt here, replacing inspector values; only indexes 1 to 4 are set, and
        // they become the UIButton width and height.
        TexSize = new Vector2[TextureNameList.Length];
        TexSize[(int)(TITLEOBJ.LOGO+1)] = new Vector2(24f, 15.6f);
        TexSize[(int)(TITLEOBJ.KUMA+1)] = new Vector2(19.6f, 25f);
        TexSize[(int)(TITLEOBJ.DINO+1)] = new Vector2(9.1f, 7.9f);
        TexSize[(int)(TITLEOBJ.BUTTON+1)] = new Vector2(13.5f, 6.9f);
        BgObj.gameObject.SetActiveRecursively(true);
        BgObj.SetPixelToUV(m_Textures[0]);
        BgObj.SetTexture(m_Textures[0]);
        // Get returns null until this line has run.
        s_instance = this;
    }

    //=============================================================================
    // 毎フレーム呼ばれます
    //=============================================================================
    void Update()
    {
        // After teardown m_touchStart is set again, so any later frame returns here until the
        // object is destroyed.
        if (m_touchStart && m_titleEnd)
        {
            return;
        }
        // Example: an entry with m_Time 1.5 fires on the first frame at least 1.5 seconds after
        // Start. Entries still fire while the fade-out runs.
        for (int i = 0; i < SeList.Length; ++i)
        {
            if (SeList[i].m_played)
            {
                continue;
            }
            // m_Time must parse as a float written with a dot, whatever the device's locale; text
            // that does not parse throws here on every frame.
            if (float.Parse(SeList[i].m_Time, System.Globalization.CultureInfo.InvariantCulture) > Time.time - m_playTime)
            {
                continue;
            }
            if (SeList[i].m_isBGM)
            {
                SoundManager.FadeBGM(SeList[i].m_SeName, 0f, SoundManager.g_VolumeBGM);
            }
            else
            {
                SoundManager.PlaySE(SeList[i].m_SeName, 0f, SoundManager.g_VolumeSE, SeList[i].m_Loop);
            }
            SeList[i].m_played = true;
        }
        // After a tap, wait for the fade to finish, then mark the title as ended; teardown happens
        // on the following frame.
        if (m_touchStart)
        {
            if (GUIController.IsFade())
            {
                return;
            }
            m_titleEnd = true;
            m_touchStart = false;
            return;
        }
        if (m_titleEnd)
        {
            SoundManager.StopAll();
            for (int i = 0; i < m_Objects.Length; ++i)
            {
                Destroy(m_Objects[i]);
                if (i < Objects.Length && Objects[i] != null)
                {
                    UIButton temp = Objects[i].GetComponent<UIButton>();
                    temp.SetPixelToUV(null);
                    temp.SetTexture(null);
                    Objects[i] = null;
                }
            }
            for (int i = 0; i < TextureNameList.Length; ++i)
            {
                m_Textures[i] = null;
            }
            BgObj.SetPixelToUV(null);
            BgObj.SetTexture(null);
            // Destroy on a component removes only that UIButton component, not its game object.
            Destroy(BgObj);
            BgObj = null;
            gameObject.SetActiveRecursively(false);
            m_touchStart = true;
            Destroy(this.gameObject);
            
            return;
        }

        if (m_Objects == null)
        {
            return;
        }
        if (m_Task < 0 ||
            m_Task >= m_Objects.Length)
        {
            return;
        }

        if (m_Task > 0)
        {
            // Every entry of CallObject has been placed and the last one has its Exec clip.
            if (m_Task > CallObject.Length)
            {
                return;
            }
            // Clip names are the object name with any (Clone) removed, plus Appear or Exec; an
            // object named Logo(Clone) waits on LogoAppear.
            if (m_Objects[m_Task - 1].animation.IsPlaying(m_Objects[m_Task - 1].name.Replace("(Clone)", string.Empty) + ANIMNAME_AWAKE))
            {
                return;
            }
            if (m_Objects[m_Task] != null)
            {
                return;
            }
        }

        {
            // Past the last CallObject entry no object is placed, but the step still runs so the
            // last object receives its Exec clip.
            if( m_Task < CallObject.Length)
            {
                Objects[(int)CallObject[m_Task]].SetActiveRecursively(true);
                UnityEngine.GameObject temp = Objects[(int)CallObject[m_Task]];
                UIButton uitemp = temp.GetComponent<UIButton>();
                uitemp.width = TexSize[(int)CallObject[m_Task] + 1].x;
                uitemp.height = TexSize[(int)CallObject[m_Task] + 1].y;
                uitemp.SetPixelToUV(m_Textures[(int)(CallObject[m_Task] + 1)]);
                uitemp.SetTexture(m_Textures[(int)(CallObject[m_Task] + 1)]);
                temp.transform.parent = this.gameObject.transform;
                // After reparenting, the manager's world position is added to the object's
                // position, offsetting it by where the manager stands.
                Vector3 vec = temp.transform.position;
                vec.x = vec.x + this.transform.position.x;
                vec.y = vec.y + this.transform.position.y;
                vec.z = vec.z + this.transform.position.z;
                temp.transform.position = vec;
                m_Objects[m_Task] = temp;
                temp = null;
            }
        }

        // Example with CallObject {LOGO, BUTTON}: step 0 shows the logo, step 1 shows the button
        // and starts the logo's Exec, step 2 only starts the button's Exec, and from step 3 on
        // nothing more happens.
        if (m_Task > 0)
        {
            m_Objects[m_Task - 1].animation.Play(m_Objects[m_Task - 1].name.Replace("(Clone)", string.Empty) + ANIMNAME_EXEC);
        }
        m_Task++;
    }
    /// <summary>
    /// Inspector entry for a timed sound. m_Time is the delay after Start in seconds, as text;
    /// m_isBGM picks FadeBGM over PlaySE, m_Loop is passed to PlaySE, and m_played marks an entry
    /// as fired.
    /// </summary>
    [System.Serializable]
    public class SeTime
    {
        public string m_Name;
        public string m_Time;
        public string m_SeName;
        public bool m_Loop;
        public bool m_isBGM;
        public bool m_played;
    }
}
