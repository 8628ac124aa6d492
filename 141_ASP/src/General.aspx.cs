using System;
using System.Data;
using System.IO;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.ActiveDirectory;
using LS.Utility.Hashing;

using Controllers = LS.Controllers;
using DAL = LS.DAL;
using User = LS.User;

// ReSharper disable once CheckNamespace
public partial class User_Tabs_OnPremisesAd_General : NoViewStatePage
{
    private ActiveDirectoryRepository _activeDirectoryRepository;
    private ActiveDirectoryController _activeDirectoryController;

    public AdUser AdUser;
    public LocalUser LocalUser;
    /// <summary>
    /// Initialised empty, then always overwritten in Page_Load by the query result.
    /// </summary>
    public DataTable LogonComputers = new DataTable();
    public DataTable LogonMacOs = new DataTable();
    public AssetController AssetController;
    public bool HasCustomImage;
    public License License;
    public bool Editing;
    public string Userdomain;  
    public string Username;
    public string Email;
    public string Upn;

    protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Permission.WebRole_Inventory);

        // The same repository instance goes to the controller and is also used directly below for
        // the Windows logon list.
        _activeDirectoryRepository = new ActiveDirectoryRepository();
        _activeDirectoryController = new ActiveDirectoryController(_activeDirectoryRepository);
        // Every argument is a new instance, so no repository is shared between these controllers.
        // The log repositories used by the Hyper-V guest controller are separate objects from the
        // ones the log controllers get.
        AssetController = new AssetController(new AssetRepository(),
                                              new DAL.VmwareRepository(),
                                              new DAL.LsAgentRepository(),
                                              new DAL.AssetMacAddressRepository(),
                                              new OidRepository(),
                                              new Controllers.Azure.AzureController(new AzureRepository()),
                                              new Controllers.Intune.IntuneController(new IntuneRepository()),
                                              new Controllers.Aws.AwsController(new DAL.Aws.AwsRepository()),
                                              new AssetRelationController(new AssetRelationRepository()),
                                              new Controllers.ChromeOs.ChromeOsController(new ChromeOsRepository()),
                                              new Controllers.WindowsCluster.WindowsClusterNodeController(new DAL.Windows.WindowsClusterNodeRepository()),
                                              new Controllers.WindowsCluster.WindowsClusterLogController(new DAL.Windows.WindowsClusterLogRepository()),
                                              new Controllers.WindowsCluster.WindowsClusterController(new DAL.Windows.WindowsClusterRepository()),
                                              new Controllers.HyperV.HyperVGuestController(new DAL.HyperV.HyperVGuestRepository(), new DAL.Windows.WindowsClusterLogRepository(), new DAL.HyperV.HyperVLogRepository()),
                                              new Controllers.HyperV.HyperVLogController(new DAL.HyperV.HyperVLogRepository()),
                                              new Controllers.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemController(),
                                              new Controllers.Sccm.SccmController(new SccmRepository()),
                                              new Controllers.AzureAdController(new DAL.AzureAdRepository()),
                                              new Controllers.CertificateController(new DAL.CertificateRepository()),
                                              new Controllers.OtController(new DAL.OtRepository()),
                                              new MacOsRepository(),
                                              new LinuxSystemRepository()
                                              );

        int.TryParse(Request["azureAdUserId"], out var azureAdUserId);
        Username = Request["username"];
        Userdomain = Request["userdomain"];
        Email = Request["email"];
        Upn = Request["upn"];
        // Editing is true only for the exact string "1"; "true", "01" or a missing value all give
        // false.
        Editing = Request["edit"] == "1";

        // Unlike the tab pages, there is no guard here, so this runs even when all four keys are
        // null.
        AdUser = _activeDirectoryController.GetAdUser(Userdomain, Username, Email, Upn);
        LogonComputers = _activeDirectoryRepository.GetLastComputerLogons(Userdomain, Username);
        // Assets are grouped so each one appears once with its latest logon. With Userdomain
        // "CORP" and Username "jdoe", only rows whose Name is "CORP\jdoe" match. The values are
        // the raw request values, taken before they are filled in from AdUser further down.
        LogonMacOs = DB.ExecuteDataset($@"SELECT TOP 50 tblAssets.AssetUnique, tblAssets.AssetName, tblAssets.AssetID, tblAssets.Description, MAX(tblMacUserLogon.LogonTime) AS LastLogin
                                        FROM tblAssets
                                        INNER JOIN tblMacUserLogon ON tblMacUserLogon.AssetId = tblAssets.AssetID
                                        WHERE tblMacUserLogon.Name = @UserDomain + '\' + @{nameof(Username)}
                                        GROUP BY tblMacUserLogon.Name, tblAssets.AssetUnique, tblAssets.AssetName, tblAssets.AssetID, tblAssets.Description
                                        ORDER BY LastLogin",
                                        DB.NewDBParameter("@UserDomain", Userdomain),
                                        DB.NewDBParameter($"@{nameof(Username)}", Username));

        // Order of fallbacks: directory user, then local user, then a bare AdUser built from the
        // request values.
        if (AdUser == null)
        {
            LocalUser = new LocalUserController(new LocalUserRepository()).GetLocalUser(Userdomain, Username);

            if (LocalUser != null)
            {
                // The local user gets the Windows logon table already loaded above instead of
                // querying it again.
                LocalUser.LastComputerLogons = LogonComputers;
            }
            else
            {
                // Leaves AdUser non-null whenever no local user exists, with only the two request
                // names set.
                AdUser = new AdUser
                         {
                             Username = Username,
                             Userdomain = Userdomain
                         };
            }
        }
        else
        {
            // Fills blanks from the directory record. A request carrying only upn gets Username
            // and Userdomain from AdUser, which lets the picture check below run.
            Username = string.IsNullOrWhiteSpace(Username) ? AdUser.Username : Username;
            Userdomain = string.IsNullOrWhiteSpace(Userdomain) ? AdUser.Userdomain : Userdomain;
        }


        // Needs both names; otherwise no picture lookup happens and HasCustomImage stays false.
        if (!string.IsNullOrEmpty(Userdomain) && !string.IsNullOrEmpty(Username))
        {
            // The file name is a hash of domain and username, so the same pair always maps to the
            // same picture file.
            var path = UserPictureHash.ComputeFileName(Userdomain, Username);
            var physicalPath = Server.MapPath("~/userpictures/" + path + ".jpg");
            HasCustomImage = File.Exists(physicalPath);

            // A "(temp)" copy next to the picture is deleted on every load where both names are
            // known.
            var physicalPathTemp = Server.MapPath("~/userpictures/" + path + "(temp).jpg");
            if (File.Exists(physicalPathTemp))
            {
                File.Delete(physicalPathTemp);
            }
        }

        // A direct cast: a cached object of another type throws here, and a null cache entry
        // leaves License null.
        License = (License)CacheController.GetFromCache(CacheItem.LicenseContents);
    }
}
