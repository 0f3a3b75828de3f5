using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RENSANEX.Common.Profile
{
    /// <summary>
    /// Profile kept in an INI file ([section] lines followed by entry=value lines), read and
    /// written in managed code.
    /// </summary>
    public class Ini : Profile
    {
        public Ini(string fileName) : base(fileName) { }

        public Ini(Ini ini) : base(ini) { }

        public override string GetValue(string section, string entry, string defaultValue)
        {
            VerifyName();
            if (!File.Exists(Name)) return defaultValue;
            string szSection = null;
            foreach (string szLine in File.ReadAllLines(Name, Encoding.UTF8))
            {
                string szText = szLine.Trim();
                if (szText.StartsWith("[") && szText.EndsWith("]"))
                    szSection = szText.Substring(1, szText.Length - 2).Trim();
                else if (string.Equals(szSection, section, StringComparison.OrdinalIgnoreCase))
                {
                    int nPos = szText.IndexOf('=');
                    if (nPos > 0 && string.Equals(szText.Substring(0, nPos).Trim(), entry, StringComparison.OrdinalIgnoreCase))
                        return szText.Substring(nPos + 1).Trim();
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Replaces the entry's line, or adds it at the end of its section (or of a new section).
        /// </summary>
        public override void SetValue(string section, string entry, object value)
        {
            VerifyNotReadOnly();
            VerifyName();
            if (!RaiseChangeEvent(true, ProfileChangeType.SetValue, section, entry, value))
                return;

            List<string> lines = File.Exists(Name) ? new List<string>(File.ReadAllLines(Name, Encoding.UTF8)) : new List<string>();
            string szNewLine = entry + "=" + Convert.ToString(value);
            string szSection = null;
            int nInsertAt = -1;
            bool bDone = false;
            for (int i = 0; i < lines.Count && !bDone; i++)
            {
                string szText = lines[i].Trim();
                if (szText.StartsWith("[") && szText.EndsWith("]"))
                    szSection = szText.Substring(1, szText.Length - 2).Trim();
                else if (string.Equals(szSection, section, StringComparison.OrdinalIgnoreCase))
                {
                    int nPos = szText.IndexOf('=');
                    if (nPos > 0 && string.Equals(szText.Substring(0, nPos).Trim(), entry, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[i] = szNewLine;
                        bDone = true;
                    }
                }
                if (string.Equals(szSection, section, StringComparison.OrdinalIgnoreCase) && szText.Length > 0)
                    nInsertAt = i + 1;
            }
            if (!bDone)
            {
                if (nInsertAt < 0)
                {
                    lines.Add("[" + section + "]");
                    nInsertAt = lines.Count;
                }
                lines.Insert(nInsertAt, szNewLine);
            }
            File.WriteAllLines(Name, lines.ToArray(), Encoding.UTF8);

            RaiseChangeEvent(false, ProfileChangeType.SetValue, section, entry, value);
        }
    }
}
