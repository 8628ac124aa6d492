// Crash and event reports of the console. Nothing leaves this machine: each report is written to the console's log
// with the request it came from.
using System;
using System.Web;

namespace LS
{
    public static class Generic
    {
        public static void Crash(string sid, Exception ex, Server server, string text)
        {
            var request = HttpContext.Current?.Request;
            var message = "Report " + sid + (request == null ? "" : " from " + request.UserHostAddress + " (" + request.UserAgent + ") on " + request.RawUrl) +
                          (string.IsNullOrEmpty(text) ? "" : ": " + text);
            if (ex == null) ErrorLogging.Info(message);
            else ErrorLogging.LogToFile(ex, message);
        }
    }
}
