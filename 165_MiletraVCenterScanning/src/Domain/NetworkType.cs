/*
 * Kinds of network device. The values start at 1, so the default value 0 matches no member.
 */
namespace Miletra.VCenterScanning.Domain;

public enum NetworkType
{
    Physical = 1,
    Virtual = 2,
    Console = 3
}
