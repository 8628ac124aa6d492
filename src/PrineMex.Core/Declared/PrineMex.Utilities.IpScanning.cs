// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.IpScanning;

public partial class SsdpDevice
{
    public string IpAddress { get; set; }
    public string Server { get; set; }
    public IEnumerable<dynamic> Subdevices { get; set; }
}

