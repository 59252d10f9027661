/*
 * Models one excavation block and its digging. ExcavationParam holds the block's saved state:
 * cave, ground, buried item, and durability and experience for three parts. sExcavationObject's
 * Initialize looks up the ground, loads its texture, registers up to 20 sBlockObject pieces found
 * under obj_N children, copies the parameters in, and hides pieces of parts already at zero.
 * AddDurablePoint spreads damage over the three parts in order and grants the item before the
 * final hit. It then frees the newly broken pieces with physics through BreakBlock. DataSave
 * writes the parameters back through Data.
 */
using UnityEngine;

[System.Serializable]
public class ExcavationParam
{
		public enum ITEM_KIND
		{
				/// <summary>
				/// NONE marks a block with no item; NUM is a count sentinel.
				/// </summary>
				NONE = -1,
				FOSSIL,
				ORE,
				NUM
		}

		public int CaveNumber;
		public int GroundIndex;
		public GroundParam.ID GroundID;
		public GroundParam.KIND GroundKind;
		public int ExperiencePoint;
		public ITEM_KIND ItemKind;
		public int ItemNumber;
		/// <summary>
		/// Each array has one slot per part, so part indices run 0 to 2.
		/// </summary>
		public int[] PartsDurablePoint = new int[3];
		public int[] PartsDurablePointMax = new int[3];
		public int[] PartsExperiencePoint = new int[3];
		public int[] PartsExperiencePointMax = new int[3];

		/// <summary>
		/// Copies element by element into this object's own arrays, so later damage never changes
		/// prm's arrays; prm's arrays need at least 3 elements.
		/// </summary>
		public void SetParam (ExcavationParam prm)
		{
				CaveNumber = prm.CaveNumber;
				GroundIndex = prm.GroundIndex;
				GroundKind = prm.GroundKind;
				GroundID = prm.GroundID;
				ExperiencePoint = prm.ExperiencePoint;
				ItemKind = prm.ItemKind;
				ItemNumber = prm.ItemNumber;

				for (int i = 0; i < 3; i++) {
						PartsDurablePoint [i] = prm.PartsDurablePoint [i];
						PartsDurablePointMax [i] = prm.PartsDurablePointMax [i];
						PartsExperiencePoint [i] = prm.PartsExperiencePoint [i];
						PartsExperiencePointMax [i] = prm.PartsExperiencePointMax [i];
				}
		}
	
		//ブロック壊せたかやね・・・
		public bool	CheckBreak ()
		{
				// Broken only when every part is at zero or below, e.g. {0, 0, 5} gives false.
				for (int i = 0; i < 3; i++) {
						if (PartsDurablePoint [i] > 0) {
								return false;
						}
						
				}
				return true;
		}

	
}

public class sExcavationObject : MonoBehaviour
{
		//公開変数#################################
		//壊れた時出すパーティクル
		public GameObject g_BreakParticle;
	
		//privete##################################
		private const int	ObjectMax = 20;
		private int	m_BlockCount;
		/// <summary>
		/// Next free slot in m_Object, which is also the number of registered pieces.
		/// </summary>
		private int	m_ObjectCount;
	
		private Texture2D	m_Texture;
		/// <summary>
		/// This component's own copy of the parameters, filled by Initialize and then changed by
		/// AddDurablePoint.
		/// </summary>
		private ExcavationParam	m_ExcavaParam = new ExcavationParam ();
		private sBlockObject[]	m_Object = new sBlockObject[ObjectMax];

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
	
	
		/*! 
*  @brief   ブロックを初期化
*  @date    2013.3.21
*  @param   prm 掘削パラメータ
*  @return  初期化できたか
*/
		public bool Initialize (ExcavationParam prm)
		{
		
				//	ブロックの座標を取得
				Vector3 pos = Vector3.zero;
		
				GroundParam groundPrm = ParamMan.Get ().GetGroundParam ((int)prm.GroundID);
				if (groundPrm == null) {
						return false;
				}

				//	ブロックのサムネを読み込む
				if (Load (groundPrm.Kind) == false) {
						return false;
				}


				// Pieces must be registered before SetTexture, which only reaches registered
				// slots; CheckBlock always returns true.
				if (CheckBlock () == false) {
						return false;
				}

				//	ブロックのサムネ設定
				SetTexture (m_Texture);

				// Copied after registration so that Apply can hide pieces of parts already at
				// zero, e.g. a block restored half dug.
				m_ExcavaParam.SetParam (prm);
				//	ブロックのグラフィックと当たり判定を反映
				Apply (true, ref pos);

				//必要アイテムのチェック
				CheckKeyItem ();
		
				return true;
		}
	
