/*
 * Declares the update file store: adding a file, listing a version's file names or file records
 * without their bytes by version id, and streaming one file by id.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IPersistence;

public interface IAutoUpdateFileRepository
{
    public Task AddUpdateFileAsync(AutoUpdateFile file, CancellationToken cancellationToken);
    Task<ICollection<string>> GetFileNamesByVersionAsync(int autoUpdateVersionId, CancellationToken cancellationToken);
    Task<ICollection<AutoUpdateFile>> GetByVersionWithoutFileBytesAsync(int autoUpdateVersionId, CancellationToken cancellationToken);
    /// <summary>
    /// Writes into a stream that the caller supplies rather than returning one.
    /// </summary>
    Task StreamAutoUpdateFile(int id, Stream stream, CancellationToken cancellationToken);
}
