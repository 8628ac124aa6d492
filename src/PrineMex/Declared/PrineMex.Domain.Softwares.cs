// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Softwares;

public partial class SoftwareHistory
{
    public int Action { get; set; }
    public int SoftwareId { get; set; }
}

public partial class SoftwareUni
{
    public object Id { get; set; }
}
