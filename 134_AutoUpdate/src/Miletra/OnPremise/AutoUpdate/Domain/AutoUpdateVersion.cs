/*
 * Entity for one update version with its main download file and a list of subcomponents.
 * GetFileNames yields the main file name first, then the name of each subcomponent, and
 * AreAllFilesIn is true only when every such name is among the stored names.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace Miletra.OnPremise.AutoUpdate.Domain;

[DebuggerDisplay("{Version}")]
public class AutoUpdateVersion
{
    public int AutoUpdateVersionId { get; set; }

    public required string Version { get; init; }

    public required string VersionSortable { get; init; }

    public string Description { get; set; } = string.Empty;

    public int Severity { get; set; }

    public bool IsValid { get; set; }

    public int SpaceRequiredInMb { get; set; }

    public bool IsManualInstallationRequired { get; set; }

    public required string DownloadUrl { get; set; }

    public required string FileName { get; set; }

    public string Hash { get; set; } = string.Empty;

    public int FileSizeInBytes { get; set; }

    public string SchemaVersion { get; set; } = string.Empty;

    public ICollection<AutoUpdateSubcomponent> Subcomponents { get; set; } = new List<AutoUpdateSubcomponent>(0);

    public IEnumerable<string> GetFileNames()
    {
        return Subcomponents
            .Select(subcomponent => subcomponent.FileName)
            .Prepend(FileName);
    }

    public bool AreAllFilesIn(IEnumerable<string> storedFileNames)
    {
        // The comparison ignores case, so Setup.exe matches setup.exe.
        var storedFileNameSet = storedFileNames.ToHashSet(StringComparer.InvariantCultureIgnoreCase);
        // The main file name is always in the list, so an empty stored list gives false.
        return GetFileNames().All(storedFileNameSet.Contains);
    }
}
