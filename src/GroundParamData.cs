using UnityEngine;

	[System.Serializable]
	/// 地面のパラメータクラス
	public class GroundParam {
		/// <summary>
		/// Three stage levels; the three entries of Exp and DurablePoint follow this count.
		/// </summary>
		public const int StageCount = 3;	// !< ステージレベルの数

		/// 地面ID
		public enum ID {
			SOFT_GROUND_LV01 = 0,								// 採掘
			HARD_GROUND_LV01,
			ROCK_LV01,
			SAND_LV01,
			HARD_SAND_LV01,
			SAND_ROCK_LV01,
			RIVER_SAND_LV01,
			GRAVEL_GROUND_LV01,
			MOSSY_ROCK_LV01,
			GRASS_ROCK_LV01,
			GRASS_GROUND_LV01,
			MIXTURE_ROCK_LV01,
			FINE_STONE_LV01,
			MIXTURE_BIG_STONE_LV01,
			HARD_ROCK_LV01,
			SOFT_GROUND_LV02,								// 採掘
			HARD_GROUND_LV02,
			ROCK_LV02,
			SAND_LV02,
			HARD_SAND_LV02,
			SAND_ROCK_LV02,
			RIVER_SAND_LV02,
			GRAVEL_GROUND_LV02,
			MOSSY_ROCK_LV02,
			GRASS_ROCK_LV02,
			GRASS_GROUND_LV02,
			MIXTURE_ROCK_LV02,
			FINE_STONE_LV02,
			MIXTURE_BIG_STONE_LV02,
			HARD_ROCK_LV02,
			SOFT_GROUND_LV03,								// 採掘
			HARD_GROUND_LV03,
			ROCK_LV03,
			SAND_LV03,
			HARD_SAND_LV03,
			SAND_ROCK_LV03,
			RIVER_SAND_LV03,
			GRAVEL_GROUND_LV03,
			MOSSY_ROCK_LV03,
			GRASS_ROCK_LV03,
			GRASS_GROUND_LV03,
			MIXTURE_ROCK_LV03,
			FINE_STONE_LV03,
			MIXTURE_BIG_STONE_LV03,
			HARD_ROCK_LV03,
			/// <summary>
			/// The fishing ids start at 45, after the three digging stages, and have no matching
			/// KIND entry.
			/// </summary>
			A_LV04,											// 釣り
			B_LV04,
			C_LV04,
			D_LV04,
			E_LV04,
			F_LV04,
			G_LV04,
			H_LV04,
			I_LV04,
			NUM
		}

		// 大別
		public enum KIND {
			/// <summary>
			/// NONE is -1 so that the first real kind is 0, matching the digging ids of stage one.
			/// </summary>
			NONE = -1,
			SOFT_GROUND = 0,
			HARD_GROUND,
			ROCK,
			SAND,
			HARD_SAND,
			SAND_ROCK,
			RIVER_SAND,
			GRAVEL_GROUND,
			MOSSY_ROCK,
			GRASS_ROCK,
			GRASS_GROUND,
			MIXTURE_ROCK,
			FINE_STONE,
			MIXTURE_BIG_STONE,
			HARD_ROCK,
			NUM
		}

		// サウンド種類
		public enum SOUND_KIND {
			SOFT,
			WOOD = SOFT,	// 木
			NORMAL,
			HARD,
			NUM
		}

		public string Name;	// !< 地面名

		/// <summary>
		/// Zero is SOFT_GROUND, not NONE.
		/// </summary>
		public KIND		Kind = 0;	// !< 地面種
		public SOUND_KIND WoodRod;	// !< 木槌のサウンド
		public SOUND_KIND Shovel;	// !< ショベルのサウンド
		public SOUND_KIND PickAx;	// !< ツルハシのサウンド
		public int	MaxDurablePoint	= 100;	// !< 耐久値
		public int DeffencePoint = 10;		// !< 防御力
		public int HungryPoint	= 1;		// !< 空腹ポイント
		/// <summary>
		/// One value per stage, indexed 0 to StageCount - 1.
		/// </summary>
		public int[]	Exp			= new int[StageCount];		// !< 経験値
		public int[]	DurablePoint = new int[StageCount];		// !< 耐久値
	};

	[System.Serializable]
	/// 魚のパラメータクラス
	public class FishParam {
		/// <summary>
		/// NONE is -1, so NUM equals the number of real areas.
		/// </summary>
		public enum AREA {
			NONE = -1,
			RIVER,
			SEA,
			LAKE,
			NUM,
		}

		// レアリティ
		public enum RARITY {
			LEVEL_1,
			LEVEL_2,
			LEVEL_3,
			LEVEL_4,
			LEVEL_5,
			NUM,
		}

		// 大きさの種類
		public enum SIZE_KIND{
			SMALL,
			MEDIUM,
			BIG,
			NUM,
		}


		public string	Name;			// !< 魚名
		public string[] Names;			// !< 魚の表示名
		public string[] Descriptions;			// !< 魚の説明
		
		public int	SizeMin;			// !< 最小サイズ
		public int	SizeMax;			// !< 最大サイズ
		public float SizeScale = 1.0f;  // !< 3Dオブジェクトの時の大きさ
		public	AREA Area;			    // !< 登場する箇所
		public	RARITY Rarity;		    // !< レアリティ
		public	SIZE_KIND SizeKind;		// !< サイズの種類
		/// <summary>
		/// Relative weight rather than a percent; the sum over entries is not checked here.
		/// </summary>
		public	int Per;				// !< 出現比率
		public	int AppearanceLevel;	// !< 出現階
		public  int Stomach;            // !< 魚が寄ってくる際の腹を減らす数値
		public  int Exp;                // !< 釣った時に得られる経験値
		public	Texture2D		Texture;		    // !< 魚の画像
	}

	[System.Serializable]
	/// 化石のパラメータクラス
	public class FossilParam {
		/// 化石ID
		public enum ID {
			TREX_0_HEAD = 0,	// (T-REX)
			TREX_0_BODY,		// (T-REX)
			TREX_0_TAIL,		// (T-REX)
			TREX_0_ARM_R,		// (T-REX)
			TREX_0_ARM_L,		// (T-REX)
			TREX_0_LEG_R,		// (T-REX)
			TREX_0_LEG_L,		// (T-REX)
			TREX_1_HEAD,		// (T-REX)
			TREX_1_BODY,		// (T-REX)
			TREX_1_TAIL,		// (T-REX)
			TREX_1_ARM_R,		// (T-REX)
			TREX_1_ARM_L,		// (T-REX)
			TREX_1_LEG_R,		// (T-REX)
			TREX_1_LEG_L,		// (T-REX)
			TREX_2_HEAD,		// (T-REX)
			TREX_2_BODY,		// (T-REX)
			TREX_2_TAIL,		// (T-REX)
			TREX_2_ARM_R,		// (T-REX)
			TREX_2_ARM_L,		// (T-REX)
			TREX_2_LEG_R,		// (T-REX)
			TREX_2_LEG_L,		// (T-REX)
			TREX_3_HEAD,		// (T-REX)
			TREX_3_BODY,		// (T-REX)
			TREX_3_TAIL,		// (T-REX)
			TREX_3_ARM_R,		// (T-REX)
			TREX_3_ARM_L,		// (T-REX)
			TREX_3_LEG_R,		// (T-REX)
			TREX_3_LEG_L,		// (T-REX)
			TRICERATPOS_0_HEAD,		// (TRICERATPOS)
			TRICERATPOS_0_BODY,		// (TRICERATPOS)
			TRICERATPOS_0_TAIL,		// (TRICERATPOS)
			TRICERATPOS_0_ARM_R,		// (TRICERATPOS)
			TRICERATPOS_0_ARM_L,		// (TRICERATPOS)
			TRICERATPOS_0_LEG_R,		// (TRICERATPOS)
			TRICERATPOS_0_LEG_L,		// (TRICERATPOS)
			TRICERATPOS_1_HEAD,		// (TRICERATPOS)
			TRICERATPOS_1_BODY,		// (TRICERATPOS)
			TRICERATPOS_1_TAIL,		// (TRICERATPOS)
			TRICERATPOS_1_ARM_R,		// (TRICERATPOS)
			TRICERATPOS_1_ARM_L,		// (TRICERATPOS)
			TRICERATPOS_1_LEG_R,		// (TRICERATPOS)
			TRICERATPOS_1_LEG_L,		// (TRICERATPOS)
			TRICERATPOS_2_HEAD,		// (TRICERATPOS)
			TRICERATPOS_2_BODY,		// (TRICERATPOS)
			TRICERATPOS_2_TAIL,		// (TRICERATPOS)
			TRICERATPOS_2_ARM_R,		// (TRICERATPOS)
			TRICERATPOS_2_ARM_L,		// (TRICERATPOS)
			TRICERATPOS_2_LEG_R,		// (TRICERATPOS)
			TRICERATPOS_2_LEG_L,		// (TRICERATPOS)
			TRICERATPOS_3_HEAD,		// (TRICERATPOS)
			TRICERATPOS_3_BODY,		// (TRICERATPOS)
			TRICERATPOS_3_TAIL,		// (TRICERATPOS)
			TRICERATPOS_3_ARM_R,		// (TRICERATPOS)
			TRICERATPOS_3_ARM_L,		// (TRICERATPOS)
			TRICERATPOS_3_LEG_R,		// (TRICERATPOS)
			TRICERATPOS_3_LEG_L,		// (TRICERATPOS)
			APATOSAURUS_0_HEAD,		// (APATOSAURUS)
			APATOSAURUS_0_BODY,		// (APATOSAURUS)
			APATOSAURUS_0_TAIL,		// (APATOSAURUS)
			APATOSAURUS_0_ARM_R,		// (APATOSAURUS)
			APATOSAURUS_0_ARM_L,		// (APATOSAURUS)
			APATOSAURUS_0_LEG_R,		// (APATOSAURUS)
			APATOSAURUS_0_LEG_L,		// (APATOSAURUS)
			APATOSAURUS_1_HEAD,		// (APATOSAURUS)
			APATOSAURUS_1_BODY,		// (APATOSAURUS)
			APATOSAURUS_1_TAIL,		// (APATOSAURUS)
			APATOSAURUS_1_ARM_R,		// (APATOSAURUS)
			APATOSAURUS_1_ARM_L,		// (APATOSAURUS)
			APATOSAURUS_1_LEG_R,		// (APATOSAURUS)
			APATOSAURUS_1_LEG_L,		// (APATOSAURUS)
			APATOSAURUS_2_HEAD,		// (APATOSAURUS)
			APATOSAURUS_2_BODY,		// (APATOSAURUS)
			APATOSAURUS_2_TAIL,		// (APATOSAURUS)
			APATOSAURUS_2_ARM_R,		// (APATOSAURUS)
			APATOSAURUS_2_ARM_L,		// (APATOSAURUS)
			APATOSAURUS_2_LEG_R,		// (APATOSAURUS)
			APATOSAURUS_2_LEG_L,		// (APATOSAURUS)
			APATOSAURUS_3_HEAD,		// (APATOSAURUS)
			APATOSAURUS_3_BODY,		// (APATOSAURUS)
			APATOSAURUS_3_TAIL,		// (APATOSAURUS)
			APATOSAURUS_3_ARM_R,		// (APATOSAURUS)
			APATOSAURUS_3_ARM_L,		// (APATOSAURUS)
			APATOSAURUS_3_LEG_R,		// (APATOSAURUS)
			APATOSAURUS_3_LEG_L,		// (APATOSAURUS)
			STEGOSAURUS_0_HEAD,		// (STEGOSAURUS)
			STEGOSAURUS_0_BODY,		// (STEGOSAURUS)
			STEGOSAURUS_0_TAIL,		// (STEGOSAURUS)
			STEGOSAURUS_0_ARM_R,		// (STEGOSAURUS)
			STEGOSAURUS_0_ARM_L,		// (STEGOSAURUS)
			STEGOSAURUS_0_LEG_R,		// (STEGOSAURUS)
			STEGOSAURUS_0_LEG_L,		// (STEGOSAURUS)
			STEGOSAURUS_1_HEAD,		// (STEGOSAURUS)
			STEGOSAURUS_1_BODY,		// (STEGOSAURUS)
			STEGOSAURUS_1_TAIL,		// (STEGOSAURUS)
			STEGOSAURUS_1_ARM_R,		// (STEGOSAURUS)
			STEGOSAURUS_1_ARM_L,		// (STEGOSAURUS)
			STEGOSAURUS_1_LEG_R,		// (STEGOSAURUS)
			STEGOSAURUS_1_LEG_L,		// (STEGOSAURUS)
			STEGOSAURUS_2_HEAD,		// (STEGOSAURUS)
			STEGOSAURUS_2_BODY,		// (STEGOSAURUS)
			STEGOSAURUS_2_TAIL,		// (STEGOSAURUS)
			STEGOSAURUS_2_ARM_R,		// (STEGOSAURUS)
			STEGOSAURUS_2_ARM_L,		// (STEGOSAURUS)
			STEGOSAURUS_2_LEG_R,		// (STEGOSAURUS)
			STEGOSAURUS_2_LEG_L,		// (STEGOSAURUS)
			/// <summary>
			/// Pteranodon and the fossil set after the T-Rex sets have fewer numbered sets than
			/// T-Rex, so the ids past T-Rex do not follow a 28-per-kind step.
			/// </summary>
			PTERANODON_0_HEAD,		// (PTERANODON)
			PTERANODON_0_BODY,		// (PTERANODON)
			PTERANODON_0_TAIL,		// (PTERANODON)
			PTERANODON_0_ARM_R,		// (PTERANODON)
			PTERANODON_0_ARM_L,		// (PTERANODON)
			PTERANODON_0_LEG_R,		// (PTERANODON)
			PTERANODON_0_LEG_L,		// (PTERANODON)
			PTERANODON_1_HEAD,		// (PTERANODON)
			PTERANODON_1_BODY,		// (PTERANODON)
			PTERANODON_1_TAIL,		// (PTERANODON)
			PTERANODON_1_ARM_R,		// (PTERANODON)
			PTERANODON_1_ARM_L,		// (PTERANODON)
			PTERANODON_1_LEG_R,		// (PTERANODON)
			PTERANODON_1_LEG_L,		// (PTERANODON)
			PTERANODON_2_HEAD,		// (PTERANODON)
			PTERANODON_2_BODY,		// (PTERANODON)
			PTERANODON_2_TAIL,		// (PTERANODON)
			PTERANODON_2_ARM_R,		// (PTERANODON)
			PTERANODON_2_ARM_L,		// (PTERANODON)
			PTERANODON_2_LEG_R,		// (PTERANODON)
			PTERANODON_2_LEG_L,		// (PTERANODON)
			NUM,
			MAX = NUM
		}

		public enum TEX_ID {
			/// <summary>
			/// NONE is -1 so that TREX_HEAD is texture 0.
			/// </summary>
			NONE = -1,
			TREX_HEAD = 0,
			COMMON_BONE1,
			COMMON_BONE2,
			COMMON_BONE3,
			COMMON_BONE4,
			COMMON_BONE5,
			COMMON_BONE6,
			TRICERATPOS_HEAD,
			STEGOSAURUS_HEAD,
			PTERANODON_HEAD,
			PTERANODON_WING1,
			PTERANODON_WING2,
			NUM
		}

		public string	Name;				// !< 化石名

		/// <summary>
		/// Four display names by default; the inspector data may replace the array.
		/// </summary>
		public string[] Names = new string[ 4 ];			// !< 化石表示名

		public ID		Id;			        // !< 化石ID
		public TEX_ID	TexID;			    // !< テクスチャID

		public	Texture2D		Texture;		    // !< 化石の画像
	}

	[System.Serializable]
	/// 恐竜のパラメータクラス
	public class DinosaurParam {
		/// 恐竜ID
		public enum ID {
			/// <summary>
			/// NONE is -1 so that the first dinosaur is 0 and NUM counts only real entries.
			/// </summary>
			NONE = -1,

			DINOSAUR_TREX_0 = 0,
			DINOSAUR_TREX_1,
			DINOSAUR_TREX_2,
			DINOSAUR_TREX_3,
			DINOSAUR_TRICERATOPS_0,
			DINOSAUR_TRICERATOPS_1,
			DINOSAUR_TRICERATOPS_2,
			DINOSAUR_TRICERATOPS_3,
			DINOSAUR_APATOSAURUS_0,
			DINOSAUR_APATOSAURUS_1,
			DINOSAUR_APATOSAURUS_2,
			DINOSAUR_APATOSAURUS_3,
			DINOSAUR_STEGOSAURUS_0,
			DINOSAUR_STEGOSAURUS_1,
			DINOSAUR_STEGOSAURUS_2,
			DINOSAUR_PTERANODON_0,
			DINOSAUR_PTERANODON_1,
			DINOSAUR_PTERANODON_2,

			NUM,
			MAX = NUM
		}

		// 大別
		public enum KIND {
			TREX = 0,
			TRICERATOPS,
			APATOSAURUS,
			STEGOSAURUS,
			PTERANODON,
			NUM
		}

		/// <summary>
		/// Each dinosaur needs this many fossils, one per part in FossilParam.ID order; FossilId is
		/// expected to hold this many ids.
		/// </summary>
		public const int	FossilNum	= 7;						    // !< 必要な化石の数
		public const int	SlotMax		= 3;						    // !< 恐竜の最大数
		public const int	SLOT_MAX	= SlotMax;

		public string	Name;			    // !< 恐竜の名前

		public string[] Names;			// !< 恐竜の名前
		public string[] Descriptions;			    // !< 文章
		
		public KIND		Kind;	// !< 恐竜種
		public ID		Id;				    // !< 恐竜種別

		/// <summary>
		/// Not checked against FossilNum here.
		/// </summary>
		public FossilParam.ID[] FossilId;						    // !< 恐竜用化石
		public	Vector3	SamonOffset;		    // !< 召還位置オフセット(ブランコマップ用)
		public	Vector3	SamonScale;			    // !< 召還位置拡大率(ブランコマップ用)
		/// <summary>
		/// Defaults to one nutritional drink when the inspector leaves it unset.
		/// </summary>
		public ItemParam.KIND PresentId = ItemParam.KIND.NUTRITIONAL_DRINK;   // !< プレゼントアイテム
		public	int	PresentValue = 1;				    // !< プレゼントアイテムの得られる量
		public	Texture2D	Texture;		    // !< 恐竜の画像
	}

	[System.Serializable]
	/// 昆虫のパラメータクラス
	public class InsectParam {
		/// 昆虫ID
		public enum ID {
			BEETLE_GOLDEN = 0,	// コガネムシ
			STAG_BEETLE,		// クワガタ
			DRAGON_FLY,			// トンボ
			SWALLOW_BUTTERFLY,	// アゲハチョウ
			LADY_BUG,			// テントウムシ
			STAG_BEETLE_GOLDEN,	// ゴールデンクワガタ
			GOLAIUS_BUTTERFLY,	// チョウ
			HERACLES_BEETLE,	// カブトムシ
			TARANTULA,
			HIRATA_BEETLE,
			STICK_INSECT,		// ナナフシ
			BEETLE,				// 昆虫
			BEE,				// 昆虫
			STAG_BEETLE_SAW,	// クワガタ
			JEWEL_BEETLE,
			OORULI_BUTTERFLY,	// オオルリカミキリ
			MANTIS,				// カマキリ
			ITO_DRAGON_FLY,		// トンボ
			PAPER_CUT_INSECT,	// 虫っぽい紙切り
			ROBUST_CICADA,
			CABBAGE_WHITE,		// シロチョウ
			HIGURASI,			// セミ
			HONEY_BEE,			// はちみつ配布虫
			KANABUN,			// カナブン
			NUM
		}

		// 大別
		public enum KIND {
			I001 = 0,
			I002,
			I003,
			I004,
			I005,
			I006,
			I007,
			I008,
			I009,
			NUM
		}

		public string	Name;	// !< 昆虫名

		public string[] Names;			// !< 昆虫名
		public string[] Descriptions;			// !< 昆虫の説明

		public KIND		Kind;	// !< 昆虫種
		public ID		Id;			// !< 昆虫ID
		public int		Size;		// !< サイズ
		public int		Rarity;		// !< レアリティ

		public int		Per;			// !< 捕獲比率
		public int		Experience;		// !< 捕獲した際の経験値
		public int		SellPrice;		// !< 昆虫の売却金額

		public	GameObject	Model;		// !< 昆虫のモデル
		public	string TextureName;		// !< 昆虫の画像名
		public	Texture2D	Texture;		// !< 昆虫の画像
	}

	[System.Serializable]
	/// 装備のパラメータクラス
	public class EquipmentParam {
		/// 装備種
		public enum KIND {
			FISHING_ROD,	// 釣竿
			WOOD_ROD,	// 木槌
			SHOVEL,			// シャベル
			PICK_AX,			// ツルハシ
			DRILL,			// ドリル
			NUM
		}

		public enum ID {
			/// <summary>
			/// NONE is -1, so FISHING_ROD is 0 in both ID and KIND, but from SHOVEL_HIGH on the two
			/// enums no longer line up.
			/// </summary>
			NONE = -1,
			FISHING_ROD,
			WOOD_ROD,
			SHOVEL_LOW,
			SHOVEL_HIGH,
			PICKAX_LOW,
			PICKAX_HIGH,
			DRILL,
			NUM,
			EQMAX = NUM
		}

		public enum DURABLERATE {
			NONE = -1,
			/// <summary>
			/// Listed from best to worst, so a smaller value means a better rate.
			/// </summary>
			INFINITY,	// ∞
			A_PLUS,		// A+
			A,			// A
			B,			// B
			C,			// C
			D,			// D
			E,			// E
			F,			// F
			G,			// G
			NUM
        }

		public enum POWERRATE {
			NONE = -1,
			R0,
			R0H,
			R1,
			R1H,
			R2,
			R2H,
			R3,
			NUM
        }

		public string	Name;	// !< 工具名

		public string[] Names;			// !< 工具名
		public string[] Descriptions;			// !< 工具の説明

		public KIND		Kind;	// !< 装備種

		public int		DurablePoint;			// !< 耐久値
		public int		AttackPoint;			// !< アタック値
		/// <summary>
		/// Stored as text, not as a DURABLERATE value.
		/// </summary>
		public string	DurableRate;			// !< 耐久値の変化率
		/// <summary>
		/// The rates run from R0 up to R3 with half steps between.
		/// </summary>
		public POWERRATE PowerRate;			// !< 単位面積あたりに加えられる力　（ツルハシ・シャベル・木槌・釣竿の順）
		public int		Price;			// !< お金

		public SellItemParam.KIND	SellItemKind;			// !< 売り物として使用する際のパラメータ

		public	Texture2D	Texture;		// !< 工具の画像
	}

	[System.Serializable]
	/// 貴金属のパラメータクラス
	public class PreciousMetalsParam {
		/// 貴金属ID
		public enum ID {
			/// <summary>
			/// NONE is -1; the twelve ORE_ ids come first, then the twelve gems in the same order,
			/// so a gem id is its ore id plus 12, e.g. ORE_RUBY 3 to RUBY 15.
			/// </summary>
			NONE = -1
			,ORE_AQUA_MARINE
			,ORE_AMETHYST
			,ORE_EMERALD
			,ORE_RUBY
			,ORE_SAPHIRE
			,ORE_OPAL
			,ORE_DIAMOND
			,ORE_SILVER
			,ORE_GOLD
			,ORE_JADE
			,ORE_TURQUOISE
			,ORE_TOPAZ
			
			,AQUA_MARINE
			,AMETHYST
			,EMERALD
			,RUBY
			,SAPHIRE
			,OPAL
			,DIAMOND
			,SILVER
			,GOLD
			,JADE
			,TURQUOISE
			,TOPAZ
			,NUM
			,MAX = NUM
		}

		public enum KIND {
			ORE,
			GEM,
			NUM
		}

		public string	Name;	// !< 貴金属名

		public string[]	Names;			// !< 貴金属名
		public string[] Descriptions;			// !< 貴金属の説明

		public ID	TexID;				// !< テクスチャIDの変換
		/// <summary>
		/// Another id of this same enum.
		/// </summary>
		public ID		Union;			// !< 結合先のID

		public KIND		Kind;	// !< 貴金属種

		public Texture2D Texture;		// !< 貴金属の画像
	}

	// レベルデータ用
	[System.Serializable]
	public class LevelParam {
		public int Exp;				// !< 出来るようになる経験値
		public int HungryPoint;		// !< 空腹力

		/// <summary>
		/// Not serialized, being private; it starts at 0 on each load until SetNextExp is called.
		/// </summary>
		int m_NextExp;				// !< 次の経験値
		
		//! 次の経験値を設定する
		public void SetNextExp( int point ) {
			m_NextExp = point;
		}

		//! 次の経験値を取得する
		public int GetNextExp() {
			return m_NextExp;
		}
	}

	[System.Serializable]
	//! アイテムが持つパラメータ
	public class ItemParam{
		public enum KIND
		{
			/// <summary>
			/// NONE is -1 so that WOOD_ROD is 0; these values do not line up with
			/// EquipmentParam.ID.
			/// </summary>
			NONE = -1,
			WOOD_ROD,
			SHOVEL_LOW,
			SHOVEL_HIGH,
			PICK_AX_LOW,
			PICK_AX_HIGH,
			DRILL,
            FISHING_FLOAT,
			FISHING_ROD,
            NUTRITIONAL_DRINK,
            HONEY,
			SCATTER,
			NUM
		}

		public string	Name;	// !< アイテム名

		public string[]	Names;			// !< アイテム名
		public string[] Descriptions;			// !< アイテムの説明
		public int		HitPoint;		// !< ヒットポイント
		public int		AttackPoint;	// !< アタックポイント
		public KIND		Kind;	// !< アイテム種
		public Texture2D	Texture;		// !< アイテムの画像
	}

	[System.Serializable]
	//! 売り物が持つパラメータ
	public class SellItemParam{
		public enum KIND
		{
			SHOVEL_LOW=0,
			SHOVEL_HIGH,
			PICK_AX_LOW,
			PICK_AX_HIGH,
			DRILL,
			NUTRITIONAL_DRINK_1,
			NUTRITIONAL_DRINK_5,
			NUTRITIONAL_DRINK_12,
			HONEY_1,
			HONEY_5,
			HONEY_10,
			SCATTERS_FOODS_1,
			SCATTERS_FOODS_5,
			SCATTERS_FOODS_10,
			REMOVE_ADMOB,
			NUM,
		}

		public enum SELLGROUPE
		{
			WEAPON = 0,
			ITEM_THREE,
			ITEM_ONCE,
			NUM,
		}

		public string Name;  // !< 売り物名

		public string[] Headers;
		public string[] Names;			// !< 売り物名
		public string[] Descriptions;			// !< 売り物の説明
		public KIND Kind;	// !< 売り物種
		public ItemParam.KIND ItemParamKind;
        public SELLGROUPE Groupe;   // !< 表示する場所
        /// <summary>
        /// Price in coins.
        /// </summary>
        public int CoinPrice;
		public int RMPrice; // !< ショップ金額
		public Texture2D Texture;		// !< アイテムの画像
	}
