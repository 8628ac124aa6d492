/*
 * Supplies the default device-probe settings for the protocol named "arp": a 2500 ms timeout with
 * one retry.
 */
using Miletra.Protocols.Abstractions.Interfaces;
using Miletra.Protocols.Abstractions.Models;

namespace Miletra.Protocols.Arp;

public record ArpSettings : IDefaultSettings
{
    private static readonly IDefaultSettings _instance = new ArpSettings();

    public static IDefaultSettings Default => _instance;

    /// <summary>
    /// Record copy constructor; it carries over the original's ScannerSettings, which has no
    /// setter.
    /// </summary>
    protected ArpSettings(ArpSettings original) => ScannerSettings = original.ScannerSettings;

    public ArpSettings()
    {
    }

    public string Protocol => "arp";
    public ScannerSettings ScannerSettings { get; } = new()
    {
        Timeout = TimeSpan.FromMilliseconds(2500),
        Retry = 1,
    };
}
