/*
 * Each call builds the log folder path, creates the folder if needed and writes one line under a
 * process-wide lock. Write failures of the IOException kind are swallowed, so a failed write does
 * not interrupt the caller.
 */
using System;
using System.IO;

namespace BRAVEDOR.FenlaRex.SkillPro.Common
{
    /// <summary>
    /// Writes timestamped lines (appended, or starting the log anew) to SkillPro.log in the user's application data folder.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Shared by every call, so two threads of this process cannot write the file at the same
        /// time.
        /// </summary>
        private static readonly object logLock = new object();

        public static void LogEntry(string message, bool appendToLog)
        {
            try
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BRAVEDOR", "SkillPro");
                Directory.CreateDirectory(folder);
                lock (logLock)
                {
                    // The line is local time to the second, a space, the message, then the
                    // platform newline.
                    string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine;
                    // When false, the whole file is replaced by this one line.
                    if (appendToLog)
                        File.AppendAllText(Path.Combine(folder, "SkillPro.log"), line);
                    else
                        File.WriteAllText(Path.Combine(folder, "SkillPro.log"), line);
                }
            }
            catch (IOException) { }
        }
    }
}
