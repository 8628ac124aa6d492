/*
 * Holds the "urn:vim25" namespace name as a compile-time constant.
 */
namespace Miletra.VCenterScanning.Vim;

public static class Constants
{
    public const string ViServerTns = "urn:vim25";
}
