using System.Buffers.Binary;

// Missing own code of 066's SmbEpmClient: the DCE/RPC packets of its endpoint-mapper (EPM, TCP 135) exchange. A bind to
// the EPM interface (e1af8308-5d1f-11c9-91a4-08002b14a0fa v3.0, NDR transfer syntax) and ept_lookup requests (opnum 2)
// for one interface id, one entry per call, continued with the context handle of the previous answer.

internal static class EpmPacketFactory
{
    private static readonly Guid EpmInterface = new("e1af8308-5d1f-11c9-91a4-08002b14a0fa");
    private static readonly Guid NdrTransferSyntax = new("8a885d04-1ceb-11c9-9fe8-08002b104860");
    private const byte PtypeRequest = 0, PtypeBind = 11;
    private const ushort OpnumLookup = 2;
    private const uint InquiryMatchByInterface = 1, VersionsAll = 1;

    public static byte[] CreateBindRequest(int callId)
    {
        var pdu = new byte[72];
        WriteHeader(pdu, PtypeBind, callId);
        BinaryPrimitives.WriteUInt16LittleEndian(pdu.AsSpan(16), 4280); // max_xmit_frag
        BinaryPrimitives.WriteUInt16LittleEndian(pdu.AsSpan(18), 4280); // max_recv_frag
        pdu[24] = 1;                                                    // one presentation context
        pdu[30] = 1;                                                    // context 0, one transfer syntax
        EpmInterface.TryWriteBytes(pdu.AsSpan(32));
        BinaryPrimitives.WriteUInt16LittleEndian(pdu.AsSpan(48), 3);    // interface version 3.0
        NdrTransferSyntax.TryWriteBytes(pdu.AsSpan(52));
        BinaryPrimitives.WriteUInt32LittleEndian(pdu.AsSpan(68), 2);    // NDR version 2
        return pdu;
    }

    public static byte[] CreateLookupRequest(int callId, Guid interfaceId, byte[]? contextHandle)
    {
        var pdu = new byte[24 + 60];
        WriteHeader(pdu, PtypeRequest, callId);
        Span<byte> stub = pdu.AsSpan(24);
        BinaryPrimitives.WriteUInt32LittleEndian(pdu.AsSpan(16), (uint)stub.Length); // alloc_hint
        BinaryPrimitives.WriteUInt16LittleEndian(pdu.AsSpan(22), OpnumLookup);
        BinaryPrimitives.WriteUInt32LittleEndian(stub, InquiryMatchByInterface);
        // object: null pointer (stub[4..8] stays 0); interface id: pointer, uuid, version 0.0
        BinaryPrimitives.WriteUInt32LittleEndian(stub[8..], 2);
        interfaceId.TryWriteBytes(stub[12..]);
        BinaryPrimitives.WriteUInt32LittleEndian(stub[32..], VersionsAll);
        contextHandle?.AsSpan(0, Math.Min(20, contextHandle.Length)).CopyTo(stub[36..]);
        BinaryPrimitives.WriteUInt32LittleEndian(stub[56..], 1);         // max_ents
        return pdu;
    }

    private static void WriteHeader(byte[] pdu, byte ptype, int callId)
    {
        pdu[0] = 5;                 // version 5.0
        pdu[2] = ptype;
        pdu[3] = 0x03;              // first and last fragment
        pdu[4] = 0x10;              // little-endian, ASCII, IEEE
        BinaryPrimitives.WriteUInt16LittleEndian(pdu.AsSpan(8), (ushort)pdu.Length);
        BinaryPrimitives.WriteInt32LittleEndian(pdu.AsSpan(12), callId);
    }
}

/// <summary>An ept_lookup response: context handle, at most one entry (its tower's interface id), status.</summary>
internal sealed class EpmResponse
{
    private const int StubOffset = 24;
    private readonly byte[] _pdu;

    public EpmResponse(ReadOnlySpan<byte> pdu) => _pdu = pdu.ToArray();

    public bool IsValid() => _pdu.Length >= StubOffset + 28 && _pdu[0] == 5 && _pdu[2] == 2
                             && BinaryPrimitives.ReadUInt16LittleEndian(_pdu.AsSpan(8)) <= _pdu.Length;

    public byte[] ContextHandle => _pdu.AsSpan(StubOffset, 20).ToArray();

    public uint GetStatus()
    {
        int end = BinaryPrimitives.ReadUInt16LittleEndian(_pdu.AsSpan(8));
        return BinaryPrimitives.ReadUInt32LittleEndian(_pdu.AsSpan(end - 4));
    }

    /// <summary>Interface id of the first entry's tower (floor 1), or Guid.Empty when the answer holds none.</summary>
    public Guid GetInterfaceUuid()
    {
        ReadOnlySpan<byte> stub = _pdu.AsSpan(StubOffset, BinaryPrimitives.ReadUInt16LittleEndian(_pdu.AsSpan(8)) - StubOffset);
        try
        {
            if (BinaryPrimitives.ReadUInt32LittleEndian(stub[20..]) == 0)
                return Guid.Empty;
            int offset = 24 + 12 + 16;                                              // array header, object uuid
            bool hasTower = BinaryPrimitives.ReadUInt32LittleEndian(stub[offset..]) != 0;
            offset += 4 + 4;                                                        // tower pointer, annotation offset
            int annotationLength = (int)BinaryPrimitives.ReadUInt32LittleEndian(stub[offset..]);
            offset = Align4(offset + 4 + annotationLength);
            if (!hasTower)
                return Guid.Empty;
            offset += 4 + 4;                                                        // conformance, tower_length
            ReadOnlySpan<byte> tower = stub[offset..];
            return tower[4] == 0x0D ? new Guid(tower.Slice(5, 16)) : Guid.Empty;   // floor 1: UUID protocol id
        }
        catch (ArgumentOutOfRangeException)
        {
            return Guid.Empty;
        }
    }

    private static int Align4(int value) => (value + 3) & ~3;
}
