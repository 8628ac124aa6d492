// [SVC-9] The Workspace ONE UEM (AirWatch) scan of a scanning target (VMwareWorkspaceOneUemScanningJob): the credential check, the
// organization groups the API lists (through VMwareWorkspaceOneUemServiceAgent) and their save to tblAirWatchOrganizationGroup, one
// row per group of the environment (its Id), updated by later scans.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Miletra.EF.Toolkit;
using Miletra.PassiveScanning.Domain.Parsers;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain.VMwareWorkspaceOneUem;
using PrineMex.Logging;
using PrineMex.Utilities.HttpClient;

namespace PrineMex.SA.VMwareWorkspaceOneUem;

public partial class VMwareWorkspaceOneUemManager(IVMwareWorkspaceOneUemServiceAgent serviceAgent) : PrineMex.IBL.VMwareWorkspaceOneUem.IVMwareWorkspaceOneUemManager
{
    /// <summary>WORKING when the API answers the credential's request (also with no group), INVALID_CREDENTIALS when it refuses
    /// the user, password or API key (401, 403), METHOD_NOT_FOUND when the server has no such call (404, 405), and REQUEST_FAILED
    /// when the server URL can't be reached or answers with an error.</summary>
    public CredentialCheckResult IsValidCredential(SystemCredential systemCredential)
    {
        var basicAuth = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(systemCredential.Username + ":" + systemCredential.Password));
        HttpStatusCode status;
        try
        {
            status = serviceAgent.CheckCredential(basicAuth, systemCredential.ApiURL?.ToString(), systemCredential.ApiKey?.ToString());
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or UriFormatException or InvalidOperationException)
        {
            Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Error, $"Could not reach '{systemCredential.ApiURL}' with credential '{systemCredential.DisplayName}': {ex.Message}");
            return CredentialCheckResult.REQUEST_FAILED;
        }

        Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info, $"Credential '{systemCredential.DisplayName}' at '{systemCredential.ApiURL}': {(int)status} {status}");
        return status switch
        {
            _ when (int)status is >= 200 and < 300 => CredentialCheckResult.WORKING,
            HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden => CredentialCheckResult.INVALID_CREDENTIALS,
            HttpStatusCode.NotFound or HttpStatusCode.MethodNotAllowed => CredentialCheckResult.METHOD_NOT_FOUND,
            _ => CredentialCheckResult.REQUEST_FAILED,
        };
    }

    public VMwareWorkspaceOneUemScanResult ScanTarget(string basicAuth, object apiURL, object apiKey)
    {
        var groups = serviceAgent.SearchOrganizationGroups(basicAuth, apiURL?.ToString(), apiKey?.ToString());
        Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info, $"{groups.Count} organization group(s) found at '{apiURL}'");
        return new VMwareWorkspaceOneUemScanResult { OrganizationGroups = groups };
    }

    /// <summary>Inserts the groups not saved before and updates the others (found by their Id in the environment); returns them
    /// with their AirWatchOrganizationGroupId.</summary>
    public List<VMwareWorkspaceOneUemOrganizationGroup> SaveVMwareWorkspaceOneUemOrganizationGroups(List<VMwareWorkspaceOneUemOrganizationGroup> organizationGroups, IDbContext repositoryContext)
    {
        var db = PrineMex.DL.Infrastructure.DB.Instance;
        var connection = Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.GetDbConnection(((Microsoft.EntityFrameworkCore.DbContext)repositoryContext).Database);
        foreach (var group in organizationGroups)
        {
            var existing = db.ExecuteScalar(connection, "SELECT AirWatchOrganizationGroupId FROM tblAirWatchOrganizationGroup WHERE OrganizationGroupId = @OrganizationGroupId",
                db.NewDBParameter("@OrganizationGroupId", group.OrganizationGroupId));
            var parameters = new System.Data.IDataParameter[]
            {
                db.NewDBParameter("@OrganizationGroupId", group.OrganizationGroupId), db.NewDBParameter("@Name", group.Name),
                db.NewDBParameter("@GroupId", group.GroupId), db.NewDBParameter("@LocationGroupType", group.LocationGroupType), db.NewDBParameter("@Uuid", group.Uuid),
            };
            if (existing is null or DBNull)
            {
                var id = 0;
                db.ExecuteInsert(connection, "INSERT INTO tblAirWatchOrganizationGroup (OrganizationGroupId, Name, GroupId, LocationGroupType, Uuid, LastChanged) " +
                                             "VALUES (@OrganizationGroupId, @Name, @GroupId, @LocationGroupType, @Uuid, NOW())", ref id, parameters);
                group.AirWatchOrganizationGroupId = id;
            }
            else
            {
                group.AirWatchOrganizationGroupId = Convert.ToInt32(existing);
                db.ExecuteNonQuery(connection, "UPDATE tblAirWatchOrganizationGroup SET Name = @Name, GroupId = @GroupId, LocationGroupType = @LocationGroupType, Uuid = @Uuid, " +
                                               "LastChanged = NOW() WHERE OrganizationGroupId = @OrganizationGroupId", Array.ConvertAll(parameters, p => (System.Data.IDbDataParameter)p));
            }
        }
        Logger.LogSection(LogSection.VMWARE_WORKSPACE_ONE_UEM, LogLevel.Info, $"{organizationGroups.Count} organization group(s) saved");
        return organizationGroups;
    }
}
