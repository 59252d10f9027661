/*
 * Builds Resources.Load paths for prize, completion and emotion textures from a category (KIND)
 * and a numeric id. GetAdrStr supplies the folder prefix for a category, and GetFileFormat
 * supplies the composite format string for the file name. GetTexturePass joins the two, turning
 * the id into the one to three numbers the format expects, through local lookup tables or through
 * parameters read from ParamMan. The result is folder plus file name, with no extension.
 */
using UnityEngine;

// ==================================
// Resources.Load用の文字列を定義する
// ==================================
public static class ResourcesStrings {
    /// <summary>
    /// Category selector for every lookup below; NUM counts the real categories and has no path of
    /// its own.
    /// </summary>
    public enum KIND : int {
        LEVEL,
        FISH,
        FOSSILL , //大型化石
		FOSSILS , //小型化石
        DINO,
        INSECT,
        EQUIP,
        METAL,
        GEM,
        GGROUND,
        CAVE,
        ITEM,
        SELLITEM,
        COMPLETE,
        EMOTION,

        //要素数
        NUM,
    };
    private const string ADR_PRIZE     = "Texture/Prize/";
    private const string ADR_TEX_DINO  = "Texture/Prize/Dino/";
	private const string ADR_TEX_FOSSILL = "Texture/Prize/Bone/L/";
	private const string ADR_TEX_FOSSILS = "Texture/Prize/Bone/S/";
    private const string ADR_TEX_FISH  = "Texture/Prize/Fish/";
    private const string ADR_TEX_INSECT = "Texture/Prize/Insect/";
    /// <summary>
    /// The METAL and GEM folders end with a letter that becomes the start of the file name, because
    /// FILEFORMAT_METAL begins with an underscore; a METAL id therefore yields a path such as
    /// "Texture/Prize/Metal/o_001_04".
    /// </summary>
    private const string ADR_TEX_METAL = "Texture/Prize/Metal/o";
    private const string ADR_TEX_GEM = "Texture/Prize/Metal/j";
    private const string ADR_TEX_EQUIP = "Texture/Prize/Equip/";
    private const string ADR_TEX_SHOP = "Texture/Prize/Item/";
    private const string ADR_TEX_COMPLETE = "Texture/Complete/";
    private const string ADR_TEX_EMOTION = "Texture/Emotion/";

    /// <summary>
    /// These formats use zero padding: {0:000} pads to three digits and {1:00} to two, so DINO with
    /// 2 and 3 gives "d_002_03".
    /// </summary>
    private const string FILEFORMAT_DINO = "d_{0:000}_{1:00}";
    private const string FILEFORMAT_FOSSIL = "k_{0:000}_{1:00}_{2:00}";
    private const string FILEFORMAT_FISH = "s_{0:000}_{1:00}";
    private const string FILEFORMAT_INSECT = "i_{0:000}_{1:00}";
    private const string FILEFORMAT_METAL = "_{0:000}_{1:00}";
    private const string FILEFORMAT_EQUIP = "f_{0:000}_{1:00}";
    /// <summary>
    /// FILEFORMAT_SHOP has no placeholders, so formatting it gives the prefix back unchanged;
    /// SELLITEM file names come from their own table in GetTexturePass.
    /// </summary>
    private const string FILEFORMAT_SHOP = "item_";
    private const string FILEFORMAT_EMOTION = "emt_{0:00}";

	//Load用のアドレスを返す
	public static string GetAdrStr(KIND iKind)
	{
		// LEVEL, ITEM, GGROUND, CAVE and NUM have no case here and fall through to null.
		switch( iKind )
		{
        case KIND.DINO:return ADR_TEX_DINO;
		case KIND.FOSSILL:return ADR_TEX_FOSSILL;
		case KIND.FOSSILS:return ADR_TEX_FOSSILS;
        case KIND.FISH:return ADR_TEX_FISH;
        case KIND.INSECT:return ADR_TEX_INSECT;
        case KIND.METAL:return ADR_TEX_METAL;
        case KIND.GEM:return ADR_TEX_GEM;
        case KIND.EQUIP:return ADR_TEX_EQUIP;
        case KIND.SELLITEM:return ADR_TEX_SHOP;
        case KIND.COMPLETE:return ADR_TEX_COMPLETE;
        case KIND.EMOTION:return ADR_TEX_EMOTION;
		}
		return null;
	}
	/// <summary>
	/// Both fossil sizes share one three-number format and METAL/GEM share another, with the folder
	/// telling them apart; COMPLETE and unlisted categories return null.
	/// </summary>
	public static string GetFileFormat(KIND iKind)
	{
		switch( iKind )
		{
        case KIND.DINO:return FILEFORMAT_DINO;
		case KIND.FOSSILL:return FILEFORMAT_FOSSIL;
		case KIND.FOSSILS:return FILEFORMAT_FOSSIL;
        case KIND.FISH:return FILEFORMAT_FISH;
        case KIND.INSECT:return FILEFORMAT_INSECT;
        case KIND.METAL:return FILEFORMAT_METAL;
        case KIND.GEM:return FILEFORMAT_METAL;
        case KIND.EQUIP:return FILEFORMAT_EQUIP;
        case KIND.SELLITEM:return FILEFORMAT_SHOP;
        case KIND.COMPLETE:return null;
        case KIND.EMOTION:return FILEFORMAT_EMOTION;
		}
		return null;
	}

