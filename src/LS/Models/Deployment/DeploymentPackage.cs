namespace LS.Models.Deployment
{
    /// <summary>A deployment package as the package list shows it (tsysPackages).</summary>
    public class DeploymentPackage
    {
        public int PackageId { get; set; }
        public string PackageName { get; set; }
        public bool Enabled { get; set; }
    }
}