		//展開されたやつの後処理
		public void Release ()
		{

				SetTexture (null);
				m_Texture = null;
		}

		private bool Load (GroundParam.KIND kind)
		{
				// Rejects NONE, NUM and anything outside them.
				if ((kind <= GroundParam.KIND.NONE) || (kind >= GroundParam.KIND.NUM)) {
						return false;
				}

				switch (kind) {
				case GroundParam.KIND.SOFT_GROUND:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_00", typeof(Texture2D));
						break;
				case GroundParam.KIND.HARD_GROUND:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_01", typeof(Texture2D));
						break;
				case GroundParam.KIND.ROCK:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_02", typeof(Texture2D));
						break;
				case GroundParam.KIND.SAND:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_03", typeof(Texture2D));
						break;
				case GroundParam.KIND.HARD_SAND:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_04", typeof(Texture2D));
						break;
				case GroundParam.KIND.SAND_ROCK:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_05", typeof(Texture2D));
						break;
				case GroundParam.KIND.RIVER_SAND:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_06", typeof(Texture2D));
						break;
				case GroundParam.KIND.GRAVEL_GROUND:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_07", typeof(Texture2D));
						break;
				case GroundParam.KIND.MOSSY_ROCK:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_08", typeof(Texture2D));
						break;
				case GroundParam.KIND.GRASS_ROCK:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_09", typeof(Texture2D));
						break;
				case GroundParam.KIND.GRASS_GROUND:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_10", typeof(Texture2D));
						break;
				case GroundParam.KIND.MIXTURE_ROCK:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_11", typeof(Texture2D));
						break;
				case GroundParam.KIND.FINE_STONE:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_12", typeof(Texture2D));
						break;
				case GroundParam.KIND.MIXTURE_BIG_STONE:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_13", typeof(Texture2D));
						break;
				case GroundParam.KIND.HARD_ROCK:
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_14", typeof(Texture2D));
						break;
				// An unlisted kind leaves m_Texture as it was, so the fallback below applies when
				// it is still null.
				default:
					break;
				}
		
				if (m_Texture == null) {
						if (!Property.release) {
								Debug.LogError ("sExcavationObject Initialize Error");
						}
						// Falls back to the first soil texture; only if that also fails does Load
						// return false.
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/CaveBlock/soil_00", typeof(Texture2D));
				}
				if (m_Texture == null) {
						if (!Property.release) {
								Debug.LogError ("sExcavationObject Initialize Error");
						}
						return false;
				}
				return true;
		}

		public bool IsEnable ()
		{
				if (CheckComplete () == true) {
						return false;
				}
				return true;
		}
	
		private bool CheckBlock ()
		{
				string path = string.Empty;
				// Scans obj_0 to obj_19 and skips missing names without stopping, so obj_2 is
				// still found when obj_1 is absent.
				for (int i = 0; i < ObjectMax; i++) {
						sBlockObject blockObj = null;
				
						//	ブロックを取得
						path = "obj_" + i;
						Transform tr = this.transform.FindChild (path);
						if (tr) {
								blockObj = tr.gameObject.GetComponent<sBlockObject>();
								m_BlockCount++;
						}else {
								continue;
						}

						// A child with its own sBlockObject is registered as one piece; otherwise
						// the pieces found under its obj_0 to obj_2 are registered, tagged with the
						// child's index.
						if (blockObj) {
								Register (blockObj, i);
								continue;
						}

						// A child without its own sBlockObject is searched for pieces obj_0 to
						// obj_2; in non-release builds each missing one logs a warning.
						for (int j = 0; j < 3; j++) {
								Transform partsTr = tr.FindChild ("obj_" + j);
								if (partsTr) {
										blockObj = partsTr.gameObject.GetComponent<sBlockObject>();
								}else if (!Property.release){
										Debug.LogWarning ("sExcavationObject CheckBlock");		
								} 

								if (blockObj) {
										Register (blockObj, i);
								}
								// Reset so a piece found in an earlier pass is not registered
								// again when the next obj_j is missing.
								blockObj = null;
						}
				
				}

				return true;
		}
	
