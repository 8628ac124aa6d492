// [SVC-4] The scan server's ARP table for 165's vCenter/ESXi clients (guest MACs to addresses): the kernel's neighbour
// table, /proc/net/arp, IP address → MAC of each complete entry.
namespace PrineMex.Common.ArpLookup;

public class ArpProvider : IArpProvider, Miletra.VCenterScanning.Interfaces.IArpProvider
{
    internal static string TablePath { get; set; } = "/proc/net/arp";

    public IDictionary<string, string> GetIpInfo()
    {
        var table = new Dictionary<string, string>();
        if (!System.IO.File.Exists(TablePath)) return table;
        // "IP address  HW type  Flags  HW address  Mask  Device"; flags 0x0 is an incomplete entry
        foreach (var columns in System.IO.File.ReadLines(TablePath).Skip(1).Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            if (columns.Length >= 4 && columns[2] != "0x0") table[columns[0]] = columns[3].ToUpperInvariant();
        return table;
    }
}
