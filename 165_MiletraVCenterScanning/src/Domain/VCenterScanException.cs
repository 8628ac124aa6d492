/*
 * An exception for scan failures. Its factories prefix the message with the kind of failure, so
 * FailedToScan("timeout") gives "FailedToScan: timeout".
 */
using System.Diagnostics.CodeAnalysis;

namespace Miletra.VCenterScanning.Domain;

[Serializable]
[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class VCenterScanException : ApplicationException
{
    public VCenterScanException(string message) : base(message)
    {
    }

    public static VCenterScanException FailedToConnect(string exMessage) => 
        new($"FailedToConnect: {exMessage}");

    public static VCenterScanException FailedToScan(string exMessage) => 
        new($"FailedToScan: {exMessage}");
}
