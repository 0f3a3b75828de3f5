namespace RENSANEX.Common.Serialization;

/// <summary>
///     Determines the strategy to be used by a Binary Serializer.
/// </summary>
public enum BinarySerializationMode {
    /// <summary>
    ///     Use the SizeOptimized mode which produces small serialized data.
    /// </summary>
    SizeOptimized,

    /// <summary>
    ///     Use the Burst mode which produces a serialized file easily deserialized.
    /// </summary>
    Burst,
}
