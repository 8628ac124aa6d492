/*
 * Reads and writes auto-update file rows through short-lived EF Core contexts. Each method creates
 * and disposes its own context from the injected factory, so calls share no state. Files are added
 * one at a time and can be listed by version in full, as names only, or as rows whose bytes are
 * replaced by an empty array. A single file's content can instead be copied into a caller's stream
 * through a raw SQL reader, without loading the whole value into memory.
 */
using System.Data;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository;

internal class AutoUpdateFileRepository(
    IDbContextFactory<AutoUpdateContext> dbContextFactory
) : IAutoUpdateFileRepository
{
    public async Task AddUpdateFileAsync(AutoUpdateFile file, CancellationToken cancellationToken)
    {
        await using var context = await dbContextFactory.CreateDbContextAsync(
            cancellationToken
        );
        await context.AutoUpdateFile.AddAsync(file, cancellationToken);
        // The row, including its file bytes, is written here, so the file exists in the database
        // once this call completes.
        await context.SaveChangesAsync(cancellationToken);
    }

    public async Task<ICollection<string>> GetFileNamesByVersionAsync(
        int autoUpdateVersionId,
        CancellationToken cancellationToken
    )
    {
        await using var context = await dbContextFactory.CreateDbContextAsync(
            cancellationToken
        );

        // Only the FileName column is queried, and a version with no files yields an empty list.
        var list = await context
            .AutoUpdateFile.Where(x => x.AutoUpdateVersionId == autoUpdateVersionId)
            .Select(x => x.FileName)
            .ToListAsync(cancellationToken);
        return list;
    }

    public async Task<ICollection<AutoUpdateFile>> GetByVersionWithoutFileBytesAsync(
        int autoUpdateVersionId,
        CancellationToken cancellationToken
    )
    {
        await using var context = await dbContextFactory.CreateDbContextAsync(
            cancellationToken
        );
        // The projection keeps the File column out of the SQL, and File is set to a non-null empty
        // array that carries no content.
        var list = await context
            .AutoUpdateFile.Where(x => x.AutoUpdateVersionId == autoUpdateVersionId)
            .Select(a => new AutoUpdateFile
            {
                AutoUpdateFileId = a.AutoUpdateFileId,
                AutoUpdateVersionId = a.AutoUpdateVersionId,
                AutoUpdateFileType = a.AutoUpdateFileType,
                File = Array.Empty<byte>(),
                FileName = a.FileName,
                DownloadTimestamp = a.DownloadTimestamp,
            })
            .ToListAsync(cancellationToken);
        return list;
    }

    public async Task StreamAutoUpdateFile(
        int id,
        Stream stream,
        CancellationToken cancellationToken
    )
    {
        await using var context = await dbContextFactory.CreateDbContextAsync(
            cancellationToken
        );
        // A connection of its own to the context's database (the context's provider connection is no SqlConnection here).
        await using var connection = new SqlConnection(context.Database.GetConnectionString());
        await connection.OpenAsync(cancellationToken);

        // Individual set using the stream API
        await using var command = new SqlCommand(
            "SELECT TOP 1 [File] FROM [tsysAutoUpdateFile] WHERE [AutoUpdateFileId]=@id",
            connection
        );
        // Five minutes gives 300 seconds, leaving time for large file values to be read.
        command.CommandTimeout = (int)TimeSpan.FromMinutes(5).TotalSeconds;
        command.Parameters.AddWithValue("id", id);
        // SequentialAccess lets GetStream read the column in chunks rather than buffering the
        // whole row.
        await using var reader = await command.ExecuteReaderAsync(
            CommandBehavior.SequentialAccess,
            cancellationToken
        );
        // If no row matches the id, or its File is NULL, nothing is written to the stream and the
        // method returns normally.
        if (await reader.ReadAsync(cancellationToken))
        {
            if (!await reader.IsDBNullAsync(0, cancellationToken))
            {
                await using var dataStream = reader.GetStream(0);
                // The caller's stream is neither rewound nor disposed here, so the caller keeps
                // ownership of it.
                await dataStream.CopyToAsync(stream, cancellationToken);
            }
        }
    }

    public async Task<ICollection<AutoUpdateFile>> GetByVersionAsync(
        int autoUpdateVersionId,
        CancellationToken cancellationToken
    )
    {
        await using var context = await dbContextFactory.CreateDbContextAsync(
            cancellationToken
        );
        // Unlike the projections above, this loads the full entities, including every file's
        // bytes.
        var list = await context
            .AutoUpdateFile.Where(x => x.AutoUpdateVersionId == autoUpdateVersionId)
            .ToListAsync(cancellationToken);
        return list;
    }
}
