// A discovery hub's link to this scanning server (tsysHubLinks): the hub asks to link (/link-request), an administrator
// approves or revokes it in the web console, the hub polls its state (/link-status, the answer sealed with the hub's link key),
// sends its own state (/meta-data-sync, sealed the same way), its data (LastSynced) and may unlink itself (/unlink-request).
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Enums.NetworkDiscovery;
using PrineMex.Domain.OT;
using PrineMex.Logging;

namespace PrineMex.BL.NetworkDiscovery;

public partial class LinkManager : PrineMex.IBL.NetworkDiscovery.ILinkManager
{
    private static string ThisServer => global::ServiceStart.ScanConfig?.ThisServer ?? Environment.MachineName.ToLowerInvariant();

    public HubLink GetHubLink(Guid hubId)
    {
        var row = DB.Instance.ExecuteDataset("SELECT HubId, HubName, ApprovalStatus, LinkKey FROM tsysHubLinks WHERE HubId = @HubId",
            DB.Instance.NewDBParameter("@HubId", hubId.ToString())).AsEnumerable().FirstOrDefault();
        return row == null ? null : new HubLink
        {
            HubId = hubId, HubName = row["HubName"] as string, ApprovalStatus = (LinkStatus)Convert.ToInt32(row["ApprovalStatus"]), LinkKey = row["LinkKey"] as string
        };
    }

    /// <summary>A new hub waits for approval; an unlinked one asks again (and may bring a new key); a linked or revoked one keeps its state and key.</summary>
    public Task LinkingRequest(LinkingRequest linkingRequest)
    {
        if (linkingRequest == null || linkingRequest.HubId == Guid.Empty) throw new ArgumentException("The link request names no hub.");
        if (string.IsNullOrEmpty(linkingRequest.LinkKey)) throw new ArgumentException("The link request holds no link key.");
        DB.Instance.ExecuteNonQuery("INSERT INTO tsysHubLinks (HubId, HubName, ServerName, ApprovalStatus, LinkRequestDate, LinkKey) " +
            "VALUES (@HubId, @HubName, @ServerName, @Pending, NOW(), @LinkKey) ON DUPLICATE KEY UPDATE HubName = VALUES(HubName), " +
            "LinkKey = IF(ApprovalStatus = @Unlinked, VALUES(LinkKey), LinkKey), LinkRequestDate = IF(ApprovalStatus = @Unlinked, NOW(), LinkRequestDate), " +
            "ApprovalStatus = IF(ApprovalStatus = @Unlinked, @Pending, ApprovalStatus)",
            DB.Instance.NewDBParameter("@HubId", linkingRequest.HubId.ToString()), DB.Instance.NewDBParameter("@HubName", linkingRequest.HubName ?? linkingRequest.HubId.ToString()),
            DB.Instance.NewDBParameter("@ServerName", ThisServer), DB.Instance.NewDBParameter("@LinkKey", linkingRequest.LinkKey),
            DB.Instance.NewDBParameter("@Pending", (int)LinkStatus.ApprovalReq), DB.Instance.NewDBParameter("@Unlinked", (int)LinkStatus.Unlinked));
        Logger.LogSection(LogSection.NetworkSync, LogLevel.Info, $"Link request of hub {linkingRequest.HubName} ({linkingRequest.HubId}) received.");
        return Task.CompletedTask;
    }

    /// <summary>The hub's link state; a hub this server does not know is unlinked.</summary>
    public Task<dynamic> LinkStatusRequest(LinkStatusRequest linkStatusRequest)
    {
        var link = GetHubLink(linkStatusRequest.HubId);
        return Task.FromResult<dynamic>(new LinkStatusResponse { HubId = linkStatusRequest.HubId, LinkStatus = link?.ApprovalStatus ?? LinkStatus.Unlinked, ServerName = ThisServer });
    }

    public Task<dynamic> EncryptResponse(object linkStatusResponse)
    {
        var response = (LinkStatusResponse)linkStatusResponse;
        var link = GetHubLink(response.HubId) ?? throw new InvalidOperationException($"Hub {response.HubId} is not linked.");
        return Task.FromResult<dynamic>(Seal(link.LinkKey, JsonSerializer.Serialize(response)));
    }

    /// <summary>The hub's own state (name, version, ...) sealed with its link key: a linked hub's name is kept, the state logged.</summary>
    public void ProcessOtHubStatus(DataPackage otHubStatusPackage)
    {
        var link = GetHubLink(otHubStatusPackage.HubId);
        if (link == null || link.ApprovalStatus != LinkStatus.Linked) throw new InvalidOperationException($"Hub {otHubStatusPackage.HubId} is not linked.");
        using var status = JsonDocument.Parse(Open(link.LinkKey, otHubStatusPackage.EncryptedPacket.EncryptedData));
        if (status.RootElement.TryGetProperty("HubName", out var name) && name.ValueKind == JsonValueKind.String)
            DB.Instance.ExecuteNonQuery("UPDATE tsysHubLinks SET HubName = @HubName WHERE HubId = @HubId",
                DB.Instance.NewDBParameter("@HubName", name.GetString()), DB.Instance.NewDBParameter("@HubId", link.HubId.ToString()));
        Logger.LogSection(LogSection.NetworkSync, LogLevel.Info, $"Status of hub {link.HubId}: {status.RootElement.GetRawText()}");
    }

    public void UnlinkRequest(object hubId)
    {
        if (DB.Instance.ExecuteNonQuery("UPDATE tsysHubLinks SET ApprovalStatus = @Unlinked WHERE HubId = @HubId",
                DB.Instance.NewDBParameter("@Unlinked", (int)LinkStatus.Unlinked), DB.Instance.NewDBParameter("@HubId", hubId.ToString())) == 0)
            throw new InvalidOperationException($"Hub {hubId} has no link to this server.");
        Logger.LogSection(LogSection.NetworkSync, LogLevel.Info, $"Hub {hubId} unlinked.");
    }

    public void UpdateLastSync(object hubId) =>
        DB.Instance.ExecuteNonQuery("UPDATE tsysHubLinks SET LastSynced = NOW() WHERE HubId = @HubId", DB.Instance.NewDBParameter("@HubId", hubId.ToString()));

    private static byte[] Key(string linkKey) => SHA256.HashData(Encoding.UTF8.GetBytes(linkKey));

    internal static string Seal(string linkKey, string text)
    {
        var plain = Encoding.UTF8.GetBytes(text);
        var sealedData = new byte[12 + plain.Length + 16];
        RandomNumberGenerator.Fill(sealedData.AsSpan(0, 12));
        using var aes = new AesGcm(Key(linkKey), 16);
        aes.Encrypt(sealedData.AsSpan(0, 12), plain, sealedData.AsSpan(12, plain.Length), sealedData.AsSpan(12 + plain.Length));
        return Convert.ToBase64String(sealedData);
    }

    internal static string Open(string linkKey, string sealedText)
    {
        var data = Convert.FromBase64String(sealedText);
        if (data.Length < 28) throw new CryptographicException("The packet is too short.");
        var plain = new byte[data.Length - 28];
        using var aes = new AesGcm(Key(linkKey), 16);
        aes.Decrypt(data.AsSpan(0, 12), data.AsSpan(12, plain.Length), data.AsSpan(data.Length - 16), plain);
        return Encoding.UTF8.GetString(plain);
    }
}
