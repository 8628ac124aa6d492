namespace Miletra.Heijden.Dns.Enums;

/// <summary>Resource record types (RFC 1035, 3596, 2782).</summary>
public enum Type : ushort
{
    A = 1,
    NS = 2,
    CNAME = 5,
    SOA = 6,
    PTR = 12,
    HINFO = 13,
    MX = 15,
    TXT = 16,
    AAAA = 28,
    SRV = 33,
    NSEC = 47,
}

/// <summary>Question types: the record types and the query-only ones.</summary>
public enum QType : ushort
{
    A = 1,
    NS = 2,
    CNAME = 5,
    SOA = 6,
    PTR = 12,
    HINFO = 13,
    MX = 15,
    TXT = 16,
    AAAA = 28,
    SRV = 33,
    NSEC = 47,
    ANY = 255,
}

public enum QClass : ushort
{
    IN = 1,
    ANY = 255,
}
