// Stand-in for a Siemens S7 PLC on 127.0.0.1 (port a setting, 102 by default): answers ISO-on-TCP (TPKT/COTP)
// connection requests per rack/slot, S7 setup communication, SZL reads (0x0011, 0x001C, 0x0037, 0x0232),
// the block list of system data blocks and their upload, from the data the test gives it.
using System.Buffers.Binary;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace Miletra.Stubs.S7Plc;

public sealed class S7PlcServer : IAsyncDisposable
{
    private readonly S7PlcData _data;
    private readonly TcpListener _listener;
    private readonly CancellationTokenSource _stop = new();
    private readonly Task _acceptLoop;

    public S7PlcServer(S7PlcData data, int port = 102)
    {
        _data = data;
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        _acceptLoop = AcceptAsync();
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    /// <summary>Every frame the stub sent, in order (the S7 side of a capture).</summary>
    public List<byte[]> SentFrames { get; } = new();

    private async Task AcceptAsync()
    {
        try
        {
            while (true)
            {
                var client = await _listener.AcceptTcpClientAsync(_stop.Token);
                _ = ServeAsync(client);
            }
        }
        catch (Exception) when (_stop.IsCancellationRequested)
        {
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        using (client)
        {
            var stream = client.GetStream();
            var session = new Session();
            try
            {
                byte[] header = new byte[4];
                while (true)
                {
                    await stream.ReadExactlyAsync(header, _stop.Token);
                    int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
                    if (header[0] != 3 || length < 7)
                        return;
                    byte[] frame = new byte[length];
                    header.CopyTo(frame, 0);
                    await stream.ReadExactlyAsync(frame.AsMemory(4), _stop.Token);

                    byte[]? reply = Answer(frame, session, out bool close);
                    if (reply != null)
                    {
                        lock (SentFrames)
                            SentFrames.Add(reply);
                        await stream.WriteAsync(reply, _stop.Token);
                    }
                    if (close)
                        return;
                }
            }
            catch (Exception) when (_stop.IsCancellationRequested)
            {
            }
            catch (EndOfStreamException)
            {
            }
            catch (IOException)
            {
            }
        }
    }

    private sealed class Session
    {
        public S7Module? Module;
        public byte[]? Upload;
        public int UploadOffset;
    }

    private byte[]? Answer(byte[] frame, Session session, out bool close)
    {
        close = false;
        byte pduType = frame[5];
        if (pduType == 0xE0)
        {
            if (_data.CotpReply != null)
                return Convert.FromHexString(_data.CotpReply);
            byte slot = CalledSlot(frame);
            if (!_data.Modules.TryGetValue(slot, out session.Module))
            {
                close = true;
                return [0x03, 0x00, 0x00, 0x0B, 0x06, 0x80, 0x00, 0x01, 0x00, 0x01, 0x00];
            }

            return [0x03, 0x00, 0x00, 0x16, 0x11, 0xD0, 0x00, 0x01, 0x00, 0x01, 0x00, 0xC0, 0x01, 0x0A, 0xC1, 0x02, 0x01, 0x00, 0xC2, 0x02, 0x01, slot];
        }

        if (pduType != 0xF0 || frame.Length < 17 || frame[7] != 0x32 || session.Module == null)
        {
            close = true;
            return null;
        }

        var module = session.Module;
        ushort pduRef = BinaryPrimitives.ReadUInt16BigEndian(frame.AsSpan(11));
        if (frame[8] == 0x01)
        {
            switch (frame[17])
            {
                case 0xF0:
                    return _data.SetupReply != null ? Convert.FromHexString(_data.SetupReply)
                        : AckData(pduRef, [0xF0, 0x00, 0x00, 0x01, 0x00, 0x01, 0x01, 0xE0], []);
                case 0x1D:
                    // file name "_0B" + 5 digits + "A": upload of a system data block
                    string name = Encoding.ASCII.GetString(frame, 26, Math.Min(frame[25], frame.Length - 26));
                    if (name.Length == 9 && name.StartsWith("_0B") && int.TryParse(name.AsSpan(3, 5), out int number)
                        && module.Sdbs.TryGetValue(number, out string? content))
                    {
                        session.Upload = Encoding.ASCII.GetBytes(content);
                        session.UploadOffset = 0;
                        return AckData(pduRef, [0x1D, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x07], []);
                    }
                    return ErrorAck(pduRef, 0xD2, 0x09);
                case 0x1E when session.Upload != null:
                    int chunk = Math.Min(_data.UploadChunk, session.Upload.Length - session.UploadOffset);
                    byte[] data = new byte[4 + chunk];
                    BinaryPrimitives.WriteUInt16BigEndian(data, (ushort)(chunk + 2));
                    data[3] = 0xFB;
                    session.Upload.AsSpan(session.UploadOffset, chunk).CopyTo(data.AsSpan(4));
                    session.UploadOffset += chunk;
                    bool more = session.UploadOffset < session.Upload.Length;
                    return AckData(pduRef, [0x1E, (byte)(more ? 1 : 0)], data);
                case 0x1F:
                    session.Upload = null;
                    return AckData(pduRef, [0x1F], []);
                default:
                    return ErrorAck(pduRef, 0xD2, 0x01);
            }
        }

        if (frame[8] == 0x07 && frame.Length >= 29)
        {
            byte group = frame[22], subfunction = frame[23], sequence = frame[24];
            if (group == 0x44 && subfunction == 0x01 && frame.Length >= 33)
            {
                ushort id = BinaryPrimitives.ReadUInt16BigEndian(frame.AsSpan(29));
                ushort index = BinaryPrimitives.ReadUInt16BigEndian(frame.AsSpan(31));
                var (recordLength, records) = Szl(module, id, index);
                if (records.Count == 0)
                    return UserData(pduRef, 0x84, subfunction, sequence, [0x0A, 0x00, 0x00, 0x00]);
                byte[] szl = new byte[8 + recordLength * records.Count];
                BinaryPrimitives.WriteUInt16BigEndian(szl, id);
                BinaryPrimitives.WriteUInt16BigEndian(szl.AsSpan(2), index);
                BinaryPrimitives.WriteUInt16BigEndian(szl.AsSpan(4), (ushort)recordLength);
                BinaryPrimitives.WriteUInt16BigEndian(szl.AsSpan(6), (ushort)records.Count);
                for (int i = 0; i < records.Count; i++)
                    records[i].CopyTo(szl, 8 + i * recordLength);
                return UserData(pduRef, 0x84, subfunction, sequence, [0xFF, 0x09, .. BigEndian((ushort)szl.Length), .. szl]);
            }

            if (group == 0x43 && subfunction == 0x02 && frame.Length >= 31 && frame[29] == '0' && frame[30] == 'B')
            {
                var items = module.Sdbs.Keys.Order().SelectMany(n => (byte[])[.. BigEndian((ushort)n), 0x22, 0x05]).ToArray();
                return UserData(pduRef, 0x83, subfunction, sequence, [0xFF, 0x09, .. BigEndian((ushort)items.Length), .. items]);
            }
        }

        return ErrorAck(pduRef, 0xD2, 0x01);
    }

    private static byte CalledSlot(byte[] frame)
    {
        for (int i = 11; i + 2 < frame.Length; i += 2 + frame[i + 1])
        {
            if (frame[i] == 0xC2 && frame[i + 1] == 2)
                return frame[i + 3];
        }
        return 0;
    }

    private static (int RecordLength, List<byte[]> Records) Szl(S7Module module, ushort id, ushort index)
    {
        var records = new List<byte[]>();
        switch (id)
        {
            case 0x0011:
                if (module.OrderNumber != null)
                    records.Add(ModuleIdentification(1, module.OrderNumber, 0, 1));
                if (module.Firmware != null)
                {
                    var parts = module.Firmware.TrimStart('V').Split('.').Select(byte.Parse).ToArray();
                    records.Add(ModuleIdentification(7, "", (ushort)('V' << 8 | parts[0]), (ushort)(parts[1] << 8 | parts[2])));
                }
                return (28, records);
            case 0x001C:
                foreach (var (key, text) in module.Identification.OrderBy(e => e.Key))
                {
                    byte[] record = new byte[34];
                    BinaryPrimitives.WriteUInt16BigEndian(record, key);
                    Encoding.ASCII.GetBytes(text.Length > 32 ? text[..32] : text).CopyTo(record, 2);
                    records.Add(record);
                }
                return (34, records);
            case 0x0037 when module.Mac != null:
                byte[] ethernet = new byte[48];
                IPAddress.Loopback.GetAddressBytes().CopyTo(ethernet, 2);
                PhysicalAddress.Parse(module.Mac).GetAddressBytes().CopyTo(ethernet, 14);
                records.Add(ethernet);
                return (48, records);
            case 0x0232 when index == 0x0004:
                byte[] protection = new byte[20];
                BinaryPrimitives.WriteUInt16BigEndian(protection, 0x0004);
                BinaryPrimitives.WriteInt16BigEndian(protection.AsSpan(2), module.ProtectionLevel);
                BinaryPrimitives.WriteInt16BigEndian(protection.AsSpan(4), module.ProtectionLevel);
                BinaryPrimitives.WriteInt16BigEndian(protection.AsSpan(6), module.ProtectionLevel);
                records.Add(protection);
                return (20, records);
            default:
                return (0, records);
        }
    }

    private static byte[] ModuleIdentification(ushort index, string orderNumber, ushort ausbg, ushort ausbe)
    {
        byte[] record = new byte[28];
        BinaryPrimitives.WriteUInt16BigEndian(record, index);
        Encoding.ASCII.GetBytes(orderNumber.PadRight(20)[..20]).CopyTo(record, 2);
        BinaryPrimitives.WriteUInt16BigEndian(record.AsSpan(24), ausbg);
        BinaryPrimitives.WriteUInt16BigEndian(record.AsSpan(26), ausbe);
        return record;
    }

    private static byte[] BigEndian(ushort value) => [(byte)(value >> 8), (byte)value];

    private static byte[] Frame(byte[] s7) => [0x03, 0x00, .. BigEndian((ushort)(7 + s7.Length)), 0x02, 0xF0, 0x80, .. s7];

    private static byte[] AckData(ushort pduRef, byte[] parameter, byte[] data) =>
        Frame([0x32, 0x03, 0x00, 0x00, .. BigEndian(pduRef), .. BigEndian((ushort)parameter.Length), .. BigEndian((ushort)data.Length), 0x00, 0x00, .. parameter, .. data]);

    private static byte[] ErrorAck(ushort pduRef, byte errorClass, byte errorCode) =>
        Frame([0x32, 0x03, 0x00, 0x00, .. BigEndian(pduRef), 0x00, 0x00, 0x00, 0x00, errorClass, errorCode]);

    private static byte[] UserData(ushort pduRef, byte typeAndGroup, byte subfunction, byte sequence, byte[] data) =>
        Frame([0x32, 0x07, 0x00, 0x00, .. BigEndian(pduRef), 0x00, 0x0C, .. BigEndian((ushort)data.Length),
            0x00, 0x01, 0x12, 0x08, 0x12, typeAndGroup, subfunction, sequence, 0x00, 0x00, 0x00, 0x00, .. data]);

    public async ValueTask DisposeAsync()
    {
        _stop.Cancel();
        _listener.Stop();
        await _acceptLoop;
    }
}
