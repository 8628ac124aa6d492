// Missing product code (Miletra.Discovery.Common.Services.Common): runs a command line through bash (223: chmod after
// unpacking on macOS, codesign to read a file's signer).
using System.Diagnostics;

namespace Miletra.Discovery.Common.Services.Common;

public interface IBashHandler
{
    /// <summary>The command's standard output; with <paramref name="throwOnError"/> an exit code other than 0 throws.</summary>
    string Execute(string command, string workingDirectory, bool throwOnError = true);
}

public class BashHandler : IBashHandler
{
    public string Execute(string command, string workingDirectory, bool throwOnError = true)
    {
        var start = new ProcessStartInfo("/bin/bash") { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = workingDirectory ?? "" };
        start.ArgumentList.Add("-c");
        start.ArgumentList.Add(command);
        using var process = Process.Start(start)!;
        var output = process.StandardOutput.ReadToEndAsync();
        var error = process.StandardError.ReadToEnd();
        process.WaitForExit();
        if (throwOnError && process.ExitCode != 0)
            throw new InvalidOperationException($"'{command}' exited with {process.ExitCode}: {error}");
        return output.Result.Trim();
    }
}
