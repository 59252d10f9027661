/*
 * Puts a fossil or precious-metal texture on this object's "obj_k_001" child. Initialize loads the
 * texture from Resources by id through FossilLoad or PreciousLoad and sets it as the child's main
 * texture. Release clears that texture and the stored reference.
 */
using UnityEngine;

public class sFossilObject : MonoBehaviour
{
	/// <summary>
	/// The last loaded texture is kept between Initialize calls. When both ids are NONE, the
	/// earlier texture is applied again, or null on a new object.
	/// </summary>
	private Texture2D m_Texture;

	public bool Initialize(FossilParam.TEX_ID fossilID, PreciousMetalsParam.ID preciousID)
	{
		// The log shows the texture from before this call, since loading happens below.
		if (!Property.release)
		{
			Debug.Log(string.Concat(new object[]
			{
				"sFossilObject Initialize id ",
				fossilID,
				" m_Texture ",
				this.m_Texture
			}));
		}
		Transform trans = null;
		if (fossilID != FossilParam.TEX_ID.NONE)
		{
			this.m_Texture = this.FossilLoad(fossilID);
		}
		// This check runs after the fossil one, so a precious id other than NONE replaces any
		// fossil texture.
		if (preciousID != PreciousMetalsParam.ID.NONE)
		{
			this.m_Texture = this.PreciousLoad(preciousID);
		}
		// FindChild matches this name among direct children only.
		trans = base.transform.FindChild("obj_k_001");
		// Both checks only log, and only in non-release builds. A missing texture is still
		// assigned as null when the child exists.
		if (!Property.release)
		{
			if (this.m_Texture == null)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"sFossilObject m_Texture Error ",
					fossilID,
					" ",
					this.m_Texture
				}));
			}
			if (trans == null)
			{
				Debug.LogError(string.Concat(new object[]
				{
					"sFossilObject trans Error ",
					preciousID,
					" ",
					trans
				}));
			}
		}
		if (trans != null)
		{
			// Reading renderer.material gives this renderer its own material instance, so other
			// objects sharing the material keep their texture.
			trans.renderer.material.mainTexture = this.m_Texture;
		}
		// Returns true even when the texture or the child was not found.
		return true;
	}

	public bool Release()
	{
		Transform trans = null;
		trans = base.transform.FindChild("obj_k_001");
		// Precondition: the obj_k_001 child exists.
		trans.renderer.material.mainTexture = null;
		// Only the reference is dropped; the loaded asset is not unloaded here.
		this.m_Texture = null;
		return true;
	}

	/// <summary>
	/// Each known id maps to one texture path; an unlisted id returns null.
	/// </summary>
	private Texture2D FossilLoad(FossilParam.TEX_ID id)
	{
		Texture2D texture2D = null;
		// Every branch is a separate if rather than else-if, so all of them are tested, but at
		// most one id matches. In listing order the ids map to k_001_01 through k_012_01.
		if (id == FossilParam.TEX_ID.TREX_HEAD)
		{
			// Resources.Load gives null when nothing is found at the path, and the cast lets that
			// null through.
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_001_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.COMMON_BONE1)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_002_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.COMMON_BONE2)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_003_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.COMMON_BONE3)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_004_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.COMMON_BONE4)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_005_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.COMMON_BONE5)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_006_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.COMMON_BONE6)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_007_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.TRICERATPOS_HEAD)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_008_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.STEGOSAURUS_HEAD)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_009_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.PTERANODON_HEAD)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_010_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.PTERANODON_WING1)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_011_01", typeof(Texture2D));
		}
		if (id == FossilParam.TEX_ID.PTERANODON_WING2)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Bone/k_012_01", typeof(Texture2D));
		}
		return texture2D;
	}

	private Texture2D PreciousLoad(PreciousMetalsParam.ID id)
	{
		// Ore ids load from the Ore folder and plain gem ids from the Jewel folder, with the same
		// numeric suffix per gem: ORE_RUBY gives o_001_04 and RUBY gives j_001_04. An unlisted id,
		// NONE included, returns null.
		Texture2D texture2D = null;
		if (id == PreciousMetalsParam.ID.ORE_AQUA_MARINE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_01", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_AMETHYST)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_02", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_EMERALD)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_03", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_RUBY)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_04", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_SAPHIRE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_05", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_OPAL)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_06", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_DIAMOND)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_07", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_SILVER)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_08", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_GOLD)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_09", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_JADE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_10", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_TURQUOISE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_11", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.ORE_TOPAZ)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Ore/o_001_12", typeof(Texture2D));
		}
		// From here on, ids without the ORE_ prefix read from the Jewel folder.
		if (id == PreciousMetalsParam.ID.AQUA_MARINE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_01", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.AMETHYST)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_02", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.EMERALD)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_03", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.RUBY)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_04", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.SAPHIRE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_05", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.OPAL)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_06", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.DIAMOND)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_07", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.SILVER)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_08", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.GOLD)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_09", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.JADE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_10", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.TURQUOISE)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_11", typeof(Texture2D));
		}
		if (id == PreciousMetalsParam.ID.TOPAZ)
		{
			texture2D = (Texture2D)Resources.Load("Model/Excavation/Jewel/j_001_12", typeof(Texture2D));
		}
		return texture2D;
	}

	private void Update()
	{
	}
}
