// Stand-in for MiniJSON's Json: reads to Dictionary<string, object> / List<object> / string / long / double / bool / null, writes JSON, through Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
                {
                    reader.DateParseHandling = DateParseHandling.None;
                    reader.FloatParseHandling = FloatParseHandling.Double;
                    return ToPlain(JToken.ReadFrom(reader));
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToPlain(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> d = new Dictionary<string, object>();
                    foreach (JProperty p in ((JObject)t).Properties()) d[p.Name] = ToPlain(p.Value);
                    return d;
                case JTokenType.Array:
                    List<object> l = new List<object>();
                    foreach (JToken c in (JArray)t) l.Add(ToPlain(c));
                    return l;
                case JTokenType.Integer:
                    object v = ((JValue)t).Value;
                    // An integer too large for a long comes back as a double in this stub, where
                    // MiniJSON's parser reads only into a long when the number has no decimal
                    // point.
                    return v is long ? v : (object)System.Convert.ToDouble(v, CultureInfo.InvariantCulture);
                case JTokenType.Float: return System.Convert.ToDouble(((JValue)t).Value, CultureInfo.InvariantCulture);
                case JTokenType.Boolean: return (bool)((JValue)t).Value;
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                default: return System.Convert.ToString(((JValue)t).Value, CultureInfo.InvariantCulture);
            }
        }

        public static string Serialize(object obj)
        {
            return ToToken(obj).ToString(Formatting.None);
        }

        static JToken ToToken(object v)
        {
            if (v == null) return JValue.CreateNull();
            if (v is string || v is bool || v is char) return new JValue(v);
            IDictionary dict = v as IDictionary;
            if (dict != null)
            {
                JObject o = new JObject();
                foreach (DictionaryEntry e in dict) o[e.Key.ToString()] = ToToken(e.Value);
                return o;
            }
            IList list = v as IList;
            if (list != null)
            {
                JArray a = new JArray();
                foreach (object c in list) a.Add(ToToken(c));
                return a;
            }
            if (v is int || v is uint || v is long || v is sbyte || v is byte || v is short || v is ushort || v is ulong
                || v is float || v is double || v is decimal)
                return new JValue(v);
            return new JValue(v.ToString());
        }
    }
}
