/*
 * Internal enum with two revocation-check values, None as 0 and WholeChain as 1.
 */
namespace RENSANEX.Common.Systems;

internal enum RevocationCheckFlags {
    None = 0,
    WholeChain = 1,
}
