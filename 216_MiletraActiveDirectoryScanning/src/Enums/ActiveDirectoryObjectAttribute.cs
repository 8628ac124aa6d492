/*
 * Names the general object attributes, with each Description giving the lowercase LDAP name.
 * IActiveDirectoryCommon.GetGeneralizedDateTimeAttribute takes a member of this enum to choose
 * which attribute to read.
 */
using System.ComponentModel;

namespace Miletra.ActiveDirectoryScanning.Enums;

public enum ActiveDirectoryObjectAttribute
{
    [Description("objectcategory")]
    ObjectCategory,
    
    [Description("objectclass")]
    ObjectClass,
    
    [Description("objectguid")]
    ObjectGuid,
    
    [Description("objectsid")]
    ObjectSid,
    
    /// <summary>
    /// whencreated and whenchanged hold LDAP GeneralizedTime strings rather than FILETIME counts.
    /// </summary>
    [Description("whencreated")]
    WhenCreated,
    
    [Description("whenchanged")]
    WhenChanged,
    
    [Description("name")]
    Name,
    
    [Description("distinguishedname")]
    DistinguishedName
}
