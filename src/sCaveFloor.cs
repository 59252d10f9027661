/*
 * Builds a cave's floor scene from a cave number. Initialize reads the cave's parameters and finds
 * a floor root whose path depends on whether the cave is DARK. Under that root it finds the floor,
 * floor_coll and hole children, loads the cave's texture from Resources and puts it on them. It
 * then moves the object along X and spawns any assigned torch prefabs. Release clears those
 * textures and destroys the spawned torches. m_CaveTorchFlg must be set before GetFloorRoot and
 * GetTorchRoot run, because both branch on it.
 */
using UnityEngine;

public class sCaveFloor : MonoBehaviour
{
		public GameObject p_TorchLeft;
		public GameObject p_TorchRight;

		private Texture2D m_Texture;
		private Transform m_Hole;
		private Transform m_Filed;
		private Transform m_FiledColl;

		private CaveExcavationParam m_CaveExcavationPrm;
		/// <summary>
		/// Set true in Initialize only for DARK caves; it selects the per-room root in GetFloorRoot
		/// and enables the torch root lookup.
		/// </summary>
		private bool m_CaveTorchFlg;

		/// <summary>
		/// Instances created by Initialize and owned here; Release destroys them and nulls the
		/// references.
		/// </summary>
		private GameObject m_TorchLeft;
		private GameObject m_TorchRight;

		void Update ()
		{
		}

		// === 公開用メソッド ===
		public bool Initialize (int caveNumber)
		{
				// Fetched first because GetFloorRoot reads m_Kind and m_RoomNumber from these
				// parameters.
				m_CaveExcavationPrm = ParamMan.Get ().GetECaveParam (caveNumber);

				if (m_CaveExcavationPrm.m_Kind == CAVE_KIND.DARK) {
						m_CaveTorchFlg = true;

				}

				// A missing root fails before any texture is loaded or the object is moved.
				Transform topTr = GetFloorRoot ();
				if (topTr == null) {
						return false;
				}

				// SetTexture needs floor and hole to be found; floor_coll is optional.
				m_Filed = topTr.FindChild ("floor");
				m_FiledColl = topTr.FindChild ("floor_coll");
				m_Hole = topTr.FindChild ("hole");

				if (Load (caveNumber) == false) {
						return false;
				}

				// The collision floor is hidden, but SetTexture still gives it the texture.
				if (m_FiledColl != null && m_FiledColl.renderer != null) {
						m_FiledColl.renderer.enabled = false;
				}
				// Only DARK caves have a torch root; for others this is null and the non_walk step
				// is skipped.
				Transform torchTopTr = GetTorchRoot ();
				if (torchTopTr != null) {
						Transform walkTr = torchTopTr.FindChild ("non_walk");
						if (walkTr != null) {
								walkTr.renderer.enabled = false;
						}	
				}

				// World X is 250 + 50 per cave, e.g. cave 3 gives (400, 0, 0).
				this.gameObject.transform.position = new Vector3 (250.0f + caveNumber * 50.0f, 0.0f, 0.0f);
				// SetTexture's result is not checked, so if floor or hole is missing the texture
				// is not applied and Initialize still returns true.
				SetTexture (m_Texture);


				//ライトも入れとく
				if (p_TorchLeft != null) {
						// Instantiate with no parent keeps the prefab's own position and rotation;
						// torches are spawned for any cave kind whenever the prefab is assigned.
						m_TorchLeft = (GameObject)Instantiate (p_TorchLeft);
				}
				if (p_TorchRight != null) {
						m_TorchRight = (GameObject)Instantiate (p_TorchRight);
				}

				return true;
		}
	
		public void Release ()
		{
				// Clears the texture from the materials before dropping this component's own
				// reference to it.
				SetTexture (null);
				m_Texture = null;


				if (m_TorchLeft != null) {
						GameObject.Destroy (m_TorchLeft);
						m_TorchLeft = null;
				}
				if (m_TorchRight != null) {
						GameObject.Destroy (m_TorchRight);
						m_TorchRight = null;
				}

		}
		
