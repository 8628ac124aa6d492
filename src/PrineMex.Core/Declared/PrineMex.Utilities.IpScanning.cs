// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.IpScanning;

public partial class SsdpDevice
{
    public string IpAddress { get; set; }
    public string Server { get; set; }
    public Dictionary<string, SsdpSubDevice> Subdevices { get; set; }
}

public partial class SsdpSubDevice
{
    public Dictionary<string, string> Headers { get; set; }
    public string Location { get; set; }
    public string XmlDetailString { get; set; }
}
