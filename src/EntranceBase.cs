using UnityEngine;

// 画面として利用する関所クラス.
public class EntranceBase : MonoBehaviour {
	
	// メンバ変数.
	public string m_WarpName = string.Empty;
	public bool m_Pause = false;
	public float m_Distance = 1.5f;

	public sFiledManager.FILED_KIND m_FiledKind = new sFiledManager.FILED_KIND (); // シーン名
	public sFiledManager.BRANCH_NUMBER m_BranchNumber = sFiledManager.BRANCH_NUMBER.NONE;
	public int m_CaveNumber = -1;

	public float m_PlayerYAngle = 0.0f;
	
	// Use this for initialization. 
	public virtual void Start () {
		
	}

	// Update is called once per frame
	public virtual void Update () {
		
	}

	// ポージング.
	public void SetPause(bool pause) {
		m_Pause = pause;
	}
	
	// ヒット判定.
	public bool CheckHit(Vector3 pos) {
		
		// ポージング判定.
		if (m_Pause) return false;
		
		// ゲームオブジェクトの判定.
		if (!gameObject.active) return false;
		
		// ポイントチェック.
		float dis = Vector3.Distance (pos , transform.position);
		if (dis > m_Distance) return false;
		
		return true;
	}
}
