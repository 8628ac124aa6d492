// Stand-in for System.DirectoryServices' ActiveDirectorySecurity and ActiveDirectoryAccessRule (an object's access rules, read from its
// security descriptor). .NET's access-control types (System.Security.AccessControl, System.Security.Principal) throw
// PlatformNotSupportedException off Windows: no rule can be made here, so an object's rule collection is always empty.
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;

namespace System.DirectoryServices;

public class ActiveDirectorySecurity
{
    internal ActiveDirectorySecurity() { }

    /// <summary>An empty collection (the framework's constructor is the one that throws off Windows; its base's enumeration works).</summary>
    public AuthorizationRuleCollection GetAccessRules(bool includeExplicit, bool includeInherited, Type targetType) =>
        (AuthorizationRuleCollection)RuntimeHelpers.GetUninitializedObject(typeof(AuthorizationRuleCollection));
}

public class ActiveDirectoryAccessRule : ObjectAccessRule
{
    public ActiveDirectoryAccessRule(IdentityReference identity, int accessMask, AccessControlType type, Guid objectType)
        : base(identity, accessMask, false, InheritanceFlags.None, PropagationFlags.None, objectType, Guid.Empty, type) { }
}
