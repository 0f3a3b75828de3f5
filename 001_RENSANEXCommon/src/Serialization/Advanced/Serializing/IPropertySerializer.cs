using System.IO;

using RENSANEX.Common.Serialization.Core;

namespace RENSANEX.Common.Serialization.Advanced.Serializing;

/// <summary>
///     Serializes a graph of properties to a data source.
/// </summary>
public interface IPropertySerializer {
    /// <summary>
    ///     Do the necessary operations before starting to serialize the stream.
    /// </summary>
    /// <param name="stream"> The target stream to be writed. </param>
    void Open(Stream stream);

    /// <summary>
    ///     Serializes a Property to the stream. If the Property has sub-properties inside,
    ///     all of them will be serialized also.
    /// </summary>
    void Serialize(Property property);

    /// <summary>
    ///     Performs all operation for close the stream while serializing.
    /// </summary>
    void Close();
}
