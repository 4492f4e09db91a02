// Stand-in for SimpleJSON: JSON.Parse and JSONNode, with the parsing handed to System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            // Text that isn't strict JSON makes JsonDocument.Parse throw a JsonException here,
            // while SimpleJSON's own parser also accepts unquoted tokens.
            using (JsonDocument d = JsonDocument.Parse(text)) return new JSONNode(d.RootElement.Clone());
        }
    }

    public class JSONNode
    {
        static readonly JSONNode Missing = new JSONNode();
        readonly JsonElement mE;
        readonly bool mMissing;
        List<JSONNode> mItems;
        Dictionary<string, JSONNode> mFields;

        JSONNode() { mMissing = true; }
        internal JSONNode(JsonElement e) { mE = e; }

        JsonValueKind Kind { get { return mMissing ? JsonValueKind.Undefined : mE.ValueKind; } }

        List<JSONNode> Items
        {
            get
            {
                if (mItems == null)
                    mItems = Kind == JsonValueKind.Array ? mE.EnumerateArray().Select(x => new JSONNode(x)).ToList()
                        : Kind == JsonValueKind.Object ? Fields.Values.ToList() : new List<JSONNode>();
                return mItems;
            }
        }

        Dictionary<string, JSONNode> Fields
        {
            get
            {
                if (mFields == null)
                {
                    mFields = new Dictionary<string, JSONNode>();
                    if (Kind == JsonValueKind.Object) foreach (JsonProperty p in mE.EnumerateObject()) mFields[p.Name] = new JSONNode(p.Value);
                }
                return mFields;
            }
        }

        /// <summary>
        /// Only reading is offered: neither indexer has a setter, whereas SimpleJSON nodes can be
        /// assigned and grown through them.
        /// </summary>
        public JSONNode this[string key] { get { JSONNode n; return Fields.TryGetValue(key, out n) ? n : Missing; } }
        public JSONNode this[int index] { get { return index >= 0 && index < Items.Count ? Items[index] : Missing; } }
        public int Count { get { return Items.Count; } }

        public string Value
        {
            get
            {
                switch (Kind)
                {
                    case JsonValueKind.String: return mE.GetString();
                    case JsonValueKind.Number: case JsonValueKind.True: case JsonValueKind.False: return mE.GetRawText();
                    default: return "";
                }
            }
        }

        public string AsString { get { return Value; } }
        public double AsDouble { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; } }
        public long AsLong { get { long l; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? l : (long)AsDouble; } }
        public int AsInt { get { return (int)AsLong; } }
        public short AsShort { get { return (short)AsLong; } }
        public bool AsBool { get { bool b; return bool.TryParse(Value, out b) ? b : AsDouble != 0; } }

        public override string ToString() { return mMissing ? "" : mE.GetRawText(); }

        static bool IsNull(JSONNode n) { return ReferenceEquals(n, null) || n.Kind == JsonValueKind.Undefined || n.Kind == JsonValueKind.Null; }
        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null) return IsNull(a);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object o) { return this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
    }
}
