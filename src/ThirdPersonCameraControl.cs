using UnityEngine;

/// <summary>
/// Orbits the camera behind this object's facing. Height is eased by SmoothDamp, and a two-finger
/// pinch changes distance within 4..12.
/// </summary>
public class ThirdPersonCameraControl : MonoBehaviour {
	
	public Transform	cameraTransform;
	
	private Transform	_target;
	
	// カメラステータス
	public float		distance			= 7.0f;		//	角度での距離
	public float 		height 				= 3.0f;		//	角度での高さ
	public float		centerHeight		= 1.0f;		//  ベースの高さ
	public float		headHeight			= 3.0f;		//	ヘッドの高さ
	
	public float		angularSmoothLag 	= 0.3f;		//	水平移動 0に近づくほど停止時間は伸びる
	public float		angularMaxSpeed 	= 15.0f;	//	水平最大速度 0に近づくほど最大速度は遅くなる
	
	public float		heightSmoothLag 	= 0.3f;		//	垂直移動 0に近づくほど停止時間は伸びる
	
	public float 		snapSmoothLag 		= 0.2f;		//	回転移動 0に近づくほど停止時間は伸びる
	public float 		snapMaxSpeed 		= 720.0f;	//	回転最大速度 0に近づくほど最大速度は遅くなる
	public float 		clampHeadPositionScreenSpace = 0.75f;	//	画面上部に球の中心がいった時変更する比率
	public float 		lockCameraTimeout 	= 0.2f;		//	次の視線までの間隔
	
	
	//	それぞれの高さを保存しておくためのパラメータ
	private Vector3 	headOffset			= Vector3.zero;
	private Vector3 	centerOffset		= Vector3.zero;
	
	private float 		heightVelocity		= 0.0f;		//	垂直移動量保存
	private float 		angleVelocity		= 0.0f;		//	カメラ回転速度
	
	private float		targetHeight		= 100.0f;
	
	//	スワイプ用
	private bool 		m_IsTouch			= false;
	private float 		m_SwipeLength;
	
	
	
	// Use this for initialization
	void Awake () 
	{
		//カメラが見つからない or null場合それ以降の処理をやめる
		if (!cameraTransform && Camera.main)
			cameraTransform = Camera.main.transform;
		if (!cameraTransform)
		{
			Debug.Log("Please assign a camera to the ThirdPersonCamera script.");
			enabled = false;
			return;
		}
		
		_target = transform;
		
		CameraApply();
		
		//	カメラ位置を初期化
		Cut (_target, centerOffset);
	}
	
	// 高さを設定
	void CameraApply(){
		// カメラ初期位置に持ってくるヘッド位置を決定
		centerOffset = Vector3.zero;
		centerOffset.y = centerHeight;
		
		headOffset = centerOffset;
		headOffset.y += headHeight;
	}
	
	void DebugDrawStuff (){
		Debug.DrawLine (_target.position, _target.position + headOffset);
	}
	
	/// <summary>
	/// Both angles are wrapped to 0..360 first, and the result is the shorter arc between them:
	/// 350 and 10 give 20.
	/// </summary>
	float AngleDistance (float a, float b){
		a = Mathf.Repeat (a, 360);
		b = Mathf.Repeat (b, 360);
		
		return Mathf.Abs (Mathf.DeltaAngle (a, b));
	}
	
	void Apply (Transform dummyTarget, Vector3 dummyCenter){
		// ダミー役のゲームオブジェクトは対応しない
		
		//	変数を初期化
		Vector3 	targetCenter	= _target.position + centerOffset;
		Vector3 	targetHead		= _target.position + headOffset;
		
		//	ターゲット取得
		
		float		originalTargetAngle	= _target.eulerAngles.y;
		float		currentAngle		= cameraTransform.eulerAngles.y;
		
		float		targetAngle			= originalTargetAngle;
		
		//	角度差補正
		if (AngleDistance (currentAngle, targetAngle) > 160) {
			// When the camera's yaw is more than 160 degrees from the target's, it aims at the
			// opposite heading instead of swinging round.
			targetAngle += 180;
		}
		
		//	角度を加算
		currentAngle = Mathf.SmoothDampAngle (currentAngle, targetAngle, ref angleVelocity, angularSmoothLag, angularMaxSpeed);
		
		//	ターゲットの高さを設定
		targetHeight = targetCenter.y + height;
		
		//	ターゲットと高さに合わせて横移動をさせる
		float		currentHeight	= cameraTransform.position.y;
		currentHeight = Mathf.SmoothDamp (currentHeight, targetHeight, ref heightVelocity, heightSmoothLag);
		
		Quaternion	currentRotation = Quaternion.Euler (0, currentAngle, 0);
		
		//	ポジションの調整
		cameraTransform.position = targetCenter;
		cameraTransform.position += currentRotation * Vector3.back * distance;
		
		//	カメラの高さを決める
		Vector3		camPos			= cameraTransform.position;
		camPos.y			= currentHeight;
		cameraTransform.position	= camPos;
		//	カメラの回転
		SetUpRotation (targetCenter, targetHead);
	}
	
