/*
 * Plain holder of two integer unlock thresholds, with no behaviour.
 */
using UnityEngine;

public class SignBoardParam
{

		public int	UnLockLevel;
		public int	UnLockDinosaurCount;
}
