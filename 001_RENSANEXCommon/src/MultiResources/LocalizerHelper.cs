/*
 * Hands ResLib to Localizer so any static Culture property on it tracks the active culture.
 */
using RENSANEX.Common.Localization;

namespace RENSANEX.Common.MultiResources
{
    public static class LocalizerHelper
    {
        public static bool Register()
        {
            RENSANEX.Common.Localization.Localizer.RegisterResourceClass(typeof(ResLib));
            return true;
        }
    }
}
