using System;
using System.IO;

namespace RENSANEX.Common.Utility
{
    public static class SystemHelper
    {
        public enum KnownFolderId
        {
            LocalAppDataLow
        }

        /// <summary>
        /// The folder of the running application, without a trailing separator.
        /// </summary>
        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        public static bool Is64BitOSVersion()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// LocalAppDataLow is the LocalLow folder beside the user's local application data folder.
        /// </summary>
        public static string GetKnownFolderPath(KnownFolderId folderId)
        {
            string szLocal = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            return Path.Combine(Path.GetDirectoryName(szLocal), "LocalLow");
        }
    }
}
