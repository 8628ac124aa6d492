/*
 * Prepares the main asset page from the asset row held by the master page's view model. When that
 * row exists, AssetPageActions.Load fills the hardware tables. The page also builds a Base64
 * feature gating string from the license and picks the summary page that IndirectDataUrl points
 * to, based on the asset type. It then decides whether SSH volumes can be fetched. The number
 * style and the cached license are set on every request, even when no asset row was found.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.SQL_Server;
using LS.WS;
using LS.DAL.Aws;

public partial class asset: LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    /// <summary>
    /// Set only through AssetPageActions.Load, so it stays false when no asset row exists.
    /// </summary>
    public bool AssetDashboard;
    public DataTable DsWhichVmwareHost = new DataTable();
    public DataTable DsUps = new DataTable();
    /// <summary>
    /// Stays empty for asset types that the switch below does not handle.
    /// </summary>
    public String IndirectDataUrl = "";
    public DataTable DsSound = new DataTable();
    public DataTable DsMotherboard = new DataTable();
    public DataTable DsGraphics = new DataTable();
    public DataTable DsOptical = new DataTable();
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    public int Tel = 0;
    
    public NumberStyles numberStyle;
    public string MemoryName;
    public string featureGatingQuerystring;
    public LS.License License;
    public bool CanGetSshVolumes;
    /// <summary>
    /// Set only for ChromeBooks that have a ChromeOsId; null otherwise.
    /// </summary>
    public string ParamsForIndirectDataUrl;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ViewAssetInformation);

        // These three settings tell browsers and proxies not to keep a copy of the page, so each
        // visit shows the current asset data.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        // Every later read uses Rows[0], so the asset-specific work runs only when at least one
        // row exists; otherwise the tables keep their empty initial values.
        if (Master.ViewModel.DsAsset.Rows.Count > 0)
        {
            // The output tables and MemoryName are passed by ref so the loader can assign them;
            // the asset table itself is passed in as plain input.
            AssetPageActions.Load(sender, e, ref AssetDashboard, ref DsWhichVmwareHost, Master.ViewModel.DsAsset, ref DsUps, ref MemoryName, ref DsSound, ref DsMotherboard, ref DsGraphics, ref DsOptical);
            
            //Feature gating
            var parameters = Encoding.UTF8.GetBytes("pid="+Master.license.OrderReference+"&email="+Master.license.Orderedby+"&licensetype="+Master.license.Edition);
            // The license fields are joined as one string, for example
            // pid=A&email=B&licensetype=C, turned into UTF-8 bytes and then into Base64 text.
            featureGatingQuerystring = System.Convert.ToBase64String(parameters);

            //In case of Azure or AWS instances, set a different path for the indirect data call.
            AssetType assetType = ((AssetType)Master.ViewModel.DsAsset.Rows[0]["Assettype"]);
            // Any asset type that is not listed leaves IndirectDataUrl as the empty string it
            // starts with.
            switch (assetType)
            {
                case AssetType.AzureResourceGroup:
                    IndirectDataUrl = "Asset/Azure/SummarySections/AzureResourceGroup.aspx";
                    break;
                case AssetType.AzureVirtualMachine:
                    IndirectDataUrl = "Asset/Azure/SummarySections/AzureVirtualMachine.aspx";
                    break;
                case AssetType.AwsVpc:
                    IndirectDataUrl = "Asset/Aws/SummarySections/AwsEc2Vpc.aspx";
                    break;
                case AssetType.AwsEc2Instance:
                    IndirectDataUrl = "Asset/Aws/SummarySections/AwsEc2Instance.aspx";
                    break;
                case AssetType.MacOS:
                case AssetType.IpPhone:
                case AssetType.IpPhone2:
                case AssetType.Handheld:
                case AssetType.TabletMemberOrServer:
                case AssetType.TabletMemberWorkStation:
                case AssetType.HandheldSnmp:
                    // HostTypeId is checked for DBNull before the cast, because unboxing DBNull
                    // throws. Only Intune-hosted devices of these types get the Intune action
                    // results page.
                    if (Master.ViewModel.DsAsset.Rows[0]["HostTypeId"] != DBNull.Value && (HostType) Master.ViewModel.DsAsset.Rows[0]["HostTypeId"] == HostType.Intune) 
                        IndirectDataUrl = "Asset/Intune/SummarySections/IntuneDeviceActionResults.aspx";
                    break;
                case AssetType.ChromeBook:
                    // ToString on DBNull gives an empty string, so a null ChromeOsId also fails
                    // this test. The id is then carried in ParamsForIndirectDataUrl, which starts
                    // with '&' so it can be appended after other query parameters.
                    if (!string.IsNullOrEmpty(Master.ViewModel.DsAsset.Rows[0]["ChromeOsId"].ToString()))
                    {
                        IndirectDataUrl = "Asset/ChromeOs/ChromeOsSummary.aspx";
                        ParamsForIndirectDataUrl = $"&ChromeOsId={Master.ViewModel.DsAsset.Rows[0]["ChromeOsId"]}";
                    }
                    break;
            }

            // && binds tighter than ||, so an asset with a non-empty sshserver qualifies outright.
            // Otherwise LastLsAgent and LastSeen must both be present and equal, and the asset
            // type must be neither 13 nor -1. The empty-string checks come before the DateTime
            // casts, so null dates are never unboxed.
            CanGetSshVolumes = Master.ViewModel.DsAsset.Rows[0]["sshserver"].ToString() != "" || (Master.ViewModel.DsAsset.Rows[0]["lastlsagent"].ToString() != ""
                && Master.ViewModel.DsAsset.Rows[0]["LastSeen"].ToString() != "" && (DateTime)Master.ViewModel.DsAsset.Rows[0]["LastLsAgent"] == (DateTime)Master.ViewModel.DsAsset.Rows[0]["LastSeen"]) && (int)Master.ViewModel.DsAsset.Rows[0]["Assettype"] != 13 //ESXi(13)
                && !((int)Master.ViewModel.DsAsset.Rows[0]["Assettype"] == -1);
        }

        // Allows a sign, a decimal point, thousands separators and surrounding spaces, so "
        // -1,234.5 " parses. Exponents and currency symbols are not allowed, so "1e3" fails.
        numberStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |  NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;

        // Read on every request, whether or not the asset row check above passed.
        License = (LS.License) CacheController.GetFromCache(CacheItem.LicenseBase);
    }
}
