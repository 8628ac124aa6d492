// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.DateSources;

public partial class GetLdapPathReturnObject
{
    public string ConnectionDns { get; set; }
    public string CredentialDisplayName { get; set; }
    public string DnsDomain { get; set; }
    public string Password { get; set; }
    public string Path { get; set; }
    public string Username { get; set; }
}

public partial class TsysDomainControllersCachedRow
{
    public string DomainNetbios { get; set; }
    public string DomainControllerDns { get; set; }
}

public static partial class DateTimeServiceHelper
{
    private static PrineMex.Utilities.IDateTimeService instance;
    public static void SetInstance(PrineMex.Utilities.IDateTimeService dateTimeService) => instance = dateTimeService;
}
