using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Static helpers shared by the game: weighted random picks, linear remaps, rounding, enum and
/// JSON conversions, file saving and the axis conversion of the XML animation data.
/// </summary>
public class CUtilities
{
    #region Probability
    /// <summary>
    /// Picks a key at random, each with a chance proportional to its weight; the weights need not
    /// sum to 100.
    /// </summary>
    public static string ProbabilityGenerator(List<KeyValuePair<string, double>> a_lstProbabilities)
    {
        return PickByWeight(a_lstProbabilities);
    }

    public static int ProbabilityGenerator(List<KeyValuePair<int, double>> a_lstProbabilities)
    {
        return PickByWeight(a_lstProbabilities);
    }

    /// <summary>
    /// Picks a card tier by the tier weights.
    /// </summary>
    public static int ProbabilityGeneratorForCards(List<KeyValuePair<int, double>> a_lstProbabilities)
    {
        return PickByWeight(a_lstProbabilities);
    }

    private static T PickByWeight<T>(List<KeyValuePair<T, double>> a_lstProbabilities)
    {
        double total = 0;
        foreach (KeyValuePair<T, double> item in a_lstProbabilities)
        {
            total += item.Value;
        }

        double pick = UnityEngine.Random.value * total;
        foreach (KeyValuePair<T, double> item in a_lstProbabilities)
        {
            if (pick < item.Value)
            {
                return item.Key;
            }
            pick -= item.Value;
        }
        return a_lstProbabilities.Count > 0 ? a_lstProbabilities[a_lstProbabilities.Count - 1].Key : default(T);
    }

    /// <summary>
    /// Draws a number in a_iMin..a_iMax (given out) and tells whether it is within a_fProbability,
    /// so a value at a_iMax always passes and one at a_iMin almost never does.
    /// </summary>
    public static bool IsProbabilityOfNumberLiesInRange(float a_fProbability, int a_iMin, int a_iMax, out float a_fRandomNo)
    {
        a_fRandomNo = UnityEngine.Random.Range((float)a_iMin, (float)a_iMax);
        return a_fRandomNo <= a_fProbability;
    }
    #endregion

    #region Maths
    /// <summary>
    /// Linear map of a value from one range onto another, not clamped; the output range may run
    /// downwards.
    /// </summary>
    public static float NormaliseInRange(float a_fValue, float a_fInMin, float a_fInMax, float a_fOutMin, float a_fOutMax)
    {
        return a_fOutMin + (a_fValue - a_fInMin) * (a_fOutMax - a_fOutMin) / (a_fInMax - a_fInMin);
    }

    public static string RoundToOneDecimalPlace(float a_fValue)
    {
        return a_fValue.ToString("F1", CultureInfo.InvariantCulture);
    }

    public static string RoundToTwoDecimalPlaces(float a_fValue)
    {
        return a_fValue.ToString("F2", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Parses a string of decimal digits without sign or checks.
    /// </summary>
    public static int IntParseFast(string a_strValue)
    {
        int result = 0;
        for (int i = 0; i < a_strValue.Length; i++)
        {
            result = 10 * result + (a_strValue[i] - '0');
        }
        return result;
    }

    /// <summary>
    /// The rotation that turns a_Transform about its y axis only to face a_Target.
    /// </summary>
    public static Quaternion GetRotationForLookAt(Vector3 a_Target, Transform a_Transform)
    {
        Vector3 direction = a_Target - a_Transform.position;
        direction.y = 0f;
        return Quaternion.LookRotation(direction);
    }

    /// <summary>
    /// The bowling animation data is exported z-up: y and z swap to give Unity's y-up space.
    /// </summary>
    public static Vector3 ConvertMartinThomasVectorsToUnityVectors(Vector3 a_Vector)
    {
        return new Vector3(a_Vector.x, a_Vector.z, a_Vector.y);
    }

    /// <summary>
    /// The batting and keeper animation data is exported z-up: y and z swap to give Unity's y-up
    /// space.
    /// </summary>
    public static Vector3 ConvertObreVexVectorsToUnityVectors(Vector3 a_Vector)
    {
        return new Vector3(a_Vector.x, a_Vector.z, a_Vector.y);
    }
    #endregion

    #region Conversions
    public static T ConvertStringToEnum<T>(string a_strValue)
    {
        return (T)Enum.Parse(typeof(T), a_strValue);
    }

    /// <summary>
    /// A flat JSON object of string values.
    /// </summary>
    public static string DictionaryToJson(Dictionary<string, string> a_Dictionary)
    {
        return JsonSerializer.Serialize(a_Dictionary);
    }

    /// <summary>
    /// JSON text to nested dictionaries: objects become Dictionary&lt;string, object&gt;, arrays
    /// List&lt;object&gt;, whole numbers long, other numbers double.
    /// </summary>
    public static Dictionary<string, object> ParseJSON(string a_strJson)
    {
        using (JsonDocument document = JsonDocument.Parse(a_strJson))
        {
            return ToObject(document.RootElement) as Dictionary<string, object>;
        }
    }

    private static object ToObject(JsonElement a_Element)
    {
        switch (a_Element.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                foreach (JsonProperty property in a_Element.EnumerateObject())
                {
                    dictionary[property.Name] = ToObject(property.Value);
                }
                return dictionary;
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (JsonElement item in a_Element.EnumerateArray())
                {
                    list.Add(ToObject(item));
                }
                return list;
            case JsonValueKind.String:
                return a_Element.GetString();
            case JsonValueKind.Number:
                long value;
                if (a_Element.TryGetInt64(out value))
                {
                    return value;
                }
                return a_Element.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    public static string SerializeObject(CPlayersData a_Data, string a_strRootName)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(CPlayersData), new XmlRootAttribute(a_strRootName));
        using (StringWriter writer = new StringWriter())
        {
            serializer.Serialize(writer, a_Data);
            return writer.ToString();
        }
    }
    #endregion

    #region Files and memory
    /// <summary>
    /// Writes the text to a file of that name in the persistent data folder.
    /// </summary>
    public static void CreateXML(string a_strFileName, string a_strData)
    {
        Save(Path.Combine(Application.persistentDataPath, a_strFileName), a_strData);
    }

    public static void Save(string a_strPath, string a_strData)
    {
        File.WriteAllText(a_strPath, a_strData);
    }

    public static void ReleaseMemory()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
    #endregion
}
