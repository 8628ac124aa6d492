namespace Miletra.Logging.LogSections;

/// <summary>Log category of the SMB, NetBIOS and EPM clients (066 and 128 log under it; absent from 006 as shipped).</summary>
public sealed record SMB();
