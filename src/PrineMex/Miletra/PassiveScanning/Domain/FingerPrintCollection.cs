namespace Miletra.PassiveScanning.Domain;

/// <summary>What an IP scan captured of the device per protocol; ProcessAsset stores each for the device's fingerprint.</summary>
public partial class FingerPrintCollection
{
    public void AddOrUpdate(object vmwareEsxi, string arg1) => (FingerPrints ??= [])[(CaptureProtocol)vmwareEsxi] = arg1;
}
