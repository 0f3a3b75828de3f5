/*
 * Internal enum listing five state actions, numbered 0 through 4 in order.
 */
namespace RENSANEX.Common.Systems;

internal enum StateAction {
    Ignore = 0,
    Verify = 1,
    Close = 2,
    AutoCache = 3,
    AutoCacheFlush = 4,
}
