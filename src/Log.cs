/*
 * Appends tagged, timestamped text entries to a log file and times code with one shared stopwatch.
 * D, L and E differ only in the tag they pass to WriteEntry. Their one-argument forms write to
 * app_log.txt under NCommonFunctions.DllPath, a path fixed once in the static constructor.
 * WatchStart must run before WatchStep or WatchStop, because both read the stopwatch it creates.
 */
namespace NCommonLibrary
{
    #region

    using System;
    using System.IO;
    using System.Diagnostics;

    #endregion

    public static class Log
    {
        private static string _filepath;
        /// <summary>
        /// Every caller shares this stopwatch, so each WatchStart replaces any timing already
        /// running.
        /// </summary>
        private static Stopwatch _watch;
        static Log()
        {
            _filepath = Path.Combine(NCommonFunctions.DllPath, "app_log.txt");
        }

        public static void D(string message, string path)
        {
            WriteEntry(message, path, "Debug");
        }

        public static void D(string message)
        {
            D(message, _filepath);
        }

        public static void L(string message, string path)
        {
            WriteEntry(message, path, "Log");
        }

        public static void L(string message)
        {
            L(message, _filepath);
        }

        public static void E(string message, string path)
        {
            WriteEntry(message, path, "Exception");
        }

        public static void E(string message)
        {
            E(message, _filepath);
        }

        public static void WatchStart(string message)
        {
            _watch = Stopwatch.StartNew();
            Log.D(message);
        }

        public static void WatchStep(string message)
        {
            // Reports the time since WatchStart, not since the previous step, and leaves the
            // stopwatch running.
            Log.D(message + " Time spent on this function ticks:" + _watch.ElapsedTicks + " Millisec:" + _watch.ElapsedMilliseconds);
        }

        public static void WatchStop(string message)
        {
            Log.D(message);
            Log.D("Time spent on this function ticks:" + _watch.ElapsedTicks + " Millisec:" + _watch.ElapsedMilliseconds );
            _watch.Stop();
        }
       
        
        /// <summary>
        /// Each entry is three lines: the tag with local time, the message, then a separator.
        /// File.AppendText creates a missing file, and any failure is swallowed so logging never
        /// throws to callers.
        /// </summary>
        private static void WriteEntry(string message, string path, string tag)
        {
            try
            {
                using (TextWriter tw = File.AppendText(path))
                {
                    tw.WriteLine(tag + " : " + DateTime.Now);
                    tw.WriteLine(message);
                    tw.WriteLine("------------------------------------------");
                }
            }
            catch { }
        }

       
    }

}
