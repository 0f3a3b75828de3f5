using System;

namespace RENSANEX.Common.Profile;

/// <summary>
///     The Type of the Profile Change
/// </summary>
public enum ProfileChangeType {
    /// <summary>
    ///     Profile changed by name.
    /// </summary>
    Name,

    /// <summary>
    ///     Change on the whole Profile Instance.
    /// </summary>
    ReadOnly,

    /// <summary>
    ///     Value changed
    /// </summary>
    SetValue,

    /// <summary>
    ///     A value property has been deleted
/// </summary>
    RemoveEntry,

    /// <summary>
    ///     A value section has been deleted
/// </summary>
    RemoveSection,

    /// <summary>
    ///     Other changes are made that are not expected
/// </summary>
    Other,
}
