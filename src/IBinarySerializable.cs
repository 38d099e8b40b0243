/// <summary>
/// Data that CBinarySerializer writes and reads back field by field, in the same order.
/// </summary>
public interface IBinarySerializable
{
    void Serialize(CBinarySerializer a_serializer);
    void Deserialize(CBinarySerializer a_deserializer);
}

public enum BinaryFileMode
{
    WRITE,
    READ,
}
