/*
 * Where a scan target configuration came from: cloud, local or imported.
 */
namespace Miletra.Discovery.Model.Scan
{
    public enum ScanTargetConfigurationSource
    {
        Cloud = 0, 
        Local = 1,
        Imported = 2
    }
}
