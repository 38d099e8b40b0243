// Stand-in for the stand-alone JSON class (global namespace): a JSON node whose parsing and writing is done by Newtonsoft.Json.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSON : IEnumerable
{
	readonly JToken m_token;
	readonly string m_key;

	public JSON(string a_text) { m_token = string.IsNullOrWhiteSpace(a_text) ? new JObject() : ((JSON)a_text).m_token; }

	JSON(JToken a_token, string a_key = null) { m_token = a_token; m_key = a_key; }

	static JToken Parse(string a_text)
	{
		using (JsonTextReader reader = new JsonTextReader(new StringReader(a_text ?? string.Empty)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal })
			return JToken.ReadFrom(reader);
	}

	static JSON Wrap(JToken a_token) { return a_token == null ? null : new JSON(a_token); }

	// A value's plain text: a string without its quotes, a number or bool as written; an object or array as JSON text.
	static string Text(JToken a_token)
	{
		switch (a_token?.Type)
		{
			case null: case JTokenType.Null: case JTokenType.Undefined: return null;
			case JTokenType.String: return (string)a_token;
			case JTokenType.Boolean: return (bool)a_token ? "true" : "false";
			case JTokenType.Object: case JTokenType.Array: return a_token.ToString(Formatting.None);
			default: return System.Convert.ToString(((JValue)a_token).Value, CultureInfo.InvariantCulture);
		}
	}

	public JSON this[string a_key] { get { return Wrap((m_token as JObject)?[a_key]); } }

	public JSON this[int a_index]
	{
		get
		{
			if (m_token is JArray array)
				return a_index >= 0 && a_index < array.Count ? Wrap(array[a_index]) : null;
			return Wrap((m_token as JObject)?.Properties().ElementAtOrDefault(a_index)?.Value);
		}
	}

	public int Count { get { return (m_token as JContainer)?.Count ?? 0; } }

	public int CountofObjectArray { get { return (m_token as JObject)?.Count ?? 0; } }

	public JSON GetJsonObjectAtIndex(int a_index)
	{
		JProperty property = (m_token as JObject)?.Properties().ElementAtOrDefault(a_index);
		return property == null ? null : new JSON(property.Value, property.Name);
	}

	public string Key { get { return m_key; } }

	public string Value { get { return Text(m_token); } }

	public bool ContainsKey(string a_key) { return m_token is JObject obj && obj.ContainsKey(a_key); }

	public void Add(string a_key, string a_value) { ((JObject)m_token)[a_key] = a_value; }

	public void Add(string a_key, JSON a_value) { ((JObject)m_token)[a_key] = a_value?.m_token ?? JValue.CreateNull(); }

	public IEnumerator GetEnumerator()
	{
		if (m_token is JContainer container)
			foreach (JToken child in container.Children())
				yield return Wrap(child is JProperty property ? property.Value : child);
	}

	public override string ToString() { return m_token.ToString(Formatting.None); }

	public static implicit operator string(JSON a_json) { return a_json == null ? null : Text(a_json.m_token); }

	// Text that is an object or array is parsed; any other text becomes a string value.
	public static implicit operator JSON(string a_text)
	{
		if (a_text == null)
			return null;
		string trimmed = a_text.TrimStart();
		return new JSON(trimmed.StartsWith("{") || trimmed.StartsWith("[") ? Parse(a_text) : new JValue(a_text));
	}
}
