/*
 * Distinguishes relative from absolute paths; Relative is the default value 0.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public enum PathType
{
    Relative,
    Absolute
}
