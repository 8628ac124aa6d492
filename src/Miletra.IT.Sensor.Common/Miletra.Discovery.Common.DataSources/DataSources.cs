// Missing product code (Miletra.Discovery.Common.DataSources), written from its callers in 224: where a scanner's
// shell lines run — locally through /bin/sh, or over SSH (Miletra.Discovery.Sensor.SSH.DataSources).
using System.Diagnostics;
using System.Net;

namespace Miletra.Discovery.Common.DataSources;

public class CommandResult
{
    public string Output { get; set; }

    /// <summary>The exit status; null when the command could not be run at all.</summary>
    public int? StatusCode { get; set; }
}

public interface IDataSource
{
    /// <summary>The address of the host the commands run on, as text (null for this machine).</summary>
    string IpAddress { get; }

    Task<CommandResult> RunCommand(string command, bool sudo, CancellationToken cancellationToken = default);
}

/// <summary>Runs commands on this machine through <c>/bin/sh -c</c> (C locale); the output is the command's stdout, as over SSH.</summary>
public class ShellDataSource : IDataSource
{
    public string IpAddress => null;

    public async Task<CommandResult> RunCommand(string command, bool sudo, CancellationToken cancellationToken = default)
    {
        var psi = new ProcessStartInfo("/bin/sh")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false
        };
        psi.ArgumentList.Add("-c");
        psi.ArgumentList.Add(sudo && Environment.UserName != "root" ? "sudo -n " + command : command);
        psi.Environment["LC_ALL"] = "C";
        try
        {
            using var process = Process.Start(psi)!;
            var stdout = process.StandardOutput.ReadToEndAsync(cancellationToken);
            var stderr = process.StandardError.ReadToEndAsync(cancellationToken);
            await process.WaitForExitAsync(cancellationToken);
            var output = await stdout;
            await stderr;
            return new CommandResult { Output = output, StatusCode = process.ExitCode };
        }
        catch (System.ComponentModel.Win32Exception)
        {
            return new CommandResult { Output = string.Empty, StatusCode = null };
        }
    }
}
