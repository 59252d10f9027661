using UnityEngine;

/// <summary>
/// ミニマップデータ
/// </summary>
public class GUIMiniMap : MonoBehaviour 
{
	/// <summary>
	/// くまのさくちゃんアイコン
	/// </summary>
	public GameObject IconKuma;
	/// <summary>
	/// 恐竜アイコン(最大所持数分)
	/// </summary>
	public GameObject[] IconDino = new GameObject[DinosaurParam.SlotMax];
	/// <summary>
	/// マップの背景
	/// </summary>
	private UIButton MapBg;
	
	/// <summary>
	/// ポーズフラグ
	/// </summary>
	private bool m_Pause;
	
	//! シングルトン
	public static GUIMiniMap sInstance;

	/// <summary>
	/// ポーズセット
	/// </summary>
	/// <param name='state'>
	/// State.
	/// </param>
	public void SetPause(bool state)
	{
		m_Pause = state;
	}
	
	/// <summary>
	/// くまアイコンのアクティブセット
	/// </summary>
	public void CheckActiveKumaIcon()
	{
		IconKuma.SetActiveRecursively(GUIController.GetKumaObj() != null);
	}

	/// <summary>
	/// 恐竜アイコンのアクティブ一括処理
	/// </summary>
	public void CheckActiveDinoIconAll()
	{
		for (int i = 0; i < IconDino.Length; i++) {
			CheckActiveDinoIcon(i);
		}
	}
	
	/// <summary>
	/// 恐竜アイコンのアクティブセット
	/// </summary>
	/// <param name='slot'>
	/// Slot.
	/// </param>
	public void CheckActiveDinoIcon(int slot)
	{
		IconDino[slot].SetActiveRecursively(GUIController.GetDinoObj(slot) != null);
	}
	
	/// <summary>
	/// ワールド座標系からミニマップ座標系への変換
	/// </summary>
	/// <returns>
	/// The minimap position.
	/// </returns>
	/// <param name='target'>
	/// Target.
	/// </param>
	public Vector3 WorldToMiniMapPos(Vector3 target)
	{
		Vector3 bgPos = MapBg.gameObject.transform.position;
		// World x and z map to minimap x and y at one tenth scale, offset by half the background
		// size, e.g. world x 100 with width 40 gives bg.x + 10 + 20.
		return new Vector3(target.x / 10f + bgPos.x + MapBg.width / 2f,
							target.z / 10f + bgPos.y + MapBg.height / 2f,
							bgPos.z
							);
	}
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start () 
	{
		// MapBg is looked up by name; without an object called "MapBg" later position updates
		// fail.
		sInstance = this;
		//! マップ背景取得
		MapBg = GameObject.Find("MapBg").GetComponent<UIButton>();
		
		//! くまのさくちゃんアイコンのアクティブセット
		CheckActiveKumaIcon();
		for (int i = 0; i < IconDino.Length; i++) {
			//! 恐竜アイコンのアクティブセット
			CheckActiveDinoIcon(i);
		}
		
		m_Pause = false;
    }
	
	/// <summary>
	/// フレーム更新処理
	/// </summary>
	void Update () 
	{
		// Paused minimap neither reacts to set flags nor moves icons.
		if (m_Pause) {
			return;
		}
		
		//! くまのさくちゃんアイコンセットフラグオン
		if (GUIController.IsSetKumaObj()) {
			// The flag is cleared before refreshing so the icon visibility is rebuilt once per
			// change.
			GUIController.SetKumaObjSw(false);
			CheckActiveKumaIcon();
		}

		//! くまのさくちゃんアイコンの座標更新
		if (GUIController.GetKumaObj()) {
			Vector3 pos = WorldToMiniMapPos(GUIController.GetKumaObj().transform.position);
			// Icons are pulled toward the camera, the bear by 1 and companions by 0.5, so the bear
			// draws above them and both above the background.
			pos.z = pos.z - 1.0f;
			IconKuma.gameObject.transform.position = pos;
		}
		
		//! 恐竜アイコン
		for (int i = 0; i < IconDino.Length; i++) {
			//! 恐竜アイコンセットフラグオン
			if (GUIController.IsSetDinoObj(i)) {
				GUIController.SetDinoObjSw(i, false);
				CheckActiveDinoIcon(i);
			}
			//! 恐竜アイコンの座標更新
			if (GUIController.GetDinoObj(i)) {
				Vector3 pos = WorldToMiniMapPos(GUIController.GetDinoObj(i).transform.position);
				pos.z -= 0.5f;
				IconDino[i].gameObject.transform.position = pos;
			}
		}
	}
}
