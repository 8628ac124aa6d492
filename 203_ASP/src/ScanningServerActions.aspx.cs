/*
 * Code-behind for a page whose forms deal with scanning targets, exclusions and imports. On load
 * it checks the MiletraScan permission and fills its public fields from
 * ScanningServerActions.Load. It then reads the action and type request values. The type decides
 * two flags that the markup uses: one for showing any schedule options and one for showing
 * recurring ones. It also stores the database date and time.
 */
using LS;
using LS.CF;
using LS.Models;
using LS.Models.AWS;
using LS.Models.Azure;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Enums;

public partial class Scanning_ScanningMethods_ScanningServerActions : NoViewStatePage
{
    /// <summary>
    /// ASP.NET fills these from the controls with the same ID in the page markup.
    /// </summary>
    protected FileUpload FileText;
    protected Button btnOK;
    protected System.Web.UI.HtmlControls.HtmlForm frmUploadScanningText;
    protected TextBox exclude;
    protected System.Web.UI.HtmlControls.HtmlForm Form4;
    protected FileUpload FileUpload;
    protected System.Web.UI.HtmlControls.HtmlForm importForm;
    protected TextBox excludewindows;
    protected System.Web.UI.HtmlControls.HtmlForm addscanningexclusionfrm;
    protected TextBox DomDNS;
    protected TextBox Adsi;
    protected TextBox DomNetbios;
    protected TextBox WorkgroupTxt;
    protected TextBox Target;
    protected TextBox microsoftcloudservicecredentialname;
    protected TextBox microsoftcloudserviceapplicationid;
    protected TextBox microsoftcloudservicedirectoryid;
    protected TextBox SccmServer;
    protected TextBox txtIpStart;
    protected TextBox txtIpend;
    protected TextBox txtPingTimeout;
    protected CheckBox chPing;
    protected CheckBox savePingedId;
    protected CheckBox chWindows;
    protected CheckBox chNewWindowsOnly;
    protected CheckBox chNoSSH;
    protected TextBox SSHPort;
    protected TextBox SIPPort;
    protected CheckBox chMon;
    protected CheckBox chTue;
    protected CheckBox chWed;
    protected CheckBox chThu;
    protected CheckBox chFri;
    protected CheckBox chSat;
    protected CheckBox chSun;
    protected System.Web.UI.HtmlControls.HtmlInputText txtRecurr;
    protected CheckBox DNSCheck;
    protected CheckBox enabledcheck;
    protected System.Web.UI.HtmlControls.HtmlForm addscanningtargetfrm;
    protected RadioButton editExistingAwsCredential;
    protected RadioButton editNewAwsCredential;
    protected System.Web.UI.HtmlControls.HtmlForm acteditscantargetFrm;
    protected System.Web.UI.HtmlControls.HtmlForm editExclusionfrm;
    protected System.Web.UI.HtmlControls.HtmlForm delExcludefrm;

    /// <summary>
    /// The markup reads these public fields. Page_Load sets every one of them except LsLicense,
    /// which is taken from the cache when the page object is built.
    /// </summary>
    public string Action;
    public DataTable AssetTypes;
    public DataTable assetGroups;
    public DataTable Reports;
    public DataRow CurrentInformation;
    public DataTable OUFilters;
    public DataTable SiteFilters;
    public AzureFilter ResourceGroupFilter;
    public DataRow CurrentDomainController;
    public List<AwsRegion> AwsRegions;
    public ScanServer CurrentScanServer;
    public bool IsShowScheduleAll;
    public bool IsShowScheduleRecurring;
    public DataTable AssetExclusionReason;
    public List<Credential> AwsCredentials;
    public DateTime DatabaseDateTime;
    /// <summary>
    /// Cast directly from the cache at construction, so a cached item of another type throws
    /// InvalidCastException.
    /// </summary>
    public LS.License LsLicense = (LS.License)(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License));
    public List<Credential> MicrosoftCloudServiceCredentials;
    public DateTime DefaultScanDateTime;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The permission check runs before any data is loaded.
        User.Current().CheckRoleRedirect(Permission.MiletraScan);
        LS.CF.ScanningServerActions.Load(out AssetTypes, out assetGroups, out Reports, out CurrentInformation, out OUFilters, out SiteFilters, out CurrentDomainController, out AwsRegions, out ResourceGroupFilter, out CurrentScanServer, out AssetExclusionReason, out AwsCredentials, out MicrosoftCloudServiceCredentials, out DefaultScanDateTime);
        Action = Request["action"];
        // Request["type"] is null when no such request value exists, and that makes both flags
        // false. For example, type=IP sets IsShowScheduleAll to true but IsShowScheduleRecurring
        // to false.
        IsShowScheduleAll = DoesTypeHaveSchedules(Request["type"]);
        IsShowScheduleRecurring = DoesTypeHaveRecurringSchedules(Request["type"]);
        DatabaseDateTime = GetDatabaseDateTime();
    }

    /// <summary>
    /// True when the type supports any schedule. Enum.TryParse accepts a member name or a number.
    /// It returns false for a null string or for a name that doesn't match exactly, since the match
    /// is case-sensitive. A number with no named member still parses, but it falls to the default
    /// case and also gives false.
    /// </summary>
    private bool DoesTypeHaveSchedules(string type)
    {
        ScanningTargetType typeParsed;
        if (!System.Enum.TryParse(type, out typeParsed))
        {
            return false;
        }
        switch (typeParsed)
        {
            case ScanningTargetType.ManualSchedule:
            case ScanningTargetType.NetworkScan:
            case ScanningTargetType.OU:
            case ScanningTargetType.WorkGroup:
            case ScanningTargetType.AdDomain:
            case ScanningTargetType.SCCMDomain:
            case ScanningTargetType.IP:
            case ScanningTargetType.AwsService:
            case ScanningTargetType.AwsEc2:
            case ScanningTargetType.AzureEntra:
            case ScanningTargetType.AzureVm:
            case ScanningTargetType.AzureSubscription:
            case ScanningTargetType.GoogleCloudPlatform:
            case ScanningTargetType.ServiceNow:
            case ScanningTargetType.NutanixPrism:
            case ScanningTargetType.EntraId:
            case ScanningTargetType.Intune:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Same list as DoesTypeHaveSchedules minus AdDomain, SCCMDomain and IP, so those three types
    /// get a schedule but not a recurring one. Keep the two lists in step when adding a target
    /// type.
    /// </summary>
    private bool DoesTypeHaveRecurringSchedules(string type)
    {
        ScanningTargetType typeParsed;
        if (!System.Enum.TryParse(type, out typeParsed))
        {
            return false;
        }
        switch (typeParsed)
        {
            case ScanningTargetType.ManualSchedule:
            case ScanningTargetType.NetworkScan:
            case ScanningTargetType.OU:
            case ScanningTargetType.WorkGroup:
            case ScanningTargetType.AwsService:
            case ScanningTargetType.AwsEc2:
            case ScanningTargetType.AzureEntra:
            case ScanningTargetType.AzureVm:
            case ScanningTargetType.AzureSubscription:
            case ScanningTargetType.GoogleCloudPlatform:
            case ScanningTargetType.ServiceNow:
            case ScanningTargetType.NutanixPrism:
            case ScanningTargetType.EntraId:
            case ScanningTargetType.Intune:
                return true;
            default:
                return false;   
        }
    }

    /// <summary>
    /// Public, so the markup can call it as well. Each call goes through DB.GetDBDate again, unlike
    /// the value stored once per load in DatabaseDateTime.
    /// </summary>
    public DateTime GetDatabaseDateTime()
    {
        return DB.GetDBDate();
    }
}
