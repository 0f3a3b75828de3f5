using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("RENSANEX.Component")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("1.0.0.2")]
