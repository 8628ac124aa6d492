using LS;
using Enums = LS.Enums;
using System;

namespace AssetSections // the first commit names it Assets.AssetSections, which clashes with the page class Assets (Assets.aspx)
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
