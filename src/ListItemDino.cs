using UnityEngine;

/// <summary>
/// 図鑑データ
/// </summary>
public class ListItemDino : MonoBehaviour 
{
	/// <summary>
	/// 恐竜の名前
	/// </summary>
	public SpriteText label;
	/// <summary>
	/// 未発掘アイコン
	/// </summary>
	public UIButton thumb_u;
	/// <summary>
	/// 発掘アイコン
	/// </summary>
	public UIButton thumb_q;
	/// <summary>
	/// アイテムボタン群
	/// </summary>
	public UIButton[] item_u;
	/// <summary>
	/// RESETボタン群
	/// </summary>
	public UIButton[] reborn;
	/// <summary>
	/// SETボタン群
	/// </summary>
	public UIButton[] setmap;

	/// <summary>
	/// 名前のセット
	/// </summary>
	/// <param name='s'>
	/// S.
	/// </param>
	public void SetName(string s)
	{
		label.Text = s;
	}
	
	/// <summary>
	/// 名前の間隔セット
	/// </summary>
	/// <param name='space'>
	/// Space.
	/// </param>
	public void SetCharacterSpacing(float space)
	{
		label.CharacterSpacing = space;
	}

	/// <summary>
	/// 名前のサイズセット
	/// </summary>
	/// <param name='size'>
	/// Size.
	/// </param>
	public void SetCharacterSize(float size)
	{
		label.SetCharacterSize(size);
	}
	
	/// <summary>
	/// リセットボタンにボタンを載せるのかセット
	/// </summary>
	/// <param name='on'>
	/// On.
	/// </param>
	public void SetButtonOnReborn(bool on)
	{
		// Buttons are hidden by zero scale rather than deactivation, so element 0 and 1 swap which
		// is visible.
		if (on) {
			reborn[0].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			reborn[1].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else {
			reborn[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			reborn[1].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// SETボタンにボタンを載せるのかセット
	/// </summary>
	/// <param name='on'>
	/// On.
	/// </param>
	public void SetButtonOnSetmap(bool on)
	{
		if (on) {
			// Same swap for the SET pair: when on, element 1 shows and element 0 is scaled away.
			setmap[0].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			setmap[1].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else {
			setmap[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			setmap[1].transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
}
