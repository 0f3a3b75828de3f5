using System;

namespace RENSANEX.Common.Serialization.Advanced.Xml;

/// <summary>
///     This interface defines how to convert simple values to simple string values. Also
///     the converter is capable of restructure simple values from their string representation.
///     It is used basically in XML writers and readers.
/// </summary>
public interface ISimpleValueConverter {
    /// <summary>
    ///     Converts a simple value into it's string representation.
    /// </summary>
    /// <param name="value"> The value to be converted. </param>
    string ConvertToString(object value);

    /// <summary>
    ///     Converts a simple value from its string representation.
    /// </summary>
    /// <param name="text"> The text to be converted. </param>
    /// <param name="type"> The expected return type. </param>
    object ConvertFromString(string text, Type type);
}
