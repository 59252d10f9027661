/*
 * Builds a dictionary from an array of values keyed by each value's own GetID, with a designated
 * invalid ID; Get returns the default value instead of throwing when the key is missing.
 */
using UnityEngine;
using System.Collections.Generic;


public class EL_IDMap<T_ID, T_VALUE> : Dictionary<T_ID, T_VALUE>
where T_VALUE : EL_IDMapValue<T_ID>
where T_ID : System.IComparable
{
	public EL_IDMap(T_VALUE[] iArray, T_ID iInvalidID)
	{
		mInvalidID = iInvalidID;

		for(int i = 0; i < iArray.Length; ++i)
		{
			T_VALUE v = iArray[i];
			T_ID id = v.GetID();
			if(id.CompareTo(mInvalidID) == 0)
			{
				Debug.LogError(string.Format("EL_IDMap<{0}> : invalid id [{1}] = {2}", typeof(T_VALUE), i, id));
				continue;
			}
			// When IDs repeat, the earliest array entry wins, and each later one is logged and
			// dropped.
			if(ContainsKey(id))
			{
				Debug.LogError(string.Format("EL_IDMap<{0}> : overlap id [{1}] = {2}", typeof(T_VALUE), i, id));
				continue;
			}
			Add(id, iArray[i]);
		}
	}

	public T_VALUE Get(T_ID iID)
	{
		T_VALUE rValue;
		// The default value is null for reference types.
		if(!TryGetValue(iID, out rValue))
		{
			rValue = default(T_VALUE);
		}

		return rValue;
	}

	readonly T_ID mInvalidID;
}
