// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.LECServiceAgent.Domain.Enterprise;

public partial class LecReadInstallation
{
    public string CompanyName { get; set; }
    public object[] ErrorMessages { get; set; }
    public bool RequestResult { get; set; }
}
