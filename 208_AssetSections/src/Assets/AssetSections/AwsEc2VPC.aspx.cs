using LS;
using Enums = LS.Enums;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using System;
using LS.DAL.Aws;
using LS.Models.AWS;

namespace AssetSections // the first commit names it Assets.AssetSections, which clashes with the page class Assets (Assets.aspx)
{
    public partial class Assets_AssetSections_AwsEc2VPC : NoViewStatePage
    {

        /// <summary>
        /// Current licensing status
        /// </summary>
        public License License;

        /// <summary>
        /// A container for all AWS objects
        /// </summary>
        public AwsContainer AwsContainer;

        /// <summary>
        /// Gathers required data to present the correct tab on the console section
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
            // int.Parse throws on a missing assetId.
            var assetId = int.Parse(Request["assetId"]);
            var awsController = new AwsController(new AwsRepository());
            // All include flags are set, so the whole container graph is loaded for the VPC
            // section.
            AwsContainer = awsController.GetAwsContainerByAssetId(assetId, true, true, true, true, true, true, true, true, true, true, true);
            
            // The license is taken from the cache and is null if nothing is cached.
            License = (License)CacheController.GetFromCache(Enums.CacheItem.LsLicence);
           
        }
    }
}
