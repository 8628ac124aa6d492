using System.Data;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Miletra.EF.Toolkit;
using PrineMex.BL.MacAddress;
using PrineMex.DL.Infrastructure;

namespace PrineMex.BL.Aix;

/// <summary>tblAssetRadarDevice: the devices a scanning server's asset radar saw (MAC, addresses, when last seen).</summary>
public partial class AssetRadarManager : global::PrineMex.IBL.Recognition.IAssetRadarManager
{
    /// <summary>Deletes the devices this server's radar saw and has not seen for the given days.</summary>
    public void CleanOlderDevices(int days, string thisServer, IDbContext context)
    {
        var (db, conn) = AssetMacAddressManager.Open(context);
        db.ExecuteNonQuery(conn, "DELETE FROM tblAssetRadarDevice WHERE Scanserver = @Server AND LastSeen < DATE_SUB(NOW(), INTERVAL @Days DAY)",
            db.NewDBParameter("@Server", thisServer), db.NewDBParameter("@Days", days));
    }

    /// <summary>
    /// This machine's network interfaces the asset radar can listen on (tsysAssetRadarInterfaces of this server), as the start finds
    /// them: each interface that is up with its first IPv4 address, subnet mask and the range of its subnet (network and broadcast
    /// address left out). Rows keep their asset radar choice; an interface new to the table is switched on only before the first run
    /// is done and when it is no loopback; an interface that is gone leaves.
    /// </summary>
    public void SyncInterfaces(IDbConnection conn, bool firstRunDone)
    {
        var db = DB.Instance;
        var server = db.NewDBParameter("@Server", ServiceStart.ScanConfig.ThisServer);
        using var existing = db.ExecuteDataset(conn, "SELECT Name FROM tsysAssetRadarInterfaces WHERE Servername = @Server", server);
        var known = existing.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToHashSet();
        var found = new List<string>();
        foreach (var nic in NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up))
        {
            var address = nic.GetIPProperties().UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork && a.IPv4Mask != null);
            if (address == null || found.Contains(nic.Name)) continue;
            found.Add(nic.Name);
            uint ip = ToNumber(address.Address), mask = ToNumber(address.IPv4Mask), network = ip & mask, broadcast = network | ~mask;
            var hasHosts = broadcast - network > 1;
            IDbDataParameter[] values =
            [
                db.NewDBParameter("@Server", ServiceStart.ScanConfig.ThisServer), db.NewDBParameter("@Name", nic.Name), db.NewDBParameter("@Description", nic.Description),
                db.NewDBParameter("@IpMachine", address.Address.ToString()), db.NewDBParameter("@IpSubnet", address.IPv4Mask.ToString()),
                db.NewDBParameter("@IpStart", ToAddress(hasHosts ? network + 1 : network)), db.NewDBParameter("@IpEnd", ToAddress(hasHosts ? broadcast - 1 : broadcast)),
                db.NewDBParameter("@Enabled", !firstRunDone && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            ];
            db.ExecuteNonQuery(conn, known.Contains(nic.Name)
                ? "UPDATE tsysAssetRadarInterfaces SET Description = @Description, IpMachine = @IpMachine, IpSubnet = @IpSubnet, IpStart = @IpStart, IpEnd = @IpEnd WHERE Servername = @Server AND Name = @Name"
                : "INSERT INTO tsysAssetRadarInterfaces (Servername, Name, Description, IpMachine, IpSubnet, IpStart, IpEnd, EnabledForAssetRadar) " +
                  "VALUES (@Server, @Name, @Description, @IpMachine, @IpSubnet, @IpStart, @IpEnd, @Enabled)", values);
        }
        foreach (var gone in known.Except(found))
            db.ExecuteNonQuery(conn, "DELETE FROM tsysAssetRadarInterfaces WHERE Servername = @Server AND Name = @Name",
                db.NewDBParameter("@Server", ServiceStart.ScanConfig.ThisServer), db.NewDBParameter("@Name", gone));
    }

    private static uint ToNumber(IPAddress address) => System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(address.GetAddressBytes());

    private static string ToAddress(uint value) => new IPAddress(System.BitConverter.IsLittleEndian ? System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(value) : value).ToString();
}
