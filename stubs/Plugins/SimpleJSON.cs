// Stands in for SimpleJSON, the JSON reader. A small working replacement written from the game's
// calls (JSON.Parse, the string indexer, Value); System.Text.Json does the parsing.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;
        readonly bool hasElement;
        readonly string text;

        internal JSONNode(JsonElement element) { this.element = element; hasElement = true; }

        internal JSONNode(string text) { this.text = text ?? ""; }

        /// <summary>The member of an object with that name; an empty node when there is none.</summary>
        public JSONNode this[string key]
        {
            get
            {
                JsonElement child;
                if (hasElement && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child))
                    return new JSONNode(child);
                return new JSONNode("");
            }
        }

        /// <summary>The node as text: a string unquoted, a number or true/false as written, "" otherwise.</summary>
        public string Value
        {
            get
            {
                if (!hasElement) return text;
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number:
                    case JsonValueKind.True:
                    case JsonValueKind.False: return element.GetRawText();
                    default: return "";
                }
            }
        }

        public override string ToString() { return hasElement ? element.GetRawText() : text; }
    }

    public static class JSON
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>Reads the text. Text that is not JSON (a bare version number, say) becomes a node
        /// whose Value is the text itself, as SimpleJSON's lenient reader gives.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return new JSONNode("");
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(aJSON, options))
                    return new JSONNode(doc.RootElement.Clone());
            }
            catch (JsonException)
            {
                return new JSONNode(aJSON.Trim().Trim('"'));
            }
        }
    }
}
