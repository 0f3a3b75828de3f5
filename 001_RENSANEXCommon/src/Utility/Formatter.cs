using System;
using System.Globalization;

namespace RENSANEX.Common.Utility
{
    public static class Formatter
    {
        /// <summary>
        /// 사업자등록번호 3-2-5 ("1234567890" -> "123-45-67890"); other lengths are returned as given.
        /// </summary>
        public static string CompanyRegNumber(string szValue)
        {
            string szDigits = szValue.Replace("-", "");
            if (szDigits.Length != 10) return szValue;
            return szDigits.Substring(0, 3) + "-" + szDigits.Substring(3, 2) + "-" + szDigits.Substring(5);
        }

        /// <summary>
        /// 카드번호 4-4-4-4 ("1234567812345678" -> "1234-5678-1234-5678"); other lengths are returned as given.
        /// </summary>
        public static string CardNumber(string szValue)
        {
            string szDigits = szValue.Replace("-", "");
            if (szDigits.Length != 16) return szValue;
            return szDigits.Substring(0, 4) + "-" + szDigits.Substring(4, 4) + "-" + szDigits.Substring(8, 4) + "-" + szDigits.Substring(12);
        }

        /// <summary>
        /// Thousands separators ("-1234567.5" -> "-1,234,567.5"); text that is not a number is returned as given.
        /// </summary>
        public static string Currency(string szValue)
        {
            decimal d;
            if (!decimal.TryParse(szValue, NumberStyles.Number, CultureInfo.InvariantCulture, out d)) return szValue;
            int nPoint = szValue.IndexOf('.');
            int nDecimals = nPoint < 0 ? 0 : szValue.Length - nPoint - 1;
            return d.ToString("N" + nDecimals, CultureInfo.InvariantCulture);
        }
    }
}
