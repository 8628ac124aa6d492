/*
 * Lists installation modes; None is -1, so the default value 0 is Classic rather than None.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum InstallationMode
{
    None = -1,
    Classic = 0,
    Dual = 1,
    CloudNative = 2,
    CloudFirst = 3,
}
