/*
 * Internal enum of four UI choices, numbered from 1 with no zero member.
 */
namespace RENSANEX.Common.Systems;

internal enum UiChoice {
    All = 1,
    NoUI = 2,
    NoBad = 3,
    NoGood = 4,
}
