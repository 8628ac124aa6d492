using System.Buffers.Binary;
using System.Net;
using System.Text;
using Miletra.Heijden.Dns.Enums;
using Miletra.Heijden.Dns.Records;
using Type = Miletra.Heijden.Dns.Enums.Type;

namespace Miletra.Heijden.Dns;

public sealed class Question(string name, QType qType, QClass qClass = QClass.IN)
{
    public string QName { get; } = name;
    public QType QType { get; } = qType;
    public QClass QClass { get; } = qClass;
    public override string ToString() => $"{QName} {QClass} {QType}";
}

/// <summary>A resource record of an answer, authority or additional section. Names end with a dot.</summary>
public sealed class RR
{
    public string Name { get; init; } = ".";
    public Type Type { get; init; }
    /// <summary>The class without mDNS's cache-flush bit.</summary>
    public QClass Class { get; init; }
    public bool CacheFlush { get; init; }
    public uint TTL { get; init; }
    public Record Record { get; init; } = new RecordUnknown([]);
    public override string ToString() => $"{Name} {TTL} {Class} {Type} {Record}";
}

/// <summary>A query message: header (random id, recursion desired) and its questions.</summary>
public sealed class Request
{
    private readonly List<Question> _questions = [];

    public ushort Id { get; set; } = (ushort)Random.Shared.Next(1, ushort.MaxValue);
    public bool RecursionDesired { get; set; } = true;
    public IReadOnlyList<Question> Questions => _questions;

    public void AddQuestion(Question question) => _questions.Add(question);

    public byte[] GetData()
    {
        var data = new List<byte>(512);
        Span<byte> header = stackalloc byte[12];
        BinaryPrimitives.WriteUInt16BigEndian(header, Id);
        header[2] = (byte)(RecursionDesired ? 0x01 : 0x00);
        BinaryPrimitives.WriteUInt16BigEndian(header[4..], (ushort)_questions.Count);
        data.AddRange(header.ToArray());
        foreach (var question in _questions)
        {
            DnsName.Write(data, question.QName);
            data.Add((byte)((ushort)question.QType >> 8));
            data.Add((byte)question.QType);
            data.Add((byte)((ushort)question.QClass >> 8));
            data.Add((byte)question.QClass);
        }
        return data.ToArray();
    }
}

/// <summary>A DNS message read from the wire, with the endpoint that sent it.</summary>
public sealed class Response
{
    public Response()
    {
        Server = new IPEndPoint(IPAddress.None, 0);
    }

    public Response(IPEndPoint server, byte[] data)
    {
        Server = server;
        MessageSize = data.Length;
        if (data.Length < 12)
            throw new ArgumentException("A DNS message is at least 12 bytes long.", nameof(data));
        Id = BinaryPrimitives.ReadUInt16BigEndian(data);
        IsResponse = (data[2] & 0x80) != 0;
        ResponseCode = data[3] & 0x0F;
        int questions = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(4));
        int answers = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(6));
        int authorities = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(8));
        int additionals = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(10));

        int offset = 12;
        for (int i = 0; i < questions; i++)
        {
            string name = DnsName.Read(data, ref offset);
            var type = (QType)BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset));
            var @class = (QClass)(BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset + 2)) & 0x7FFF);
            offset += 4;
            Questions.Add(new Question(name, type, @class));
        }
        for (int i = 0; i < answers; i++)
            Answers.Add(ReadRecord(data, ref offset));
        for (int i = 0; i < authorities; i++)
            Authorities.Add(ReadRecord(data, ref offset));
        for (int i = 0; i < additionals; i++)
            Additionals.Add(ReadRecord(data, ref offset));
    }

    public IPEndPoint Server { get; }
    public ushort Id { get; }
    public bool IsResponse { get; }
    public int ResponseCode { get; }
    public int MessageSize { get; }
    /// <summary>Why no answer came, when none did (e.g. a timeout); empty otherwise.</summary>
    public string Error { get; init; } = string.Empty;
    public List<Question> Questions { get; } = [];
    public List<RR> Answers { get; } = [];
    public List<RR> Authorities { get; } = [];
    public List<RR> Additionals { get; } = [];

    private static RR ReadRecord(byte[] data, ref int offset)
    {
        string name = DnsName.Read(data, ref offset);
        var type = (Type)BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset));
        ushort rawClass = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset + 2));
        uint ttl = BinaryPrimitives.ReadUInt32BigEndian(data.AsSpan(offset + 4));
        int length = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset + 8));
        offset += 10;
        int start = offset;
        if (start + length > data.Length)
            throw new ArgumentException("A resource record runs past the end of the message.", nameof(data));
        Record record = type switch
        {
            Type.A when length == 4 => new RecordA(new IPAddress(data.AsSpan(start, 4))),
            Type.AAAA when length == 16 => new RecordAAAA(new IPAddress(data.AsSpan(start, 16))),
            Type.PTR => new RecordPTR(DnsName.Read(data, ref offset)),
            Type.SRV => ReadSrv(data, ref offset),
            Type.TXT => ReadTxt(data, start, length),
            _ => new RecordUnknown(data.AsSpan(start, length).ToArray()),
        };
        offset = start + length;
        var rr = new RR
        {
            Name = name,
            Type = type,
            Class = (QClass)(rawClass & 0x7FFF),
            CacheFlush = (rawClass & 0x8000) != 0,
            TTL = ttl,
            Record = record,
        };
        record.ResourceRecord = rr;
        return rr;
    }

    private static RecordSRV ReadSrv(byte[] data, ref int offset)
    {
        ushort priority = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset));
        ushort weight = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset + 2));
        ushort port = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(offset + 4));
        offset += 6;
        return new RecordSRV(priority, weight, port, DnsName.Read(data, ref offset));
    }

    private static RecordTXT ReadTxt(byte[] data, int start, int length)
    {
        var text = new List<string>();
        for (int i = start; i < start + length;)
        {
            int size = data[i];
            text.Add(Encoding.UTF8.GetString(data, i + 1, Math.Min(size, start + length - i - 1)));
            i += 1 + size;
        }
        return new RecordTXT(text);
    }
}

/// <summary>Domain names on the wire (RFC 1035 §3.1, §4.1.4): labels, and pointers when reading.</summary>
internal static class DnsName
{
    public static void Write(List<byte> data, string name)
    {
        foreach (string label in name.TrimEnd('.').Split('.', StringSplitOptions.RemoveEmptyEntries))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(label);
            data.Add((byte)bytes.Length);
            data.AddRange(bytes);
        }
        data.Add(0);
    }

    public static string Read(byte[] data, ref int offset)
    {
        var name = new StringBuilder();
        int position = offset;
        bool jumped = false;
        for (int hops = 0; hops < 128; hops++)
        {
            int length = data[position];
            if ((length & 0xC0) == 0xC0)
            {
                int pointer = (length & 0x3F) << 8 | data[position + 1];
                if (!jumped)
                    offset = position + 2;
                jumped = true;
                position = pointer;
                continue;
            }
            if (length == 0)
            {
                if (!jumped)
                    offset = position + 1;
                return name.Length == 0 ? "." : name.ToString();
            }
            name.Append(Encoding.UTF8.GetString(data, position + 1, length)).Append('.');
            position += 1 + length;
        }
        throw new ArgumentException("A name holds too many compression pointers.", nameof(data));
    }
}
