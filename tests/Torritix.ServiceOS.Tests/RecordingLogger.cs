/*
 * A test double for ISDKLogger that keeps each logged line in memory, in call order, prefixed with
 * its level name and a space, so Info("x") stores "INFO x" and tests can assert on exact lines.
 */
using System.Collections.Generic;
using Torritix.ServiceOS;

namespace Torritix.ServiceOS.Tests
{
    /// <summary>
    /// An application's logger: keeps every line it is given, with its level.
    /// </summary>
    internal class RecordingLogger : ISDKLogger
    {
        public List<string> Lines { get; } = new List<string>();

        public void Debug(string text2Log) { Lines.Add("DEBUG " + text2Log); }
        /// <summary>
        /// Each conditional overload forwards to its plain counterpart only when condition is true,
        /// so a false condition records nothing.
        /// </summary>
        public void Debug(bool condition, string text2Log) { if (condition) Debug(text2Log); }
        public void Info(string text2Log) { Lines.Add("INFO " + text2Log); }
        public void Info(bool condition, string text2Log) { if (condition) Info(text2Log); }
        public void Warn(string text2Log) { Lines.Add("WARN " + text2Log); }
        public void Warn(bool condition, string text2Log) { if (condition) Warn(text2Log); }
        public void Error(string text2Log) { Lines.Add("ERROR " + text2Log); }
        public void Error(bool condition, string text2Log) { if (condition) Error(text2Log); }
        public void Fatal(string text2Log) { Lines.Add("FATAL " + text2Log); }
        public void Fatal(bool condition, string text2Log) { if (condition) Fatal(text2Log); }
    }
}
