/*
 * Writes and reads a compact binary record format in files beside the app. CBinarySerializer holds
 * one FileStream with a BinaryWriter or BinaryReader. Each Serialize method appends values that
 * the matching Deserialize method must read back in the same order and with the same types,
 * because nothing in the stream marks what a value is. Lists are prefixed with an Int32 count and
 * single objects with a bool presence flag, and IBinarySerializable types call back into the same
 * serializer for their own fields. CSerializer wraps one shared CBinarySerializer and runs the
 * open, write or read, and close steps for a whole object per file, and most errors are logged and
 * turned into defaults rather than thrown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class CBinarySerializer
{
    /// <summary>
    /// Set by OpenFile in WRITE mode or through the Writer setter; every Serialize method writes
    /// through the Writer property, not this field directly.
    /// </summary>
    private BinaryWriter m_writer;
    /// <summary>
    /// Set by OpenFile in READ mode or through the Reader setter; every Deserialize method reads
    /// through the Reader property.
    /// </summary>
    private BinaryReader m_reader;
    /// <summary>
    /// The stream under whichever writer or reader the last OpenFile created; CloseFile closes it
    /// and sets it back to null.
    /// </summary>
    private FileStream m_fileStream;

    // initialize the stream with the path which represents the storage file
    // which gives us the ability to read and write the data
    // we need to provide the filename and the mode in which we would like to read the data.

    //constructor 
    public CBinarySerializer()
    {
    }

    //property
    public BinaryWriter Writer
    {
        // Returns the field as it is, so callers see null until OpenFile in WRITE mode or the
        // setter assigns a writer; the Serialize methods test for that null.
        get
        {
            if (m_writer != null)
            {
                return m_writer;
            }
            return null;

        }
        set
        {
            m_writer = value;
        }
    }

    //property
    public BinaryReader Reader
    {
        // Same rule as Writer: null until OpenFile in READ mode or the setter assigns a reader,
        // and the Deserialize methods return defaults when it is null.
        get
        {
            if (m_reader != null)
            {
                return m_reader;
            }
            return null;

        }
        set
        {
            m_reader = value;
        }
    }
    /// <summary>
    /// The layout is an Int32 count, then each item's own Serialize output back to back, which is
    /// exactly what DeserializeObjectList reads. For example, two items give 4 count bytes, then
    /// item one's bytes, then item two's. A null list gives the same bytes as an empty one.
    /// </summary>
    public void SerializeObjectList<T>(List<T> a_lstItems) where T : IBinarySerializable
    {
        try
        {
            if (null != Writer)
            {
                if (a_lstItems != null)
                {
                    //first we will write the count of items in the list and as we will write them and during the 
                    //deserialization we will first take this count and initialize the count of items.
                    Writer.Write(a_lstItems.Count);
                    foreach (T item in a_lstItems)
                    {
                        // Each item writes its fields through this same serializer, so it must
                        // write exactly what its Deserialize reads, or every later value in the
                        // file is read from the wrong position.
                        item.Serialize(this);
                    }

                }
                else
                {
                    //write the default count as zero.
                    Writer.Write(0);
                }
            }
            else
            {
                // Thrown only to reach the catch below, which logs it; no count is written, and
                // the caller gets no error back.
                throw new System.NullReferenceException();
            }
        }
        catch (Exception exp)
        {
            // Exceptions thrown by items also end here, so the stream may hold the count followed
            // only by the items written before the failure.
            Debug.LogError("Exception occured while serializing list of user defined objects" + Type.GetTypeCode(typeof(T)).ToString() + " " + exp.Message);
        }
    }

    //this method is used to serialize a list of basic data types which includes string also.

    public void SerializePrimitiveList<T>(List<T> a_lstItems) where T : IConvertible
    {
        // Records whether the Int32 count has reached the stream, so the catch block knows whether
        // it still has to write a placeholder count.
        bool countWritten = false;

        try
        {
            if (null != Writer)
            {
                if (a_lstItems != null)
                {
                    //first we will write the count of items in the list and as we will write them and during the 
                    //deserialization we will first take this count and initialize the count of items.
                    Writer.Write(a_lstItems.Count);
                    countWritten = true;
                    //now we will write only the objects based on the type they are held with but we cannot directly create an enumeration instance 
                    //why because we never know the type we are holding.
                    switch (Type.GetTypeCode(typeof(T)))
                    {
                        case TypeCode.Int16:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToInt16(null)); });
                            break;
                        case TypeCode.Int32:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToInt32(null)); });
                            break;
                        case TypeCode.Int64:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToInt64(null)); });
                            break;
                        case TypeCode.UInt16:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToUInt16(null)); });
                            break;
                        case TypeCode.UInt32:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToUInt32(null)); });
                            break;
                        case TypeCode.UInt64:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToUInt64(null)); });
                            break;
                        case TypeCode.Double:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToDouble(null)); });
                            break;
                        case TypeCode.String:
                            // Null strings are written as empty, so reading them back gives ""
                            // where null was stored.
                            a_lstItems.ForEach(i => { Writer.Write(i == null ? string.Empty : i.ToString()); });
                            break;
                        case TypeCode.Single:
                            a_lstItems.ForEach(i => { Writer.Write(i.ToSingle(null)); });
                            break;
                        default:
                            // Reaching this case leaves the count in the stream with no elements
                            // after it, and DeserializePrimitiveList returns null for the same
                            // types.
                            Debug.LogError("the list of arguments passed are not supported for serialisation");
                            break;
                    }
                }
                else
                {
                    //write the default count as zero.
                    Writer.Write(0);
                }
            }
            else
            {
                throw new System.NullReferenceException();
            }
        }
        catch (Exception exp)
        {
            Debug.LogError("Exception While Writing list of primitive data types" + exp.Message);
            // On failure before the count is written, a 0 is written; if Writer itself is
            // null, this line throws out of the method.
            if (!countWritten)
                Writer.Write(0);
        }
    }

    /// <summary>
    /// Writes a one-byte bool presence flag: true followed by the object's fields, or false alone
    /// for null. DeserializeObject reads this flag first to decide whether to build a T. Unlike the
    /// list methods, a null Writer here writes nothing and logs nothing.
    /// </summary>
    public void SerializeObject<T>(T a_Obj) where T : IBinarySerializable
    {
        try
        {
            if (null != Writer)
            {
                if (null != a_Obj)
                {
                    Writer.Write(true);
                    a_Obj.Serialize(this);

                }
                else
                {
                    Writer.Write(false);
                }
            }
        }
        catch (Exception exp)
        {
            Debug.LogError("Exception occured while serializing user defined object" + Type.GetTypeCode(typeof(T)).ToString() + " " + exp.Message);
        }
    }
    /// <summary>
    /// A bool is stored as a 4-byte Int32 (1 or 0), not as BinaryWriter's 1-byte bool, so it must
    /// be read back with DeserializeBoolPrimitive.
    /// </summary>
    public void SerializeBoolPrimitive(bool a_obj)
    {
        if (a_obj)
            this.SerializePrimitive<int>(1);
        else
            this.SerializePrimitive<int>(0);
    }

    public void SerializePrimitive<T>(T a_obj) where T : IConvertible
    {
        try
        {
            if (Writer != null)
            {
                // Uses the runtime type of the value; a null string is written as empty, any other
                // null value throws and is only logged.
                if (null == a_obj && typeof(T) == typeof(string))
                {
                    Writer.Write(string.Empty);
                    return;
                }
                // Switches on the value's runtime type rather than T, so a value passed as
                // IConvertible still gets its own width. Types not listed, such as Boolean, Byte,
                // Char or Decimal, are only logged and nothing is written, which moves every later
                // read out of step.
                switch (Type.GetTypeCode(a_obj.GetType()))
                {
                    case TypeCode.Int16:
                        Writer.Write(a_obj.ToInt16(null));
                        break;
                    case TypeCode.Int32:
                        Writer.Write(a_obj.ToInt32(null));
                        break;
                    case TypeCode.Int64:          
                        Writer.Write(a_obj.ToInt64(null));
                        break;
                    case TypeCode.UInt16:
                        Writer.Write(a_obj.ToUInt16(null));
                        break;
                    case TypeCode.UInt32:
                        Writer.Write(a_obj.ToUInt32(null));
                        break;
                    case TypeCode.UInt64:
                        Writer.Write(a_obj.ToUInt64(null));
                        break;
                    case TypeCode.Double:
                        Writer.Write(a_obj.ToDouble(null));
                        break;
                    case TypeCode.String:
                        Writer.Write(a_obj.ToString());
                        break;
                    case TypeCode.Single:
                        Writer.Write(a_obj.ToSingle(null));
                        break;
                    case TypeCode.DateTime:
                        // DateTime is stored as its ToString text in the current culture, and
                        // DeserializePrimitive turns it back with DateTime.Parse, so that text
                        // must parse in the culture that reads it.
                        Writer.Write(a_obj.ToDateTime(null).ToString());
                        break;
                    default:
                        Debug.LogError("the list of arguments passed are not supported for serialisation");
                        break;
                }
            }
            else
            {
                throw new System.NullReferenceException();
            }

        }
        catch (Exception exp)
        {
            Debug.LogError("Exception occured while serilaizing Primitive datatype" + exp.Message);		
        }
    }

    //deserialize all the data types in a list.
    public List<T> DeserializeObjectList<T>() where T : IBinarySerializable, new()
    {
        try
        {
            if (null != Reader)
            {
                // This is the count written by SerializeObjectList. Zero, which is also what a
                // null list writes, or a negative value makes the method return null rather than
                // an empty list.
                int readCount = Reader.ReadInt32();
                if (readCount > 0)
                {

                    List<T> lstItems = new List<T>();

                    for (int i = 0; i < readCount; i++)
                    {
                        // The new() constraint lets each element be built empty and then fill
                        // itself from the stream in the order its Serialize wrote.
                        T item = new T();
                        item.Deserialize(this);
                        lstItems.Add(item);
                    }
                    return lstItems;
                }
            }
            return null;
        }
        catch (Exception exp)
        {
            Debug.LogError("Exception occured while reading list of user defined objects" + Type.GetTypeCode(typeof(T)).ToString() + " " + exp.Message);
            // A failure on any element discards the elements already read, and the reader stays
            // partway through the list.
            return null;
        }
    }

    //deserialize all the basic data types in a list.
    public List<T> DeserializePrimitiveList<T>() where T : IConvertible
    {
        try
        {
            if (null != Reader)
            {
                // Created before the count is read, but returned only when the count is above
                // zero.
                List<T> lstItems = new List<T>();

                int readCount = Reader.ReadInt32();
                if (readCount > 0)
                {
                    // Reads each element with the width that matches T's type code, the same
                    // choice SerializePrimitiveList made, then converts the value back to T with
                    // Convert.ChangeType.
                    switch (Type.GetTypeCode(typeof(T)))
                    {
                        case TypeCode.Int16:

                            for (int i = 0; i < readCount; i++)
                            {
                                Int16 itemInt16 = Reader.ReadInt16();
                                T itemT = (T)Convert.ChangeType(itemInt16, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;

                        case TypeCode.Int32:
                            for (int i = 0; i < readCount; i++)
                            {
                                Int32 itemInt32 = Reader.ReadInt32();
                                T itemT = (T)Convert.ChangeType(itemInt32, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        case TypeCode.Int64:

                            for (int i = 0; i < readCount; i++)
                            {
                                Int64 itemInt64 = Reader.ReadInt64();
                                T itemT = (T)Convert.ChangeType(itemInt64, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        case TypeCode.UInt16:
                            for (int i = 0; i < readCount; i++)
                            {
                                UInt16 itemUInt16 = Reader.ReadUInt16();
                                T itemT = (T)Convert.ChangeType(itemUInt16, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        case TypeCode.UInt32:
                            for (int i = 0; i < readCount; i++)
                            {
                                UInt32 itemUInt32 = Reader.ReadUInt32();
                                T itemT = (T)Convert.ChangeType(itemUInt32, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        case TypeCode.UInt64:
                            for (int i = 0; i < readCount; i++)
                            {
                                UInt64 itemUInt64 = Reader.ReadUInt64();
                                T itemT = (T)Convert.ChangeType(itemUInt64, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        case TypeCode.Single:
                            for (int i = 0; i < readCount; i++)
                            {
                                Single itemSingle = Reader.ReadSingle();
                                T itemT = (T)Convert.ChangeType(itemSingle, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        case TypeCode.Double:
                            for (int i = 0; i < readCount; i++)
                            {
                                Double itemDouble = Reader.ReadDouble();
                                T itemT = (T)Convert.ChangeType(itemDouble, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        case TypeCode.String:
                            for (int i = 0; i < readCount; i++)
                            {
                                String itemString = Reader.ReadString();
                                T itemT = (T)Convert.ChangeType(itemString, typeof(T));
                                lstItems.Add(itemT);
                            }
                            return lstItems;
                        default:
                            // For an unsupported T the count has already been consumed, but no
                            // elements are read.
                            return null;
                    }

                }
                else
                {
                    // An empty or null list written by SerializePrimitiveList has count 0, so it
                    // reads back as null and this error is logged.
                    Debug.LogError("no objects available to deserialize");
                    return null;
                }
            }

            return null;
        }
        catch (Exception exp)
        {
            Debug.LogError("Exception occured while de-serializing the primitive list" + exp.Message);
            return null;
        }
    }

    public T DeserializeObject<T>() where T : IBinarySerializable, new()
    {
        try
        {
            if ((null != Reader))
            {
                // Reads the presence flag written by SerializeObject; false yields default(T),
                // which is null for reference types.
                if (true == Reader.ReadBoolean())
                {
                    T obj = new T();
                    obj.Deserialize(this);
                    return obj;
                }
                else
                {
                    return default(T);
                }
            }
            // With no reader open nothing is read, so the caller cannot tell this result from a
            // stored null.
            return default(T);
        }
        catch (Exception exp)
        {
            Debug.LogError("Exception occured while reading user defined object" + typeof(T).ToString() + " " + exp.Message);
            return default(T);
        }
    }
    /// <summary>
    /// Example: a stored 1 gives true, while 0, 2, or a failed read (which returns default 0) all
    /// give false.
    /// </summary>
    public bool DeserializeBoolPrimitive()
    {
        if (this.DeserializePrimitive<int>() == 1)
            return true;
        else
            return false;
    }

    public T DeserializePrimitive<T>() where T : IConvertible
    {
        try
        {
            if (null != Reader)
            {
                // Unlike SerializePrimitive, this switches on T's static type, so T must be the
                // concrete type that was written. ChangeType to the same type code only boxes the
                // value so it can be cast to T.
                switch (Type.GetTypeCode(typeof(T)))
                {
                    case TypeCode.Int16:
                        Int16 itemInt16 = Reader.ReadInt16();
                        return (T)Convert.ChangeType(itemInt16, TypeCode.Int16);
                    case TypeCode.Int32:
                        Int32 itemInt32 = Reader.ReadInt32();
                        return (T)Convert.ChangeType(itemInt32, TypeCode.Int32);
                    case TypeCode.Int64:
                        Int64 itemInt64 = Reader.ReadInt64();
                        return (T)Convert.ChangeType(itemInt64, TypeCode.Int64);
                    case TypeCode.UInt16:
                        UInt16 itemUInt16 = Reader.ReadUInt16();
                        return (T)Convert.ChangeType(itemUInt16, TypeCode.UInt16);
                    case TypeCode.UInt32:
                        UInt32 itemUInt32 = Reader.ReadUInt32();
                        return (T)Convert.ChangeType(itemUInt32, TypeCode.UInt32);
                    case TypeCode.UInt64:
                        UInt64 itemUInt64 = Reader.ReadUInt64();
                        return (T)Convert.ChangeType(itemUInt64, TypeCode.UInt64);
                    case TypeCode.Single:
                        Single itemSingle = Reader.ReadSingle();
                        return (T)Convert.ChangeType(itemSingle, TypeCode.Single);
                    case TypeCode.Double:
                        Double itemDouble = Reader.ReadDouble();
                        return (T)Convert.ChangeType(itemDouble, TypeCode.Double);
                    case TypeCode.String:
                        String itemString = Reader.ReadString();
                        return (T)Convert.ChangeType(itemString, TypeCode.String);
                    case TypeCode.DateTime:
                        string dateString = Reader.ReadString();
                        DateTime itemDateTime = DateTime.Parse(dateString);
                        DebugUtils.Log("datetime : " + dateString + " : " + itemDateTime.ToString());
                        return (T)Convert.ChangeType(itemDateTime, TypeCode.DateTime);
                    // An unsupported T reads nothing and returns default(T), and so do exceptions
                    // such as reading past the end of the stream.
                    default:
                        return default(T);
                }
            }
            return default(T);
        }
        catch(Exception exp)
        {
            Debug.LogError("Exception occured while de serializing primitive" + exp.Message);
            return default(T);
        }
    }

    public bool FileExists(string a_Filename)
    {
        // Resolves the name through pathForDocumentsFile, the same folder that OpenFile and
        // DeleteFile use.
        string filePath = pathForDocumentsFile(a_Filename);
        return File.Exists(filePath);
    }

    public void DeleteFile(string a_Filename)
    {
        string filePath = pathForDocumentsFile(a_Filename);
        // File.Delete does not throw when the file is absent, and this method adds no handling of
        // its own for other errors.
        File.Delete(filePath);
    }

    //opening the file in Read/Write mode
    public void OpenFile(string a_Filename, BinaryFileMode a_mode)
    {
        try
        {
            // Each successful open overwrites m_fileStream and the writer or reader field, so a
            // stream that CloseFile did not close first can no longer be reached from this object.
            if (a_mode == BinaryFileMode.WRITE)
            {
                if (File.Exists(a_Filename))
                {
                    File.Delete(a_Filename);
                }
                string filePath = pathForDocumentsFile(a_Filename);

                // File.Create creates or truncates the file, so WRITE mode always starts from an
                // empty file.
                m_fileStream = File.Create(filePath);
                if (null != m_fileStream)
                {
                    m_writer = new BinaryWriter(m_fileStream);
                }
                else
                {

                    Debug.LogError("Unable to get a handle to the file");
                    return;
                }
            }
            else if (a_mode == BinaryFileMode.READ)
            {
                string filePath = pathForDocumentsFile(a_Filename);

                // FileMode.Open throws when the file is missing; the catch below logs it, and the
                // reader field keeps whatever it held before.
                m_fileStream = File.Open(filePath, FileMode.Open);

                if (null != m_fileStream)
                {
                    m_reader = new BinaryReader(m_fileStream);
                }
                else
                {
                    Debug.LogError("Unable to get a handle to the file");
                    return;
                }
            }
            else
            {
                Debug.LogError("unable to get a handle to the Storage");
                return;
            }
        }
        catch(Exception exp)
        {
            Debug.LogError("Exception occured while initialising storage" + exp.Message);
        }
    }
    // function which will give us the path to write the stored file.
    public string pathForDocumentsFile(string filename)
    {
        // On iOS this trims the last five characters of dataPath, then the last path segment, and
        // appends Documents. For example, /a/b/App.app/Data becomes /a/b/App.app, then /a/b,
        // giving /a/b/Documents/save.dat.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android this uses the parent of persistentDataPath; for example, /x/y/files gives
            // /x/y/save.dat.
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf(@"/"));
            return Path.Combine(path, filename);

        }

        else
        {
            // On other platforms this uses the parent of dataPath; for example, /p/Game_Data gives
            // /p/save.dat.
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf(@"/"));
            return Path.Combine(path, filename);
        }
    }

    //Close our Main file which is used for reading and writing data.
    public void CloseFile()
    {
        // Checks both sides because the same object may hold a writer from one OpenFile and a
        // reader from another. The writer and reader fields stay set after closing; only
        // m_fileStream is reset to null.
        if (null != m_writer)
        {
            m_writer.Close();
        }
        if (null != m_reader)
        {
            m_reader.Close();
        }
        if (null != m_fileStream)
        {
            m_fileStream.Close();
            m_fileStream.Dispose();
            m_fileStream = null;
        }
    }

}

// singleton class for serializing the data.
// this class would internally have instance of the binary serializer class.
public class CSerializer
{
    /// <summary>
    /// One serializer is shared by every call, so its open-file state is shared too, and SaveData
    /// and LoadData calls must not overlap.
    /// </summary>
    private CBinarySerializer m_serializer;

    private CSerializer()
    {
        if (null == m_serializer)
        {
            m_serializer = new CBinarySerializer();
        }
    }

    //providing the signleton instance which needs to be exposed.	
    public static CSerializer Instance
    {
        get
        {
            return SerializerSingleton.instance;
        }
    }

    //sub class for creating the single instance.(will not go object creation until used explictly)
    class SerializerSingleton
    {
        //creating the static instance which will be used for invoking..
        internal static readonly CSerializer instance = new CSerializer();
    }

    // serializing the data and save into the mentioned storage
    public void SaveData<T>(T a_serObject, string a_strFileName) where T : IBinarySerializable
    {
        //open the file in write mode
        m_serializer.OpenFile(a_strFileName, BinaryFileMode.WRITE);

        // The file ends up holding the presence flag and then the object's fields, which LoadData
        // reads back with the same T.
        m_serializer.SerializeObject(a_serObject);
        m_serializer.CloseFile();
    }
    //used to load the data from any of the possible storage, based on the instance it has been initialised.
    public T LoadData<T>(string a_strFileName) where T : IBinarySerializable, new()
    {
        // If the open fails, OpenFile only logs it, and DeserializeObject's own null check and
        // catch then give default(T).
        m_serializer.OpenFile(a_strFileName, BinaryFileMode.READ);

        T readobject = m_serializer.DeserializeObject<T>();
        // Runs whether or not the read succeeded, since DeserializeObject returns instead of
        // throwing.
        m_serializer.CloseFile();

        return readobject;
    }

    public bool FileExists(string a_strFileName)
    {
        return (m_serializer.FileExists(a_strFileName));
    }

    public void DeleteFile(string a_strFileName)
    {
        m_serializer.DeleteFile(a_strFileName);
    }
}
