/*
 * Renders the EC2 instance section by executing awsconfig.aspx three times for one asset, each
 * time with a different subdet value, so the interfaces, volumes and security groups appear in
 * that order.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Assets.AssetSections
{
    public class Assets_AssetSections_AwsEc2Instance : AssetPageBase
    {
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.EnableViewState = false;
            this.InitializeCulture();
            this.Request.ValidateInput();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The base URL ends with subdet=, so each call only appends a subsection name; the
            // asset id is copied from the request unchanged.
            string allSummaryBaseUrl = $"{LS.General.PathPrefix()}Asset/Aws/SummarySections/awsconfig.aspx?AssetID={Request["AssetId"]}&subdet=";
            this.Server.Execute(allSummaryBaseUrl + "AWSInterfaces");
            this.Server.Execute(allSummaryBaseUrl + "AWSVolumes");
            this.Server.Execute(allSummaryBaseUrl + "AWSSecurityGroups");
        }

    }
}
