// Stand-in for MiniJSON (MiniJSON.Json): writes dictionaries and lists as JSON text through Newtonsoft.Json.
using Newtonsoft.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static string Serialize(object a_value) { return JsonConvert.SerializeObject(a_value); }
	}
}
