/*
 * Follow camera that keeps a goal pose behind and above the followed object and moves the caller's
 * pose toward it. Update(pos, qua) scales g_CameraSpeed by the frame time and hands the pose to
 * Apply. Apply computes the goal from UtilMath.GetCalcUpper's vectors, stores it through
 * SetTargetPosition and SetTargetDirection, and eases position and rotation. SwipeUpdate handles
 * pinches.
 */
using UnityEngine;

public class CameraFossil : CameraBase {
	public float			g_TargetHeight = 3.0f;		//!< 対象のオフセット高さ
	public float			g_DefCameraDistance = 5.5f;	//!< デフォルトでのカメラ距離
	public float			g_CameraHeight = 1.0f;		//!< カメラ高さ
	public float			g_CameraSpeed = 0.1f;		//!< カメラスピード値 0.0fで追従無し

    private bool m_IsTouch = false;
    private float m_SwipeLength = 8.0f;
    private float m_CameraDistance = 5.5f;
	//開始時の処理
	public override void Start()
	{
		Initialize();

		m_CameraDistance = g_DefCameraDistance;
	}
	
	//更新処理
	public override void Update()
	{
	}

	//フレーム毎の位置情報の更新
	public override void Update(ref Vector3 pos,ref Quaternion qua)
	{
		m_CameraDistance = g_DefCameraDistance;
		
		if( Input.touchCount <= 1 ){
			m_IsTouch = false;
		}

		float speed = g_CameraSpeed * Time.deltaTime;
		Apply(ref pos,ref qua,speed);
	}

	public override void LateUpdate()
	{
	}

	//カメラの適用
	public override void Apply(ref Vector3 pos,ref Quaternion qua,float speed)
	{
		Vector3 up = Vector3.up;
		Vector3 direction = Vector3.forward;
		Vector3 targetPos = Vector3.zero;
		Quaternion rot = Quaternion.identity;
		
		if( g_TargetObject == null ){
			return;
		}
		
		targetPos = g_TargetObject.transform.position + g_TargetObject.transform.up * g_TargetHeight;

        // The returned up vector also serves as LookRotation's up hint below, so the camera rolls
        // with it rather than with world up.
        if (UtilMath.GetCalcUpper(targetPos, g_FiledManager.GetWorldCenter(), g_FiledManager.IsFiledCenterDisable(), ref up, ref direction) == false) {       //!< 法線と壁方向が取得できなかったら
            return;
		}

		direction = -direction;
		
		SetTargetPosition(targetPos + direction * g_DefCameraDistance + up * g_CameraHeight);
		
		// Only a fraction of the gap is covered per frame, so the camera approaches the goal
		// gradually and lands on it only when the fraction reaches 1.
		pos = Vector3.Slerp(pos, g_TargetPosition, speed);
		

		direction = targetPos - pos;
		SetTargetDirection(direction);
		rot = Quaternion.LookRotation(direction, up);
		qua = Quaternion.Lerp(qua, rot ,speed );
	}

    public override void SwipeUpdate()
    {
        if (Input.touchCount == 2) {
            Vector2 pos1, pos2;
            Touch t1 = Input.GetTouch(0);
            pos1 = t1.position;

            pos2 = Input.GetTouch(1).position;
            float length = (pos1 - pos2).magnitude;
            if (m_IsTouch == false)
            {
                m_SwipeLength = length;
            }
            else
            {
                // A ratio above 1 means the fingers spread apart since the baseline, and below 1
                // means they moved together.
                float ratio = length / m_SwipeLength;
                  m_CameraDistance += ratio * 1.0f - 1.0f;
                if (m_CameraDistance < 4.0) {
                    m_CameraDistance = 4.0f;
                }
                else if (m_CameraDistance > 12.0)
                {
                    m_CameraDistance = 12.0f;
                }
            }

            m_IsTouch = true;
        }
    }
}
