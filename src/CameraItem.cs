/*
 * Follow camera for the followed object: Update(pos, qua) resets the pinch state as needed and
 * calls Apply. Apply places a goal behind and above the object using UtilMath.GetCalcUpper's up
 * and direction vectors, eases the passed position toward it and rotates toward the object.
 * SwipeUpdate converts two-finger pinches into m_CameraDistance changes.
 */
using UnityEngine;

public class CameraItem : CameraBase {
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
		
		// One touch or none ends a pinch, so the next two-finger frame starts a fresh baseline.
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

        if (UtilMath.GetCalcUpper(targetPos, g_FiledManager.GetWorldCenter(), g_FiledManager.IsFiledCenterDisable(), ref up, ref direction) == false) {       //!< 法線と壁方向が取得できなかったら
            return;
		}

		direction = -direction;
		
		// The goal is stored in g_TargetPosition, which the Slerp below reads and
		// CheckMoveComplete compares against.
		SetTargetPosition(targetPos + direction * g_DefCameraDistance + up * g_CameraHeight);
		
		pos = Vector3.Slerp(pos, g_TargetPosition, speed);
		

		direction = targetPos - pos;
		SetTargetDirection(direction);
		rot = Quaternion.LookRotation(direction, up);
		// The rotation target changes each frame as the camera moves, so qua follows a moving aim
		// rather than a fixed one.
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
                float ratio = length / m_SwipeLength;
                  // Clamped to 4..12: from 11.8, a ratio of 1.5 would give 12.3, which is cut back
                  // to 12.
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
