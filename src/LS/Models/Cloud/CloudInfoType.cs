// The cloud features the console points to (menu links with rel = Id, class cloudInfo). GetCloudUrl gives the
// feature's page on the cloud site the installation is linked to (tsysCloudConfiguration.SiteName), under the cloud
// platform's address (appSettings "CloudPlatformUrl").
using System.Collections.Generic;
using System.Configuration;
using System.Web;

namespace LS.Models.Cloud
{
    public class CloudInfoType
    {
        public int Id { get; }
        public string Path { get; }

        private CloudInfoType(int id, string path)
        {
            Id = id;
            Path = path;
        }

        public static CloudInfoType Ot { get; } = new CloudInfoType(1, "assets/ot");
        public static CloudInfoType Sso { get; } = new CloudInfoType(2, "settings/sso");
        public static CloudInfoType Mfa { get; } = new CloudInfoType(3, "settings/mfa");
        public static CloudInfoType Integrations { get; } = new CloudInfoType(4, "integrations");
        public static CloudInfoType PublicApi { get; } = new CloudInfoType(5, "settings/api");
        public static CloudInfoType SecurityInsights { get; } = new CloudInfoType(6, "security-insights");

        public static List<CloudInfoType> AllCloudInfoTypes { get; } = new List<CloudInfoType> { Ot, Sso, Mfa, Integrations, PublicApi, SecurityInsights };

        public static string CloudPlatformUrl => (ConfigurationManager.AppSettings["CloudPlatformUrl"] ?? "http://127.0.0.1/").TrimEnd('/') + "/";

        public string GetCloudUrl(string cloudSiteName) => CloudPlatformUrl + HttpUtility.UrlPathEncode(cloudSiteName) + "/" + Path;
    }
}
