/*
 * Declares empty sealed records whose only content is their distinct type; having no members, any
 * two instances of the same record compare equal under record value equality.
 */
namespace Miletra.Logging.LogSections;

public sealed record Fins;
public sealed record HartIp;
public sealed record Iec61850;
public sealed record Knx;
public sealed record Lantronix;
public sealed record Melsec;
public sealed record Moxa;
public sealed record OPCUA;
public sealed record Pcom;
public sealed record PCWorx;
public sealed record ProConOs;
public sealed record Profinet;
public sealed record RedLion;
public sealed record Rotronic;
public sealed record SiemensS7;
public sealed record Sopas;
public sealed record TwinCAT;
public sealed record VertX;
/// <summary>
/// Being sealed, none of these records can be derived from.
/// </summary>
public sealed record Modbus;
