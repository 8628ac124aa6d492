// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.Lan;

public partial class CitrixHost
{
    public bool IsMaster { get; set; }
    public System.Collections.Generic.IEnumerable<PrineMex.Domain.Lan.CitrixPhysicalInterface> PhysicalInterfaces { get; set; }
}

public partial class CitrixPhysicalInterface
{
    public string Ip { get; set; }
    public dynamic Mac { get; set; }
}

public partial class CitrixPool
{
    public dynamic GetHostsByMac(object mac) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<PrineMex.Domain.Lan.CitrixHost> Hosts { get; set; }
}
