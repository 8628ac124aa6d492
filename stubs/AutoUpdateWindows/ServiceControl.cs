// Stand-in for the Windows service control manager and IIS sites (185's WindowsServiceControllerProvider and
// IisServiceControllerProvider): a service is the command line in the ImagePath value of its key
// HKLM\SYSTEM\CurrentControlSet\Services\<name> (sites: HKLM\SOFTWARE\Microsoft\InetStp\Sites\<name>) of the file-backed
// registry (stubs/WindowsHost). Start runs it as a process and keeps its PID in <registry folder>/services/<name>.pid,
// Stop ends that process, Status is Running while it lives.
using System.Diagnostics;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Registry = Miletra.Stubs.WindowsHost.Registry;

namespace Miletra.Stubs.AutoUpdateWindows;

public class ProcessServiceControllerProvider(string keyPrefix) : IServiceControllerProvider, IIisServiceControllerProvider
{
    public const string Services = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\";
    public const string Sites = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\InetStp\Sites\";

    public IServiceController GetService(string serviceName) =>
        Registry.GetValue(keyPrefix + serviceName, "ImagePath", null) is string command ? new ProcessServiceController(serviceName, command) : null;

    // Listing all services is not called by the update path.
    public ICollection<IServiceController> GetServices() => throw new NotSupportedException();
}

public class ProcessServiceController(string serviceName, string command) : IServiceController
{
    public string ServiceName => serviceName;

    private string PidFile => Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Registry.FilePath))!, "services", serviceName + ".pid");

    private Process Running()
    {
        if (!File.Exists(PidFile) || !int.TryParse(File.ReadAllText(PidFile), out var pid)) return null;
        try
        {
            var p = Process.GetProcessById(pid);
            return p.HasExited ? null : p;
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    public ServiceStatus Status => Running() != null ? ServiceStatus.Running : ServiceStatus.Stopped;

    public Task<Result> Start(CancellationToken cancellationToken = default)
    {
        if (Running() != null) return Task.FromResult(Result.Ok());
        var start = new ProcessStartInfo("/bin/sh") { UseShellExecute = false };
        start.ArgumentList.Add("-c");
        start.ArgumentList.Add("exec " + command);
        var process = Process.Start(start);
        if (process == null) return Task.FromResult(Result.Fail($"Service {serviceName} could not be started."));
        Directory.CreateDirectory(Path.GetDirectoryName(PidFile)!);
        File.WriteAllText(PidFile, process.Id.ToString());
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
