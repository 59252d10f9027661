using UnityEngine;

/// <summary>
/// 装備品データ
/// </summary>
public class ListItemEquip : MonoBehaviour 
{
	/// <summary>
	/// 装備品の名前
	/// </summary>
	public SpriteText labelName;
	/// <summary>
	/// 装備Attack
	/// </summary>
	public SpriteText labelPower;
	/// <summary>
	/// 装備Durable
	/// </summary>
	public SpriteText labelDurable;
	/// <summary>
	/// 全装備品アイコン
	/// </summary>
	public UIButton thumbEquip;
	/// <summary>
	/// 装備品の値段
	/// </summary>
	public SpriteText Price;
	/// <summary>
	/// Durableランク
	/// </summary>
	public SpriteText DurableRankText;
	/// <summary>
	/// 持ってる数
	/// </summary>
	public SpriteText EquipCountText;
	/// <summary>
	/// レートを現す★
	/// </summary>
	public GameObject[] rate;
	/// <summary>
	/// Separate star set from rate; SetPowerRateStar drives this one.
	/// </summary>
	public GameObject[] RateStar;
	/// <summary>
	/// GETとLOCKのボタン
	/// </summary>
	public UIButton[] GetEquipBtn;
	/// <summary>
	/// INISHELLEDボタン
	/// </summary>
	public UIButton[] EquipmentBtn;
	
	/// <summary>
	/// 確認用Durableのマックス
	/// </summary>
	public static int MaxDurable;
	/// <summary>
	/// 確認用Attackのマックス
	/// </summary>
	public static int MaxAttack;
	/// <summary>
	/// レートは設定したか？
	/// </summary>
	public static bool maxRate = false;
	
	/// <summary>
	/// 名前のセット
	/// </summary>
	/// <param name='s'>
	/// S.
	/// </param>
	public void SetName(string s)
	{
		labelName.Text = s;
	}
	
	/// <summary>
	/// 名前の文字間隔のセット
	/// </summary>
	/// <param name='space'>
	/// Space.
	/// </param>
	public void SetCharacterSpacing (float space)
	{
		labelName.CharacterSpacing = space;
	}
	
	/// <summary>
	/// 名前の文字サイズのセット
	/// </summary>
	/// <param name='size'>
	/// Size.
	/// </param>
	public void SetCharacterSize(float size)
	{
		labelName.SetCharacterSize(size);
	}
	
	/// <summary>
	/// GetEquipBtnセット
	/// </summary>
	/// <param name='active'>
	/// If set to <c>true</c> active.
	/// </param>
	public void SetBtnActive_GetEquip(bool active)
	{
		if (active) {
			// Z scale is 0 here, unlike the 1 used in the dino list rows.
			GetEquipBtn[0].gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			GetEquipBtn[1].gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
		}
		else {
			GetEquipBtn[0].gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
			GetEquipBtn[1].gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// EquipmentBtnのセット
	/// </summary>
	/// <param name='active'>
	/// If set to <c>true</c> active.
	/// </param>
	public void SetBtnActive_Equipment(bool active)
	{
		if (active) {
			EquipmentBtn[0].gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			EquipmentBtn[1].gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
			// This pair is also deactivated, so hidden buttons stop taking input, not just
			// drawing.
			EquipmentBtn[0].gameObject.SetActiveRecursively(false);
			EquipmentBtn[1].gameObject.SetActiveRecursively(true);
			
		}
		else {
			EquipmentBtn[0].gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
			EquipmentBtn[1].gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
			EquipmentBtn[0].gameObject.SetActiveRecursively(true);
			EquipmentBtn[1].gameObject.SetActiveRecursively(false);
			
		}
	}
	
	/// <summary>
	/// スターを光らせる
	/// </summary>
	/// <param name='pow'>
	/// Pow.
	/// </param>
	public void SetPowerRate(int pow)
	{
		for(int i = 0; i < rate.Length; ++i)
		{
			// Lights the first pow stars; pow at or below 0 hides all, above the length shows all.
			if (i<pow) {
				rate[i].transform.localScale = new Vector3(1.0f,1.0f,0.0f);
			}
			else {
				rate[i].transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			}
		}
	}
	
	/// <summary>
	/// 星を光らせるセット
	/// </summary>
	/// <param name='pow'>
	/// Pow.
	/// </param>
	public void SetPowerRateStar(int pow)
	{
		for(int i = 0; i < RateStar.Length; ++i)
		{
			if (i < pow) {
				RateStar[i].transform.localScale = new Vector3(1.0f,1.0f,0.0f);
			}
			else {
				RateStar[i].transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			}
		}
	}
	
	/// <summary>
	/// 頑丈のレートを提供するセットするため
	/// </summary>
	/// <param name='durable'>
	/// Durable.
	/// </param>
	public void SetDurableRate(string durable)
	{
		DurableRankText.Text = durable;
	}
	
	/// <summary>
	/// 装備のレートをセット
	/// </summary>
	/// <param name='id'>
	/// ID.
	/// </param>
	public void SettingEquipRate(int id)
	{
		SetPowerRateStar((int)ParamMan.Get().GetEquipParam(id).PowerRate);
		SetDurableRate(ParamMan.Get().GetEquipParam(id).DurableRate);
	}
	
	public void SettingEquipRate(int attack, int durable)
	{
	}
	
	/// <summary>
	/// 装備品内容の文字列を設定
	/// </summary>
	public void SettingLocalizeText()
	{
		labelPower.Text = GameString.GetString("Menu_EquipAttack");
		labelDurable.Text = GameString.GetString("Menu_EquipDurability");
	}
	
	/// <summary>
	/// レートが設定済みかどうか
	/// </summary>
	public void CheckMaxRate()
	{
		// The maxima are static and filled once for all rows; maxRate stays true after the first
		// call.
		if (maxRate == false) {
			maxRate = true;
			
			for(int i = 0; i < ParamMan.Get().EquipmentPrm.Length; ++i)
			{
				if (MaxDurable < ParamMan.Get().EquipmentPrm[i].DurablePoint) {
					MaxDurable = ParamMan.Get().EquipmentPrm[i].DurablePoint;
				}
			}
			
			for(int i= 0; i < ParamMan.Get().EquipmentPrm.Length ; ++i)
			{
				if (MaxAttack < ParamMan.Get().EquipmentPrm[i].AttackPoint) {
					MaxAttack = ParamMan.Get().EquipmentPrm[i].AttackPoint;
				}
			}
		}
	}
}
