/*
 * Appends one timestamped line per call to ErrorLog.txt in the program's folder; isError adds an
 * ERROR tag, and stoprun only adds a note without stopping anything.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace OBDANEX
{
    // Keeps the program's log: every entry is appended to ErrorLog.txt in the program's folder
    public static class ErrorHandler
    {
        public static void WriteErrorLog(string Msg, bool isError, string Formname, string methodname, bool stoprun)
        {
            string entry = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + (isError ? " ERROR " : " ");
            // Either name alone still gives the prefix: Formname "" and methodname "Load" give
            // ".Load: ".
            if (Formname != "" | methodname != "")
            {
                entry += Formname + "." + methodname + ": ";
            }
            entry += Msg.Trim() + (stoprun ? " (run stopped)" : "");
            File.AppendAllText(Path.Combine(Application.StartupPath, "ErrorLog.txt"), entry + Environment.NewLine);
        }
    }
}