		private bool SetTexture (Texture2D tex)
		{			
				for (int i = 0; i < m_Object.Length; i++) {
						if (m_Object [i] == null) {
								continue;
						}
						m_Object [i].renderer.material.mainTexture = tex;
				}

				return true;
		}

		private bool Register (sBlockObject	obj, int blockIndex)
		{
				// After 20 registrations, further pieces are dropped with an error log; callers
				// ignore this result.
				if (m_ObjectCount >= ObjectMax) {
						if (!Property.release) {
								Debug.LogError ("Error sExcavationObject Awake");
						}
						return false;
				}
				if (!obj) {
						return false;
				}
				
				obj.SetParam (this, blockIndex);
				
				m_Object [m_ObjectCount] = obj;
				m_ObjectCount++;
				return true;
		}


		/*!
*  @brief   オブジェクトの取得状態を更新する
*  @date    2013.3.21
*  @param   force 全て強制的に消すか
*  @param   pos 破壊されたブロックのポジション
*  @return  処理が全て終了したか
*/
		private bool Apply (bool force, ref Vector3 pos)
		{
				return BreakBlock (force, ref pos);

		}

		public bool BreakBlock (bool force, ref Vector3 pos)
		{
				bool ret = false;
				for (int idx = 0; idx < ObjectMax; idx++) {
						sBlockObject obj = m_Object [idx];
						if (!obj) {
								continue;
						}
			
						// This value indexes the three-element durability array, so it has to be
						// 0, 1 or 2.
						int blockIdx = obj.GetBlockIndex ();
			
				
				
						// Pieces of a part that still has durability are left untouched.
						if (m_ExcavaParam.PartsDurablePoint [blockIdx] > 0) {
								continue;
						}
						
						if (force == true) {
								// A forced call simply deactivates the piece, with no physics, and
								// leaves pos unchanged.
								obj.gameObject.active = false;
								ret = true;
						} else if (obj.collider.enabled == true) {
								//	ブロックの取得(当たり判定をOff,物理演算を設定)
								obj.rigidbody.AddExplosionForce (100.0f, obj.transform.position, 500.0f);
								obj.rigidbody.constraints = RigidbodyConstraints.None;
								obj.collider.enabled = false;
						
								pos = obj.transform.position;
								ret = true;
						}
				}
		
				return ret;
		}
	
	
		public bool CheckComplete ()
		{
				// Same test as ExcavationParam.CheckBreak, applied to this object's copy.
				for (int i = 0; i < 3; i++) {
						if (m_ExcavaParam.PartsDurablePoint [i] > 0) {
								return false;
						}
				}
				return true;
		
		}

		public void DataSave ()
		{
				// Negative cave number or ground index means the parameters have no save slot.
				if (m_ExcavaParam.CaveNumber < 0 || m_ExcavaParam.GroundIndex < 0) {
						return;
				}
		
				Data.SetCaveParam (m_ExcavaParam.CaveNumber, m_ExcavaParam.GroundIndex, m_ExcavaParam);
		}

		//	//現在の耐久度を取得
		public int	GetDurablePoint ()
		{
				int durablePoint = 0;
				for (int i = 0; i < 3; i++) {
						durablePoint += m_ExcavaParam.PartsDurablePoint [i];
				}
				return durablePoint;
		}
	
		//	//最大の耐久度を取得
		public int	GetMaxDurablePoint ()
		{
				int durablePoint = 0;
				for (int i = 0; i < 3; i++) {
						durablePoint += m_ExcavaParam.PartsDurablePointMax [i];
				}
				return durablePoint;
		}
	
