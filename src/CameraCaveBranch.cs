/*
 * Follow camera that computes a goal behind and above its target from the up vector and direction
 * filled in by UtilMath.GetCalcUpper, keeps the goal's z at or above g_CameraNearZ, and on each
 * Update(pos, qua) eases the passed pose toward that goal while turning it to face the target.
 * SwipeUpdate turns a two-finger pinch into changes of m_CameraDistance.
 */
using UnityEngine;

public class CameraCaveBranch : CameraBase {
	public float			g_TargetHeight = 3.0f;		//!< 対象のオフセット高さ
	public float			g_DefCameraDistance = 5.5f;	//!< デフォルトでのカメラ距離
	public float			g_CameraHeight = 1.0f;		//!< カメラ高さ
	public float			g_CameraSpeed = 0.1f;		//!< カメラスピード値 0.0fで追従無し
    public float            g_CameraNearZ = -13.0f;     //!< カメラの接近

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
		
		// Example with the defaults: target point (0,3,0), up (0,1,0) and negated direction
		// (0,0,-1) give (0,4,-5.5).
		cameraPos = targetPos + direction * g_DefCameraDistance + up * g_CameraHeight;

        // With the default -13, a computed z of -15 becomes -13; x and y are left as they are.
        if (cameraPos.z < g_CameraNearZ) {          //!< カメラが所定より奥にいったら
            cameraPos.z = g_CameraNearZ;             //!< 固定する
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
                // The first two-finger frame stores the finger gap as the baseline, and it stays
                // fixed for the rest of the pinch.
                m_SwipeLength = length;
            }
            else
            {
                float ratio = length / m_SwipeLength;
                  // Adds ratio minus 1 per frame: a baseline of 200 px and a gap of 300 px add
                  // 0.5, and the result is clamped to 4..12.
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