    /// <summary>
    /// adr starts as the category folder and file as empty; each case fills file and may replace
    /// adr. Ids must lie within each local table's length, and only EQUIP checks its range.
    /// </summary>
    public static string GetTexturePass(KIND iKind, int iId)
    {
        string adr = GetAdrStr(iKind);
        string file = string.Empty;
        // Holds up to three numbers for the format; -1 remains wherever no rule matched.
        int[] prmNumber = new int[] { -1, -1, -1 };
        switch (iKind)
        {
        case KIND.COMPLETE:
            {
                // Ids 0 to 5 choose one of six fixed texture names, with no format involved.
                string[] tex = { "complete_dinosaur", "complete_dinosaur_font", "complete_fish", "complete_fish_font" , "complete_insect", "complete_insect_font" };
                return adr + tex[iId];
            }
        case KIND.DINO:
            {
                {
                    // The dinosaur parameter's Id, as text, is searched for a species keyword and
                    // a digit.
                    string name = ParamMan.Get().GetDinosaurParam(iId).Id.ToString();

                    //恐竜の種類
                    string[] type = { "TREX", "TRICERATOPS", "APATOSAURUS", "STEGOSAURUS", "PTERANODON"};
                    // The first keyword found sets the first number to its index plus one, so a
                    // name containing "STEGOSAURUS" gives 4. With no match the value stays at -1.
                    for (int i = 0; i < type.Length; ++i)
                    {
                        if (name.IndexOf(type[i]) >= 0)
                        {
                            prmNumber[0] = i + 1;
                            break;
                        }
                    }

                    //恐竜の時代
                    string[] num = { "0", "1", "2", "3"};
                    // Digits are tried in the order 0 to 3 and the first one present wins, giving
                    // digit plus one, so a name containing both "0" and "2" gets 1.
                    for (int i = 0; i < num.Length; ++i)
                    {
                        if (name.IndexOf(num[i]) >= 0)
                        {
                            prmNumber[1] = i + 1;
                            break;
                        }
                    }


                    file = string.Format(GetFileFormat(KIND.DINO), prmNumber[0], prmNumber[1]);
                    break;
                }
            }
        case KIND.FOSSILL:
        case KIND.FOSSILS:
            // FLASHのテクスチャにあわせて変換
            {
                // Both tables are indexed directly by TexID, so TexID must be 0 to 11. TexIDs 7 to
                // 11 vary the second number and fix the third at 1 (TexID 8 gives "k_001_03_01").
                // TexIDs 0 to 6 fix the second at 1 and vary the third (TexID 3 gives
                // "k_001_01_04").
                int[] array = { 1, 1, 1, 1, 1, 1, 1, 2, 3, 4, 5, 6 };
                int[] changeSM = { 1, 2, 3, 4, 5, 6, 7, 1, 1, 1, 1, 1 };
                int texId = (int)ParamMan.Get().GetFossilParam(iId).TexID;
                if (texId > 6)
                {
                    //  2 3 4 5 6
                    prmNumber[0] = 1;
                    prmNumber[1] = array[texId];
                    prmNumber[2] = 1;
                }
                else
                {
                    //　小
                    prmNumber[0] = 1;
                    prmNumber[1] = 1;
                    prmNumber[2] = changeSM[texId];
                }
                // iKind selects the Bone/L or Bone/S folder, while both sizes use the same format.
                file = string.Format(GetFileFormat(iKind), prmNumber[0], prmNumber[1], prmNumber[2]);
            }
            break;
        case KIND.FISH:
            //一区画23種類
            //テクスチャは区画ごとに1～24順に名前を付ける		
            prmNumber[0] = 1;//区画
            prmNumber[1] = iId;//種類
            if (prmNumber[1] > 22)
            {
                prmNumber[0]++;//カウント加算		
                prmNumber[1] = prmNumber[1] - 23;
                if (prmNumber[1] > 14)
                {
                    prmNumber[0]++;//カウント加算
                    prmNumber[1] = prmNumber[1] - 15;
                }
            }
            prmNumber[1]++;
            file = string.Format(GetFileFormat(KIND.FISH), prmNumber[0], prmNumber[1]);

            break;
        case KIND.INSECT:
            {
                adr = GetAdrStr(KIND.INSECT);
                // The file name is taken straight from the insect parameter's TextureName instead
                // of a format.
                file = ParamMan.Get().InsectPrm[iId].TextureName;
            }
            break;
        case KIND.METAL:
        case KIND.GEM:
            {
                KIND kind;
                // The precious metals table is split in half: the lower half is METAL and the
                // upper half is GEM, whichever of the two was passed. With 20 entries, id 13
                // becomes GEM with second number 13%10+1 = 4.
                if (iId < ParamMan.Get().PreciousMetalsPrm.Length / 2)
                {
                    kind = KIND.METAL;
                }
                else
                {
                    kind = KIND.GEM;
                }
                adr = GetAdrStr(kind);

                file = string.Format(GetFileFormat(kind), 1, iId % (ParamMan.Get().PreciousMetalsPrm.Length/2) + 1);
            }
            break;
        case KIND.EQUIP:
            {
                // array gives the first number and count the second for each id, so id 3 gives
                // "f_005_02". An id out of range leaves file empty, and only the folder is
                // returned.
                int[] array = { 1, 4, 5, 5, 6, 6, 7 };
                int[] count = { 1, 1, 1, 2, 1, 2, 1 };
                if (iId < 0 || iId >= array.Length)
                    break;
                file = string.Format(GetFileFormat(KIND.EQUIP), array[iId], count[iId]);
            }
            break;
        case KIND.ITEM:
            {
                // Entries already hold full paths, so adr is cleared below; ids 6 and 7 map to an
                // empty string, which makes the whole result empty. Ids must be 0 to 10.
                string[] file_array = {	ADR_TEX_EQUIP + string.Format(ResourcesStrings.FILEFORMAT_EQUIP,4,1), 
								ADR_TEX_EQUIP + string.Format(ResourcesStrings.FILEFORMAT_EQUIP,5,1),
								ADR_TEX_EQUIP + string.Format(ResourcesStrings.FILEFORMAT_EQUIP,5,2),
								ADR_TEX_EQUIP + string.Format(ResourcesStrings.FILEFORMAT_EQUIP,6,1),
								ADR_TEX_EQUIP + string.Format(ResourcesStrings.FILEFORMAT_EQUIP,6,2),
								ADR_TEX_EQUIP + string.Format(ResourcesStrings.FILEFORMAT_EQUIP,7,1),
								string.Empty,
								string.Empty,
								ADR_TEX_SHOP + "item_drink",
								ADR_TEX_SHOP + "item_mitu",
								ADR_TEX_SHOP + "item_esa"};

                adr = string.Empty;
                Debug.Log("iId : " + iId);
                file = file_array[iId];
            }
            break;
        case KIND.SELLITEM:
            // The group chooses the folder: weapons use the equipment folder, and the two item
            // groups use the shop folder. Any other group keeps the SELLITEM folder from
            // GetAdrStr, which is that same shop folder.
            switch (ParamMan.Get().GetSellItemList(iId).Groupe)
            {
                case SellItemParam.SELLGROUPE.WEAPON:
                    adr = ADR_TEX_EQUIP; break;
                case SellItemParam.SELLGROUPE.ITEM_THREE:
                case SellItemParam.SELLGROUPE.ITEM_ONCE:
                    adr = ADR_TEX_SHOP; break;
            }
            {
                // Ids 0 to 14: the first five are equipment names, the next nine are three shop
                // items repeated three times each, and the last is a single entry.
                string[] changeTex = { string.Format(ResourcesStrings.FILEFORMAT_EQUIP, 5, 1),string.Format(ResourcesStrings.FILEFORMAT_EQUIP, 5, 2),
                                string.Format(ResourcesStrings.FILEFORMAT_EQUIP, 6, 1),string.Format(ResourcesStrings.FILEFORMAT_EQUIP,6,2),
                                string.Format(ResourcesStrings.FILEFORMAT_EQUIP,7,1),
                                "item_drink","item_drink","item_drink",
                              "item_mitu","item_mitu","item_mitu","item_esa","item_esa","item_esa","item_admob"};
                file = changeTex[iId];
                break;
            }
        case KIND.EMOTION:
            {
                // The id is padded to two digits, so 7 gives "emt_07".
                file = string.Format(GetFileFormat(KIND.EMOTION), iId);
                break;
            }
        default:
            // LEVEL, GGROUND, CAVE and NUM end here with an empty string rather than null.
            return string.Empty;
        }

        return adr + file;
    }
};
