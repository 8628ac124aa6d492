// Missing product implementation (134) of IContinueUpdateFlag: a flag file in the download folder that survives the
// self-update restart, so the interrupted update continues in the next round.
using System.IO.Abstractions;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Configuration.Options;
using Miletra.OnPremise.AutoUpdate.IBL.Update;
using Microsoft.Extensions.Options;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;

public class ContinueUpdateFlag(IFileSystem fileSystem, IOptionsMonitor<DownloadOptions> downloadOptions) : IContinueUpdateFlag
{
    private string FlagFile => fileSystem.Path.Combine(downloadOptions.CurrentValue.DownloadFolder, "continueupdate.flag");

    public bool SetContinueUpdateFlag()
    {
        try
        {
            fileSystem.Directory.CreateDirectory(downloadOptions.CurrentValue.DownloadFolder);
            fileSystem.File.WriteAllText(FlagFile, DateTime.UtcNow.ToString("O"));
            return true;
        }
        catch (IOException)
        {
            return false;
        }
    }

    public bool PeekContinueUpdateFlag() => fileSystem.File.Exists(FlagFile);

    /// <summary>Reads and clears the flag.</summary>
    public Result<bool> GetContinueUpdateFlag()
    {
        try
        {
            if (!fileSystem.File.Exists(FlagFile)) return Result.Ok(false);
            fileSystem.File.Delete(FlagFile);
            return Result.Ok(true);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            return Result.Fail(e.Message);
        }
    }
}
