/*
 * Holds one CameraBase chosen by mode and feeds it a shared position and rotation. Each
 * LateUpdate, unless paused or with no camera, the active camera eases that pose and the result is
 * written to the main camera. Apply instead snaps the pose with speed 1. The pose persists across
 * SetMode calls, so a new camera starts easing from where the previous one left off.
 */
using UnityEngine;

public class sCameraManager : MonoBehaviour {
	private bool		m_Pause			= false;
	//	主に使う方
	private CameraBase	m_NowCamera;
	
    public enum	MODE : int {    //	カメラタイプ
		NONE = -1,
		PLAYER = 0,
		FISHING,
        FISH_AREA,
        FISH,
        CAVE_BRANCH,
        CAVE_FLOOR,
		FOSSIL,
		SAMON_DINOSAUR,
		CAVE_ENTRANCE,
		ITEM,
        NUM
    };

	/// <summary>
	/// Starts as NONE with no camera, so LateUpdate and Apply do nothing until SetMode succeeds.
	/// </summary>
	MODE			m_Mode = MODE.NONE;

	// MEMBER
	Vector3			m_Position 					= Vector3.zero;
	Quaternion		m_Quaternion				= Quaternion.identity;

	public void SetActive(bool active){
		// Deactivating the object also stops this component's LateUpdate, freezing the main camera
		// where it is.
		gameObject.active = active;
	}
	
	/* ポーズ */
	public void SetPause(bool pause){
		m_Pause = pause;
	}
	
    /* メイン更新 */
    void Update (){
    }

    /* メイン更新2 */
    void LateUpdate () {
		// While paused, the main camera keeps its last position and rotation.
		if(m_Pause){
			return;
		}

		if (null == m_NowCamera){
			return;
		}
		//	カメラ位置更新
		m_NowCamera.Update(ref m_Position, ref m_Quaternion);
		
		//	カメラ設定
		Camera.mainCamera.transform.position = m_Position;
		Camera.mainCamera.transform.rotation = m_Quaternion;
    }

	/* カメラ位置変更 */
	public void Apply(){
		if (null == m_NowCamera){
			return;
		}
		
		//	カメラ位置更新
		m_NowCamera.Apply(ref m_Position, ref m_Quaternion, 1.0f);
		
		//	カメラ設定
		Camera.mainCamera.transform.position = m_Position;
		Camera.mainCamera.transform.rotation = m_Quaternion;
	}

	/* カメラの動作モード設定 */
	public void SetMode(MODE mode, GameObject obj){
		m_Mode = mode;

		// NONE and NUM have no case, so they keep the previous camera. GetComponent returns null
		// when the component is absent, and then no target is set.
		switch(m_Mode){
			case MODE.PLAYER:		m_NowCamera	= GetComponent<CameraPlayer>();			break;
			case MODE.FISHING:		m_NowCamera	= GetComponent<CameraFishing>();		break;
			case MODE.FISH_AREA:	m_NowCamera	= GetComponent<CameraFishArea>();		break;
			case MODE.FISH:			m_NowCamera = GetComponent<CameraFish>();			break;
			case MODE.CAVE_BRANCH:	m_NowCamera	= GetComponent<CameraCaveBranch>();		break;
			case MODE.CAVE_FLOOR:	m_NowCamera	= GetComponent<CameraCaveFloor>();		break;
			case MODE.FOSSIL:		m_NowCamera	= GetComponent<CameraFossil>();			break;
			case MODE.SAMON_DINOSAUR:m_NowCamera = GetComponent<CameraSamonDinosaur>();	break;
			case MODE.CAVE_ENTRANCE:m_NowCamera = GetComponent<CameraCaveEntrance>();	break;
			case MODE.ITEM:			m_NowCamera = GetComponent<CameraItem>();			break;
		}

		if (m_NowCamera != null){
			//	ターゲットをセットする
			m_NowCamera.SetTargetObject(obj);
		}
	}

	public bool CheckMoveComplete(){
		// With no camera nothing moves, so the move is complete.
		if (null == m_NowCamera){
			return true;
		}
		// Passes the current pose and the main camera's forward direction, with a tolerance of 0.1
		// for each, to the active camera's own check.
		return m_NowCamera.CheckMoveComplete(m_Position, 0.1f, Camera.mainCamera.transform.forward, 0.1f);
	}
}
