/*
 * Loads a language text asset from Resources into a static key-to-text table and answers text
 * lookups from it. LoadLanguage must run first. Until then GetText passes the key itself through
 * Module.GetItemPos, using whatever index holds.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class TextManager : MonoBehaviour
{
	/// <summary>
	/// Filled by LoadLanguage and cleared on each reload. Keys are matched upper-case in GetText.
	/// </summary>
	static Hashtable		textTable;						// [key] - [text]
	/// <summary>
	/// The column number chosen by the LANGUAGE row. GetText passes it to Module.GetItemPos, so one
	/// row can hold several languages.
	/// </summary>
	static int				index;
	
	//-------------------------------------------------
	static	string	lang = "IN";
	
	
	//-------------------------------------------------
	public static bool LoadLanguage()
	{
		string nameLang = "Push The Box-" + lang;
		TextAsset textAsset = Resources.Load(nameLang, typeof(TextAsset)) as TextAsset;

		if (textAsset == null) {
			Debug.LogError("[TextManager] " + nameLang + " file not found.");
			return false;
		}
		if (textTable == null)
			textTable = new Hashtable();
		textTable.Clear();

		StringReader textReader = new StringReader(textAsset.text);
		string key = null;
		string data = null;
		string line;

		while ((line = textReader.ReadLine()) != null)
		{
			key  = Module.GetItemPos(line, 1);
			data = Module.CutText(line, 1);
			if (key == "LANGUAGE")
			{
				// A result of 0 only logs a warning. Loading goes on and GetText reads column 0.
				index = Module.CheckItem(lang, data);
				if (index == 0)
					Debug.LogWarning("Language Not Found, Set To Default");
			}

			if (key != null && data != null)
			{
				// Hashtable.Add throws on a duplicate key, so a text file with a repeated key
				// aborts the load part-way.
				textTable.Add(key, data);
				data = null;
				key = null;
			}
		}
		textReader.Close();
		return true;
	}

	//-------------------------------------------------
	public static string GetText(string key)
	{
		return GetText(key, false);
	}

	//-------------------------------------------------
	public static string GetText(string key, bool whiteSpace)
	{
		key = key.ToUpper();
		if (key != null && textTable != null && textTable.ContainsKey(key))
		{
			string str = (string)textTable[key];
			// An empty text entry is skipped, and the key string itself is split instead.
			if (str.Length > 0)
				key = str;
		}

		key = Module.GetItemPos(key, index, whiteSpace);
		// Lets the text file write a line break as a literal backslash-n.
		key = key.Replace("\\n", "\n");
		return key;
	}
}
