// Stand-in for SimpleJSON (SimpleJSON.JSON / JSONNode): reading JSON text, done by System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Parses JSON text; null or empty text gives null, malformed text throws JsonException.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrEmpty(aJSON))
                return null;
            using (JsonDocument doc = JsonDocument.Parse(aJSON))
                return new JSONNode(doc.RootElement.Clone());
        }
    }

    /// <summary>
    /// One value of a parsed JSON text. Indexing an object by a key it lacks (or a non-object) gives
    /// an empty node, whose AsInt/AsFloat are 0. Numbers given as strings are read too.
    /// </summary>
    public class JSONNode
    {
        readonly JsonElement value;

        internal JSONNode(JsonElement value)
        {
            this.value = value;
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement child;
                if (value.ValueKind == JsonValueKind.Object && value.TryGetProperty(aKey, out child))
                    return new JSONNode(child);
                return new JSONNode(default(JsonElement));
            }
        }

        double Number()
        {
            double d;
            switch (value.ValueKind)
            {
                case JsonValueKind.Number: return value.GetDouble();
                case JsonValueKind.String:
                    return double.TryParse(value.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
                case JsonValueKind.True: return 1;
                default: return 0;
            }
        }

        public int AsInt { get { return (int)Number(); } }

        public float AsFloat { get { return (float)Number(); } }
    }
}
