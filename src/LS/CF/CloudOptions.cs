// configuration/LinkWithCloudSite: the cloud link page (its link, the scanning servers, the licence) and its actions page.
// The actions page shows, per ?action=, one of its forms (prerequisite checks, confirm unlink, retry initial push, cloud
// sign-in, linking code, e-mail); posted, it answers JSON: testlinkingcode asks the cloud platform's configuration service
// (AuthenticationManager.ConfigServiceUrl) which site a linking code is for and keeps the code for this session,
// linkusinglinkingcode links this installation with that site through the chosen sync server (a row of
// tsysCloudConfiguration), confirmunlinkinstallation unlinks it (keepdata: the site keeps the data it has). Linking
// needs a licence, as the link page's form does, unless the feature toggle LinkToCloudNoKey is on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.Cloud;
using LS.Models.ViewModels;
using Miletra.FeatureToggles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LS.CF
{
    public static class CloudOptions
    {
        private const string LinkingCodeSessionKey = "CloudLinkingCode";

        private static CloudConfigurationController Cloud => new CloudConfigurationController(new CloudConfigurationRepository());

        public static void LoadMainPage(out CloudConfiguration cloudConfig, out List<ScanServer> scanServers, out License license)
        {
            User.Current().CheckRoleRedirect(Permission.ManageSiteSettings);
            cloudConfig = Cloud.GetConfiguration();
            scanServers = ScanServers();
            license = (License)CacheController.GetFromCache(CacheItem.License) ?? License.Load();
        }

        public static CloudOptionsViewModel LoadActions()
        {
            var context = HttpContext.Current;
            User.Current().CheckRoleRedirect(Permission.ManageSiteSettings);
            var action = (context.Request["action"] ?? "").ToLowerInvariant();
            if (context.Request.HttpMethod == "POST")
            {
                object answer;
                try
                {
                    answer = action == "testlinkingcode" ? TestLinkingCode(context)
                        : action == "linkusinglinkingcode" ? LinkUsingLinkingCode(context)
                        : action == "confirmunlinkinstallation" ? Unlink(context.Request["keepdata"] == "1")
                        : new { Error = true, Emsg = "Unknown action." };
                }
                catch (WebException ex)
                {
                    ErrorLogging.LogToFile(ex, "cloud link: " + action);
                    answer = new { Error = true, Emsg = "The Cloud could not be reached: " + ex.Message, ReturnValue = "" };
                }
                context.Response.ContentType = "text/plain";
                context.Response.Write(JsonConvert.SerializeObject(answer));
                context.Response.End();
                return null;
            }

            var license = (License)CacheController.GetFromCache(CacheItem.License) ?? License.Load();
            var config = Cloud.GetConfiguration();
            return new CloudOptionsViewModel
            {
                ScanServers = ScanServers(),
                PrerequisitesList = Enums.Cloud.CloudPrerequisite.All,
                WorkingRegion = config?.Region,
                OrderReference = license.OrderReference,
                LecWebsite = CloudInfoType.CloudPlatformUrl,
            };
        }

        private static List<ScanServer> ScanServers() =>
            DB.ExecuteDataset("SELECT ServerName, Version FROM tsysASServers ORDER BY ServerName").Rows.Cast<DataRow>()
                .Select(r => new ScanServer { ServerName = r["ServerName"].ToString(), Version = r["Version"] as string ?? "" }).ToList();

        /// <summary>The licence lets this installation link (or the product's toggle to link without a key is on).</summary>
        private static bool MayLink()
        {
            var license = (License)CacheController.GetFromCache(CacheItem.License) ?? License.Load();
            return FeatureTogglesProvider.IsLinkToCloudNoKeyEnabled || license.Status == LicenseStatus.Licensed;
        }

        private static object TestLinkingCode(HttpContext context)
        {
            var code = (context.Request["code"] ?? "").Trim();
            if (!MayLink()) return new { Error = true, Emsg = "A valid licence key is needed to link this installation with a Cloud site.", ReturnValue = "" };
            if (code.Length == 0) return new { Error = true, Emsg = "This field cannot be empty.", ReturnValue = "" };
            var site = Post("api/installation/linking-code/test", new { code });
            if (site == null) return new { Error = true, Emsg = "This linking code is not valid or has already been used.", ReturnValue = "" };
            context.Session[LinkingCodeSessionKey] = code;
            return new { Error = false, Emsg = "", ReturnValue = (string)site["siteName"] };
        }

        private static object LinkUsingLinkingCode(HttpContext context)
        {
            var server = context.Request["server"] ?? "";
            var code = context.Session[LinkingCodeSessionKey] as string;
            if (!MayLink()) return new { Error = true, Emsg = "A valid licence key is needed to link this installation with a Cloud site.", ReturnValue = "1" };
            if (code == null) return new { Error = true, Emsg = "Enter a linking code first.", ReturnValue = "1" };
            if (!ScanServers().Any(s => string.Equals(s.ServerName, server, StringComparison.OrdinalIgnoreCase)))
                return new { Error = true, Emsg = "Choose a sync server.", ReturnValue = "1" };
            if (Cloud.GetHasCloudConfiguration()) return new { Error = true, Emsg = "This installation is already linked with a Cloud site.", ReturnValue = "1" };

            var link = Post("api/installation/link", new { code, installationName = Environment.MachineName, scanningServer = server });
            context.Session.Remove(LinkingCodeSessionKey);
            if (link == null) return new { Error = true, Emsg = "This linking code is not valid or has already been used.", ReturnValue = "1" };
            DB.ExecuteNonQuery("INSERT INTO tsysCloudConfiguration (CloudConfigurationId, Region, SiteName, Status, FeedbackMessage, InstallationName, ScanningServerName) " +
                               "SELECT COALESCE(MAX(CloudConfigurationId), 0) + 1, @region, @site, @status, '', @installation, @server FROM tsysCloudConfiguration",
                DB.NewDBParameter("@region", (string)link["region"] ?? ""), DB.NewDBParameter("@site", (string)link["siteName"]),
                DB.NewDBParameter("@status", (int)CloudConfigurationStatus.Active), DB.NewDBParameter("@installation", (string)link["installationName"]),
                DB.NewDBParameter("@server", server));
            UpdateController.Update(UpdateItem.CloudConfiguration);   // the running service reloads the link
            return new { Error = false, Emsg = "", ReturnValue = (string)link["siteName"] };
        }

        private static object Unlink(bool keepData)
        {
            var config = Cloud.GetConfiguration();
            if (config == null) return new { Error = true, Emsg = "This installation is not linked with a Cloud site." };
            Post("api/installation/unlink", new { siteName = config.SiteName, installationName = config.InstallationName, keepData });
            DB.ExecuteNonQuery("DELETE FROM tsysCloudConfiguration WHERE CloudConfigurationId = @id", DB.NewDBParameter("@id", config.CloudConfigurationId));
            UpdateController.Update(UpdateItem.CloudConfiguration);
            return new { Error = false, Emsg = "" };
        }

        /// <summary>Posts JSON to the configuration service: its answer, null when it answers 404 (nothing known by that key).</summary>
        private static JObject Post(string path, object body)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Encoding = Encoding.UTF8;
                try
                {
                    return JObject.Parse(client.UploadString(Authentication.AuthenticationManager.ConfigServiceUrl + path, JsonConvert.SerializeObject(body)));
                }
                catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
            }
        }
    }
}
