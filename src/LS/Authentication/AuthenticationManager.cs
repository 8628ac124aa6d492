// The console's calls to the cloud platform's configuration service (appSettings "CloudConfigServiceUrl"; stubs/ConfigCloud
// on this machine): the version of this product the platform needs of the servers that sync with it.
using System;
using System.Configuration;
using System.Net;
using Newtonsoft.Json.Linq;

namespace LS.Authentication
{
    public class AuthenticationManager
    {
        public class PlatformVersion
        {
            public string Version { get; set; }
        }

        public static string ConfigServiceUrl => (ConfigurationManager.AppSettings["CloudConfigServiceUrl"] ?? "http://127.0.0.1:5290/").TrimEnd('/') + "/";

        /// <summary>The minimum version the platform asks; null when it names none (404).</summary>
        public PlatformVersion GetPlatformMiletraVersion()
        {
            using (var client = new WebClient())
            {
                try
                {
                    var reply = JObject.Parse(client.DownloadString(ConfigServiceUrl + "api/platform/miletra-version"));
                    return new PlatformVersion { Version = (string)reply["version"] };
                }
                catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
            }
        }
    }
}
