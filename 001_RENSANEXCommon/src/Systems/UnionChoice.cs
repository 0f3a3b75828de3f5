/*
 * Internal enum numbering five union choices, from File as 1 to Cert as 5.
 */
namespace RENSANEX.Common.Systems;

internal enum UnionChoice {
    File = 1,
    Catalog = 2,
    Blob = 3,
    Signer = 4,
    Cert = 5,
}
