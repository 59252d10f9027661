/*
 * Moves a GUITexture icon around the player's on-screen position in normalized viewport units (0
 * to 1). Awake caches the player object named Kuma and the main camera. Init places the icon on
 * the player and sets its texture. Each Update picks a new jittered target near the player and
 * steps the icon toward it by a fixed amount. Awake must run before Init, since both positioning
 * steps read the cached camera and player.
 */
using UnityEngine;

public class FeelingObjectCtrl : MonoBehaviour {
    //-------------------------------------------------------
    //  外部列挙
    //-------------------------------------------------------
    public enum KIND {
        ANGER = 0,
        LOVE,
        NUM
    }

    //-------------------------------------------------------
    //  外部変数
    //-------------------------------------------------------
    public float m_TrackSpeed;          //移動スピード
    public float m_TrackNearLength;     //追跡距離　近い方
    public float m_TrackFarLength;      //追跡距離　遠い方
    /// <summary>
    /// Half-width of the random offset added to the target on each axis every frame.
    /// </summary>
    public float m_Random;          //ここを中心にランダム
    public Vector3 m_Compensation;      //補正位置

    //-------------------------------------------------------
    //  プライベート変数
    //-------------------------------------------------------
    private GameObject m_Kuma;         //くまのオブジェクト
    private Camera m_MainCamera;        //メインカメラ
    private Vector3 m_Position;         //現在の位置情報
    private Vector3 m_TargetPosition;   //目的の位置
    /// <summary>
    /// Set to zero in Awake and written to localScale in both Init and Update.
    /// </summary>
    private Vector3 m_Scale;            //大きさ

    //===============================================
    //  スタート
    //===============================================
    void Awake()
    {
        //ここで位置情報を
        m_Position = new Vector3( 0.0f, 0.0f, 0.0f );
        m_Scale = new Vector3( 0.0f, 0.0f, 0.0f );
        m_TargetPosition = new Vector3( 0.0f, 0.0f, 0.0f );
        m_Kuma = GameObject.Find( "Kuma" );
        m_MainCamera = Camera.mainCamera;
    }

    //===============================================
    //  更新
    //=============================================== 
	void Update () 
    {
        TargetUpdate();
        TrackUpdate();
        transform.localPosition = m_Position + m_Compensation;
        transform.localScale = m_Scale;
	}
    //===============================================
    //  初期化
    //=============================================== 
    public void Init( KIND kind, Texture tex )
    {
        // ParamUpdate puts the current position exactly on the player, so the icon starts there
        // instead of tracking in from the origin.
        ParamUpdate();
        TargetUpdate();
        guiTexture.texture = tex;

        transform.localPosition = m_Position + m_Compensation;
        transform.localScale = m_Scale;
    }
    //===============================================
    //  パラメータを更新
    //=============================================== 
    private void ParamUpdate()
    {
        //	クマの位置取得
        Vector3 gamenPosition = m_MainCamera.WorldToScreenPoint( m_Kuma.transform.position );
        //	0〜1の範囲に変更
        m_Position.x = gamenPosition.x / Screen.width;
        // Works out to y / Screen.height: on a 600-pixel-high screen with the player at screen y
        // 150, this gives 1 - 450/600 = 0.25, matching the 0 to 1 range of x.
        m_Position.y = 1 - ( Screen.height - gamenPosition.y ) / Screen.height;
    }
    //===============================================
    //  ターゲットの位置更新
    //=============================================== 
    private void TargetUpdate()
    {
        Vector3 kumaScreenPos;                          //	くまの位置
        Vector3 breatheScreenPos = new Vector3( 0, 0 );  //	吐息位置

        //	クマの位置取得
        kumaScreenPos = m_MainCamera.WorldToScreenPoint( m_Kuma.transform.position );
        //	0〜1の範囲に変更
        breatheScreenPos.x = kumaScreenPos.x / Screen.width;
        breatheScreenPos.y = 1 - ( Screen.height - kumaScreenPos.y ) / Screen.height;

        // With m_Random 0.05 and the player at x 0.5, the target x lands anywhere from 0.45 to
        // 0.55, drawn afresh every frame.
        breatheScreenPos.x += Random.Range(-m_Random, m_Random);
        breatheScreenPos.y += Random.Range( -m_Random, m_Random );

        m_TargetPosition = breatheScreenPos;
    }
    //===============================================
    //  追跡
    //=============================================== 
    private void TrackUpdate()
    {
        //	ターゲットLV似近づける
        Vector3 direction;
        float distance,speed;

        speed = m_TrackSpeed;
        direction = m_TargetPosition - m_Position;

        //	距離計算
        distance = Vector3.Magnitude( direction );

        //	方向ベクトル
        direction.Normalize();

        //	速度ベクトル
        direction *= speed;
        // Recomputed so it equals m_TrackSpeed in magnitude, or 0 for a zero direction.
        speed = Vector3.Magnitude( direction );

        //ターゲットの位置より、近くだったら
        if ( distance < speed )
        {
            m_Position = m_TargetPosition;
        }
        else
        {
            m_Position += direction;
        }
    }
}
