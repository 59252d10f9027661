/*
 * Follow camera that computes a goal behind and above the target from UtilMath.GetCalcUpper's
 * vectors. It then clamps the goal's x between two offsets and its z to a minimum, all measured
 * from the field center given by the field manager that sGameManager.GetFiledManager returns.
 * Update(pos, qua) eases the pose toward the clamped goal and turns it to face the target, and
 * SwipeUpdate tracks a two-finger pinch.
 */
using UnityEngine;

public class CameraCaveFloor : CameraBase {
	public float			g_TargetHeight = 3.0f;		//!< 対象のオフセット高さ
	public float			g_DefCameraDistance = 5.5f;	//!< デフォルトでのカメラ距離
	public float			g_CameraHeight = 1.0f;		//!< カメラ高さ
	public float			g_CameraSpeed = 0.1f;		//!< カメラスピード値 0.0fで追従無し
	public float			g_CameraNearX = -13.0f;		//!< カメラの接近
	public float			g_CameraFarX = -13.0f;		//!< カメラの離脱
	public float			g_CameraNearZ = -13.0f;		//!< カメラの接近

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
		Vector3 origin = Vector3.zero;
		Vector3 up = Vector3.up;
		Vector3 direction = Vector3.forward;
		Vector3 cameraPos = Vector3.zero;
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
		
		cameraPos = targetPos + direction * g_DefCameraDistance + up * g_CameraHeight;

		sFiledManager filedManager = sGameManager.GetFiledManager();
		if( filedManager != null ){
			// Without a field manager the origin stays at world zero, so the offsets act as
			// absolute coordinates.
			origin = filedManager.GetCenterPos();
		}

		// カメラが所定より奥にいったら固定
		if( cameraPos.x < origin.x + g_CameraNearX ){
			cameraPos.x = origin.x + g_CameraNearX;
		}
		if( cameraPos.x > origin.x + g_CameraFarX ){
			cameraPos.x = origin.x + g_CameraFarX;
		}

		// This is only a lower bound on z: with an origin z of 0 and the default, a z of -20
		// becomes -13.
		if( cameraPos.z < origin.z + g_CameraNearZ ){
			cameraPos.z = origin.z + g_CameraNearZ;
		}

		SetTargetPosition(cameraPos);
		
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
                float ratio = length / m_SwipeLength;
                  m_CameraDistance += ratio * 1.0f - 1.0f;
                // Example: a baseline gap of 300 px and a current gap of 150 px give a ratio of
                // 0.5, which takes 0.5 off, and the value stays within 4..12.
                if (m_CameraDistance < 4.0f) {
                    m_CameraDistance = 4.0f;
                } else if (m_CameraDistance > 12.0f) {
                    m_CameraDistance = 12.0f;
                }
            }

            m_IsTouch = true;
        }
    }
}
