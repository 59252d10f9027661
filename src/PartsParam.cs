using UnityEngine;

/// <summary>
/// ブロックのパーツ: one block breaks in three parts, the entries of the ExcavationParam parts arrays.
/// </summary>
public static class PartsParam
{
	public enum KIND {
		PARTS_0,
		PARTS_1,
		PARTS_2,
		MAX
	}
}
