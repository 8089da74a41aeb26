// Stand-in for the SimpleJSON parser that the scripts call (JSON.Parse, a node's Count, [int],
// [string] and Value). The parsing is handed to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse (string text)
		{
			using (JsonDocument doc = JsonDocument.Parse (text))
				return new JSONNode (doc.RootElement.Clone ());
		}
	}

	/// <summary>A parsed value; a missing key or index gives an empty node whose Value is "".</summary>
	public class JSONNode
	{
		readonly JsonElement element;
		readonly bool present;

		internal JSONNode (JsonElement e) { element = e; present = true; }
		JSONNode () { }

		public int Count {
			get {
				if (!present) return 0;
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength ();
				if (element.ValueKind == JsonValueKind.Object) { int n = 0; foreach (JsonProperty p in element.EnumerateObject ()) n++; return n; }
				return 0;
			}
		}

		public JSONNode this [int index] {
			get {
				if (!present || element.ValueKind != JsonValueKind.Array || index < 0 || index >= element.GetArrayLength ()) return new JSONNode ();
				return new JSONNode (element [index]);
			}
		}

		public JSONNode this [string key] {
			get {
				JsonElement v;
				if (present && element.ValueKind == JsonValueKind.Object && element.TryGetProperty (key, out v)) return new JSONNode (v);
				return new JSONNode ();
			}
		}

		public string Value {
			get {
				if (!present) return "";
				switch (element.ValueKind) {
				case JsonValueKind.String: return element.GetString ();
				case JsonValueKind.Null: return "";
				default: return element.GetRawText ();
				}
			}
		}

		public override string ToString () { return present ? element.GetRawText () : ""; }
	}
}
