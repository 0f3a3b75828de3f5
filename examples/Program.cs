using System;
using RENSANEX.Common.Utility;

namespace RENSANEX.Example
{
    /// <summary>
    /// Plays the page script's part: creates the COM class named on the command line by its
    /// ProgID (RENSANEX.Component.DBGateway or RENSANEX.Component.FileImporter), then reads lines
    /// "Method arg ..." from standard input and calls each method by name, late bound as IDispatch
    /// would (arguments are converted to the parameter types), printing each result.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: RENSANEX.Example.exe DBGateway|FileImporter  (then lines: Method arg ...)");
                return 2;
            }
            // The component's assembly must be loaded for its ProgID to be found.
            System.Reflection.Assembly.Load("RENSANEX.Component");
            object component = ObjectHelper.CreateComObject("RENSANEX.Component." + args[0]);
            if (component == null)
            {
                Console.Error.WriteLine("cannot create RENSANEX.Component." + args[0]);
                return 1;
            }
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string[] words = CommandLineParser.Parse(line);
                object[] callArgs = new object[words.Length - 1];
                Array.Copy(words, 1, callArgs, 0, callArgs.Length);
                try
                {
                    object result = ObjectHelper.LateCallWithResult(component, words[0], callArgs);
                    Console.WriteLine("{0} => {1}", words[0], result);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0} !! {1}", words[0], (ex.InnerException ?? ex).Message);
                }
            }
            return 0;
        }
    }
}
