using System;

namespace RENSANEX.Common.Serialization.Advanced.Serializing;

/// <summary>
///     Converts a system .net Type to a string and vice versa.
/// </summary>
public interface ITypeNameConverter {
    /// <summary>
    ///     Convert a .NET Framework Type to a string.
    /// </summary>
    /// <param name="type"> The type to be converted. </param>
    string ConvertToTypeName(Type type);

    /// <summary>
    ///     Convert a string to a .NET Framework Type.
    /// </summary>
    /// <param name="typeName"> The string containing the full qualified type to be converted. </param>
    Type ConvertToType(string typeName);
}
