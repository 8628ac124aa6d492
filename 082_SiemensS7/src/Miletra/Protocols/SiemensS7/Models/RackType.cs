/*
 * Lists rack kinds; Backplane is the only member and so the default value.
 */
namespace Miletra.Protocols.SiemensS7.Models;

public enum RackType
{
    Backplane,
}
