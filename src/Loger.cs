/*
 * Appends timestamped text lines to files in a Log folder under the application's base directory.
 * LogNote and LogErr choose an hourly file name ending in .log or .err, while LogInfo takes the
 * name from the caller. All three go through LogMsg, which serializes writes behind one lock.
 */
using System;
using System.IO;
using System.Threading;

namespace MileBex
{
    internal static class Loger
    {
        private static string logLock = string.Empty;

        /// <summary>
        /// The file name is the current date, a space and the two-digit 24-hour hour, so messages
        /// within one hour share a file and a new file starts when the hour changes.
        /// </summary>
        private static void LogNote(string logmsg, LogType lt)
        {
            if (lt == LogType.GernicLog)
            {
                LogMsg(logmsg, DateTime.Now.ToString("yyyy-MM-dd HH") + ".log");
            }
            else
            {
                LogMsg(logmsg, DateTime.Now.ToString("yyyy-MM-dd HH") + ".err");
            }
        }

        public static void LogInfo(string info, string filename)
        {
            LogMsg(info, filename);
        }

        public static void LogErr(string logmsg)
        {
            LogNote(logmsg, LogType.ErrorLog);
        }

        public static void LogNote(string logmsg)
        {
            LogNote(logmsg, LogType.GernicLog);
        }

        private static void LogMsg(string logmsg, string filename)
        {
            // The lock keeps callers in this process from interleaving appends, and releasing it
            // in finally means a failed write never leaves it held.
            Monitor.Enter(logLock);
            // Any exception from creating the folder or opening or writing the file is discarded,
            // so the caller gets no sign that a message was lost.
            try
            {
                // For LogInfo the caller's name is joined to the folder, and under Path.Combine an
                // absolute name replaces the folder entirely.
                filename = Path.Combine(GetLogDirectory(), filename);
                // The writer appends and is disposed after each message, so the line is flushed
                // before the lock is released.
                using (StreamWriter sw = new StreamWriter(filename, true))
                {
                    sw.WriteLine(logmsg + "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]");
                }
            }
            catch
            {
            }
            finally
            {
                Monitor.Exit(logLock);
            }
        }
        #region 获取LogDiectory
        /// <summary>
        /// 获取目录
        /// </summary>
        /// <returns></returns>
        private static string GetLogDirectory()
        {
            // This check runs on every write, so the folder is recreated if it is removed while
            // the program runs.
            string logDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");


            if (!Directory.Exists(logDirectory))
            {
                // 在指定路径中创建所有目录和子目录，除非它们已经存在。
                Directory.CreateDirectory(logDirectory);
            }

            return logDirectory;


        }
        #endregion


    }

    /// <summary>
    /// Only GernicLog is routed to .log, and every other value goes to .err.
    /// </summary>
    internal enum LogType : byte
    {
        GernicLog,
        ErrorLog
    }

}
