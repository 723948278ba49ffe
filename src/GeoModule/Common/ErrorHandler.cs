/*
 * Appends text, or an exception as either its type and message or its full ToString with stack
 * trace, plus a newline to GeoModule.log in the temp folder.
 */
using System;
using System.IO;

namespace GeoModule.Common
{
    public static class ErrorHandler
    {
        public static void WriteToFile(string text)
        {
            File.AppendAllText(Path.Combine(Path.GetTempPath(), "GeoModule.log"), text + Environment.NewLine);
        }

        public static void WriteException(Exception ex, bool withStackTrace)
        {
            WriteToFile(withStackTrace ? ex.ToString() : ex.GetType() + ": " + ex.Message);
        }
    }
}
