/*
 * Lets EL_IDMap key each stored value by its reported ID.
 */
using UnityEngine;


public interface EL_IDMapValue<T_ID>
where T_ID : System.IComparable
{
	T_ID	GetID();
}
