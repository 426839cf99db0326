// Stand-in for SimpleJSON's JSONNode (the MetaSheets copy, namespace SimpleJSONMetaSheets), written for this project: a node
// holds a Newtonsoft.Json token; Parse hands on to Newtonsoft.Json, leaving strings as written (no dates).
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSONMetaSheets
{
    public class JSONNode
    {
        JSONNode(JToken token) { Token = token; }

        /// <summary>The parsed value (JObject, JArray or JValue).</summary>
        public JToken Token { get; private set; }

        /// <summary>The node of the JSON text; JsonReaderException when the text is not JSON.</summary>
        public static JSONNode Parse(string aJSON)
        {
            using (var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
            {
                var token = JToken.ReadFrom(reader);
                while (reader.Read()) { }
                return new JSONNode(token);
            }
        }

        public override string ToString() { return Token.ToString(Formatting.None); }
    }
}
