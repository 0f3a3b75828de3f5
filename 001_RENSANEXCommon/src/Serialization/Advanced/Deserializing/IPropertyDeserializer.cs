using System.IO;

using RENSANEX.Common.Serialization.Core;

namespace RENSANEX.Common.Serialization.Advanced.Deserializing;

/// <summary>
///     Deserializes a graph of properties from a data source.
/// </summary>
public interface IPropertyDeserializer {
    /// <summary>
    ///     Do the necessary operations before starting to deserialize the stream.
    /// </summary>
    /// <param name="stream"> The source stream to be read. </param>
    void Open(Stream stream);

    /// <summary>
    ///     Deserializes one Property. A property may have sub-properties inside.
    /// </summary>
    /// <remarks>
    ///     This method, in turn, will call itself to fully load all properties loaded in a Property.
    /// </remarks>
    Property Deserialize();

    /// <summary>
    ///     Performs all operation for close the stream while deserializing.
    /// </summary>
    void Close();
}
