// Stand-in for the UI library's localisation: texts come from the table Resources/Localization.txt,
// one "key,text" a line.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	private static Dictionary<string, string> _table;

	/// <summary>
	/// The key's text, or the key itself where the table lacks it.
	/// </summary>
	public static string Get(string key)
	{
		if (_table == null)
		{
			_table = new Dictionary<string, string>();
			TextAsset asset = Resources.Load<TextAsset>("Localization");
			foreach (string row in asset ? asset.text.Split('\n') : new string[0])
			{
				string[] cells = row.Trim().Split(',', 2);
				if (cells.Length == 2)
				{
					_table[cells[0]] = cells[1];
				}
			}
		}
		string text;
		return _table.TryGetValue(key, out text) ? text : key;
	}
}
