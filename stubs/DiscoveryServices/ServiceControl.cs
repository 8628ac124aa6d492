// Stand-in for the service manager the discovery update stops and starts programs through (223's
// IServiceControllerProvider; Windows services, launchd or systemd in the product). A service is a command line named
// in the settings section "ServiceControl" (service name → command). Start runs it with /bin/sh and keeps its PID in
// <PidFolder>/<name>.pid ("ServiceControl:PidFolder", else the temp folder), Stop ends that process and waits for it.
using System.Diagnostics;
using FluentResults;
using Microsoft.Extensions.Configuration;
using Miletra.Discovery.Common.Services.Common;

namespace Miletra.Stubs.DiscoveryServices;

public class ProcessServiceControllerProvider(IConfiguration configuration) : IServiceControllerProvider
{
    private IConfigurationSection Section => configuration.GetSection("ServiceControl");

    private string PidFolder => Section["PidFolder"] ?? Path.GetTempPath();

    public ICollection<IServiceController> GetServices() =>
        Section.GetChildren().Where(s => s.Key != "PidFolder").Select(s => (IServiceController)new ProcessServiceController(s.Key, s.Value, PidFolder)).ToList();

    public IServiceController GetService(string serviceName) =>
        Section[serviceName] is { Length: > 0 } command && serviceName != "PidFolder" ? new ProcessServiceController(serviceName, command, PidFolder) : null;
}

public class ProcessServiceController(string serviceName, string command, string pidFolder) : IServiceController
{
    public string ServiceName => serviceName;

    private string PidFile => Path.Combine(pidFolder, serviceName + ".pid");

    private Process Running()
    {
        if (!File.Exists(PidFile) || !int.TryParse(File.ReadAllText(PidFile), out var pid)) return null;
        try
        {
            var process = Process.GetProcessById(pid);
            return process.HasExited ? null : process;
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    public Task<Result> Start(CancellationToken cancellationToken = default)
    {
        if (Running() != null) return Task.FromResult(Result.Ok());
        var start = new ProcessStartInfo("/bin/sh") { UseShellExecute = false };
        start.ArgumentList.Add("-c");
        start.ArgumentList.Add("exec " + command);
        Process process;
        try
        {
            process = Process.Start(start);
        }
        catch (System.ComponentModel.Win32Exception e)
        {
            return Task.FromResult(Result.Fail($"Service {serviceName} could not be started: {e.Message}"));
        }
        Directory.CreateDirectory(pidFolder);
        File.WriteAllText(PidFile, process!.Id.ToString());
        return Task.FromResult(Result.Ok());
    }

    public async Task<Result> Stop(CancellationToken cancellationToken = default)
    {
        var process = Running();
        if (process == null) return Result.Ok();
        process.Kill(entireProcessTree: true);
        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        timeout.CancelAfter(TimeSpan.FromSeconds(30));
        try
        {
            await process.WaitForExitAsync(timeout.Token);
        }
        catch (OperationCanceledException)
        {
            return Result.Fail($"Service {serviceName} did not stop.");
        }
        File.Delete(PidFile);
        return Result.Ok();
    }
}
