/*
 * Builds the Active Directory computer object for one directory entry and writes its
 * computer-specific rows. The constructor fills AdValues with the asset id, object GUID and
 * enabled flag, and adds the primary group and manager. It also collects BitLocker recovery
 * passwords stored under the entry. WriteSubtype first drops stale computer rows for the same
 * asset, then links the object to the asset. It then merges any older row with the same GUID into
 * the current ObjectId before the base write runs.
 */
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Utilities.ActiveDirectory;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Util;
using PrineMex.DL.Infrastructure;
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;
using PrineMex.AD;

/// <summary>
/// Computer-specific AD object; a computer counts as valid only once an asset id has been set.
/// </summary>
internal sealed class ADComputer : ADObject
{
    // assetId is keyword for joining this subtype table with the base class table
    private static readonly List<AdField> AdDict = new List<AdField>
    {
        new AdField("comment", "Comment", 500),
        new AdField("company", "Company", 500),
        new AdField("description", "Description", 500),
        new AdField("location", "Location", 500),
        new AdField("OU", "OU", 500),
        new AdField("assetId", "assetId", 0),
        new AdField("enabled", "Enabled", 0),
        new AdField("objectGUID", "ObjectGUID", 0)
    };

    /// <summary>
    /// An assetId passed in wins; otherwise the id is looked up by assetUnique, and if none is
    /// found "assetId" stays unset so IsValid returns false.
    /// </summary>
    public ADComputer(DirectoryEntry entry, string domain, string assetId, LogSection logSection) : base(entry, domain)
    {
        // Key in the form domain\cn\siteId, e.g. CORP\PC01\1 for cn PC01 in domain CORP at site 1;
        // it is also the log label when no asset id is known.
        var assetUnique = $"{domain}\\{AdValues["cn"]}\\{ServiceStart.ScanConfig.SiteId}";
        if (!string.IsNullOrWhiteSpace(assetId))
        {
            AdValues["assetId"] = assetId;
        }
        else
        {
            var aId = ServiceStart.ScanConfig.SqlRepository.GetAssetIdForAssetUnique(DB.Instance, assetUnique);
            // Zero or negative means no asset matched, so no id is stored.
            if (aId > 0)
            {
                AdValues["assetId"] = aId;
            }
        }

        var primaryGroup = GetPrimaryGroup(entry);
        if (!string.IsNullOrWhiteSpace(primaryGroup))
        {
            Parents.Add(primaryGroup);
        }
        Manager = entry.Properties.Contains("managedBy") ? entry.Properties["managedBy"].Value.ToString() : string.Empty;
        AdValues["objectGUID"] = entry.Guid;
        // The asset id is only used here to label log lines; null makes the log use assetUnique
        // instead.
        LoadBitLockerKeys(entry, logSection, AdValues.ContainsKey("assetId") ? AdValues["assetId"].ToString() : null, assetUnique);
        if ((entry.Properties["userAccountControl"])?.Count > 0)
        {
            // Bit 0x2 of userAccountControl is the account-disabled flag, e.g. 4098 (4096 + 2)
            // gives enabled = false and 4096 gives enabled = true.
            var userAccountControl = Convert.ToInt32(entry.Properties["userAccountControl"][0]);
            AdValues.Add("enabled", (userAccountControl & 2) == 0);
        }

    }

    /// <summary>
    /// Adds each recovery password found under the entry to _bitLockerRecoveryKeys. Any exception
    /// is logged at debug level and swallowed, so keys added before the failure stay in the list
    /// and the constructor still completes.
    /// </summary>
    private void LoadBitLockerKeys(DirectoryEntry entry, LogSection logSection, string assetId, string assetUnique)
    {
        var logId = string.IsNullOrEmpty(assetId) ? "AssetUnique: " + assetUnique + " " : "AssetId: " + assetId + " ";
        Logger.LogSection(logSection, LogLevel.Debug, logId + " Fetching BitLocker recovery keys.", LoggingType.Ad);
        try
        {
            // The search is rooted at the computer entry itself, so it only finds recovery objects
            // stored beneath that computer.
            using var mySearcher = new DirectorySearcher();
            mySearcher.SearchRoot = entry;
            mySearcher.Filter = "(&(objectClass=msFVE-RecoveryInformation))";
            //for security reasons, we want to make sure we never cache the recoverypassword attribute
            mySearcher.CacheResults = false;
            using SearchResultCollection result = mySearcher.FindAll();
            // Lazy query, so the directory results are read inside the foreach and errors there
            // still reach the catch below.
            var values = result.Cast<SearchResult>()
                .Where(innerResult => innerResult.Properties.Contains("msfve-recoverypassword"))
                .Select(innerResult => new
                {
                    Result = innerResult,
                    RecoveryPassword = innerResult.Properties["msfve-recoverypassword"][0].ToString()
                })
                .Select(id => id.RecoveryPassword);
            foreach (var value in values)
            {
                // Passwords over 256 characters are logged and skipped, not truncated.
                if (value.Length > 256)
                {
                    //if we find a value that is too long we want to report this but no longer include this value in the list
                    Logger.LogSection(logSection, LogLevel.Debug, logId + " BitLocker recovery key too long (max 256 characters).", LoggingType.Ad);
                }
                else
                {
                    _bitLockerRecoveryKeys.Add(new BitLockerRecoveryKey
                    {
                        RecoveryKey = value
                    });
                }
            }
        }
        catch (Exception innerException)
        {
            Logger.LogSection(logSection, LogLevel.Debug, innerException, logId + " Error fetching BitLocker recovery keys.", LoggingType.Ad);
        }
        Logger.LogSection(logSection, LogLevel.Debug, $"{logId} {_bitLockerRecoveryKeys.Count} BitLocker recovery keys found.", LoggingType.Ad);
    }

