/*
 * Internal enum with two UI contexts, Execute as 0 and Install as 1.
 */
namespace RENSANEX.Common.Systems;

internal enum UIContext {
    Execute = 0,
    Install = 1,
}
