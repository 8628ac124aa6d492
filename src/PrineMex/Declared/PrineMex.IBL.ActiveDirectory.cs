// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.IBL.ActiveDirectory;

public partial interface IAdComputerManager
{
    int AddNonWindowsComputer(string ipAddress, object macAddress, string computerName, string netbios, object context);
}

public partial interface IAdGroupManager
{
    System.Collections.Generic.List<PrineMex.AdCleanup.AdGroup> GetAllIncludingAdObjects(PrineMex.DL.DatabaseContext context);
    void Remove(PrineMex.AdCleanup.AdGroup adGroup, PrineMex.DL.DatabaseContext context);
}

public partial interface IAdUserManager
{
    System.Collections.Generic.List<PrineMex.AdCleanup.AdUser> GetAll(PrineMex.DL.DatabaseContext context, System.Collections.Generic.List<string> arg1);
    System.Collections.Generic.IEnumerable<string> GetAllUserDomains(Miletra.EF.Toolkit.IDbContext context);
    void RemoveBy(string key, string adDomainName, PrineMex.DL.DatabaseContext context);
}

public partial interface ILdapConnectionCreator
{
    System.DirectoryServices.DirectoryEntry GetDirectoryEntry(PrineMex.Logging.LogSection logSection, object wvDomainDnsName, string dnsDomain, object username, object password, string escapedRelative, System.DirectoryServices.AuthenticationTypes secure);
    System.DirectoryServices.DirectoryEntry GetDirectoryEntry(PrineMex.Logging.LogSection logSection, object path, string assetDomain, object username, object password, object arg5);
    dynamic GetDirectoryEntry(PrineMex.Logging.LogSection logSection, object path, object netbiosName, object username, object arg4);
    System.DirectoryServices.AccountManagement.PrincipalContext GetPrincipalContext(PrineMex.Logging.LogSection logSection, string netbiosDomain);
    System.DirectoryServices.AccountManagement.PrincipalContext GetPrincipalContext(PrineMex.Logging.LogSection logSection, string netbiosDomain, string username, string password);
}
