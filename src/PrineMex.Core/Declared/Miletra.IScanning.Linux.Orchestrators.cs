// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.IScanning.Linux.Orchestrators;

public partial class LinuxSectionInfo
{
}

