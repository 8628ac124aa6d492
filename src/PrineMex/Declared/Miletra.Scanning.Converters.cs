// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace Miletra.Scanning.Converters;

public partial class MacScanningConverter
{
    public MacScanningConverter() { }
}
