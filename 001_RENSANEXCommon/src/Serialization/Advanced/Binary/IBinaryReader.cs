using System;
using System.IO;

namespace RENSANEX.Common.Serialization.Advanced.Binary;

/// <summary>
///     This interface abstract all read operations required by a deserializer.
/// </summary>
public interface IBinaryReader {
    /// <summary>
    ///     Reads the element id. It's a byte which determines the element loaded in the stream.
    /// </summary>
    /// <remarks>
    ///     This method is used to know the next element in the stream. That element can be one
    ///     type of them presented in
    ///     SizeOptimizedSerialization.Element enumeration.
    /// </remarks>
    byte ReadElementId();

    /// <summary>
    ///     Reads the type of the next object in the stream. The format for the type identification
    ///     is determined
    ///     by the ITypeNameConverter provided in this framework.
    /// </summary>
    /// <example>
    ///     The default implementation will write System.Int32 for an int in the .Net Framework.
    /// </example>
    Type ReadType();

    /// <summary>
    ///     Reads an encoded number.
    /// </summary>
    int ReadNumber();

    /// <summary>
    ///     Reads an array of encoded numbers.
    /// </summary>
    /// <remarks>
    ///     This is a efficient way to write an array of integers having a prefix indicating the
    ///     array length.
    ///     The array count is encoded, so you don't need to care about the array length. Also if the
    ///     array is empty
    ///     it only expends one byte.
    /// </remarks>
    int[] ReadNumbers();

    /// <summary>
    ///     Reads a name in the stream. A name is actually a string but stored with a special
    ///     encoding.
    /// </summary>
    string ReadName();

    /// <summary>
    ///     Reads a value in a determined type. That type must be one of the 17 simple types allowed
    ///     in this framework:
    ///     bool, byte, sbyte, char, decimal, double, float, int, uint, long, ulong, short, ushort,
    ///     object, string, DateTime.
    /// </summary>
    /// <remarks>
    ///     This is a safe type call. The type provided will be enough to find out how to de-serialize
    ///     the object.
    ///     This method uses a IStringConverter internally.
    /// </remarks>
    /// <param name="expectedType"> Type of the object to be loaded. </param>
    object ReadValue(Type expectedType);

    /// <summary>
    ///     Do any necessary operation before starting the reading process. You app must call this
    ///     method before
    ///     any read operationis performed (protocol instructions).
    /// </summary>
    /// <param name="stream"> The stream in which the serialized data resides. </param>
    void Open(Stream stream);

    /// <summary>
    ///     Do any necessary operation before ending the reading process.
    /// </summary>
    void Close();
}
