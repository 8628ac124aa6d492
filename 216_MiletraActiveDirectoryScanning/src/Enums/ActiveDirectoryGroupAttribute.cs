/*
 * Names the directory attributes read for group entries. Each member's Description holds the
 * lowercase LDAP attribute name, so the enum member is the handle used in code and the description
 * is the attribute string.
 */
using System.ComponentModel;

namespace Miletra.ActiveDirectoryScanning.Enums;

public enum ActiveDirectoryGroupAttribute
{
    [Description("distinguishedname")]
    DistinguishedName,

    [Description("samaccountname")]
    SamAccountName,

    [Description("ou")]
    Ou,

    [Description("cn")]
    Cn,

    [Description("comment")]
    Comment,

    [Description("description")]
    Description,

    [Description("memberof")]
    MemberOf,

    [Description("member")]
    Member,

    [Description("primarygroupid")]
    PrimaryGroupId,

    [Description("managedby")]
    ManagedBy,
    
    [Description("enabled")]
    Enabled,
    
    /// <summary>
    /// The member name and the attribute name differ here: Email is stored under mail.
    /// </summary>
    [Description("mail")]
    Email,
    
    [Description("grouptype")]
    GroupType
}
