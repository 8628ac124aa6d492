// The cloud environment named by the web.config appSetting "Environment" ("Staging"; anything else is production).
using System;
using System.Configuration;
using LS.Enums;

namespace LS.Utility
{
    public static class EnvironmentHelper
    {
        public static ConfigurationEnvironment GetCurrentEnvironment() =>
            string.Equals(ConfigurationManager.AppSettings["Environment"], "Staging", StringComparison.OrdinalIgnoreCase)
                ? ConfigurationEnvironment.Staging : ConfigurationEnvironment.Production;
    }
}
