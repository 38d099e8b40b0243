// Stand-in for JsonFx (JsonFx.Json.JsonWriter): writes objects as JSON text through Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonWriter
	{
		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

		public static string Serialize(object a_value) { return JsonConvert.SerializeObject(a_value, s_Settings); }
	}
}
