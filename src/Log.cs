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
        private static Stopwatch watch;
        static Log()
        {
            _filepath = Path.Combine(NCommonFunctions.DllPath, "app_log.txt");
        }

        public static void D(string message, string path)
        {
            LogE(message, path, "Debug");
        }

        public static void D(string message)
        {
            D(message, _filepath);
        }

        public static void L(string message, string path)
        {
            LogE(message, path, "Log");
        }

        public static void L(string message)
        {
            L(message, _filepath);
        }

        public static void E(string message, string path)
        {
            LogE(message, path, "Exception");
        }

        public static void E(string message)
        {
            E(message, _filepath);
        }

        public static void WatchStart(string message)
        {
            watch = Stopwatch.StartNew();
            Log.D(message);
        }

        public static void WatchStep(string message)
        {
            Log.D(message + " Time spent on this function ticks:" + watch.ElapsedTicks + " Millisec:" + watch.ElapsedMilliseconds);
        }

        public static void WatchStop(string message)
        {
            Log.D(message);
            Log.D("Time spent on this function ticks:" + watch.ElapsedTicks + " Millisec:" + watch.ElapsedMilliseconds );
            watch.Stop();
        }
       
        
        private static void LogE(string message, string path, string tag)
        {
            try
            {
                using (TextWriter tw = File.AppendText(path))
                {
                    tw.WriteLine(tag + " : " + DateTime.Now);
                    tw.WriteLine(message);
                    tw.WriteLine("------------------------------------------");

                    tw.Close();
                }
            }
            catch { }
        }

       
    }

}