		//	//耐久度を減らす　@(totalExp : 壊れた部位の経験値を計算して渡してます)
		public bool AddDurablePoint (int point, ref int totalExp)
		{
				Vector3 pos = Vector3.zero;
				// Positive and negative inputs both count as damage, e.g. 5 and -5 both become -5.
				if (point > 0) {
						point = -point;
				}

			
				//	次で壊れる場合は、ブロック化石取得処理を予め行う
				if (GetDurablePoint () <= Mathf.Abs (point)) {
						if (m_ExcavaParam.ItemKind == ExcavationParam.ITEM_KIND.FOSSIL) {
								Data.AddFossilParts ((FossilParam.ID)m_ExcavaParam.ItemNumber);
						}
						if (m_ExcavaParam.ItemKind == ExcavationParam.ITEM_KIND.ORE) {
								Data.AddOre ((PreciousMetalsParam.ID)m_ExcavaParam.ItemNumber, 1);
						}
			
				}
			

				//	3つのパーツに点数を分ける
				for (int i = 0; i < 3; i++) {
						// Damage goes to parts in order; e.g. {3, 4, 0} hit by 5 empties part 0 (2
						// left) and leaves part 1 at 2. A part whose durability exactly equals the
						// remaining damage is emptied.
						if (m_ExcavaParam.PartsDurablePoint [i] > 0) {
								if (m_ExcavaParam.PartsDurablePoint [i] > Mathf.Abs (point)) {
										m_ExcavaParam.PartsDurablePoint [i] += point;
										point = 0;
								} else {
										point += m_ExcavaParam.PartsDurablePoint [i];
										m_ExcavaParam.PartsDurablePoint [i] = 0;
										// Adds the experience of each part this hit emptied to the
										// caller's running total.
										totalExp = totalExp + m_ExcavaParam.PartsExperiencePoint [i];

								}

						}
				}
		
				//	耐久度を反映
				if (Apply (false, ref pos)) {
						PlayBreakParticle (pos);
						SoundManager.PlaySE ("SE_59", 0.0f, SoundManager.g_VolumeSE, false);
				}
		

				//	完全に壊れたか判定
				if (m_ExcavaParam.CheckBreak () == true) {
						sTutorialManager	tutorialMan = sGameManager.GetTutorialManager ();
						if (tutorialMan != null) {
								tutorialMan.CheckCaveBlockBreak (m_ExcavaParam.GroundIndex);
						}
						return true;
				}

				return false;
		}

		//	//取得アイテムを通知する
		public bool CheckGetItem (ref ExcavationParam.ITEM_KIND itemKind, ref int itemNumber)
		{
				//	ブロックが壊れていない場合は通知しない
				if (m_ExcavaParam.CheckBreak () == false) {
						return false;
				}
		
				//	アイテムがない場合は通知しない
				if (m_ExcavaParam.ItemKind == ExcavationParam.ITEM_KIND.NONE) {
						return false;
				}
		
				itemKind = m_ExcavaParam.ItemKind;
				itemNumber = m_ExcavaParam.ItemNumber;
		
				return true;
		}

		//土の情報を取得
		public GroundParam GetGroundParam ()
		{
				// Looked up again on each call; Initialize has already checked that this ID
				// resolves.
				return ParamMan.Get ().GetGroundParam ((int)m_ExcavaParam.GroundID);
		}
	
		/*!
*  @brief   必須アイテムのチェック
*  @date    2012.11.22
*  @param   なし
*  @return  チェックに問題がないか
*/
		private bool CheckKeyItem ()
		{
				//ブロックが壊れていない場合はチェック不要
				if (CheckComplete () == false) {
						// Only blocks that were already broken when loaded are checked, since
						// their item should already be recorded in Data.
						return true;
				}
		
				//	取得アイテム存在判定
				//リストにない場合は、原因不明のブロックが残っている事になるため、エラー判定
				if (m_ExcavaParam.ItemKind == ExcavationParam.ITEM_KIND.FOSSIL) {
						// A broken block whose item is missing from Data only logs in non-release
						// builds; Initialize ignores the returned false.
						if (Data.GetFossilParts ((FossilParam.ID)m_ExcavaParam.ItemNumber) <= 0) {
								if (!Property.release) {
										Debug.LogError ("CheckKeyItem FOSSIL Error " + m_ExcavaParam.ItemNumber);
								}
								return false;
						}
				}
				if (m_ExcavaParam.ItemKind == ExcavationParam.ITEM_KIND.ORE) {
						if (Data.GetOreFlag ((PreciousMetalsParam.ID)m_ExcavaParam.ItemNumber) <= 0) {
								if (!Property.release) {
										Debug.LogError ("CheckKeyItem ORE Error " + m_ExcavaParam.ItemNumber);
								}
								return false;
						}
				}
		
				return true;
		}
	
	
		private void PlayBreakParticle (Vector3	pos)
		{
		
				// The particle is spawned at pos with no parent and is not destroyed here.
				GameObject breakParticle = (GameObject)Instantiate (g_BreakParticle);
				breakParticle.transform.position = pos;
		
		
		}
		
}
