/*
 * Key labels used to read file attributes from command output; each ends in a colon, which
 * FindValue trims before it builds its pattern.
 */
namespace Miletra.IT.Sensor.Unix.Constants;

public static class FileInfoConstants
{
	public const string Owner = "Owner:";
	public const string Type = "Type:";
	public const string Size = "Size:";
	public const string LastModified = "LastModified:";
	public const string LastAccessed = "LastAccessed:";
}