		// === 秘匿メソッド ===
		private bool Load (int caveNumber)
		{
				// Valid range is 0 to GetCaveNum()-1; a number in range but above 17 matches no
				// branch and fails at the null check below.
				if ((caveNumber <= -1) || (caveNumber >= ParamMan.Get ().GetCaveNum ())) {
						return false;
				}
				
				// Caves 0-3 use the map_a set, 4-7 map_b, 8-11 map_c, 12-14 map_d and 15-17 map_e.
				if (caveNumber == 0) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_a_00_tex", typeof(Texture2D));
				}
				if (caveNumber == 1) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_a_01_tex", typeof(Texture2D));
				}
				if (caveNumber == 2) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_a_02_tex", typeof(Texture2D));
				}
				if (caveNumber == 3) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_a_03_tex", typeof(Texture2D));
				}
	
				if (caveNumber == 4) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_b_00_tex", typeof(Texture2D));
				}
				if (caveNumber == 5) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_b_01_tex", typeof(Texture2D));
				}
				if (caveNumber == 6) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_b_02_tex", typeof(Texture2D));
				}
				if (caveNumber == 7) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_b_03_tex", typeof(Texture2D));
				}
	
				if (caveNumber == 8) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_c_00_tex", typeof(Texture2D));
				}
				if (caveNumber == 9) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_c_01_tex", typeof(Texture2D));
				}
				if (caveNumber == 10) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_c_02_tex", typeof(Texture2D));
				}
				if (caveNumber == 11) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_c_03_tex", typeof(Texture2D));
				}
	
				if (caveNumber == 12) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_d_00_tex", typeof(Texture2D));
				}
				if (caveNumber == 13) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_d_01_tex", typeof(Texture2D));
				}
				if (caveNumber == 14) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_d_02_tex", typeof(Texture2D));
				}
				
				if (caveNumber == 15) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_e_00_tex", typeof(Texture2D));
				}
				if (caveNumber == 16) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_e_01_tex", typeof(Texture2D));
				}
				if (caveNumber == 17) {
						m_Texture = (Texture2D)Resources.Load ("Model/Cave/Texture/map_e_02_tex", typeof(Texture2D));
				}

				
				
				
				
				// Reached when Resources.Load finds nothing or no branch matched; the error is
				// logged only in non-release builds.
				if (m_Texture == null) {
						if (!Property.release) {
								Debug.LogError ("sCaveCeiling Initialize Error");
						}
						return false;
				}
				return true;
		}

		private bool SetTexture (Texture2D tex)
		{
				// Returns false without touching any renderer if floor or hole was not found.
				if ((m_Filed == null) || (m_Hole == null)) {
						return false;
				}
				// Reading renderer.material gives each renderer its own material instance, so
				// other objects sharing the material are unaffected.
				m_Filed.renderer.material.mainTexture = tex;
				if (m_FiledColl != null) {
						m_FiledColl.renderer.material.mainTexture = tex;
				}
				m_Hole.renderer.material.mainTexture = tex;
		
				return true;
		}

		//=================================
		private Transform GetFloorRoot ()
		{
				Transform topTr = null;
				// DARK caves look under map_a_0N/floor_loc, with N the room number; a room number
				// outside 0-3 leaves null and Initialize fails.
				if (m_CaveTorchFlg == true) {

						//名前が面倒なのでこんな感じだよ・・・
						if (m_CaveExcavationPrm.m_RoomNumber == 0) {
								topTr = this.gameObject.transform.FindChild ("map_a_00");
						}
						if (m_CaveExcavationPrm.m_RoomNumber == 1) {
								topTr = this.gameObject.transform.FindChild ("map_a_01");
						}
						if (m_CaveExcavationPrm.m_RoomNumber == 2) {
								topTr = this.gameObject.transform.FindChild ("map_a_02");
						}
						if (m_CaveExcavationPrm.m_RoomNumber == 3) {
								topTr = this.gameObject.transform.FindChild ("map_a_03");
						}


						
						if (topTr != null) {
								topTr = topTr.FindChild ("floor_loc");

						}
						
				} else {
						// Non-dark caves use floor_loc directly under this object.
						topTr = this.gameObject.transform.FindChild ("floor_loc");
				}
		
				return topTr;

		}

		private Transform GetTorchRoot ()
		{
				Transform topTr = null;
				if (m_CaveTorchFlg == true) {

						topTr = this.gameObject.transform.FindChild ("taimatsu");

				}

				return topTr;
		}


}
