/*
 * Entity for one subcomponent of an update version, linked by AutoUpdateVersionId and the
 * AutoUpdateVersion navigation, and carrying its file's URL, name, hash and size.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public class AutoUpdateSubcomponent
{
    public const string AutoUpdateComponentName = "autoupdate";
    public const string SelfUpdateComponentName = "selfupdate";

    public int AutoUpdateSubcomponentId { get; set; }

    public int AutoUpdateVersionId { get; set; }

    public required string Name { get; set; }

    public required string Version { get; set; }

    public required string Component { get; set; }

    public required string Hash { get; set; }

    public required string Url { get; set; }

    public required string FileName { get; set; }

    /// <summary>
    /// As an int, this caps the size at int.MaxValue bytes, about 2 GiB.
    /// </summary>
    public required int FileSizeInBytes { get; set; }

    public AutoUpdateVersion? AutoUpdateVersion { get; set; }
}
