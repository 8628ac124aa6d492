// Firstrun/AdminCredentials.aspx: the data the built-in admin credential step shows (the server it runs on).
using System;

namespace LS.WS
{
    public static class FirstRun
    {
        public static void GetFirstRunBuiltInCredentialNecessaryData(ref string serverName)
        {
            serverName = Environment.MachineName;
        }
    }
}
