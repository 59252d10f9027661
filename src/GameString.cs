/*
 * Looks up localized text by ID. On Awake the component's serialized String entries are copied
 * into static fields and put in an ID map. GetString then returns the entry's text for the current
 * language index, which comes from Property.LanguageIndex or SetIndex.
 */
using System;
using UnityEngine;

public class GameString : EL_Singleton<GameString>
{
	[Serializable]
	public class String : EL_IDMapValue<string>
	{
		public string	ID;
		public string[]	Strings;

		public string GetID()
		{
			return this.ID;
		}
	}

	private static String[] sStrings;
	private static EL_IDMap<string, String> sStringMap;
	private static int sIndex;

	public float[] characterSpacings;
	public float[] lineSpacings;
	public String[] Strings;

	public static void SetIndex(int iIndex)
	{
		sIndex = iIndex;
	}

	public static int GetIndex()
	{
		return(sIndex);
	}

	public static string GetString(string iID)
	{
		if(sStringMap.ContainsKey(iID) == false) return(null);

		String str = sStringMap[iID];
		// Null when the language index is past the end of this entry's array, for example index 2
		// with two strings.
		return(sIndex >= str.Strings.Length ? null : str.Strings[sIndex]);
	}
	
	protected override void Initialize()
	{
		sStrings = this.Strings;
		sStringMap = new EL_IDMap<string, String>(sStrings,string.Empty);
		sIndex = Property.LanguageIndex;
		this.enabled = false;
	}
	
	// Use this for initialization
	public void Awake()
	{
		this.Initialize();
	}
}
