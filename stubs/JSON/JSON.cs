// Stand-in for the JSON parser the game's loaders use (JSON.JsonDecode): a small replacement over
// System.Text.Json that answers in the old shapes: Hashtable (object), ArrayList (array), string, double, bool, null.
using System.Collections;
using System.Linq;
using System.Text.Json;

public static class JSON {
	public static object JsonDecode (string json, ref bool success) {
		try {
			using (JsonDocument doc = JsonDocument.Parse (json)) {
				success = true;
				return Convert (doc.RootElement);
			}
		} catch (JsonException) {
			success = false;
			return null;
		}
	}

	static object Convert (JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable h = new Hashtable ();
			foreach (JsonProperty p in e.EnumerateObject ()) h[p.Name] = Convert (p.Value);
			return h;
		case JsonValueKind.Array: return new ArrayList (e.EnumerateArray ().Select (Convert).ToList ());
		case JsonValueKind.String: return e.GetString ();
		case JsonValueKind.Number: return e.GetDouble ();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}
}
