/*
 * Holds the inspector-configured game data tables (audio clips, fish, fossil, dinosaur, insect,
 * equipment, precious metal, ground, item, level, cave and shop entries) plus tuning values for
 * fishing, spawning and distances. Other code reaches it through ParamMan.Get and reads entries
 * with the lookup methods, which take an array index and return null when it falls outside the
 * array. Awake runs a check over the cave entries when Property.release is false.
 */
using UnityEngine;

	[System.Serializable]
	public class sParameterManager : MonoBehaviour {
		/// <summary>
		/// Every public field here is serialized by Unity, so the initializers below are only
		/// defaults for new components; values saved in the scene replace them.
		/// </summary>
		public	GameObject	BGMSource;                      // BGMソース
		public	GameObject	SESource;                       // SEソース
        public GameObject ENVSource;                        // 環境音ソース
        public	AudioClip[]	BGMClip;                        // BGMクリップ
        public	AudioClip[]	SEClip;                         // SEクリップ
        public AudioClip[] ENVClip;                         // 環境音クリップ
        public FishParam[] FishPrm;                         // 魚のパラメータ
        public float FishingDistance	= 5f;			    // 釣りの飛距離
	    public float FishingTrace		= 2f;			    // 釣りの糸のひかれ具合
	    public float FishingHook		= 0.5f;			    // 釣りのひっかかり具合

	    public FossilParam[]		FossilPrm;			    // 化石のパラメータ
	    public DinosaurParam[]		DinosaurPrm;			// 恐竜のパラメータ
		
	    public string				FieldName		= "FiledA";    // 採掘の際の名称
		public string				RiverName		= "river_01";     // 釣りの際の名称
		public string				FallsName		= "taki_01";        // 釣りの際の名称
		public string				WaveAName		= "wave_01";        // 釣りの際の名称
		public string				WaveBName		= "wave_02";        // 釣りの際の名称
		public string				MouthRiverName		= "kakou";     // 釣りの際の名称
		public string				BasinWarterFallName		= "ike_back";     // 釣りの際の名称

		public	InsectParam[]		InsectPrm;			    // 昆虫のパラメータ
		public	int					InsectMax		= 5;	// 出現限界数
        public  int                 InsectRefreshTime = 10; // 昆虫の再湧き時間
		public	int					FishMax			= 3;	// 出現限界数
		public	int					FishRefreshTime	= 10;	// 魚の再湧き時間
        public	int					FishBaseDurable			= 5;	// 魚の基本耐久値
		public	int					FishSmallDurable		= 3;	// 小型の魚の耐久値
		public	int					FishMediumDurable		= 6;	// 中型の魚の耐久値
		public	int					FishBigDurable			= 9;	// 大型の魚の耐久値
		public	float				FishWanderingDis = 1f;    // 魚のうろつく距離
		public	float				FishMaxSize		= 2f;	// 魚の最大サイズ
        public EquipmentParam[]     EquipmentPrm;			// 装備パラメータ
        public PreciousMetalsParam[] PreciousMetalsPrm;     // 貴金属パラメータ
        public GroundParam[]        GroundPrm;              // 地面パラメータ

        public float                DinoSndDis = 10f;       // 恐竜の音が聞こえる距離

        public float                SignBoardDis = 5f;      // 看板読み込み距離

		public int					ItemPurchaseMax = 99;   // アイテム購入可能数;

        public ItemParam[]          ItemList;               // アイテムリスト
        /// <summary>
        /// Defaults to 100 slots; GetLevelParam clamps an id equal to the array length onto the
        /// final slot.
        /// </summary>
        public LevelParam[]         LevelPrm = new LevelParam[100];       // レベル成長テーブル
        /// <summary>
        /// Defaults to CaveExcavationParam.CaveNum slots; Awake reads m_GroundID, m_ItemKind and
        /// m_ItemNumber from each entry, so every slot must be filled in non-release builds.
        /// </summary>
        public CaveExcavationParam[] CavePrm = new CaveExcavationParam[CaveExcavationParam.CaveNum]; // 抗夫パラメータ
        public SellItemParam[]      SellItemList;           // 売り物リスト

        
        // ---------------
        private void Awake() {
			// In release builds this whole pass is skipped, so Awake has no effect there.
			if (!Property.release) {
				for ( int index = 0 ; index < CavePrm.Length ; index ++ ) {
					// 採掘できる地面の数を取得
					int groundSize = CavePrm[index].m_GroundID.Length;
					// 設定されたアイテムの数を取得
					int itemSize = 0;
					// Counts item slots whose kind is not NONE and whose number is not -1,
					// scanning no further than GroundNum or the m_ItemKind length, whichever is
					// smaller; m_ItemNumber is read at the same index.
					for ( int itemIndex = 0 ; itemIndex < CaveExcavationParam.GroundNum && itemIndex < CavePrm[index].m_ItemKind.Length ; itemIndex ++ ) {
						if ( CavePrm[index].m_ItemKind[itemIndex] != ExcavationParam.ITEM_KIND.NONE &&
							CavePrm[index].m_ItemNumber[itemIndex] != -1 ) {
							itemSize ++;
						}
					}

					// 地面の数が14以上ある場合は警告を出す
					if ( groundSize >= 14 ) {
						// Warns once per cave: a cave with 14 ground IDs triggers it, one with 13
						// does not.
						Debug.LogWarning( "Ground Over" );
					}
				}
			}
        }

        // ---------------
        private void Update() {
        }

		//! レベルパラメータ取得
		public LevelParam GetLevelParam( int id ){
			// Unlike the other getters, this upper bound is inclusive: with 100 levels, id 100
			// passes and is moved to 99 below, while -1 or 101 return null.
			if ( id < 0 || id > LevelPrm.Length ) {
				return null;
			}

			if ( id == LevelPrm.Length ) {
				id = LevelPrm.Length-1;
			}

			return LevelPrm[id];
		}

        //! 魚パラメータ取得
        public FishParam GetFishParam(int id)
        {
            // Like every getter below, an out-of-range id yields null rather than an exception, so
            // callers have to null-check the result.
            if (id < 0 || id >= FishPrm.Length)
            {
                return null;
            }

            return FishPrm[id];
        }

        //! 化石パラメータ取得
        public FossilParam GetFossilParam(int id)
        {
            if (id < 0 || id >= FossilPrm.Length)
            {
                return null;
            }

            return FossilPrm[id];
        }


        //! 恐竜パラメータ取得
        public DinosaurParam GetDinosaurParam(int id)
        {
            if (id < 0 || id >= DinosaurPrm.Length)
            {
                return null;
            }

            return DinosaurPrm[id];
        }

		//! 昆虫パラメータ取得
		public InsectParam GetInsectParam( int id ){
			if ( id < 0 || id >= InsectPrm.Length ) {
				return null;
			}

			return InsectPrm[id];
		}

		/// <summary>
		/// Returns the exclusive upper bound for ids accepted by GetInsectParam.
		/// </summary>
		public int GetInsectNum(){
			return InsectPrm.Length;
		}

        //! 装備パラメータ取得
        public EquipmentParam GetEquipParam(int id)
        {
            if (id < 0 || id >= EquipmentPrm.Length)
            {
                return null;
            }

            return EquipmentPrm[id];
        }

        //! 貴金属パラメータ取得
        public PreciousMetalsParam GetPreciousParam(int id)
        {
            if (id < 0 || id >= PreciousMetalsPrm.Length)
            {
                return null;
            }

            return PreciousMetalsPrm[id];
        }

        //! 地面パラメータ取得
        public GroundParam GetGroundParam(int id)
        {
            if (id < 0 || id >= GroundPrm.Length)
            {
                return null;
            }

            return GroundPrm[id];
        }

		// ! 坑夫パラメータ
		public CaveExcavationParam GetECaveParam( int id ) {
			if ( id < 0 || id >= CavePrm.Length ){
				return null;
			}
			
			return CavePrm[id];
		}
		
		// ! 坑夫の数を取得
		public int GetCaveNum() {
			// Exclusive upper bound for GetECaveParam ids.
			return CavePrm.Length;
		}

		public int GetFishNum(){
			return FishPrm.Length;
		}

        //! アイテムリストのパラメータを取得
        //! @param id 取得する際のインデックス
        public ItemParam GetItemList( int id ){
            // id is a position in the inspector list and is not compared against each entry's Kind
            // field.
            if (id < 0 || id >= ItemList.Length){
                return null;
            }
            return ItemList[id];
        }

        //! セールアイテムリストのパラメータを取得
        //! @param id 取得する際のインデックス
        public SellItemParam GetSellItemList( int id ){
            if (id < 0 || id >= SellItemList.Length){
                return null;
            }
            return SellItemList[id];
        }

    }//class sParameterManager
