// Stand-in for SimpleJSON's JSONNode (the MetaSheets copy, namespace SimpleJSONMetaSheets), written for this project: a node
// holds a Newtonsoft.Json token; Parse hands on to Newtonsoft.Json.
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
        public static JSONNode Parse(string aJSON) { return new JSONNode(JToken.Parse(aJSON)); }

        public override string ToString() { return Token.ToString(Formatting.None); }
    }
}
