/*
 * Scrolls the opening text upward over a background texture and ends with a fade-out. The first
 * tap speeds up the scroll; a second tap, or the text passing a height set by LineCount, starts
 * the fade. Once the fade has finished, the background texture is released and isEnd is set, which
 * other code polls through isOpeningEnd.
 */
using UnityEngine;

public class sOpeningManeger : MonoBehaviour
{
    public Material BGMaterial;
    Texture2D BGTexture;
    public SpriteText OpString;
    public int LineCount = 1;
    public UIButton Button;
    /// <summary>
    /// These flags are static, so all instances share them; Start resets them.
    /// </summary>
    public static bool isEnd = false;
    public static bool isTouch = false;
    public static bool isScrolEnd = false;
    Vector3 StartPos = new Vector3(0,-10,-1);
    public bool isOpeningEnd(){
        return isEnd;    
    }
    public void touchOP(){
        if(!isTouch){
            isTouch = true;
        }else if(!isScrolEnd){
            endTouch();
        }
    }
    public void endTouch(){
        GUIController.FadeOut();
        isScrolEnd = true;
    }
    void loadBG(){
        BGTexture = Resources.Load("Texture/Title/op", typeof(Texture2D)) as Texture2D;
        if(BGTexture != null){
        BGMaterial.mainTexture = BGTexture;
         }
    }
    
    void releaseBG(){
        BGTexture = null;
        BGMaterial.mainTexture = null;
    }
    void Start()
    {
        loadBG();
        isEnd = false;
        isTouch = false;
        isScrolEnd = false;
        Button.scriptWithMethodToInvoke = this;
        Button.methodToInvoke = "touchOP";
        OpString.gameObject.transform.localPosition = StartPos;
        OpString.Text = GameString.GetString("Opening_Scrol");
        SoundManager.FadeBGM("BGM_01", 0f, SoundManager.g_VolumeBGM);
    }

    void Update()
    {
        // Base speed is 2 units per second, raised to 8 once the screen has been tapped; the text
        // keeps moving while a fade runs.
        Vector3 mvVec = Vector3.up * 2;
        if (isTouch)
        {
            mvVec += Vector3.up * 6;
        }
        OpString.transform.position += mvVec * Time.deltaTime;
        
        if (GUIController.IsFade())
        {
            return;
        }
        if (isEnd)
        {
            return;
        }
        if (isScrolEnd)
        {
            isEnd = true;
            releaseBG();
            return;
        }
        // Example: with LineCount 10 the fade starts once the text's local y passes 25, having
        // started at -10.
        if (OpString.transform.localPosition.y > LineCount * 2.5f)
        {
            endTouch();
        }
    }
}
