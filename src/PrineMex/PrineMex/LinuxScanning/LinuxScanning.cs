// 128's Linux scanning entry (missing): DiContainer registers it as ILinuxScanning; no member of it is called.
namespace PrineMex.LinuxScanning;

public class LinuxScanning : Miletra.PassiveScanning.Domain.Parsers.ILinuxScanning
{
}
