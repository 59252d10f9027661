using UnityEngine;

[System.Serializable()]
public class CaveParam
{
    /// <summary>
    /// Holds the excavation settings of each cave; starts with one entry.
    /// </summary>
    public CaveExcavationParam[] m_Param = new CaveExcavationParam[1];
}

/// <summary>
/// The dark cave is cave A: its rooms are the map_a_00..03 nodes and it gets torches.
/// </summary>
public static class CAVE_KIND
{
    public const CaveExcavationParam.KIND DARK = CaveExcavationParam.KIND.CAVE_A;
}

[System.Serializable()]
public class CaveExcavationParam
{
    public const int CaveNum = 18;
    /// <summary>
    /// Matches the size of m_ItemKind and m_ItemNumber below.
    /// </summary>
    public const int GroundNum = 13;//ResourcesString.GROUND.NUM

    public enum KIND ////洞窟のタイプ
    {
        NONE = -1,

        CAVE_A = 0,
        CAVE_B,
        CAVE_C,
        CAVE_D,
        CAVE_E,

        NUM,
    }
    public KIND                     m_Kind = KIND.NONE;     //洞窟のタイプ
    public sFiledManager.BRANCH_NUMBER m_BranchNumber = sFiledManager.BRANCH_NUMBER.NONE;  //沖縄本島、石垣島、与論島、波照間島、与那国島のアレ
    public int                      m_RoomNumber = -1;      // 洞窟番号
    public int                      m_UnlockLevel;          // 何週目か //週数はデータ上では決めないので、週数はここで決める予定
    public int                      m_UnlockDinosaurCount;  // 復活恐竜が何匹か
    public DinosaurParam.ID         m_UnlockFossil = DinosaurParam.ID.NONE;         // 固定化石
    /// <summary>
    /// Ground layers from the top down; must be set for every cave.
    /// </summary>
    public GroundParam.ID[]         m_GroundID;             // 地下層順　必ず存在しないとだめ

    /// <summary>
    /// Fixed at 13 entries because the number of ground layers varies per cave.
    /// </summary>
    public ExcavationParam.ITEM_KIND[] m_ItemKind = new ExcavationParam.ITEM_KIND[GroundNum];     // 　GroundParamが可変のため
    public int[]                    m_ItemNumber = new int[GroundNum];// 　GroundParamが可変のため
}
