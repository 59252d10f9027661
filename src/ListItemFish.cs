using UnityEngine;

public class ListItemFish : MonoBehaviour 
{
	//! 取ったのIcon
	public UIButton[] thumb_q;
	//! 未取得のIcon
	public UIButton[] thumb_u;
	
	//! SIZE等のラベル
	public SpriteText[] label;
	
	/// <summary>
	/// 各Itemのラベル名を変更
	/// </summary>
	/// <param name='elem'>
	/// Element番号(0,1,2)
	/// </param>
	/// <param name='s'>
	/// New Name
	/// </param>
	public void SetName(int elem, string s)
	{
		// elem must be within the label array; no bounds check is made.
		label[elem].Text = s;
	}
	
	/// <summary>
	/// 各Itemのラベルの文字間隔を変更
	/// </summary>
	/// <param name='elem'>
	/// Element番号(0,1,2)
	/// </param>
	/// <param name='space'>
	/// New Spacing
	/// </param>
	public void SetCharacterSpacing(int elem, float space)
	{
		label[elem].CharacterSpacing = space;
	}

	/// <summary>
	/// 各Itemのラベルのサイズを変更
	/// </summary>
	/// <param name='elem'>
	/// Element番号(0,1,2)
	/// </param>
	/// <param name='size'>
	/// New Size
	/// </param>
	public void SetCharacterSize(int elem, float size)
	{
		label[elem].SetCharacterSize(size);
	}
}