	/// <summary>
	/// Each frame the offsets are set again and Apply eases the camera once with the normal lags;
	/// Cut snaps it into place only in Awake.
	/// </summary>
	void LateUpdate(){
		//	スワイプ
		Swipe();
		
		//	カメラの高さを設定
		CameraApply();
		
		//	カメラ適用
		Apply(transform, Vector3.zero);
	}
	
	void Cut (Transform dummyTarget, Vector3 dummyCenter){
		//	ディレイを保存
		float oldHeightSmoothLag = heightSmoothLag;
		float oldSnapMaxSpeed = snapMaxSpeed;
		float oldSnapSmooth = snapSmoothLag;
		
		//ディレイを0にする
		snapMaxSpeed = 10000;
		// Near-zero lag lets SmoothDamp reach the goal height in a single call. The saved values
		// are restored afterwards so later calls smooth again.
		snapSmoothLag = 0.001f;
		heightSmoothLag = 0.001f;
		
		//カメラを適用
		Apply (transform, Vector3.zero);
		
		//待ち時間を戻す
		heightSmoothLag = oldHeightSmoothLag;
		snapMaxSpeed = oldSnapMaxSpeed;
		snapSmoothLag = oldSnapSmooth;
	}
	
	void SetUpRotation (Vector3 centerPos, Vector3 headPos){
		Vector3		cameraPos		= cameraTransform.position;
		Vector3		offsetToCenter	= centerPos - cameraPos;
		
		// Generate base rotation only around y-axis
		Quaternion	yRotation		= Quaternion.LookRotation (new Vector3 (offsetToCenter.x, 0, offsetToCenter.z));
		
		// Base pitch down is atan(height / distance): 3 over 7 is about 23 degrees.
		Vector3		relativeOffset	= Vector3.forward * distance + Vector3.down * height;
		cameraTransform.rotation	= yRotation * Quaternion.LookRotation (relativeOffset);
		
		//	画面下から上に向かってRayを飛ばす
		Ray			centerRay		= cameraTransform.camera.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 1));
		Ray			topRay			= cameraTransform.camera.ViewportPointToRay (new Vector3 (0.5f, clampHeadPositionScreenSpace, 1));
		
		//	ターゲットの指し示す位置を計算
		Vector3		centerRayPos	= centerRay.GetPoint (distance);
		Vector3		topRayPos		= topRay.GetPoint (distance);
		
		//	差分確認
		float		centerToTopAngle		= Vector3.Angle (centerRay.direction, topRay.direction);
		
		//	上昇距離計算
		float		heightToAngle			= centerToTopAngle / (centerRayPos.y - topRayPos.y);
		float		extraLookAngle			= heightToAngle * (centerRayPos.y - centerPos.y);
		// Only the part of extraLookAngle beyond the angle between the centre ray and the 0.75 ray
		// becomes extra pitch.
		if (extraLookAngle < centerToTopAngle) {
			extraLookAngle = 0;
		} else {
			extraLookAngle = extraLookAngle - centerToTopAngle;
			cameraTransform.rotation *= Quaternion.Euler (-extraLookAngle, 0, 0);
		}	
	}
	
	//	カメラのオフセットを取得
	Vector3 GetCenterOffset(){
		return centerOffset;
	}
	
	void Swipe(){
		//ピンチ操作
		if (Input.touchCount  == 2){              // two fingers are touching the screent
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
				distance += scale * 1.0f - 1.0f;
				
				//	距離を一定に
				if(distance < 4.0f ){
					distance = 4.0f;
				}
				if(distance > 12.0f){
					distance = 12.0f;
				}
			}
			m_IsTouch = true;
			
		} else {
			// Any touch count other than two ends the pinch, so the next two-finger frame records
			// a new starting spread.
			m_IsTouch = false;
		}
	}
}
