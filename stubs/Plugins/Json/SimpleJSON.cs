// Stand-in for SimpleJSON's JArray: a JSON array of strings written through Newtonsoft.Json.
namespace SimpleJSON
{
	public class JArray
	{
		readonly Newtonsoft.Json.Linq.JArray m_array = new Newtonsoft.Json.Linq.JArray();

		public void Add(string a_value) { m_array.Add(a_value); }

		public override string ToString() { return m_array.ToString(Newtonsoft.Json.Formatting.None); }
	}
}
