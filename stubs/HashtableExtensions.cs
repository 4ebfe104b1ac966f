// Stand-in for the outside JSON helper's Hashtable extension: the table as JSON text, through System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

public static class HashtableExtensions
{
	public static string toJson(this Hashtable table)
	{
		Dictionary<string, object> entries = new Dictionary<string, object>();
		foreach (DictionaryEntry entry in table)
			entries[entry.Key.ToString()] = entry.Value;
		return JsonSerializer.Serialize(entries);
	}
}
