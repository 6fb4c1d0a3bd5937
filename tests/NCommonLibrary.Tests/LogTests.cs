/*
 * Writes through each Log entry point and then reads app_log.txt from the folder the Log assembly
 * was loaded from, checking the headers and separators.
 */
using System;
using System.IO;
using Xunit;

namespace NCommonLibrary.Tests
{
    public class LogTests
    {
        [Fact]
        public void LogWritesBesideTheLibrary()
        {
            string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Log).Assembly.CodeBase).LocalPath), "app_log.txt");
            // A fresh Guid makes this run's entry unique, because earlier runs leave their text in
            // the same file.
            string message = "log test " + Guid.NewGuid();
            Log.L(message);
            Log.WatchStart("watch start");
            Log.WatchStep("watch step");
            Log.WatchStop("watch stop");

            string text = File.ReadAllText(file);
            Assert.Contains("Log : ", text);
            Assert.Contains(message + Environment.NewLine + "------------------------------------------", text);
            Assert.Contains("watch step Time spent on this function ticks:", text);
            // The stop message is followed by a separator line and then a "Debug : " header.
            Assert.Contains("watch stop" + Environment.NewLine + "------------------------------------------" + Environment.NewLine + "Debug : ", text);
        }
    }
}
