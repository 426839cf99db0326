// Stand-in for SimpleJSON's JSONNode (the MetaSheets copy, namespace SimpleJSONMetaSheets): a node
// holds a Newtonsoft.Json token; Parse hands on to Newtonsoft.Json, leaving strings as written (no dates).
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSONMetaSheets
{
    public class JSONNode
    {
        JSONNode(JToken token) { Token = token; }

        public JToken Token { get; private set; }

        // JsonReaderException when the text is not JSON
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
