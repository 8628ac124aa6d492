/*
 * API versions in ascending order, so numeric comparisons follow version order.
 */
namespace Miletra.VCenterScanning.Vim;

public enum VimVersion
{
    Vim25,
    Vim40,
    Vim41,
    Vim50,
    Vim51,
    Vim55,
    Vim60,
    Vim65,
    Vim67,
    Vim70,
    Vim80
}
