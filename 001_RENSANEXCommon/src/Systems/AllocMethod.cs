/*
 * Internal enum naming two allocation methods, HGlobal as 0 and CoTaskMem as 1.
 */
namespace RENSANEX.Common.Systems;

internal enum AllocMethod {
    HGlobal = 0,
    CoTaskMem = 1,
}
