// Missing product code (216's Models), written from their callers in 216: what an Active Directory scan reads.
using Miletra.ActiveDirectoryScanning.Enums;

namespace Miletra.ActiveDirectoryScanning.Models;

/// <summary>
/// Base for the scanned record types below; every property is nullable and starts unset, so readers
/// must treat null as no value at all, and subclasses add their own fields on top.
/// </summary>
public class ActiveDirectoryObject
{
    public string? DistinguishedName { get; set; }
    public string? Name { get; set; }
    public string? ObjectClass { get; set; }
    public string? ObjectSid { get; set; }
    public Guid? ObjectGuid { get; set; }
    public DateTime? WhenCreated { get; set; }
    public DateTime? WhenChanged { get; set; }
    public string? Ou { get; set; }
    public string? Cn { get; set; }
    public string? Description { get; set; }
    /// <summary>
    /// Because ActiveDirectoryDomain derives from this class, a domain object also has this link,
    /// which nothing here sets or checks.
    /// </summary>
    public ActiveDirectoryDomain? ActiveDirectoryDomain { get; set; }
}

/// <summary>
/// A domain is itself an object, so it carries a name, GUID and timestamps besides its DNS name and
/// the two nullable password ages.
/// </summary>
public class ActiveDirectoryDomain : ActiveDirectoryObject
{
    public string? DomainDns { get; set; }
    public int? MinimumPasswordAge { get; set; }
    public int? MaximumPasswordAge { get; set; }
}

/// <summary>
/// Stands apart from ActiveDirectoryObject, so it has no GUID, timestamps or domain link, only
/// three naming strings.
/// </summary>
public class ActiveDirectoryRootDse
{
    public string? DnsHostname { get; set; }
    public string? RootDomainNamingContext { get; set; }
    public string? ConfigurationNamingContext { get; set; }
}

public class ActiveDirectoryGroup : ActiveDirectoryObject
{
    public int? GroupType { get; set; }
    public string? SamAccountName { get; set; }
    public string? Comment { get; set; }
    public string? Email { get; set; }
    /// <summary>
    /// Starts as an empty list so members can be added without a null check, though the setter
    /// still accepts null; as groups point to groups, nothing here stops a cycle, so recursive
    /// walks need a guard.
    /// </summary>
    public List<ActiveDirectoryGroup> MemberOf { get; set; } = [];
    /// <summary>
    /// The user and group manager are separate properties, and nothing here stops both, or neither,
    /// being set.
    /// </summary>
    public ActiveDirectoryUser? ManagedByUser { get; set; }
    public ActiveDirectoryGroup? ManagedByGroup { get; set; }
}

public class ActiveDirectoryUser : ActiveDirectoryObject
{
    public string? SamAccountName { get; set; }
    public int? PrimaryGroupId { get; set; }
    public ActiveDirectoryUserAccountControls? UserAccountControl { get; set; }
    public DateTime? AccountExpires { get; set; }
    public DateTime? LockoutTime { get; set; }
    public DateTime? PasswordLastSet { get; set; }
    public DateTime? LastLogon { get; set; }
    public DateTime? LockoutDate { get; set; }
    public string? Email { get; set; }
    public string? Comment { get; set; }
    public string? Company { get; set; }
    public string? DisplayName { get; set; }
    public string? GivenName { get; set; }
    public string? Surname { get; set; }
    public string? Telephone { get; set; }
    public string? FacSimile { get; set; }
    public string? Mobile { get; set; }
    public string? StreetAddress { get; set; }
    public string? City { get; set; }
    public string? Country { get; set; }
    public string? Department { get; set; }
    public string? DeliveryOfficeName { get; set; }
    public string? CountryAbbreviation { get; set; }
    public string? PostalCode { get; set; }
    public string? CountryCode { get; set; }
    public string? PrincipalName { get; set; }
    public string? Title { get; set; }
    public string? Division { get; set; }
    public string? Info { get; set; }
    public string? HomePhone { get; set; }
    public string? Pager { get; set; }
    public string? IpPhone { get; set; }
    public string? HomePage { get; set; }
    public string? PostOfficeBox { get; set; }
    public string? State { get; set; }
    public string? ProfilePath { get; set; }
    public string? ScriptPath { get; set; }
    public string? HomeDirectory { get; set; }
    public byte[]? ThumbnailPhoto { get; set; }
    public string? EmployeeId { get; set; }
    public string? EmployeeNumber { get; set; }
    public string? EmployeeType { get; set; }
    public string? Initials { get; set; }
    public string? MiddleName { get; set; }
    public bool? CanUserChangePassword { get; set; }
    /// <summary>
    /// Enabled, PasswordNeverExpires and PasswordRequired are stored apart from UserAccountControl,
    /// and nothing in this class keeps them in step.
    /// </summary>
    public bool? Enabled { get; set; }
    public bool? PasswordNeverExpires { get; set; }
    public bool? PasswordRequired { get; set; }
    public DateTime? PasswordChangeableDate { get; set; }
    public DateTime? PasswordExpirationDate { get; set; }
    /// <summary>
    /// Held apart from PrimaryGroupId; setting one does not update the other.
    /// </summary>
    public ActiveDirectoryGroup? PrimaryGroup { get; set; }
    /// <summary>
    /// Manager points to another user, so a chain of managers is a plain object graph that may loop
    /// back.
    /// </summary>
    public ActiveDirectoryUser? Manager { get; set; }
    public List<ActiveDirectoryGroup> MemberOf { get; set; } = [];
}

public class ActiveDirectoryComputer : ActiveDirectoryObject
{
    public string? SamAccountName { get; set; }
    public string? DnsHostName { get; set; }
    public string? OperatingSystem { get; set; }
    public string? OperatingSystemVersion { get; set; }
    public string? IpAddress { get; set; }
    public DateTime? LastLogon { get; set; }
    public string? Site { get; set; }
    /// <summary>The LAPS password, read only when asked for.</summary>
    public string? AdministratorPassword { get; set; }
}

public class ActiveDirectoryPrinter : ActiveDirectoryObject
{
    public string? PrinterName { get; set; }
    public string? ServerName { get; set; }
    public string? IpAddress { get; set; }
}

/// <summary>
/// Aggregate of one scan: the four lists start empty, so a scan that finds nothing still yields
/// empty collections, while Domain stays null until set. Nothing requires that groups referenced
/// from a user's MemberOf are the same instances as those in Groups.
/// </summary>
public class ActiveDirectoryScanResult
{
    public ActiveDirectoryDomain? Domain { get; set; }
    public List<ActiveDirectoryUser> Users { get; set; } = [];
    public List<ActiveDirectoryGroup> Groups { get; set; } = [];
    public List<ActiveDirectoryComputer> Computers { get; set; } = [];
    public List<ActiveDirectoryPrinter> Printers { get; set; } = [];
}
