using System.IO.Abstractions;
using Microsoft.Extensions.Logging.Abstractions;
using Miletra.OnPremise.AutoUpdate.Shared.Backup;
using Miletra.OnPremise.AutoUpdate.Shared.FileHandling;
using Miletra.OnPremise.AutoUpdate.Shared.FileVerification;
using Miletra.OnPremise.AutoUpdate.Shared.Rollback;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl.IIS;

public sealed class SharedTests : IDisposable
{
    private readonly string _root = Directory.CreateTempSubdirectory("autoupdate-").FullName;
    private readonly FileSystem _fileSystem = new();

    private string Write(string relative, string text)
    {
        var path = Path.Combine(_root, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
        return path;
    }

    private string Read(string relative) => File.Exists(Path.Combine(_root, relative)) ? File.ReadAllText(Path.Combine(_root, relative)) : null;

    [Fact]
    public async Task Verifies_a_files_sha256()
    {
        var verifier = new FileVerifier(_fileSystem, NullLogger<FileVerifier>.Instance);
        var file = Write("installer.exe", "hello\n");

        Assert.True((await verifier.VerifyChecksum(file, "5891B5B522D5DF086D0FF0B110FBD9D21BB4FC7163AF34D08286A2E846F6BE03")).Value);
        Assert.False((await verifier.VerifyChecksum(file, new string('0', 64))).Value);
        Assert.True((await verifier.VerifyChecksum(file + ".missing", "")).IsFailed);
    }

    [Fact]
    public void A_backup_is_rolled_back_over_a_failed_update()
    {
        var fileUtils = new FileUtils(_fileSystem, NullLogger<FileUtils>.Instance);
        var backup = new BackupService(_fileSystem, NullLogger<BackupService>.Instance, fileUtils);
        var rollback = new RollbackManager(_fileSystem, NullLogger<RollbackManager>.Instance, fileUtils);
        Write("install/Service/service.dll", "v1");
        Write("install/Website/web.ver", "1.0");
        Write("install/AutoUpdate/updater.dll", "updater v1");
        Write("install/errorlog.txt", "log before");

        Assert.True(backup.TakeBackup(Path.Combine(_root, "install"), Path.Combine(_root, "backup")).IsSuccess);
        Assert.Equal("v1", Read("backup/Service/service.dll"));

        // the update half done
        Write("install/Service/service.dll", "v2");
        File.Delete(Path.Combine(_root, "install/Website/web.ver"));
        Write("install/Service/new.dll", "v2 only");
        Write("install/AutoUpdate/updater.dll", "updater v2");
        Write("install/errorlog.txt", "log of the failed update");

        Assert.True(rollback.RollbackFolder(Path.Combine(_root, "backup"), Path.Combine(_root, "install")).IsSuccess);

        Assert.Equal(("v1", "1.0", null), (Read("install/Service/service.dll"), Read("install/Website/web.ver"), Read("install/Service/new.dll")));
        Assert.Equal("updater v2", Read("install/AutoUpdate/updater.dll"));       // the running updater is kept
        Assert.Equal("log of the failed update", Read("install/errorlog.txt"));  // and so is the log
        Assert.True(backup.TakeBackup(Path.Combine(_root, "nothing"), Path.Combine(_root, "backup")).IsFailed);
    }

    [Fact]
    public async Task Stops_and_starts_a_web_site()
    {
        var config = Write("applicationHost.config",
            "<configuration><system.applicationHost><sites><site name=\"Miletra Web Site\" id=\"1\" /><site name=\"Default\" id=\"2\" /></sites></system.applicationHost></configuration>");
        Environment.SetEnvironmentVariable("APPLICATIONHOST_CONFIG", config);
        var provider = new IisServiceControllerProvider(NullLogger<IisServiceController>.Instance);

        Assert.Equal(["Miletra Web Site", "Default"], provider.GetServices().Select(s => s.ServiceName));
        var site = provider.GetService("miletra web site");
        Assert.Equal(ServiceStatus.Running, site.Status);
        Assert.True((await site.Stop()).IsSuccess);
        Assert.Equal(ServiceStatus.Stopped, provider.GetService("Miletra Web Site").Status);
        Assert.Equal(ServiceStatus.Running, provider.GetService("Default").Status);
        Assert.True((await site.Start()).IsSuccess);
        Assert.Equal(ServiceStatus.Running, site.Status);
        Assert.Null(provider.GetService("absent"));
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("APPLICATIONHOST_CONFIG", null);
        Directory.Delete(_root, true);
    }
}
