/*
 * Prepares the asset summary page from the asset row in the master page's view model. Page_Load
 * checks access and turns off client caching. When that table has a row, it passes the row and
 * several ref tables to AssetPageActions.Load, encodes license details into a query string value,
 * picks a summary section URL by asset type, and works out whether volumes can be read over SSH.
 * The number style and the cached License are set on every load, with or without a row.
 */
using LS;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS.WS;
using LS.Enums;
using System.Web.SessionState;
using LS.Models.vCenter;
using LS.Controllers;
using ASP;

public class asset : NoViewStatePage, IRequiresSessionState, IReadOnlySessionState
{
    public bool AssetDashboard;
    public int Tel;

    new protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    new protected global_asax ApplicationInstance
    {
        get
        {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Gets the Master property from the assetmaster page and casts as the corresponding strongly-typed master page.
    /// </summary>
    public new asset_master Master
    {
        get
        {
            return ((asset_master)(base.Master));
        }
    }

    /// <summary>
    /// These tables start empty and are filled or replaced by AssetPageActions.Load through its ref
    /// parameters; they stay empty when the asset table has no rows.
    /// </summary>
    public DataTable DsWhichVmwareHost = new DataTable();
    public DataTable DsUps = new DataTable();
    public string IndirectDataUrl = "";
    public System.Globalization.NumberStyles numberStyle;
    public DataTable DsSound = new DataTable();
    public DataTable DsMotherboard = new DataTable();
    public DataTable DsGraphics = new DataTable();
    public DataTable DsOptical = new DataTable();
    public string featureGatingQuerystring;
    public License License;
    public bool CanGetSshVolumes;
    public string ParamsForIndirectDataUrl;
    public string MemoryName;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.AssetAccess);
        Response.CacheControl = "no-cache"; //HTTP 1.1
        Response.AddHeader("Pragma", "no-cache"); //HTTP 1.0
        Response.Expires = -1; //Prevent caching 
        // Every Rows[0] lookup below depends on this guard, since without a row they would throw.
        if (Master.ViewModel.DsAsset.Rows.Count > 0)
        {
            AssetPageActions.Load(sender, e, ref AssetDashboard, ref DsWhichVmwareHost, Master.ViewModel.DsAsset, ref DsUps, ref MemoryName, ref DsSound, ref DsMotherboard, ref DsGraphics, ref DsOptical);

            // The license order reference, orderer and edition are joined as pid, email and
            // licensetype pairs and UTF-8 encoded; the next line turns the bytes into one Base64
            // token.
            byte[] featureGatingQuerystringbyte = System.Text.Encoding.UTF8.GetBytes("pid=" + this.Master.license.OrderReference + "&email=" + this.Master.license.Orderedby + "&licensetype=" + this.Master.license.Edition.ToString());
            featureGatingQuerystring = System.Convert.ToBase64String(featureGatingQuerystringbyte);

            // Only the listed types map to a section page; a type that matches no case keeps the
            // empty URL.
            switch ((AssetType)Master.ViewModel.DsAsset.Rows[0]["Assettype"])
            {
                case AssetType.AzureResourceGroup:
                    IndirectDataUrl = "Asset/Azure/SummarySections/AzureResourceGroup.aspx";
                    break;
                case AssetType.AzureVirtualMachine:
                    IndirectDataUrl = "Asset/Azure/SummarySections/AzureVirtualMachine.aspx";
                    break;
                case AssetType.AwsEcVpc:
                    IndirectDataUrl = "Asset/Aws/SummarySections/AwsEc2Vpc.aspx";
                    break;
                case AssetType.AwsEcInstance:
                    IndirectDataUrl = "Asset/Aws/SummarySections/AwsEc2Instance.aspx";
                    break;
                case AssetType.AzureVirtualMachineInfo:
                case AssetType.AzureVmHostAgentVMInfo:
                case AssetType.MsGraphDevice:
                case AssetType.MsGraphIos:
                case AssetType.MsGraphAndroid:
                case AssetType.MsGraphManagedDeviceMacOs:
                case AssetType.MsGraphManagedDeviceLinux:
                    // DBNull is tested first because casting it to HostType would throw; members
                    // of this group with any other host type get no URL.
                    if (Master.ViewModel.DsAsset.Rows[0]["HostTypeId"] != DBNull.Value && (HostType)Master.ViewModel.DsAsset.Rows[0]["HostTypeId"] == HostType.IntuneDevice)
                    {
                        IndirectDataUrl = "Asset/Intune/SummarySections/IntuneDeviceActionResults.aspx";
                    }
                    break;
                case AssetType.ChromeOsDevice:
                    // ToString turns DBNull into an empty string, so both a null and an empty id
                    // skip the section.
                    if (!string.IsNullOrEmpty(Master.ViewModel.DsAsset.Rows[0]["ChromeOsId"].ToString()))
                    {
                        IndirectDataUrl = "Asset/ChromeOs/ChromeOsSummary.aspx";
                        // Starts with '&' so it can follow other parameters already on the section
                        // URL; it stays null for every other asset.
                        ParamsForIndirectDataUrl = "&ChromeOsId=" + Master.ViewModel.DsAsset.Rows[0]["ChromeOsId"]?.ToString();

                    }
                    break;
                default:
                    break;
            }

            // True when the asset has an SSH server, or when its last agent time is present and
            // equals its last-seen time, and its type is neither Vmwarehost nor OffLine. The
            // empty-string checks run before the DateTime casts, so DBNull never reaches a cast.
            // Example: with an empty sshserver, equal times and an ordinary type the result is
            // true; a later LastSeen makes it false. The column names differ in case, but DataRow
            // lookup by name falls back to a case-insensitive match.
            CanGetSshVolumes = ((Master.ViewModel.DsAsset.Rows[0]["sshserver"].ToString() != "" ||
                                                                        (Master.ViewModel.DsAsset.Rows[0]["lastlsagent"].ToString() != "" && 
                                                                        Master.ViewModel.DsAsset.Rows[0]["LastSeen"].ToString() != "" && (DateTime)Master.ViewModel.DsAsset.Rows[0]["LastLsAgent"] == (DateTime)Master.ViewModel.DsAsset.Rows[0]["LastSeen"])) &&
                                                                        (Int32)Master.ViewModel.DsAsset.Rows[0]["Assettype"] != (int)AssetType.Vmwarehost &&
                                                                        !((Int32)Master.ViewModel.DsAsset.Rows[0]["Assettype"] == (int)AssetType.OffLine));
        }// end asset 0
        // Accepts surrounding whitespace, a leading sign, a decimal point and group separators, so
        // ' -1,234.5 ' parses, while an exponent or a currency symbol does not.
        numberStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;

        License = (License)CacheController.GetFromCache(CacheItem.License);
    }
}
