/*
 * Lays out a shop list row. A one-item row moves the first and third slots and the centre label to
 * (0, 0, 10).
 */
using UnityEngine;

public class ListItemShop : MonoBehaviour
{
	public SellItemParam.SELLGROUPE	groupe=SellItemParam.SELLGROUPE.NUM;
	public int							itemid=-1;
	
	public GameObject[] 				ItemParent;
	public SpriteText 					labelName;
	public SpriteText 					labelDetail;
	public UIButton[]					thumbItem;
	public SpriteText[]					labelItemName;
	public SpriteText					labelCenterPiece;
	public SpriteText[]					labelPieces;

	public void SetItemCount(int count)
	{
		// Counts at or above the slot count are ignored. Among the rest, only 1 changes anything.
		if (count>=ItemParent.Length)	return;
		if (count==1){
			ItemParent[0].transform.position=new Vector3(0, 0, 10);
			ItemParent[2].transform.position=new Vector3(0, 0, 10);
			labelCenterPiece.transform.position=new Vector3(0, 0, 10);
		}
	}
	public void SetItemCountAll(int cnt0, int cnt1, int cnt2)
	{
		// Each label reads "x" plus its count, so cnt0 = 3 gives "x3".
		labelPieces[0].Text="x"+cnt0;
		labelPieces[1].Text="x"+cnt1;
		labelPieces[2].Text="x"+cnt2;
	}
}
