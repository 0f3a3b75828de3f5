using System;
using System.Globalization;

namespace RENSANEX.Common.Utility
{
    public static class DateHelper
    {
        /// <summary>
        /// Days from today to the yyyyMMdd date: 0 today, negative once it is past.
        /// </summary>
        public static int Date_DDay(string szDate)
        {
            DateTime dtTarget = DateTime.ParseExact(szDate, "yyyyMMdd", CultureInfo.InvariantCulture);
            return (dtTarget - DateTime.Today).Days;
        }

        public static string CurrentTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }
    }
}
