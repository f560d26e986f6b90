namespace Torritix.ServiceOS
{
    /// <summary>
    /// The logger the SDK writes to. DefaultLogger writes to the console; an application hands in
    /// its own through Setup.
    /// </summary>
    public interface ISDKLogger
    {
        void Debug(string text2Log);

        /// <summary>
        /// Writes the text only when the condition is true; the same holds for every
        /// (bool, string) overload.
        /// </summary>
        void Debug(bool condition, string text2Log);

        void Info(string text2Log);

        void Info(bool condition, string text2Log);

        void Warn(string text2Log);

        void Warn(bool condition, string text2Log);

        void Error(string text2Log);

        void Error(bool condition, string text2Log);

        void Fatal(string text2Log);

        void Fatal(bool condition, string text2Log);
    }
}
