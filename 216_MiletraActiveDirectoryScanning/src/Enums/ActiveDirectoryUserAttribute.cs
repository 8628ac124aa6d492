/*
 * Names the attributes read for user entries, with each Description holding the lowercase LDAP
 * attribute name. That name may differ from the member name: PrincipalName is userprincipalname,
 * and Telephone is telephonenumber. Depending on the attribute, a value may be a string, an
 * integer, a FILETIME count or binary data, so the member alone does not say how to decode it.
 */
using System.ComponentModel;

namespace Miletra.ActiveDirectoryScanning.Enums;

public enum ActiveDirectoryUserAttribute
{
    [Description("description")]
    Description,
    
    [Description("samaccountname")]
    SamAccountName,
    
    [Description("cn")]
    Cn,
    
    [Description("ou")]
    Ou,
    
    [Description("comment")]
    Comment,
    
    [Description("memberof")]
    MemberOf,
    
    [Description("member")]
    Member,
    
    [Description("primarygroupid")]
    PrimaryGroupId,
    
    [Description("manager")]
    Manager,
    
    /// <summary>
    /// The integer stored here is a bit set whose bits ActiveDirectoryUserAccountControls names, so
    /// 514 reads as a normal account that is disabled.
    /// </summary>
    [Description("useraccountcontrol")]
    UserAccountControl,
    
    /// <summary>
    /// accountexpires, lockouttime, pwdlastset and lastlogon are 64-bit counts of 100-nanosecond
    /// intervals since the Windows FILETIME epoch, not GeneralizedTime strings.
    /// </summary>
    [Description("accountexpires")]
    AccountExpires,
    
    [Description("lockouttime")]
    LockoutTime,
    
    [Description("pwdlastset")]
    PasswordLastSet,
    
    /// <summary>
    /// lastlogon is kept per domain controller and is not replicated, so one server's value can lag
    /// behind the latest logon.
    /// </summary>
    [Description("lastlogon")]
    LastLogon,
    
    [Description("lockoutdate")]
    LockoutDate,
    
    [Description("enabled")]
    Enabled,
    
    [Description("mail")]
    Mail,
    
    [Description("company")]
    Company,
    
    [Description("displayname")]
    DisplayName,
    
    [Description("givenname")]
    GivenName,
    
    [Description("sn")]
    Sn,
    
    [Description("telephonenumber")]
    Telephone,
    
    [Description("facsimiletelephonenumber")]
    FacSimile,
    
    [Description("mobile")]
    Mobile,
    
    [Description("streetaddress")]
    StreetAddress,
    
    [Description("l")]
    L,

    [Description("co")]
    Co,
    
    [Description("department")]
    Department,
    
    [Description("physicaldeliveryofficename")]
    DeliveryOfficeName,
    
    [Description("c")]
    C,
    
    [Description("postalcode")]
    PostalCode,
    
    [Description("countrycode")]
    CountryCode,
    
    /// <summary>
    /// userprincipalname is the user@suffix logon form, which is separate from samaccountname.
    /// </summary>
    [Description("userprincipalname")]
    PrincipalName,

    [Description("title")]
    Title,
    
    [Description("division")]
    Division,
    
    [Description("info")]
    Info,
    
    [Description("homephone")]
    HomePhone,
    
    [Description("pager")]
    Pager,
    
    [Description("ipphone")]
    IPPhone,
    
    [Description("wwwhomepage")]
    HomePage,
    
    [Description("postofficebox")]
    PostOfficeBox,
    
    [Description("st")]
    St,
    
    [Description("profilepath")]
    ProfilePath,
    
    [Description("scriptpath")]
    ScriptPath,
    
    [Description("homedirectory")]
    HomeDirectory,
    
    /// <summary>
    /// thumbnailphoto comes back as binary data, not as a string.
    /// </summary>
    [Description("thumbnailphoto")]
    ThumbnailPhoto,
    
    [Description("employeeid")]
    EmployeeId,
    
    [Description("employeenumber")]
    EmployeeNumber,
    
    [Description("employeetype")]
    EmployeeType,
  
    [Description("initials")]
    Initials,
    
    [Description("middlename")]
    MiddleName,
    
    /// <summary>
    /// ntsecuritydescriptor holds a binary security descriptor rather than text.
    /// </summary>
    [Description("ntsecuritydescriptor")]
    NtSecurityDescriptor
}
