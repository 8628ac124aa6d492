// Missing product code (Miletra.Discovery.Common.Files): the version of an installed program, from its executable's
// version resource or (macOS) from its service's plist.
using System.Diagnostics;
using Miletra.Discovery.Common.Plist;
using NuGet.Versioning;

namespace Miletra.Discovery.Common.Files;

public interface IFileVersionInfoProvider
{
    /// <summary>null when the file has no readable version.</summary>
    SemanticVersion GetFileVersion(string path);

    SemanticVersion GetFileVersionFromPlist(string serviceName);
}

public class FileVersionInfoProvider(IPlistHelper plistHelper) : IFileVersionInfoProvider
{
    /// <summary>The plist key that holds a macOS service's version.</summary>
    public const string VersionKey = "CFBundleShortVersionString";

    public SemanticVersion GetFileVersion(string path)
    {
        if (!File.Exists(path)) return null;
        var info = FileVersionInfo.GetVersionInfo(path);
        return Parse(info.ProductVersion) ?? Parse(info.FileVersion);
    }

    public SemanticVersion GetFileVersionFromPlist(string serviceName) => Parse(plistHelper.GetStringValueForKey(serviceName, VersionKey));

    private static SemanticVersion Parse(string version) =>
        SemanticVersion.TryParse(version ?? "", out var semantic) ? semantic
        : Version.TryParse(version ?? "", out var plain) ? new SemanticVersion(plain.Major, plain.Minor, Math.Max(plain.Build, 0))
        : null;
}