    /// <summary>
    /// Asset linking only runs with an asset id and a saved ObjectId. int.Parse throws if the
    /// stored id is not numeric.
    /// </summary>
    protected override void WriteSubtype(IDbConnection conn, DateTime scanTime, ref bool existingRecord)
    {
        if (AdValues.TryGetValue("assetId", out var assetIdObj) && ObjectId > -1)
        {
            var assetId = int.Parse(assetIdObj.ToString());
            // Removes other computer rows tied to this asset and returns their object ids, so
            // their cached relations can be invalidated one by one.
            var removedAdObjectIds = ServiceStart.ScanConfig.SqlRepository.RemoveStaleAdComputerRowsForAsset(DB.Instance, conn, ObjectId, assetId);
            foreach (var removedId in removedAdObjectIds)
                InvalidateCaches(removedId, ServiceStart.ScanConfig.AdRelationsLock);
            ServiceStart.ScanConfig.SqlRepository.SetAdObjectForAdComputer(DB.Instance, conn, ObjectId, assetId);
        }
        
        // Runs after asset linking and before the base write, so the base write sees the merged
        // row.
        ResolveObjectGuidCollision(conn);
        base.WriteSubtype(conn, scanTime, ref existingRecord);
    }

    /// <summary>
    /// When another tblADComputers row has the same GUID under a different ADObjectID, that older
    /// row takes over the current ObjectId and the old object is removed.
    /// </summary>
    private void ResolveObjectGuidCollision(IDbConnection conn)
    {
        if (ObjectId < 0 || !AdValues.ContainsKey("objectGUID")) return;
        var adObjectGuid = AdValues["objectGUID"];
        if (adObjectGuid == null) return;

        var oldObjIdObj = DB.Instance.ExecuteScalar(conn,
            "SELECT ADObjectID FROM tblADComputers WHERE ObjectGUID = @ObjectGUID AND ADObjectID <> @NewADObjectID",
            DB.Instance.NewDBParameter("@NewADObjectID", ObjectId),
            DB.Instance.NewDBParameter("@ObjectGUID", adObjectGuid));

        if (oldObjIdObj == null || oldObjIdObj == DBNull.Value) return;
        
        // Order matters: the current id's own row is deleted first, so the UPDATE leaves exactly
        // one row with that id. Memberships and manager references to the old id are cleared
        // before its tblADObjects row goes. E.g. old id 17 and new id 42: row 17 becomes 42 and
        // object 17 is deleted.
        var sql = @"
                    DELETE FROM tblADComputers WHERE ADObjectID = @NewADObjectID
                    UPDATE tblADComputers SET ADObjectID = @NewADObjectID WHERE ObjectGUID = @ObjectGUID AND ADObjectID = @OldADObjectID
                    DELETE FROM tblADMembership WHERE ChildAdObjectID = @OldADObjectID OR ParentAdObjectID = @OldADObjectID
                    UPDATE tblADComputers SET ManagerADObjectId = NULL WHERE ManagerADObjectId = @OldADObjectID
                    UPDATE tblADUsers SET ManagerADObjectId = NULL WHERE ManagerADObjectId = @OldADObjectID
                    UPDATE tblADGroups SET ManagerADObjectId = NULL WHERE ManagerADObjectId = @OldADObjectID
                    DELETE FROM tblADObjects WHERE ADObjectID = @OldADObjectID";

        var deleted = DB.Instance.ExecuteNonQueryTransactional(conn, sql,
            DB.Instance.NewDBParameter("@NewADObjectID", ObjectId),
            DB.Instance.NewDBParameter("@ObjectGUID", adObjectGuid),
            DB.Instance.NewDBParameter("@OldADObjectID", oldObjIdObj));

        // Caches for the old id are only invalidated when the batch returns a non-negative count.
        if (deleted >= 0) InvalidateCaches(Convert.ToInt32(oldObjIdObj), ServiceStart.ScanConfig.AdRelationsLock);
    }

    /// <summary>
    /// A new set is built on every access.
    /// </summary>
    protected override HashSet<string> PropertiesToLoad => new HashSet<string>
    {
        "domain", "enabled", "distinguishedName", "sAMAccountName", "mail", "OU", "displayName",
        "name", "description", "telephoneNumber", "facsimileTelephoneNumber", "mobile",
        "streetAddress", "l", "co", "primaryGroupID", "cn", "assetId", "department", "comment", "location", "company",
        "objectGUID"
    };

    public override string SubtypeTableName => "tblADComputers";

    protected override List<AdField> SubtypeDict => AdDict;

    protected override bool IsValid()
    {
        return AdValues.ContainsKey("assetId")
            && AdValues["assetId"] != null
            && !string.IsNullOrWhiteSpace(AdValues["assetId"].ToString());
    }

    public override string ToString()
    {
        return "ADComputer: " + SAMAccountName;
    }
}
