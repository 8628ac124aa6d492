/*
 * Code-behind for the AWS EC2 instance asset section, which passes the requested asset id and the
 * instance header type to the master page's loader.
 */
using System;
using LS;
using LS.Enums;
using LS.Models.Asset;
using Page = LS.Page;

namespace Assets.AssetSections
{
    public partial class Assets_AssetSections_AwsEc2Instance : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ((asset)Master).LoadInfo(Request["AssetId"], Convert.ToInt32(AssetHeader.AwsInstance), "Aws EC2 Instance");
        }
    }
}
