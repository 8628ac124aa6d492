// The console's log: log4net, configured by Log4Net.config in the site folder (global.asax Application_Start).
using System;
using log4net;

namespace LS
{
    public static class ErrorLogging
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(ErrorLogging));

        public static void Info(string message) => Log.Info(message);

        public static void LogException(Exception ex) => Log.Error(ex.Message, ex);

        public static void LogToFile(Exception ex, string message) => Log.Error(message, ex);

        public static void LogToFile(Exception ex) => Log.Error(ex.Message, ex);
    }
}
