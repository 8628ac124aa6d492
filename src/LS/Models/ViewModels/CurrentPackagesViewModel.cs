using System.Collections.Generic;
using LS.Models.Deployment;

namespace LS.Models.ViewModels
{
    /// <summary>One page of the deployment package list (deployment/CurrentPackages.aspx).</summary>
    public class CurrentPackagesViewModel
    {
        public int MaxPackagesPerPage { get; set; } = 25;
        public int TotalPackagesCount { get; set; }
        /// <summary>The page shown, from 0.</summary>
        public int Page { get; set; }
        public List<DeploymentPackage> Packages { get; set; } = new List<DeploymentPackage>();
        public int PackagesCount => Packages.Count;
    }
}
