using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// This class contains all the functions which are needed to save and load game save format.
/// Each variable takes a type as a parameter so final data is in the format of this class
/// </summary>

public static class SerializedSave
{
	public static void SetSaveEnvironmentForIOS()
	{
		// Mono reads this variable to serialize through reflection instead of generated code,
		// which iOS cannot run. Set it before the first serialization.
		Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
	}
	/// <summary>
	/// Expects Base64 of a BinaryFormatter stream, as produced by SerializeToString. Malformed
	/// Base64 throws FormatException, and a different stored type throws InvalidCastException.
	/// </summary>
	public static TData DeserializeFromString<TData>(string a_strObj)
	{
		byte[] bytes = Convert.FromBase64String( a_strObj );	
		using (System.IO.MemoryStream ms = new MemoryStream( bytes ))
		{
			BinaryFormatter bf = new BinaryFormatter();
			ms.Seek(0, SeekOrigin.Begin);
			return (TData)bf.Deserialize(ms);
		}
	}

	/// <summary>
	/// Base64 lets binary output be stored as text: every 3 bytes become 4 characters. TData must
	/// be serializable, or Serialize throws.
	/// </summary>
	public static string SerializeToString<TData>(TData a_tData)
	{
		using (System.IO.MemoryStream ms = new MemoryStream())
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(ms, a_tData);
			ms.Flush();
			ms.Position = 0;
			return Convert.ToBase64String(ms.ToArray ());
		}
	}
	/// <summary>
	/// This function checks whether a file exists in the persistent datapath.
	/// </summary>
	public static bool FileExist(string a_strFileName)
	{
		string myPath = Path.Combine( Application.persistentDataPath, a_strFileName );
		return File.Exists( myPath );
	}

	/// <summary>
	/// This function delete all files in the persistent datapath.
	/// </summary>
	public static void DeleteAllFile()
	{
		string myPath = Application.persistentDataPath;
		DebugUtils.Log ("Delete All File " + myPath, 12, DebugCategory.ALL);
		
		// Only top-level files are removed; subdirectories and their contents stay.
		string[] files = Directory.GetFiles( myPath );
		foreach (string file in files)
		{
			File.Delete(file);
		}
	}

	/// <summary>
	/// This function delete a file in the persistent data path.
	/// </summary>
	public static void DeleteFile(string a_strFileName)
	{
		string myPath = Path.Combine( Application.persistentDataPath, a_strFileName );
		File.Delete(myPath);
		if( File.Exists(myPath) )
		{
			DebugUtils.Log("Flie Exists : " + myPath);
		}
		else
		{
			DebugUtils.Log("Flie is not Exists ");
		}
	}

	/// <summary>
	/// This function serializes the given data to a file in the persistent data path, replacing any previous content.
	/// </summary>
	public static void Save<T>(string a_strFileName, T a_tData) where T : new()
	{
		string myPath = Path.Combine( Application.persistentDataPath, a_strFileName );
		BinaryFormatter bf = new BinaryFormatter();
		if (!File.Exists(myPath))
		{
			FileStream tempstream = File.Create(myPath);
			tempstream.Close();
		}
		try
		{
			FileStream savestream = File.Open(myPath, FileMode.Create);

			bf.Serialize( savestream , a_tData );
			savestream.Close();
		}
		catch(Exception ex)
		{
			DebugUtils.Error ("Could not Serialize the file since: " + ex.Message + ex.StackTrace + 
			           " Deleting the corrupt save file and resetting the values to default");
		}
	}

	/// <summary>
	/// This function retrieve the game value for a class saved by using Save function above. It also convert save game data to its class format.
	/// </summary>
	public static void Load<T>(string a_strFileName, ref T a_tData, bool a_bMakeDefault = false) where T : new()
	{
		string myPath = Path.Combine( Application.persistentDataPath, a_strFileName );
		DebugUtils.Log(myPath, 0, DebugCategory.ALL);
		if (File.Exists(myPath))
		{
		    BinaryFormatter bf = new BinaryFormatter();
			FileStream loadstream = File.Open(myPath, FileMode.Open);
			try
			{
				a_tData = (T)bf.Deserialize(loadstream);
				loadstream.Close();
			}
			catch( Exception ex )
			{
				DebugUtils.Error ("Could not deserialize the file since: " + ex.Message + 
				           "Deleting the corrupt save file and resetting the values to default");
				// Closed before deleting so this method's own handle does not block File.Delete.
				loadstream.Close();
				File.Delete(myPath);
				a_tData = new T();
				Save(a_strFileName, a_tData);
			}
		}
		else if (a_bMakeDefault)
		{
			DebugUtils.Log("Loaded Data from Serialized Save 000 : " + a_tData);
			a_tData = new T();
			Save(a_strFileName, a_tData);
		}
		DebugUtils.Log("Loaded Data from Serialized Save: " + a_tData);
	}

	/// <summary>
	/// This function overwrites an existing file in the persistent data path with the given string.
	/// </summary>
	public static void UpdateFile(string a_strFileName, string a_json)
	{
		string myPath = Path.Combine( Application.persistentDataPath, a_strFileName );
		if (!File.Exists(myPath))
		{
			DebugUtils.Log(a_strFileName + " File is not Exists. Can't Update any data", 0, DebugCategory.ALL);
			return;
		}
		BinaryFormatter bf = new BinaryFormatter();
		
		FileStream savestream = File.Open(myPath, FileMode.Open);
		bf.Serialize( savestream , a_json);
		savestream.Close();
	}

	/// <summary>
	/// This function reads the value stored in a file in the persistent data path and returns it as a string.
	/// </summary>
	public static string FindDocumentByKeyValueFromLocal(string a_strFileName)
	{
		string myPath = Path.Combine( Application.persistentDataPath, a_strFileName );
		string temp = string.Empty;
		if (File.Exists(myPath))
		{
		    BinaryFormatter bf = new BinaryFormatter();
			FileStream loadstream = File.Open(myPath, FileMode.Open);
			try
			{
				temp = bf.Deserialize(loadstream).ToString();
				loadstream.Close();
			}
			catch( Exception ex )
			{
				DebugUtils.Error ("Could not deserialize the file since: " + ex.Message + 
				           "Deleting the corrupt save file and resetting the values to default");
			}
		}
		return temp;
	}

	/// <summary>
	/// Creates the file when absent. The stored object is the string itself, which
	/// FindDocumentByKeyValueFromLocal reads back.
	/// </summary>
	public static void AddOrUpdateKeysToLocal(string a_strFileName, string a_strValue)
	{
		string myPath = Path.Combine( Application.persistentDataPath, a_strFileName );

		BinaryFormatter bf = new BinaryFormatter();
		FileStream savestream;
		if (!File.Exists(myPath))
		{
			savestream = File.Create(myPath);
		}
		else
		{
			savestream = File.Open(myPath, FileMode.Open);
		}

		bf.Serialize( savestream , a_strValue);
		savestream.Close();
	}
}
