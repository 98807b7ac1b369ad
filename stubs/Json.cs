// Stand-ins for the JSON helpers that the game's scripts use: MiniJSON (global), Prime31's
// SimpleJson and JsonFx's namespace (imported, unused). Both parsers hand on to System.Text.Json.
// See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

public static class MiniJSON
{
	/// <summary>
	/// Hashtable, ArrayList, string, int (long when larger, double when not whole), bool or null;
	/// null for text that isn't JSON.
	/// </summary>
	public static object jsonDecode(string json) {
		return JsonText.Decode(json, false);
	}

	public static string jsonEncode(object json) {
		return JsonSerializer.Serialize(json);
	}
}

static class JsonText
{
	internal static object Decode(string json, bool generic) {
		try {
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return Value(document.RootElement, generic);
			}
		} catch (Exception) {
			return null;
		}
	}

	/// <summary>
	/// Generic: Dictionary, List and long for whole numbers; else Hashtable, ArrayList and int.
	/// </summary>
	static object Value(JsonElement element, bool generic) {
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			IDictionary members = generic ? new Dictionary<string, object>() : (IDictionary)new Hashtable();
			foreach (JsonProperty member in element.EnumerateObject()) {
				members[member.Name] = Value(member.Value, generic);
			}
			return members;
		case JsonValueKind.Array:
			IList items = generic ? new List<object>() : (IList)new ArrayList();
			foreach (JsonElement item in element.EnumerateArray()) {
				items.Add(Value(item, generic));
			}
			return items;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			int small;
			long whole;
			if (!generic && element.TryGetInt32(out small)) {
				return small;
			}
			return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
		case JsonValueKind.True:
		case JsonValueKind.False:
			return element.GetBoolean();
		default:
			return null;
		}
	}
}

namespace Prime31
{
	public static class SimpleJson
	{
		public static T decode<T>(string json) {
			return (T)JsonText.Decode(json, true);
		}
	}
}

namespace JsonFx.Json
{
	/// <summary>
	/// Only makes the imported namespace exist.
	/// </summary>
	static class Namespace
	{
	}
}
