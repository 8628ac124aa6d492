/*
 * Holds one MAC address string as a plain settable domain value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class AssetMacAddress {
    public string Mac { get; set; }
}
