using log4net;
using System.Runtime.CompilerServices;

namespace QuaroTro.Helpers
{
    /// <summary>
    /// Loggers are named by the source file of their caller, or by the path they are given.
    /// </summary>
    public static class LogHelper
    {
        public static ILog GetLogger([CallerFilePath] string filename = "")
        {
            return LogManager.GetLogger(filename);
        }

        public static string GetCurrentPath([CallerFilePath] string path = "")
        {
            return path;
        }
    }
}
