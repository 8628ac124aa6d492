/*
 * Holds the UID_MIN and UID_MAX key names as text for lookups by key name.
 */
namespace Miletra.IT.Sensor.Unix.Constants;

public static class UserConstants
{
    public const string UidMin = "UID_MIN";
    public const string UidMax = "UID_MAX";
}
