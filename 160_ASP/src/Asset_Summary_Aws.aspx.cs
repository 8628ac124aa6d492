/*
 * Loads AWS data for one asset's summary through a single controller shared across requests. It
 * first looks up the instance by asset id and, when one exists, attaches its container by the
 * instance's AwsContainerId. Separately, when the type query value is 76, it also loads a
 * container keyed directly on the asset id into DsAwsContainer, so both fields can end up set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Controllers;
using LS.Controllers.Aws;
using LS.DAL;
using LS.DAL.Aws;
using LS.Enums;
using LS.Models.AWS;

public partial class Asset_Summary_Aws : NoViewStatePage {
    
    /// <summary>
    /// Static, so one controller and repository serve every request to this page.
    /// </summary>
    private static readonly AwsController AwsController = new AwsController(new AwsRepository());

    public AwsInstance DsAwsInstance;
    public AwsContainer DsAwsContainer;

    protected void Page_Load(object sender, EventArgs e) {
        User.Current().CheckRoleRedirect(Permission.Read);
        
        var assetId = int.Parse(Request["AssetID"]);
        // The type value must be numeric even when it is not 76, or int.Parse throws before
        // anything loads.
        var assetType = int.Parse(Request["type"]);
     
        DsAwsInstance = AwsController.GetAwsInstanceAndExtrasByAwsAssetId(assetId, includeTags: true, includeServiceTags: true, includeTagAccessors: true, includeServiceTagAccessors: true, includeFirewallRules: true, includeNics: true, includeVolumes: true, includeFirewallRuleAccessors: true, includeAssetRelations: true);
        // A null instance leaves DsAwsInstance null and skips the container lookup, which needs
        // its AwsContainerId.
        if (DsAwsInstance != null) {
            DsAwsInstance.AwsContainer = AwsController.GetAwsContainerByAwsContainerId(DsAwsInstance.AwsContainerId, includeTags: true, includeServiceTags: true, includeTagAccessors: true, includeServiceTagAccessors: true, includeByobStats: true, includeByol: true, includeServices: true, includeHealthCheckResults: true, includeServicePorts: true, includeServicePortAccessors: true, includeCapabilities: true);
        }

        if (assetType == 76) {
            DsAwsContainer = AwsController.GetAwsContainerByAssetId(assetId, includeTags: true, includeServiceTags: true, includeTagAccessors: true, includeServiceTagAccessors: true, includeByobStats: true, includeByol: true, includeServices: true, includeHealthCheckResults: true, includeServicePorts: true, includeServicePortAccessors: true, includeCapabilities: true);
        }
    }
}
