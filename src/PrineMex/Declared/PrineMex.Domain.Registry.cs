// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Registry;

public partial class RegistryValue
{
    public string Key { get; set; }
    public PrineMex.Utilities.RegHive RegHive { get; set; }
    public string Value { get; set; }
}
