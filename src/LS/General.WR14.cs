using System;
using System.Web;

namespace LS
{
    public static partial class General
    {
        // WR-14
        /// <summary>Compares two dotted version numbers (1.10 after 1.9): above 0 when a is newer; text that is no version compares
        /// as text.</summary>
        public static int CompareVersions(string a, string b) =>
            Version.TryParse(a, out var x) && Version.TryParse(b, out var y) ? x.CompareTo(y) : string.CompareOrdinal(a, b);

        /// <summary>A page of the cloud platform (appSettings "CloudPlatformUrl"); region: the platform's region the link is in, its
        /// address then being under the region's folder (none: the platform's main address).</summary>
        public static string GetCloudLink(string path, string region) =>
            Models.Cloud.CloudInfoType.CloudPlatformUrl + (string.IsNullOrEmpty(region) ? "" : HttpUtility.UrlPathEncode(region) + "/") + path;
    }
}
