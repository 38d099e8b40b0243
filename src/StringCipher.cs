/// <summary>
/// The storage manager's cipher. It is only created there, never asked to encrypt or decrypt, so it
/// holds nothing.
/// </summary>
public class StringCipher
{
}
