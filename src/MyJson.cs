using System.Collections;
using System.Collections.Generic;

/// <summary>
/// JSON text of the account and SDK web replies to plain objects: Hashtable for objects, ArrayList for
/// arrays, long for whole numbers, double for other numbers, bool, string or null. Empty or malformed
/// text gives null. The parsing is MiniJSON's; only the containers differ.
/// </summary>
public static class MyJson
{
	public static object jsonDecode(string json)
	{
		return ToLegacy(MiniJSON.Json.Deserialize(json));
	}

	static object ToLegacy(object value)
	{
		IDictionary<string, object> dict = value as IDictionary<string, object>;
		if (dict != null)
		{
			Hashtable table = new Hashtable();
			foreach (KeyValuePair<string, object> p in dict)
				table[p.Key] = ToLegacy(p.Value);
			return table;
		}
		IList<object> items = value as IList<object>;
		if (items != null)
		{
			ArrayList list = new ArrayList();
			foreach (object item in items)
				list.Add(ToLegacy(item));
			return list;
		}
		return value;
	}
}
