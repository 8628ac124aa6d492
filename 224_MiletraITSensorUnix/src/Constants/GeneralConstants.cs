/*
 * A single shared placeholder text, so every use spells "Unknown" the same way.
 */
namespace Miletra.IT.Sensor.Unix.Constants;

public static class GeneralConstants
{
	public const string Unknown = "Unknown";
}
