/*
 * A follow camera that eases toward a point behind and above its target, with the x coordinate
 * kept inside a band around the field centre. The manager calls Update each frame; it ends a pinch
 * when fewer than two fingers are down and calls Apply with a per-frame speed. Apply computes the
 * goal position, moves the referenced position toward it with Slerp, and turns the referenced
 * rotation toward the target with Lerp. SwipeUpdate tracks a two-finger pinch.
 */
using UnityEngine;

public class CameraPlayer : CameraBase {

	//--------------------------------------------------------------
	//	PARAM
	//--------------------------------------------------------------
	public float		g_TargetHeight			= 3.0f;
	public float		g_DefCameraDistance		= 5.5f;
	
	public float		g_CameraHeight			= 1.0f;
	public float		g_CameraSpeed			= 0.1f;

	public float		g_CameraNearX			= -46.0f;
	public float		g_CameraFarX			= 46.0f;

	//	スワイプ用
	private bool 		m_IsTouch				= false;
	/// <summary>
	/// Finger spacing recorded when a pinch starts; every later frame compares the current spacing
	/// against it.
	/// </summary>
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

    /* メイン更新 */
    public override void Update(ref Vector3 pos, ref Quaternion qua) {
		//	ズーム解除
		m_CameraDistance = g_DefCameraDistance;

		//	スワイプタッチおわり
		if(Input.touchCount <= 1){ 
			m_IsTouch = false;
		}
		
		float speed;
		// Worked example: at 60 fps with the default 0.1, speed is about 0.0017, so each frame
		// covers a small fraction of the remaining gap.
		speed = g_CameraSpeed * Time.deltaTime;
		
		Apply(ref pos, ref qua, speed);
    }

	/* メイン更新2 */
	public override void LateUpdate()  {
	}

	/* カメラ計算 */
	public override void Apply(ref Vector3 pos, ref Quaternion qua, float speed){
		Vector3		vCenterPos		= Vector3.zero;

		Vector3 	vCameraUpper	= Vector3.up;
		Vector3 	vCameraForward	= Vector3.forward;

		Vector3		pos_forward		= Vector3.zero;
		Vector3		targetPosition	= Vector3.zero;
		Quaternion 	quaTarget		= Quaternion.identity;

		// Without a target, pos and qua are returned unchanged.
		if (null == g_TargetObject){
			return;
		}

		//	ふたつの座標からカメラの方向を決定
		targetPosition = g_TargetObject.transform.position + g_TargetObject.transform.up * g_TargetHeight;

		//	ターゲットとなるものから計算に必要な情報を取得
		if(UtilMath.GetCalcUpper(targetPosition, g_FiledManager.GetWorldCenter(), g_FiledManager.IsFiledCenterDisable(), ref vCameraUpper, ref vCameraForward) == false){
			// If GetCalcUpper fails, the camera holds its current pose for this frame.
			return;
		}
		
		// Negated so that the camera sits behind the target rather than in front of it.
		vCameraForward = - vCameraForward;
		
		//	ターゲットをもとにカメラの位置決定
		Vector3		cameraPosition	= targetPosition + vCameraForward * g_DefCameraDistance + vCameraUpper * g_CameraHeight;

		// Without a field manager the band is centred on x = 0.
		sFiledManager 	p_filed = sGameManager.GetFiledManager();	//フィールドマネージャー
		if(p_filed != null){
			vCenterPos = p_filed.GetCenterPos();
		}

		// Worked example: with the centre at x = 10 and a goal x of 60, the goal is clamped to 10
		// + 46 = 56.
		if(cameraPosition.x < vCenterPos.x + g_CameraNearX){
			cameraPosition.x = vCenterPos.x + g_CameraNearX;
		}
		if(cameraPosition.x > vCenterPos.x + g_CameraFarX){
			cameraPosition.x = vCenterPos.x + g_CameraFarX;
		}

		SetTargetPosition(cameraPosition);

		//	カメラ位置変更
		pos = Vector3.Slerp(pos, g_TargetPosition, speed);

		//	視線の方向決定
		pos_forward = targetPosition - pos;
		
		// The look direction is taken from the eased position, not the goal, so the view stays on
		// the target while the camera is still moving.
		SetTargetDirection(pos_forward);

		//	視線の計算
		quaTarget = Quaternion.LookRotation(pos_forward, vCameraUpper);
		qua = Quaternion.Lerp(qua, quaTarget, speed);
	}

	//--------------------------------------------------------------
	//	SWIPE MOVE FUNC
	//--------------------------------------------------------------
	//	スワイプ用更新
	public override void SwipeUpdate(){
		//	ズーム移動
		if(Input.touchCount == 2){               // two fingers are touching the screent
			// Worked example: a pinch that opens from 160 to 200 pixels gives a scale of 1.25,
			// adding 0.25 that frame. The result is clamped to 4–12, and Update resets the pinch
			// once fewer than two fingers touch.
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
			m_IsTouch = true;
		} 
	}


}
