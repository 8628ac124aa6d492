using LS;
using System;

namespace Assets.AssetSections
{
    public partial class Assets_AssetSections_AwsEc2Instance : NoViewStatePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the permission check runs. The page loads no data here.
            User.Current().CheckRoleRedirect(Enums.Permission.AssetsRead);
        }
    }
}
