/*
 * Writes each log message to standard output as one line with a bracketed level prefix.
 * SOSInstallSvc uses it until a caller supplies another logger through Setup.
 */
using System;
using Console = System.Console;

namespace Torritix.ServiceOS
{
    /// <summary>A default logger, only<br/>
    /// write to console without formatting.
    /// </summary>
    internal class DefaultLogger : ISDKLogger
    {
        public void Debug(string text2Log)
        {
            // No timestamp or thread id is added, so the line is the prefix followed directly by
            // the text.
            Console.WriteLine("[DEBUG] " + text2Log);
        }

        /// <summary>
        /// The condition overloads write only when condition is true, so a caller can pass a flag
        /// instead of wrapping the call in an if. The caller still builds the message string either
        /// way.
        /// </summary>
        public void Debug(bool condition, string text2Log)
        {
            if (condition)
                Console.WriteLine("[DEBUG] " + text2Log);
        }

        public void Error(string text2Log)
        {
            Console.WriteLine("[ERROR] " + text2Log);
        }

        public void Error(bool condition, string text2Log)
        {
            if (condition)
                Console.WriteLine("[ERROR] " + text2Log);
        }

        public void Fatal(string text2Log)
        {
            Console.WriteLine("[FATAL] " + text2Log);
        }

        public void Fatal(bool condition, string text2Log)
        {
            if (condition)
                Console.WriteLine("[FATAL] " + text2Log);
        }

        public void Info(string text2Log)
        {
            Console.WriteLine("[INFO] " + text2Log);
        }

        public void Info(bool condition, string text2Log)
        {
            if (condition)
                Console.WriteLine("[INFO] " + text2Log);
        }

        public void Warn(string text2Log)
        {
            Console.WriteLine("[WARN] " + text2Log);
        }

        public void Warn(bool condition, string text2Log)
        {
            if (condition)
                Console.WriteLine("[WARN] " + text2Log);
        }
    }

}
