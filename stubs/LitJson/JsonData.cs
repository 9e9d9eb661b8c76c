// Stand-in for LitJson's JsonData, held as a Newtonsoft.Json JToken.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData : IDictionary
    {
        JToken token;

        public JsonData() { }

        JsonData(JToken t) { token = t; }

        JObject Obj
        {
            get
            {
                if (token == null || token.Type == JTokenType.Null) token = new JObject();
                JObject o = token as JObject;
                if (o == null) throw new System.InvalidOperationException("Instance of JsonData is not a dictionary");
                return o;
            }
        }

        public JsonData this[string key]
        {
            get
            {
                JToken t;
                if (!Obj.TryGetValue(key, out t)) throw new KeyNotFoundException(key);
                // Each read wraps the stored token in a new JsonData, so two reads of one key give
                // two different instances, while LitJson hands back the same JsonData that was
                // stored.
                return new JsonData(t);
            }
            set
            {
                Obj[key] = value == null || value.token == null ? JValue.CreateNull() : value.token;
                if (value != null) value.token = Obj[key];
            }
        }

        public static implicit operator JsonData(int data) { return new JsonData(new JValue(data)); }

        public static implicit operator JsonData(string data) { return new JsonData(data == null ? JValue.CreateNull() : new JValue(data)); }

        public string ToJson() { return token == null ? "" : token.ToString(Formatting.None); }

        public override string ToString()
        {
            if (token == null) return "Uninitialized JsonData";
            JValue v = token as JValue;
            if (v != null) return System.Convert.ToString(v.Value, CultureInfo.InvariantCulture) ?? "";
            return token is JArray ? "JsonData array" : "JsonData object";
        }

        bool IDictionary.Contains(object key) { return Obj.ContainsKey((string)key); }
        object IDictionary.this[object key] { get { return this[(string)key]; } set { this[(string)key] = (JsonData)value; } }
        /// <summary>
        /// A key that is already there is overwritten here, while LitJson's Add passes the pair to
        /// its Dictionary and so throws an ArgumentException for a duplicate key.
        /// </summary>
        void IDictionary.Add(object key, object value) { this[(string)key] = (JsonData)value; }
        void IDictionary.Clear() { Obj.RemoveAll(); }
        void IDictionary.Remove(object key) { Obj.Remove((string)key); }
        ICollection IDictionary.Keys { get { List<string> k = new List<string>(); foreach (JProperty p in Obj.Properties()) k.Add(p.Name); return k; } }
        ICollection IDictionary.Values { get { List<JsonData> v = new List<JsonData>(); foreach (JProperty p in Obj.Properties()) v.Add(new JsonData(p.Value)); return v; } }
        bool IDictionary.IsFixedSize { get { return false; } }
        bool IDictionary.IsReadOnly { get { return false; } }
        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            System.Collections.Specialized.OrderedDictionary h = new System.Collections.Specialized.OrderedDictionary();
            foreach (JProperty p in Obj.Properties()) h[p.Name] = new JsonData(p.Value);
            return h.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() { return ((IDictionary)this).GetEnumerator(); }
        int ICollection.Count { get { return Obj.Count; } }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        void ICollection.CopyTo(System.Array array, int index) { ((ICollection)((IDictionary)this).Values).CopyTo(array, index); }
    }
}
