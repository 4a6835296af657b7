/*
 * Maps text codes to Russian or non-Russian strings, read once from a tab-separated translations
 * resource. It picks a string by the device's system language and falls back to the code itself
 * when no entry matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Localizator
{
	public static Trans[] translations;

	static Localizator()
	{
		translations = new Trans[0];
		ParseTranslations();
	}

	public static SystemLanguage GetLanguage()
	{
		return Application.systemLanguage;
	}

	public static string s(string s)
	{
		for (int i = 0; i < translations.Length; i++)
		{
			if (translations[i].code == s)
			{
				if (GetLanguage() == SystemLanguage.Russian)
				{
					// val[0] comes from the third column and val[1] from the second, and only the
					// first entry with a matching code is used.
					return translations[i].val[0];
				}
				else
				{
					return translations[i].val[1];
				}
			}
		}

		return s;
	}
	
	public static void ParseTranslations()
	{
		TextAsset file = Resources.Load<TextAsset>("translations");
		if (file != null)
		{
			List<Trans> list = new List<Trans>();
			list.AddRange(translations);
			
			string[] strings = file.text.Split('\n');
			for(int i = 0; i < strings.Length; i++)
			{
				// Trimming removes a trailing carriage return. A line needs three columns, so
				// key\tA\tB gives code key with val {B, A}, and shorter lines are skipped.
				string[] param = strings[i].Trim().Split('\t');

				if (param.Length > 2)
				{
					list.Add(
						new Trans(
							param[0].Trim().Replace("\"", string.Empty),
							new string[] {
								param[2].Trim().Replace("\"", string.Empty).Replace("<br>", "\n"),
								param[1].Trim().Replace("\"", string.Empty).Replace("<br>", "\n")
							}
						)
					);                    
				}
			}
			
			translations = list.ToArray();
		}
	}
	
	public class Trans
	{
		public string code;
		public string[] val;
		
		public Trans(string _code, string[] _val)
		{
			code = _code;
			val = _val;
		}
	}
}
