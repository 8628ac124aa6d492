/*
 * Code-behind for the AWS EC2 VPC asset section, which passes the asset id, the VPC header type
 * and a localized report title to the master page.
 */
using Page = LS.Page;
using System;
using LS;
using LS.Enums;
using LS.Models.Asset;

namespace Assets.AssetSections
{
    public partial class Assets_AssetSections_AwsEc2VPC : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            (Master as asset).LoadInfo(Request["AssetId"], (int)AssetHeader.AwsEc2Vpc, LS.Resources.Application.Assets_ReportsEC2_LT_1__ReportIsForAssets);
        }
    }
}
