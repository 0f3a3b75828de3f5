using System;
using System.Collections.Generic;
using System.Text;

namespace RENSANEX.Common.Utility
{
    public static class CommandLineParser
    {
        /// <summary>
        /// Splits a command line on blanks: element 0 is the command, the rest its arguments.
        /// A double-quoted argument stays whole, without its quotes.
        /// </summary>
        public static string[] Parse(string szCommandLine)
        {
            List<string> args = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool bQuoted = false, bHasArg = false;
            foreach (char c in szCommandLine)
            {
                if (c == '"')
                {
                    bQuoted = !bQuoted;
                    bHasArg = true;
                }
                else if (char.IsWhiteSpace(c) && !bQuoted)
                {
                    if (bHasArg) args.Add(sb.ToString());
                    sb.Length = 0;
                    bHasArg = false;
                }
                else
                {
                    sb.Append(c);
                    bHasArg = true;
                }
            }
            if (bHasArg) args.Add(sb.ToString());
            return args.ToArray();
        }
    }
}
