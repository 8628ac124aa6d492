using System.Collections.Generic;
using LS.Models;

namespace LS.Enums.Cloud
{
    /// <summary>The checks the sync server must pass to link with a cloud site (the link page's prerequisite list).</summary>
    public static class CloudPrerequisite
    {
        public static PrerequisiteObject ScanningServerInternetAccess { get; } =
            new PrerequisiteObject(1, "Internet access", "The scanning server cannot reach the Cloud. Check its internet access or proxy settings.");
        public static PrerequisiteObject ScanningServerTls12 { get; } =
            new PrerequisiteObject(2, "TLS 1.2", "TLS 1.2 is not enabled on the scanning server.");

        public static List<PrerequisiteObject> All => new List<PrerequisiteObject> { ScanningServerInternetAccess, ScanningServerTls12 };

        public const string DependencyFailureDescription = "This check was skipped because a check it depends on failed.";
    }
}
