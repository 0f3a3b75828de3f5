using System;
using System.Collections.Generic;
using System.IO;

namespace RENSANEX.Common.Serialization.Advanced.Xml;

/// <summary>
///     Expose a abstract interface for reading settings from a profile.
///     This interface is specially designed for reading xml serialized profiles.
/// </summary>
public interface IXmlReader {
    /// <summary>
    ///     Reads the next element in the stream and return the element name as a string.
    /// </summary>
    string ReadElement();

    /// <summary>
    ///     Returns the list of elements containing in the current element.
    /// </summary>
    IEnumerable<string> ReadSubElements();

    /// <summary>
    ///     Return an element attribute as a string.
    /// </summary>
    /// <param name="attributeName"> The attribute name to be read. </param>
    string GetAttributeAsString(string attributeName);

    /// <summary>
    ///     Returns the type from an element attribute
    /// </summary>
    /// <param name="attributeName"> The attribute name.</param>
    Type GetAttributeAsType(string attributeName);

    /// <summary>
    ///     Returns an attribute of the current element as a specified type.
    /// </summary>
    /// <param name="attributeName"> The attribute name to be readed. </param>
    /// <param name="expectedType"> The .NET Framework type the attribute must be converted. </param>
    /// <returns>The attribute value as an object</returns>
    object GetAttributeAsObject(string attributeName, Type expectedType);

    /// <summary>
    ///     Returns an integer attribute of the current element.
    /// </summary>
    /// <param name="attributeName">Name of the attribute.</param>
    int GetAttributeAsInt(string attributeName);

    /// <summary>
    ///     Returns an array of integers as an attribute of the current element.
    /// </summary>
    /// <param name="attributeName">Name of the attribute.</param>
    int[] GetAttributeAsArrayOfInt(string attributeName);

    /// <summary>
    ///     Opens the stream which contains the XML data.
    /// </summary>
    /// <param name="stream"> The stream to be open. </param>
    void Open(Stream stream);

    /// <summary>
    ///     Closes the xml stream.
    /// </summary>
    void Close();
}
