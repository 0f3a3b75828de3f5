using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace RENSANEX.Common.Profile
{
    /// <summary>
    /// Profile kept in an INI file ([section] lines followed by entry=value lines), read and
    /// written in managed code. Section and entry names are compared without regard to case.
    /// </summary>
    public class Ini : Profile
    {
        public Ini(string fileName) : base(fileName) { }

        public override string GetValue(string section, string entry, string defaultValue)
        {
            VerifyName();
            if (!File.Exists(Name)) return defaultValue;
            List<string> lines = new List<string>(File.ReadAllLines(Name, Encoding.UTF8));
            int nSectionEnd;
            int nLine = FindEntry(lines, section, entry, out nSectionEnd);
            return nLine < 0 ? defaultValue : lines[nLine].Substring(lines[nLine].IndexOf('=') + 1).Trim();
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
            int nSectionEnd;
            int nLine = FindEntry(lines, section, entry, out nSectionEnd);
            if (nLine >= 0)
                lines[nLine] = szNewLine;
            else
            {
                if (nSectionEnd < 0)
                {
                    lines.Add("[" + section + "]");
                    nSectionEnd = lines.Count;
                }
                lines.Insert(nSectionEnd, szNewLine);
            }
            File.WriteAllLines(Name, lines.ToArray(), Encoding.UTF8);

            RaiseChangeEvent(false, ProfileChangeType.SetValue, section, entry, value);
        }

        /// <summary>
        /// The line index of the entry in the section, or -1; nSectionEnd is the index after the
        /// section's last non-blank line, or -1 when the section is missing.
        /// </summary>
        private static int FindEntry(List<string> lines, string section, string entry, out int nSectionEnd)
        {
            string szSection = null;
            nSectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string szText = lines[i].Trim();
                if (szText.StartsWith("[") && szText.EndsWith("]"))
                    szSection = szText.Substring(1, szText.Length - 2).Trim();
                if (!string.Equals(szSection, section, StringComparison.OrdinalIgnoreCase)) continue;
                if (szText.Length > 0) nSectionEnd = i + 1;
                int nPos = szText.IndexOf('=');
                if (nPos > 0 && string.Equals(szText.Substring(0, nPos).Trim(), entry, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
