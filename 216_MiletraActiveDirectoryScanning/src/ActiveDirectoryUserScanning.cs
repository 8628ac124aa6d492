/*
 * Reads user and group entries from an LDAP directory over a caller-supplied connection and turns
 * each one into a model object, following the references between entries. ScanUsersAndGroups first
 * scans the domain base, which supplies the domain's distinguished name and password-age settings,
 * and then runs one subtree search for users and one for groups. Each user is filled from its
 * attributes and then linked to its primary group (rebuilt from its SID), its manager and the
 * groups in memberOf. Each group is linked to its parent groups and to its managedBy user or
 * group. Related entries are fetched with further searches on the same connection, and a per-scan
 * list of visited manager DNs keeps the user-to-manager recursion finite.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices;
using Miletra.ActiveDirectoryScanning.Enums;
using Miletra.ActiveDirectoryScanning.ExtensionMethods;
using Miletra.ActiveDirectoryScanning.Interfaces;
using Miletra.ActiveDirectoryScanning.Models;
using Miletra.ActiveDirectoryScanning.SecurityParsing;
using Miletra.ActiveDirectoryScanning.SecurityParsing.Ace;
using Miletra.ActiveDirectoryScanning.Tools;
using Miletra.Discovery.Common.Extensions;
using Miletra.Discovery.Common.Tools;
using Microsoft.Extensions.Logging;

namespace Miletra.ActiveDirectoryScanning;

/// <summary>
/// The visited-manager list is instance state that ScanUsersAndGroups replaces at its start, so two
/// scans running at once on one instance would share and reset the same list.
/// </summary>
public class ActiveDirectoryUserScanning(
    IActiveDirectoryCommunication activeDirectoryCommunication,
    IActiveDirectoryDomainScanning activeDirectoryDomainScanning,
    IActiveDirectoryCommon activeDirectoryCommon,
    ILogger<ActiveDirectoryUserScanning> logger)
    : IActiveDirectoryUserScanning
{
    private readonly IActiveDirectoryCommunication _activeDirectoryCommunication = activeDirectoryCommunication;
    private readonly IActiveDirectoryDomainScanning _activeDirectoryDomainScanning = activeDirectoryDomainScanning;
    private readonly IActiveDirectoryCommon _activeDirectoryCommon = activeDirectoryCommon;
    private readonly ILogger<ActiveDirectoryUserScanning> _logger = logger;
    /// <summary>
    /// DNs of managers already looked up in GetManager. A DN in this list is not searched again,
    /// which ends manager chains that loop back, such as A managing B and B managing A.
    /// </summary>
    private List<string> _foundActiveDirectoryManagers = new();

    public ActiveDirectoryScanResult? ScanUsersAndGroups(string? adsiPath, string domainDns,
        LdapConnection ldapConnection)
    {
        _logger.LogDebug("Scan users and groups.");
        // A fresh list for each scan, so managers seen in an earlier scan are looked up again.
        _foundActiveDirectoryManagers = new List<string>();
        
        //The adsiPath used to retrieve the active directory users and groups can differ from the one where the base domain information is scanned
        //Therefore, the "real" adsi path needs to be retrieved
        var baseAdsiPath = ActiveDirectoryTools.GetBaseAdsiPathFromAdsiPath(adsiPath);

        // The domain result supplies the search root for primary-group lookups and the
        // MinimumPasswordAge and MaximumPasswordAge used for each user's password dates.
        var activeDirectoryDomain = _activeDirectoryDomainScanning.ScanActiveDirectoryBase(baseAdsiPath, domainDns, ldapConnection);
        // Without a distinguished name the primary groups can't be searched, so a null domain or a
        // domain without a DN fails the whole scan with an exception instead of returning a
        // partial result.
        if (activeDirectoryDomain?.DistinguishedName == null)
            throw new ArgumentException("Could not retrieve the domain's distinguished name (root path).");

        // Users and groups are searched from adsiPath, not baseAdsiPath, so the scan can be
        // limited to a subtree while the domain data still come from the base.
        var users = GetUsers(adsiPath, activeDirectoryDomain, ldapConnection);
        // Groups are built independently of users, so the same group can appear here and again as
        // a separate object inside users' MemberOf lists.
        var groups = GetGroups(adsiPath, activeDirectoryDomain, ldapConnection);
        
        _logger.LogDebug("Users and groups scan completed.");
        return new ActiveDirectoryScanResult
        {
            Domain = activeDirectoryDomain,
            Users = users,
            Groups = groups
        };
    }

    /// <summary>
    /// Entries that fail early in PopulateActiveDirectoryUser come back null and are skipped, so
    /// one bad entry doesn't stop the list.
    /// </summary>
    private List<ActiveDirectoryUser> GetUsers(string? adsiPath, ActiveDirectoryDomain adDomain,
        LdapConnection ldapConnection)
    {
        //Request all users
        const string filter = "(&(objectCategory=person)(objectSid=*)(!(samAccountType:1.2.840.113556.1.4.804:=3)))";
        // The filter asks for person entries that have an objectSid and excludes entries whose
        // samAccountType shares any bit with 3. The OID is the LDAP bitwise-OR matching rule,
        // which matches when any of the given bits is set. Each returned entry is populated with
        // relations, so this loop can trigger many further searches.
        var users = _activeDirectoryCommunication.SendSearchRequest(ldapConnection, adsiPath, filter,
            SearchScope.Subtree, 500);
        var adusers = new List<ActiveDirectoryUser>();
        foreach (var searchResultEntry in users)
        {
            var aduser = PopulateActiveDirectoryUser(searchResultEntry, adDomain, ldapConnection);
            // A user is still kept when populating failed after the object was built; only a
            // failure inside the object initializer gives null.
            if(aduser!=null)
                adusers.Add(aduser);
        }
        return adusers;
    }
    
    private List<ActiveDirectoryGroup> GetGroups(string? adsiPath, ActiveDirectoryDomain adDomain,
        LdapConnection ldapConnection)
    {
        //Request all groups
        const string filter = "(objectCategory=group)";
        // Every group in the subtree is built with relations, which adds one search per memberOf
        // value and one for managedBy.
        var groups = _activeDirectoryCommunication.SendSearchRequest(ldapConnection, adsiPath, filter,
            SearchScope.Subtree, 500);
        var adgroups = new List<ActiveDirectoryGroup>();
        foreach (var searchResultEntry in groups)
        {
            var adgroup = PopulateActiveDirectoryGroup(searchResultEntry, adDomain, ldapConnection);
            if(adgroup!=null)
                adgroups.Add(adgroup);
        }
        return adgroups;
    }
    
    /// <summary>
    /// Builds a user from one entry. With populateRelations true it also resolves the primary
    /// group, the manager and memberOf, each through new searches; callers pass false when the user
    /// is itself a relation, which stops the chain. Exceptions are logged, not thrown: a failure
    /// while the object initializer runs returns null, and a later failure returns the partly
    /// filled user.
    /// </summary>
    public ActiveDirectoryUser? PopulateActiveDirectoryUser(SearchResultEntry? searchResultEntry, ActiveDirectoryDomain? adDomain,
        LdapConnection ldapConnection, bool populateRelations=true)
    {
        ActiveDirectoryUser? aduser = null;
        // Declared outside the try so the warning can name the entry. It stays null if the failure
        // happens before it is read.
        string? distinguishedName = null;

        try
        {
            // aduser is assigned only after every initializer expression has succeeded.
            aduser = new ActiveDirectoryUser()
            {
                DistinguishedName =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.DistinguishedName
                        .GetDescription(), _logger),
                Name = searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.Name.GetDescription(),
                    _logger),
                ObjectClass = searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.ObjectClass
                    .GetDescription(), _logger),
                ObjectSid = _activeDirectoryCommon.GetObjectSsid(searchResultEntry),
                ObjectGuid = _activeDirectoryCommon.GetObjectGuid(searchResultEntry),
                WhenCreated = _activeDirectoryCommon.GetGeneralizedDateTimeAttribute(searchResultEntry,
                    ActiveDirectoryObjectAttribute.WhenCreated),
                WhenChanged = _activeDirectoryCommon.GetGeneralizedDateTimeAttribute(searchResultEntry,
                    ActiveDirectoryObjectAttribute.WhenChanged),
                SamAccountName =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.SamAccountName.GetDescription(),
                        _logger),
                PrimaryGroupId =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.PrimaryGroupId.GetDescription(),
                        _logger).TryParseInt(),
                UserAccountControl = GetUserAccountControl(searchResultEntry),
                AccountExpires = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.AccountExpires
                    .GetDescription(), _logger).AdDateToDateTime(),
                LockoutTime = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.LockoutTime
                    .GetDescription(), _logger).AdDateToDateTime(),
                PasswordLastSet = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.PasswordLastSet
                    .GetDescription(), _logger).AdDateToDateTime(),
                LastLogon = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.LastLogon
                    .GetDescription(), _logger).AdDateToDateTime(),
                LockoutDate = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.LockoutDate
                    .GetDescription(), _logger).AdDateToDateTime(),
                Email = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Mail.GetDescription(),
                    _logger),
                Comment = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Comment.GetDescription(),
                    _logger),
                Company = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Company.GetDescription(),
                    _logger),
                DisplayName = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.DisplayName
                    .GetDescription(), _logger),
                GivenName = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.GivenName.GetDescription(),
                    _logger),
                Surname = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Sn.GetDescription(),
                    _logger),
                Description = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Description
                    .GetDescription(), _logger),
                Telephone =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Telephone.GetDescription(),
                        _logger),
                FacSimile =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.FacSimile.GetDescription(),
                        _logger),
                Mobile = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Mobile.GetDescription(),
                    _logger),
                StreetAddress = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.StreetAddress
                    .GetDescription(), _logger),
                City = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.L.GetDescription(), _logger),
                Country = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Co.GetDescription(),
                    _logger),
                Department = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Department.GetDescription(),
                    _logger),
                DeliveryOfficeName = searchResultEntry.GetStringAttribute(
                    ActiveDirectoryUserAttribute.DeliveryOfficeName
                        .GetDescription(), _logger),
                CountryAbbreviation = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.C.GetDescription(),
                    _logger),
                PostalCode = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.PostalCode
                    .GetDescription(), _logger),
                CountryCode = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.CountryCode
                    .GetDescription(), _logger),
                PrincipalName = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.PrincipalName
                    .GetDescription(), _logger),
                Title = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Title.GetDescription(), _logger),
                Division = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Division.GetDescription(),
                    _logger),
                Info = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Info.GetDescription(), _logger),
                HomePhone = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.HomePhone.GetDescription(),
                    _logger),
                Pager = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Pager.GetDescription(), _logger),
                IpPhone = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.IPPhone.GetDescription(),
                    _logger),
                HomePage =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.HomePage.GetDescription(), _logger),
                PostOfficeBox = searchResultEntry.GetStringAttribute(
                    ActiveDirectoryUserAttribute.PostOfficeBox.GetDescription(), _logger),
                State = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.St.GetDescription(), _logger),
                ProfilePath = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.ProfilePath.GetDescription(),
                    _logger),
                ScriptPath = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.ScriptPath.GetDescription(),
                    _logger),
                HomeDirectory = searchResultEntry.GetStringAttribute(
                    ActiveDirectoryUserAttribute.HomeDirectory.GetDescription(), _logger),
                ThumbnailPhoto = searchResultEntry.GetByteArrayAttribute(
                    ActiveDirectoryUserAttribute.ThumbnailPhoto.GetDescription(), _logger),
                EmployeeId = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.EmployeeId.GetDescription(),
                    _logger),
                EmployeeNumber = searchResultEntry.GetStringAttribute(
                    ActiveDirectoryUserAttribute.EmployeeNumber.GetDescription(), _logger),
                EmployeeType = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.EmployeeType.GetDescription(),
                    _logger),
                Initials = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Initials.GetDescription(),
                    _logger),
                MiddleName = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.MiddleName.GetDescription(),
                    _logger),
                ActiveDirectoryDomain = adDomain
            };

            // Read separately from the DistinguishedName property so the catch block has the value
            // for logging.
            distinguishedName =
                searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.DistinguishedName.GetDescription(),
                    _logger);
            aduser.Ou = _activeDirectoryCommon.GetOu(distinguishedName);
            aduser.Cn = _activeDirectoryCommon.GetCn(distinguishedName);
            
            // Null when not running on Windows, when the entry has no security descriptor, or when
            // the descriptor has no DACL.
            aduser.CanUserChangePassword = UserCanChangePassword(searchResultEntry);
            // Negating a bool? keeps null, so a user with a missing or unparsable
            // userAccountControl gets Enabled null rather than false. The same holds for
            // PasswordRequired below.
            aduser.Enabled = !GetIsUserAccountDisabled(aduser.UserAccountControl);
            aduser.PasswordNeverExpires = GetDoesPasswordNeverExpire(aduser.UserAccountControl);
            aduser.PasswordRequired = !IsPasswordNotRequired(aduser.UserAccountControl);
            // Both dates are null when PasswordLastSet is missing or when the domain or its age
            // setting is absent. The ages are added as days.
            aduser.PasswordChangeableDate = GetPasswordChangeableDate(aduser.PasswordLastSet, adDomain?.MinimumPasswordAge);
            aduser.PasswordExpirationDate = GetPasswordExpirationDate(aduser.PasswordLastSet, adDomain?.MaximumPasswordAge);

            if (populateRelations)
            {
                // Order matters here. The primary group must exist before it is appended to
                // MemberOf, and the manager lookup may recursively populate other users, which
                // adds to the shared visited list.
                aduser.PrimaryGroup = GetPrimaryGroup(searchResultEntry, adDomain, ldapConnection);
                aduser.Manager = GetManager(searchResultEntry, adDomain, ldapConnection);
                aduser.MemberOf = GetMemberOfGroups(searchResultEntry, adDomain, ldapConnection);
                // The primary group is found by SID rather than from a memberOf value, so it is
                // added here so that MemberOf lists it together with the groups read from
                // memberOf. The ?. covers a null MemberOf.
                if(aduser.PrimaryGroup != null)
                    aduser.MemberOf?.Add(aduser.PrimaryGroup);
            }
        }
        catch (Exception ex)
        {
            // Logged at warning level and swallowed so GetUsers can carry on with the next entry.
            _logger.LogWarning(ex, "Something went wrong while populating active directory user: {DistinguishedName}", distinguishedName);
        }
        return aduser;
    }

    /// <summary>
    /// For example, PasswordLastSet at time T with a MinimumPasswordAge of 1 gives T plus one day.
    /// A negative age moves the date before T.
    /// </summary>
    private static DateTime? GetPasswordChangeableDate(DateTime? passwordLastSet, int? minimumPasswordAge)
    {
        if (passwordLastSet.HasValue && minimumPasswordAge.HasValue)
            return passwordLastSet.Value.AddDays(minimumPasswordAge.Value);

        return null;
    }
    
    /// <summary>
    /// The same arithmetic with MaximumPasswordAge: T with an age of 42 gives T plus 42 days. The
    /// date is computed even when PasswordNeverExpires is set.
    /// </summary>
    private static DateTime? GetPasswordExpirationDate(DateTime? passwordLastSet, int? maximumPasswordAge)
    {
        if (passwordLastSet.HasValue && maximumPasswordAge.HasValue)
            return passwordLastSet.Value.AddDays(maximumPasswordAge.Value);

        return null;
    }

    /// <summary>
    /// Enum.TryParse accepts the attribute's decimal text, so any integer, including combinations
    /// of flags, parses to an enum value even when no single member has that value; for example,
    /// "514" gives the value 514. A missing attribute or non-numeric text gives null.
    /// </summary>
    private ActiveDirectoryUserAccountControls? GetUserAccountControl(SearchResultEntry? searchResultEntry)
    {
        if (Enum.TryParse(searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.UserAccountControl
            .GetDescription(), _logger), out ActiveDirectoryUserAccountControls userAccountControlValue))
            return userAccountControlValue;
        return null;
    }

    /// <summary>
    /// Null in gives null out. Otherwise the result is true when the AccountDisabled bit is set,
    /// whatever other bits come with it.
    /// </summary>
    private static bool? GetIsUserAccountDisabled(ActiveDirectoryUserAccountControls? userAccountControl)
    {
        return userAccountControl?.HasFlag(ActiveDirectoryUserAccountControls.AccountDisabled);
    }

    /// <summary>
    /// The same pattern as above, for the DontExpirePasswd bit.
    /// </summary>
    private static bool? GetDoesPasswordNeverExpire(ActiveDirectoryUserAccountControls? userAccountControl)
    {
        return userAccountControl?.HasFlag(ActiveDirectoryUserAccountControls.DontExpirePasswd);
    }

    /// <summary>
    /// The same pattern, for PasswdNotRequired. The caller negates the result to get
    /// PasswordRequired.
    /// </summary>
    private static bool? IsPasswordNotRequired(ActiveDirectoryUserAccountControls? userAccountControl)
    {
        return userAccountControl?.HasFlag(ActiveDirectoryUserAccountControls.PasswdNotRequired);
    }

    /// <summary>
    /// Looks in the object's DACL for a deny-object ACE on the change-password extended right whose
    /// trustee is the well-known self principal; finding one means the user can't change their own
    /// password. This is evaluated only on Windows. On other platforms, and when the descriptor
    /// attribute is absent, it returns null, which is distinct from false.
    /// </summary>
    private bool? UserCanChangePassword(SearchResultEntry? searchResultEntry)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // Starts as true, so without a matching deny ACE the user is treated as able to change
            // the password.
            var canChangePassword = true;
            var ntSecurityDescriptor =
                searchResultEntry.GetByteArrayAttribute(ActiveDirectoryUserAttribute.NtSecurityDescriptor.GetDescription(), _logger);
            if (ntSecurityDescriptor != null)
            {
                var securityDescriptor = new SecurityDescriptor(ntSecurityDescriptor);
                // With no DACL there are no ACEs to judge, so the answer is unknown (null), not
                // true.
                if (securityDescriptor.Dacl == null)
                    return null;
                // All three conditions must hold for a single ACE, and the comparisons are
                // case-insensitive on string forms. The loop doesn't stop at the first match, but
                // any match gives false.
                foreach (var ace in securityDescriptor.Dacl.Aces)
                    if (ace.ObjectType?.ToString().Equals(Ace.ExtendedRights["CHANGE_PASSWORD"], StringComparison.OrdinalIgnoreCase) == true &&
                        ace.Trustee.ToString().Equals(Sid.WellKnownSids["PRINCIPAL_SELF"], StringComparison.OrdinalIgnoreCase) &&
                        ace.Type.Value == AceType.AceTypes["ACCESS_DENIED_OBJECT"])
                        canChangePassword = false;

                return canChangePassword;
            }
        }

        return null;
    }

    /// <summary>
    /// Derives the primary group's SID from the user's SID. A SID ends with a 4-byte relative ID,
    /// so dropping the user's last 4 bytes leaves the domain part, and appending primaryGroupId
    /// gives the group's SID in the same domain. The group is then searched by that SID under the
    /// domain root. Returns null off Windows, without objectSid or primaryGroupId, or when the id
    /// is 0 or less.
    /// </summary>
    private ActiveDirectoryGroup? GetPrimaryGroup(SearchResultEntry? searchResultEntry,
        ActiveDirectoryDomain? adDomain, LdapConnection ldapConnection)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            var objectSid =
                searchResultEntry.GetByteArrayAttribute(ActiveDirectoryObjectAttribute.ObjectSid.GetDescription(),
                    _logger);
            if (objectSid != null)
            {
                var primaryGroupId =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.PrimaryGroupId.GetDescription(),
                        _logger).TryParseInt();
                if (objectSid.Length >= 4 && primaryGroupId.HasValue)
                {
                    if (primaryGroupId > 0)
                    {
                        // The range [..^4] copies all but the last 4 bytes. The Length >= 4 check
                        // above keeps this from throwing.
                        var originalDomainSid = objectSid[..^4].AsSpan();
                        // BitConverter uses the machine's byte order. On little-endian hosts this
                        // matches the SID's relative-ID layout; for example, 1105 (0x451) becomes
                        // 51 04 00 00.
                        var rid = BitConverter.GetBytes(primaryGroupId.Value).AsSpan();
                        // The result has the same length as the user's SID, since 4 bytes are
                        // removed and 4 are added.
                        var groupSidBytes = new byte[originalDomainSid.Length + rid.Length];
                        originalDomainSid.CopyTo(groupSidBytes);
                        rid.CopyTo(groupSidBytes.AsSpan(originalDomainSid.Length));
                        // The string form of this Sid is what the objectSID filter in
                        // GetActiveDirectoryGroup receives.
                        var groupSid = new Sid(groupSidBytes.ToArray());
                        // The group is populated with relations, so its own memberOf and managedBy
                        // are looked up too.
                        return GetActiveDirectoryGroup(adDomain?.DistinguishedName, groupSid.ToString(), adDomain, ldapConnection);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Resolves the manager DN to a user with full relations, so each manager's own manager is
    /// followed in turn. Each DN is searched at most once per scan, so a second user with the same
    /// manager gets null here, not a second copy.
    /// </summary>
    public ActiveDirectoryUser? GetManager(SearchResultEntry? searchResultEntry, ActiveDirectoryDomain? adDomain,
        LdapConnection ldapConnection)
    {
        var managerAdsiPath = searchResultEntry.GetStringAttribute(ActiveDirectoryUserAttribute.Manager.GetDescription(),
            _logger);
        
        if (managerAdsiPath != null && !_foundActiveDirectoryManagers.Contains(managerAdsiPath))
        {
            // Added before the recursive populate, so a cycle leading back to this manager hits
            // the else branch instead of recursing.
            _foundActiveDirectoryManagers.Add(managerAdsiPath);
            
            _logger.LogDebug("Manager {ManagerDn} is being scanned", managerAdsiPath);
            // The search base is the manager's DN and the filter is null. Only the first entry
            // returned is used.
            var managerSearchResultEntries =
                _activeDirectoryCommunication.SendSearchRequest(ldapConnection, managerAdsiPath, null, SearchScope.Subtree, 500);

            // Any result is taken as a user; the entry's category isn't checked here as it is in
            // GetManagedBy.
            if (managerSearchResultEntries.Count > 0)
                return PopulateActiveDirectoryUser(managerSearchResultEntries[0], adDomain, ldapConnection);
        }
        else if (managerAdsiPath != null)
        {
            //Manager has already been scanned. Don't scan every time to avoid an infinite loop
            _logger.LogDebug("Manager {ManagerDn} has already been scanned", managerAdsiPath);
        }

        // Null when there is no manager attribute, when the DN was already visited, or when the
        // search found nothing.
        return null;
    }

    /// <summary>
    /// Runs one search per memberOf DN. Each group is built without relations, so parent groups of
    /// those groups aren't followed and this method can't recurse. DNs that return no entry or
    /// whose group fails to build are left out.
    /// </summary>
    public List<ActiveDirectoryGroup> GetMemberOfGroups(SearchResultEntry? searchResultEntry,
        ActiveDirectoryDomain? adDomain, LdapConnection ldapConnection)
    {
        var groups = new List<ActiveDirectoryGroup>();
        
        var groupMemberAdsiPaths = searchResultEntry.GetListAttribute<string>(ActiveDirectoryUserAttribute.MemberOf.GetDescription(),
            _logger);
        foreach (var groupMemberAdsiPath in groupMemberAdsiPaths)
        {
            // The search is rooted at the group's DN with no filter, and only the first entry is
            // kept.
            var groupSearchResultEntries = _activeDirectoryCommunication.SendSearchRequest(ldapConnection, groupMemberAdsiPath, null,
                SearchScope.Subtree, 500);
            if (groupSearchResultEntries.Count > 0)
            {
                var group = PopulateActiveDirectoryGroup(groupSearchResultEntries.First(), adDomain,
                    ldapConnection, false);
                
                if(group!=null)
                    groups.Add(group);
            }
        }

        return groups;
    }

    private ActiveDirectoryGroup? GetActiveDirectoryGroup(string? adsiPath, string? groupSid, ActiveDirectoryDomain? adDomain,
        LdapConnection ldapConnection)
    {
        // A null adsiPath, meaning no domain DN, returns null without searching.
        if (adsiPath != null)
        {
            // Matches group objects only, so a SID that belongs to another kind of object yields
            // no entry.
            var filter = "(&(objectCategory=Group)(objectSID=" + groupSid + "))";

            var groupSearchResultEntries = _activeDirectoryCommunication.SendSearchRequest(ldapConnection, adsiPath, filter, SearchScope.Subtree, 500);

            if (groupSearchResultEntries.Count > 0)
            {
                var searchResultEntry = groupSearchResultEntries.First();
                // Only the first match is used; any further entries with the same SID are ignored.
                return PopulateActiveDirectoryGroup(searchResultEntry, adDomain, ldapConnection);
            }
        }

        return null;
    }

    /// <summary>
    /// Follows the same pattern as PopulateActiveDirectoryUser. Exceptions in the initializer give
    /// null, later ones give a partly filled group, and both are only logged. With relations it
    /// resolves parent groups (without their own relations) and managedBy.
    /// </summary>
    public ActiveDirectoryGroup? PopulateActiveDirectoryGroup(SearchResultEntry? searchResultEntry, ActiveDirectoryDomain? adDomain,
        LdapConnection ldapConnection, bool populateRelations=true)
    {
        ActiveDirectoryGroup? group = null;
        string? distinguishedName = null;

        try
        {
            // GroupType is read first, but it is part of the same initializer, so any failure here
            // leaves group null.
            group = new ActiveDirectoryGroup()
            {
                GroupType = GetGroupType(searchResultEntry),
                DistinguishedName =
                    searchResultEntry.GetStringAttribute(ActiveDirectoryGroupAttribute.DistinguishedName
                        .GetDescription(), _logger),
                SamAccountName = searchResultEntry.GetStringAttribute(ActiveDirectoryGroupAttribute.SamAccountName.GetDescription(), _logger),
                ObjectClass = searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.ObjectClass.GetDescription(), _logger),
                ObjectSid = _activeDirectoryCommon.GetObjectSsid(searchResultEntry),
                Comment = searchResultEntry.GetStringAttribute(ActiveDirectoryGroupAttribute.Comment.GetDescription(), _logger),
                Name = searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.Name.GetDescription(), _logger),
                Email = searchResultEntry.GetStringAttribute(ActiveDirectoryGroupAttribute.Email.GetDescription(), _logger),
                WhenCreated = _activeDirectoryCommon.GetGeneralizedDateTimeAttribute(searchResultEntry, ActiveDirectoryObjectAttribute.WhenCreated),
                WhenChanged = _activeDirectoryCommon.GetGeneralizedDateTimeAttribute(searchResultEntry, ActiveDirectoryObjectAttribute.WhenChanged),
                Description = searchResultEntry.GetStringAttribute(ActiveDirectoryGroupAttribute.Description.GetDescription(), _logger),
                ObjectGuid = _activeDirectoryCommon.GetObjectGuid(searchResultEntry),
                ActiveDirectoryDomain = adDomain
            };
            
            // Read separately so the catch block can log it.
            distinguishedName =
                searchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.DistinguishedName.GetDescription(),
                    _logger);
            group.Ou = _activeDirectoryCommon.GetOu(distinguishedName);
            group.Cn = _activeDirectoryCommon.GetCn(distinguishedName);

            if (populateRelations)
            {
                // Parent groups are built with populateRelations false, so this doesn't walk
                // further up the hierarchy.
                group.MemberOf = GetMemberOfGroups(searchResultEntry, adDomain, ldapConnection);

                // GetManagedBy populates what it finds without relations, so a group's manager
                // doesn't pull in its own manager or groups.
                var adsiObject = GetManagedBy(searchResultEntry, adDomain, ldapConnection); //is either a user or a group
                // A null result, or a result of neither type, leaves both properties unset.
                if(adsiObject is ActiveDirectoryUser managedByUser)
                    group.ManagedByUser = managedByUser;
                else if(adsiObject is ActiveDirectoryGroup managedByGroup)
                    group.ManagedByGroup = managedByGroup;
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Something went wrong while populating active directory group: {distinguishedName}", distinguishedName);
        }
        return group;
    }

    /// <summary>
    /// Uses int.TryParse rather than an enum, so the signed value is kept as read, including
    /// negative numbers. An absent or non-numeric attribute gives null.
    /// </summary>
    public int? GetGroupType(SearchResultEntry? searchResultEntry)
    {
        if (int.TryParse(searchResultEntry.GetStringAttribute(ActiveDirectoryGroupAttribute.GroupType.GetDescription(),
                _logger), out var groupTypeValue))
            return groupTypeValue;
        return null;
    }

    /// <summary>
    /// Unlike GetManager, this doesn't check the visited-manager list; recursion is limited instead
    /// by populating without relations. Returns a user or a group depending on objectCategory,
    /// otherwise null.
    /// </summary>
    public ActiveDirectoryObject? GetManagedBy(SearchResultEntry? searchResultEntry,
        ActiveDirectoryDomain? adDomain, LdapConnection ldapConnection)
    {
        var managerAdsiPath = searchResultEntry.GetStringAttribute(ActiveDirectoryGroupAttribute.ManagedBy.GetDescription(), _logger);
        if (managerAdsiPath != null)
        {
            var managerSearchResultEntries =
                _activeDirectoryCommunication.SendSearchRequest(ldapConnection, managerAdsiPath, null, SearchScope.Subtree, 500);

            if (managerSearchResultEntries.Count > 0)
            {
                var managerSearchResultEntry = managerSearchResultEntries.First();
                // objectCategory holds DN text, and the tests below are substring matches.
                // "person" is checked before "group", so a value containing both is taken as a
                // user.
                var objectCategory =
                    managerSearchResultEntry.GetStringAttribute(ActiveDirectoryObjectAttribute.ObjectCategory.GetDescription(),
                        _logger);
                //The object category contains person when it's a user
                if (objectCategory?.Contains("person", StringComparison.CurrentCultureIgnoreCase) == true)
                    return PopulateActiveDirectoryUser(managerSearchResultEntries.First(), adDomain, ldapConnection, false);
                //the object category contains group when it's a group
                else if (objectCategory?.Contains("group", StringComparison.CurrentCultureIgnoreCase) == true)
                    return PopulateActiveDirectoryGroup(managerSearchResultEntries.First(), adDomain, ldapConnection, false);
            }
        }

        // Null when managedBy is absent, when the search is empty, or when the category matches
        // neither test.
        return null;
    }
}
