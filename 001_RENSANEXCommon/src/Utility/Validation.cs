using System;
using System.Globalization;

namespace RENSANEX.Common.Utility
{
    public static class Validation
    {
        /// <summary>
        /// True for a decimal number such as "-1234.5"; thousands separators are not accepted.
        /// </summary>
        public static bool IsDecimal(string szValue)
        {
            decimal d;
            return decimal.TryParse(szValue, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// True when the text is only digits, from nMinDigit to nMaxDigit of them.
        /// </summary>
        public static bool IsNumeric(string szValue, int nMinDigit, int nMaxDigit)
        {
            if (szValue == null || szValue.Length < nMinDigit || szValue.Length > nMaxDigit) return false;
            foreach (char c in szValue)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }

        public static bool IsDateTime(string szValue)
        {
            DateTime dt;
            return DateTime.TryParse(szValue, out dt);
        }
    }
}
