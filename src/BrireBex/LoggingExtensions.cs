using System;
using System.Diagnostics;

namespace BrireBex
{
    public static class LoggingExtensions
    {
        /// <summary>
        /// Writes the exception to the trace listeners (the debugger output by default).
        /// </summary>
        public static void ToDebugLog(this Exception exception)
        {
            Trace.WriteLine(exception.ToString());
        }
    }
}
