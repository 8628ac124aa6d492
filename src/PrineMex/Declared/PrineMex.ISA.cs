// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.ISA;

public partial interface ISystemConfig
{
    object LastUpdateCheck { get; set; }
    int Schemaversion { get; set; }
}
