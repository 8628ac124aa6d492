using System.Buffers.Binary;
using System.Net.NetworkInformation;
using Miletra.FluentResults;
using Miletra.Protocols.OT.Common.NetworkProtocols;

/// <summary>Order number and firmware from SZL 0x0011.</summary>
internal sealed class PartInfoSource(IOtNetworkProtocolClientFactory factory) : IPartInfoSource
{
    public async Task<Result<DeviceNameInfo>> GetPartInfoAsync(CancellationToken cancellationToken)
    {
        var szl = await S7Requests.ReadSzlAsync(factory, 0x0011, 0x0000, cancellationToken);
        return szl.IsFailed ? szl.ToResult<DeviceNameInfo>() : S7Requests.ToPartInfo(szl.Value.Records, szl.Value.RecordLength);
    }
}

/// <summary>Component identification from SZL 0x001C.</summary>
internal sealed class RawInfoProvider(IOtNetworkProtocolClientFactory factory) : IRawInfoProvider
{
    public async Task<Result<DeviceIdentity>> GetRawInfoAsync(CancellationToken cancellationToken)
    {
        var szl = await S7Requests.ReadSzlAsync(factory, 0x001C, 0x0000, cancellationToken);
        return szl.IsFailed ? szl.ToResult<DeviceIdentity>() : DeviceIdentity.FromRecords(szl.Value.Records, szl.Value.RecordLength);
    }
}

/// <summary>MAC address from SZL 0x0037.</summary>
internal sealed class MacAddressProvider(IOtNetworkProtocolClientFactory factory) : IMacAddressProvider
{
    public async Task<Result<PhysicalAddress>> GetMacAddressAsync(CancellationToken cancellationToken)
    {
        var szl = await S7Requests.ReadSzlAsync(factory, 0x0037, 0x0000, cancellationToken);
        if (szl.IsFailed)
            return szl.ToResult<PhysicalAddress>();
        var mac = S7Requests.ToMacAddress(szl.Value.Records, szl.Value.RecordLength);
        return mac is null ? Result.Fail("SZL 0x0037 carries no MAC address") : mac;
    }
}

/// <summary>Valid protection level of the CPU (SZL 0x0232 index 4, sch_rel); level 3 (read protection) stops the rack scan.</summary>
internal sealed class ProtectionLevelReader(IOtNetworkProtocolClientFactory factory) : IShortValueReader
{
    public async Task<Result<short>> ReadShortValueAsync(CancellationToken cancellationToken)
    {
        var szl = await S7Requests.ReadSzlAsync(factory, 0x0232, 0x0004, cancellationToken);
        if (szl.IsFailed)
            return szl.ToResult<short>();
        return szl.Value.Records.Length < 8 ? Result.Fail("SZL 0x0232 carries no protection level")
            : BinaryPrimitives.ReadInt16BigEndian(szl.Value.Records.AsSpan(6));
    }
}

/// <summary>Numbers of the system data blocks (the rack configuration lives in SDB 1000-1999).</summary>
internal sealed class SdbListReader(IOtNetworkProtocolClientFactory factory) : IIntListReader
{
    public Task<Result<List<int>>> ReadIntListAsync(CancellationToken cancellationToken) => S7Requests.ListSdbsAsync(factory, cancellationToken);
}
