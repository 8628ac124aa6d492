namespace PrineMex.Utilities.Wmi;

/// <summary>A file the custom scanning looks for on an asset (tblFileVersions): whether it was found, its version and dates.</summary>
public partial class FileVersion
{
    public FileVersion DeepClone() => (FileVersion)MemberwiseClone();

    /// <summary>Whether the two entries agree on all but their keys (id, asset, path) and the time they changed.</summary>
    public bool NonKeyValuesAreEqual(FileVersion oldData, FileVersion entry) =>
        oldData.Found == entry.Found && oldData.FileVersionString == entry.FileVersionString && oldData.CompanyName == entry.CompanyName
        && oldData.Filesize == entry.Filesize && Equals(oldData.CreationDate, entry.CreationDate) && Equals(oldData.LastAccessed, entry.LastAccessed)
        && Equals(oldData.LastModified, entry.LastModified);
}
