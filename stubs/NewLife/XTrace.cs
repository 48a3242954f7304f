// NewLife.Core stand-in: the trace log (NewLife.Log.XTrace), written to the standard output with the time.
using System;

namespace NewLife.Log
{
    public static class XTrace
    {
        /// <summary>Writes one line to the log.</summary>
        public static void WriteLine(string msg)
        {
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + msg);
        }
    }
}
