// Stand-in for the MiniJSON class shipped with the ShareSDK plug-in: JSON text to and from
// Hashtable/ArrayList/string/double/bool, done by Newtonsoft.Json. Bad JSON decodes to null.
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class MiniJSON
{
	public static string jsonEncode(object json)
	{
		return JsonConvert.SerializeObject(json);
	}

	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try { return Convert(JToken.ReadFrom(new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })); }
		catch (JsonException) { return null; }
	}

	static object Convert(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				Hashtable table = new Hashtable();
				foreach (JProperty p in ((JObject)token).Properties()) table[p.Name] = Convert(p.Value);
				return table;
			case JTokenType.Array:
				ArrayList list = new ArrayList();
				foreach (JToken item in (JArray)token) list.Add(Convert(item));
				return list;
			case JTokenType.Integer:
			case JTokenType.Float:
				return token.Value<double>();
			case JTokenType.Boolean:
				return token.Value<bool>();
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return token.ToString();
		}
	}
}
