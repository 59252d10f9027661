/*
 * The same follow camera as the player camera, without the x clamp. The manager calls Update,
 * which ends a pinch when fewer than two fingers are down and calls Apply with a per-frame speed.
 * Apply places the goal behind and above the target using the directions from GetCalcUpper, eases
 * the position toward it with Slerp, and turns the rotation toward the target with Lerp.
 */
using UnityEngine;

public class CameraSamonDinosaur : CameraBase {
	
	//--------------------------------------------------------------
	//	PARAM
	//--------------------------------------------------------------
	public float		g_TargetHeight			= 3.0f;
	public float		g_DefCameraDistance		= 5.5f;
	
	public float		g_CameraHeight			= 1.0f;
	public float		g_CameraSpeed			= 0.1f;
	
	// スワイプ用
	private bool 		m_IsTouch				= false;
	private float 		m_SwipeLength			= 8;
	private float		m_CameraDistance		= 5.5f;
	
	//--------------------------------------------------------------
	//	FUNC
	//--------------------------------------------------------------
	// 初期化
	public override void Start()  {
		Initialize();
		
		m_CameraDistance = g_DefCameraDistance;
	}
	
	public override void Update()  {
	}
	
	// メイン更新
	public override void Update(ref Vector3 pos, ref Quaternion qua) {
		//	ズーム解除
		m_CameraDistance = g_DefCameraDistance;
		
		//	スワイプタッチおわり
		if(Input.touchCount <= 1){ 
			m_IsTouch = false;
		}
		float speed;
		// The step scales with frame time, so the easing is a fraction of the remaining distance
		// each frame, not a fixed distance.
		speed = g_CameraSpeed * Time.deltaTime;
		
		Apply(ref pos, ref qua, speed);
	}
	
	// メイン更新2
	public override void LateUpdate()  {
	}
	
	// カメラ計算
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed){
		Vector3 	vCameraUpper	= Vector3.up;
		Vector3 	vCameraForward	= Vector3.forward;
		
		Vector3		pos_forward		= Vector3.zero;
		Vector3		targetPosition	= Vector3.zero;
		Quaternion 	quaTarget		= Quaternion.identity;
		
		// Without a target, pos and qua keep their values.
		if (null == g_TargetObject){
			return;
		}
		
		//	ふたつの座標からカメラの方向を決定
		targetPosition = g_TargetObject.transform.position + g_TargetObject.transform.up * g_TargetHeight;
		
		//	ターゲットとなるものから計算に必要な情報を取得
		if(UtilMath.GetCalcUpper(targetPosition, g_FiledManager.GetWorldCenter(), g_FiledManager.IsFiledCenterDisable(), ref vCameraUpper, ref vCameraForward) == false){
			// If no directions can be computed, the pose is left as it is for this frame.
			return;
		}
		
		// Flipped so that the goal lies behind the target.
		vCameraForward = - vCameraForward;
		
		//	ターゲットをもとにカメラの位置決定
		SetTargetPosition(targetPosition + vCameraForward * g_DefCameraDistance + vCameraUpper * g_CameraHeight);
		
		//	カメラ位置変更
		pos = Vector3.Slerp(pos, g_TargetPosition, speed);
		
		//	視線の方向決定
		pos_forward = targetPosition - pos;
		
		// Measured from the eased position, so the camera keeps facing the target while it is
		// still catching up.
		SetTargetDirection(pos_forward);
		
		//	視線の計算
		quaTarget = Quaternion.LookRotation(pos_forward, vCameraUpper);
		// Rotation uses the same step as position, so both converge at the same rate.
		qua = Quaternion.Lerp(qua, quaTarget, speed);
	}
	
	//--------------------------------------------------------------
	//	SWIPE MOVE FUNC
	//--------------------------------------------------------------
	//	スワイプ用更新
	public override void SwipeUpdate(){
		//	ズーム移動
		if(Input.touchCount == 2){               // two fingers are touching the screent
			// Two fingers: the first frame stores the spacing, and later frames add current
			// spacing divided by start spacing, minus 1. For example, 200 over 160 adds 0.25,
			// clamped to 4–12.
			Touch	touch	= Input.GetTouch(0);
			Vector2 pos0	= touch.position;
			Vector2 pos1	= Input.GetTouch(1).position;
			float	length	= (pos0-pos1).magnitude;
			
			if(m_IsTouch == false){
				//初めてタッチされた時
				m_SwipeLength = length;
			} else {
				//スワイプ処理
				float scale = length / m_SwipeLength;
				
				m_CameraDistance += scale * 1.0f - 1.0f;
				
				//	距離を一定に
				if(m_CameraDistance < 4.0f ){
					m_CameraDistance = 4.0f;
				}
				if(m_CameraDistance > 12.0f){
					m_CameraDistance = 12.0f;
				}
			}
			// Update clears this flag when one finger or none is down, so the next pinch records a
			// fresh start spacing.
			m_IsTouch = true;
		} 
	}
	
}
