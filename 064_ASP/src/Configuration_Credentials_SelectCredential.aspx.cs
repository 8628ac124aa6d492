/*
 * Gathers everything the credential selection page shows on each load: a credential result table,
 * the scanning targets for each cloud and device kind, the IP scan ranges, the scan servers and
 * the requested mapping type. Page_Load runs in a fixed order: the migration check, then building
 * the Azure AD controller, then the role check, then the data queries. SetScanningTargets needs
 * that controller to exist, so it must be called only after the controller is built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS.Controllers.Azure;
using LS.Controllers.ChromeOs;
using LS.Controllers.Intune;
using LS.Controllers.Office365;
using LS.Controllers.Sccm;
using LS.Controllers.VMwareWorkspaceOneUem;
using LS.Enums;
using LS.Models.AWS;
using LS.Models.Azure;
using LS.Models.ChromeOs;
using LS.Models.Intune;
using LS.Models.Office365;
using LS.Models.Sccm;
using LS.Models.VMwareWorkspaceOneUem;
using LS.Controllers.Scanning.AzureAd;
using LS.DAL;
using LS.Models.AzureAd;
using LS.Models.Extensions;
using LS.Models.Office365.Graph;
using Miletra.FeatureToggles;
using Office365V2ScanningTargetController = LS.Controllers.Office365.Office365V2ScanningTargetController;
using IntuneV2ScanningTargetController = LS.Controllers.Intune.IntuneV2ScanningTargetController;

public partial class Configuration_Credentials_SelectCredential : LS.NoViewStatePage
{
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    public DataTable Result;
    public DataTable IpRanges;
    public DataTable ScanServers;
    public List<AwsRegion> AwsRegions;
    public List<AwsScanningRegion> AwsScanningRegions;
    public List<Office365ScanningTarget> Office365ScanningTargets;
    public List<AzureScanningTarget> AzureScanningTargets;
    public List<IntuneScanningTarget> IntuneScanningTargets;
    public List<VMwareWorkspaceOneUemScanningTarget> VMwareWorkspaceOneUEMScanningTargets;
    public List<ChromeOsScanningTarget> ChromeOsScanningTargets;
    public List<SccmScanningTarget> SccmScanningTargets;
    /// <summary>
    /// This list starts empty, so the page gets an empty list rather than null when the feature
    /// toggle leaves it unfilled.
    /// </summary>
    public List<AzureAdScanningTarget> AzureAdScanningTargets = new List<AzureAdScanningTarget>();
    public List<Office365V2ScanningTarget> Office365V2ScanningTargets;
    public List<IntuneV2ScanningTarget> IntuneV2ScanningTargets;
    public CredentialMappingType MappingType;
    private AzureAdScanningTargetController _azureAdScanningTargetController;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Nothing else on the page runs if this throws, so no data is queried.
        LS.General.ThrowIfMigratingToNetworkDiscovery();
        
        IScanningTargetRepository scanningTargetRepository = new ScanningTargetRepository();
        // The controller must be assigned before SetScanningTargets runs, because that method uses
        // it when the toggle is on.
        _azureAdScanningTargetController = new AzureAdScanningTargetController(scanningTargetRepository);
        
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Manage_Scanning);

        Result = LS.CF.Credentialsactions.SelectLoad(sender, e);
        SetScanningTargets();

        IpRanges = LS.DB.ExecuteDataset(
            @"SELECT
                Servername,
                Ipstart,
                Ipend,
                IprangeID
            FROM tsysIPScanRanges
            WHERE LEN(Ipstart) > 3
            AND LEN(Ipend) > 3
            ORDER BY CAST(SUBSTRING(tsysIPScanRanges.Ipstart, 1, CHARINDEX('.', tsysIPScanRanges.Ipstart) - 1) AS INT), CAST(SUBSTRING(tsysIPScanRanges.Ipstart, 
                                                 CHARINDEX('.', tsysIPScanRanges.Ipstart) + 1, CHARINDEX('.', SUBSTRING(tsysIPScanRanges.Ipstart, CHARINDEX('.', tsysIPScanRanges.Ipstart) + 1, 
                                                 LEN(tsysIPScanRanges.Ipstart))) - 1) AS INT)");

        // The scan server list is fetched through a named cache entry rather than queried directly
        // each time.
        ScanServers = LS.DB.GetDataFromCache(false, 30, "Web60scanServers", "SELECT * FROM tsysASServers ORDER BY Servername");

        // If mtype is missing or can't be parsed, MappingType keeps its default value of 0. A
        // number string is accepted even if no enum member has that value.
        Enum.TryParse(Request["mtype"], out MappingType);
    }

    private void SetScanningTargets()
    {
        AwsRegions = LS.Controllers.Aws.AwsConfigController.GetAllRegions();
        AwsScanningRegions = LS.Controllers.Aws.AwsConfigController.GetAllScanningRegions();
        Office365ScanningTargets = Office365ScanningTargetController.GetAllScanningTargets();
        AzureScanningTargets = new AzureConfigController().GetAllScanningTargets();
        IntuneScanningTargets = new IntuneConfigController().GetAllScanningTargets();
        VMwareWorkspaceOneUEMScanningTargets = new VMwareWorkspaceOneUemConfigController().GetAllScanningTargets();
        ChromeOsScanningTargets = new ChromeOsConfigController().GetAllScanningTargets();
        SccmScanningTargets = new SccmConfigController().GetAllScanningTargets();
        Office365V2ScanningTargets = Office365V2ScanningTargetController.GetAllScanningTargets();
        IntuneV2ScanningTargets = IntuneV2ScanningTargetController.GetAllScanningTargets();

        // When the toggle is off, AzureAdScanningTargets keeps the empty list it got at
        // declaration.
        if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
        {
            AzureAdScanningTargets = _azureAdScanningTargetController.GetAllScanningTargets();
        }
    }
}
