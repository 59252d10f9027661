/*
 * Base for the follow cameras: it holds the main camera, the field manager, the followed object
 * and a goal pose, and gives subclasses empty virtual hooks to override. Subclasses call
 * Initialize from Start, compute a goal pose each frame and store it through the SetTarget
 * methods; CheckMoveComplete then measures a pose against that stored goal.
 */
using UnityEngine;

public class CameraBase : MonoBehaviour {
    public Camera				g_MainCamera;						//!< メインカメラ
    public sFiledManager		g_FiledManager;						//!< フィールド管理のポインタ
	public GameObject			g_TargetObject = null;				//!< 追従対象のゲームオブジェクト
	public Vector3				g_TargetPosition = Vector3.zero;	//!< 目標位置をセットするとその位置に移動する
	public Vector3				g_TargetDirection = Vector3.zero;	//!< 目標方向をセットするとその方向を向く

	//初期化関数
	public void Initialize()
	{
		//メインカメラを探す
		if( g_MainCamera == null ){
            // A camera assigned in the Inspector is kept; Camera.main is read only while the field
            // is null.
            if (Camera.main != null) {          //メインカメラの取得テスト
                g_MainCamera = Camera.main;
            }
		}

        // If no object named FiledManager is found, g_FiledManager keeps its previous value.
        GameObject cManager = GameObject.Find("FiledManager");
        if (cManager != null) {
            g_FiledManager = cManager.GetComponent<sFiledManager>();
        }
    }

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Update(ref Vector3 pos,ref Quaternion qua)
	{
	}

	public virtual void LateUpdate()
	{
	}

	//適用
	public virtual void Apply(ref Vector3 pos,ref Quaternion qua,float speed)
	{
	}

	public virtual void SwipeUpdate()
	{
	}

    public bool SetTargetObject(GameObject obj)
    {
        // Null is refused with false and the current target is kept.
        if (obj == null) {
            return false;
        }

        g_TargetObject = obj;
        return true;
    }

    /// <summary>
    /// ターゲット情報の設定
    /// </summary>
    /// <param name="pos">目標位置</param>
    /// <param name="dir">目標方向</param>
    public void SetTarget( Vector3 pos, Vector3 dir )
    {
        g_TargetPosition = pos;         //!< 目標位置を設定
        // Stored directions are unit length, which the direction test in CheckMoveComplete relies
        // on.
        dir.Normalize();
        g_TargetDirection = dir;        //!< 目標方向を設定
    }

    /// <summary>
    /// 目標位置の設定
    /// </summary>
    /// <param name="pos">目標位置</param>
    public void SetTargetPosition( Vector3 pos )
    {
        g_TargetPosition = pos;
    }

    /// <summary>
    /// 目標方向の設定
    /// </summary>
    /// <param name="dir">目標方向</param>
    public void SetTargetDirection( Vector3 dir )
    {
        dir.Normalize();
        g_TargetDirection = dir;
    }

    /// <summary>
    /// 終了チェック
    /// </summary>
    /// <param name="pos">座標</param>
    /// <param name="posMargin">座標所用</param>
    /// <param name="dir">方向</param>
    /// <param name="dirMargin">方向所用</param>
    /// <returns>完了ならtrue</returns>
    public bool CheckMoveComplete( Vector3 pos, float posMargin, Vector3 dir, float dirMargin )
    {
        float dist = Vector3.Distance(pos, g_TargetPosition);   //!< 距離を計算
        if (dist > posMargin) {                                   //!< 距離判定
            return false;
        }

        dir.Normalize();                            //!< 単位ベクトル化

        // For unit vectors the length of the difference runs from 0 when they are equal to 2 when
        // they are opposite; 90 degrees apart gives about 1.41.
        Vector3 direction = g_TargetDirection - dir;          //!< 方向を計算
        float magnitude = direction.magnitude;      //!< 大きさを計算
        if (magnitude > dirMargin) {                //!< 方向判定
            return false;
        }

        return true;
    }
}
