using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;


namespace RENSANEX.Common.Utility
{
    public class LogHelper
    {

        /// <summary>
        /// Walks up the StackTrace call stack, skipping frames of classes from mscorlib, and returns the full name of the first other calling class.
        /// If a frame's method belongs to no class, the method name is returned.
        /// </summary>
        public static string GetCallClassName(int skipFrames = 2)
        {
            // Frame 0 is this method and frame 1 its caller, so the default of 2 starts at the
            // caller's caller. Each mscorlib frame moves the search one frame up.
            while (true)
            {

                var methodBase = new StackFrame(skipFrames).GetMethod();

                var type = methodBase.DeclaringType;
                if (type == null)
                    return methodBase.Name;

                skipFrames++;

                var clsName = type.FullName;

                if (!type.Module.Name.Equals("mscorlib.dll", StringComparison.OrdinalIgnoreCase))
                    return clsName;
            }
        }


        /// <summary>
        /// For methods like OnSomethingChanged(), return the original method calling this
        /// </summary>
        public static string GetCallMethodName(int skipFrames = 2)
        {
            // JIT inlining can remove frames and shift which method this names.
            var methodBase = new StackFrame(skipFrames).GetMethod();
            return methodBase.Name;
        }

    }
}
