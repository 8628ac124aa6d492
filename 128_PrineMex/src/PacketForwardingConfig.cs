/*
 * Exposes packet-forwarding settings for the scan. Three flags are read live from this server's
 * entry in the scan config, and the UDP tunnel port is read once from configuration at
 * construction. A missing port setting gives the default, while an unusable one logs a warning and
 * falls back to it.
 */
using Miletra.PassiveScanning;
using PrineMex.BL;
using PrineMex.Logging;
using PrineMex.Utilities;

internal sealed class PacketForwardingConfig : IPacketForwardingSettings
{
    private const string UdpTunnelPortSettingName = "PacketForwardingUdpTunnelPort";

    private const ushort DefaultUdpTunnelPort = 7932;

    private const int MinUdpTunnelPort = 1024;

    private const ushort MaxUdpTunnelPort = 65535;

    private readonly IScanConfig _scanConfig;

    private readonly ushort _udpTunnelPort;

    public PacketForwardingConfig(IScanConfig scanConfig)
    {
        _scanConfig = scanConfig;
        // The port is read only here, so a later configuration change has no effect on this
        // instance.
        _udpTunnelPort = ReadUdpTunnelPort();
    }

    /// <summary>
    /// Each flag is false when the server cache or this server's entry is null.
    /// </summary>
    public bool IsDhcpRelayEnabled => _scanConfig.TsysAsServersCache?.ThisServer?.SupportDhcpRelay == true;

    public bool IsErspanEnabled => _scanConfig.TsysAsServersCache?.ThisServer?.SupportErspan == true;

    public bool IsUdpTunnelEnabled => _scanConfig.TsysAsServersCache?.ThisServer?.SupportUdpTunnel == true;

    public ushort UdpTunnelPort => _udpTunnelPort;

    private static ushort ReadUdpTunnelPort()
    {
        var overrideValue = ConfigurationReader.GetStringSetting(UdpTunnelPortSettingName);
        if (overrideValue == null)
            return DefaultUdpTunnelPort;

        // Values outside 1024 to 65535 are rejected. For example, "80" parses but is below 1024
        // and "70000" is above the range, so both fall back to 7932, as does unparsable text.
        if (int.TryParse(overrideValue, out var parsed) && parsed >= MinUdpTunnelPort && parsed <= MaxUdpTunnelPort)
        {
            Logger.LogSection(LogSection.ASSET_SCANNING, LogLevel.INFO,
                $"{UdpTunnelPortSettingName} is set: HP ERM mirror traffic is recognised on UDP port " +
                $"{parsed} instead of {DefaultUdpTunnelPort}.");
            return (ushort)parsed;
        }

        Logger.Warn(
            $"{UdpTunnelPortSettingName} '{overrideValue}' is not a usable port " +
            $"({MinUdpTunnelPort}-{MaxUdpTunnelPort}); HP ERM mirror traffic is recognised on UDP port " +
            $"{DefaultUdpTunnelPort}.");
        return DefaultUdpTunnelPort;
    }
}
