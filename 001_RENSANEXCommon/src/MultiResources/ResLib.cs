namespace RENSANEX.Common.MultiResources
{
    /// <summary>
    /// Resource class of this library; LocalizerHelper registers it and Localizer sets its Culture.
    /// </summary>
    internal class ResLib
    {
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
