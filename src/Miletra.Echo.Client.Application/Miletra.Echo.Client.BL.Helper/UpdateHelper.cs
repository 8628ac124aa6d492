// The agent's update: the installer the scanning server handed over (gzip) is written to the temp folder and started only when its
// signature holds (InstallerSignatureVerifier); otherwise it is deleted and the agent goes on as it is.
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using Miletra.Echo.Client.BL.Security;
using PrineMex.Logging;
using PrineMex.Utilities.Zipping;

namespace Miletra.Echo.Client.BL.Helper;

public class UpdateHelper
{
    private readonly InstallerSignatureVerifier _verifier;

    public UpdateHelper(InstallerSignatureVerifier verifier) => _verifier = verifier;

    /// <summary>Whether the installer was started.</summary>
    public bool Install(byte[] compressedInstaller, string fileName, IFileSystem fileSystem)
    {
        var file = Path.Combine(Path.GetTempPath(), fileName);
        fileSystem.File.WriteAllBytes(file, ZippingUtils.Decompress(compressedInstaller));
        if (!_verifier.IsTrusted(file, out var reason))
        {
            Logger.Warn($"Update refused: {fileName}: {reason}");
            fileSystem.File.Delete(file);
            return false;
        }
        Logger.Info($"Update: starting {file} ({reason})");
        Process.Start(new ProcessStartInfo(file) { UseShellExecute = false });
        return true;
    }
}
