// DeviceScanHelpers members of the SSH scan (group G5): the server's identification, the login with the asset's SSH
// credentials, the host's kind from its kernel (KernelAssetClassifier over UnixSshDataSource) and the Linux scan.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Miletra.IScanning.Linux.Commands;
using PrineMex.Domain.Mac;
using PrineMex.IpScanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.Scanning;

public static partial class DeviceScanHelpers
{
    /// <summary>The SSH server's identification line on the port, kept as the asset's SSH server; the port is the one scanned.</summary>
    public static void MitigateOrInitializeSshAssetByProbeIfApplicable(ScanningAsset asset, int port)
    {
        asset.SshPort = port;
        ScanSshServer(asset, port);
    }

    /// <summary>
    /// Logs in with the asset's SSH credentials in order until one works, then classifies the host from its kernel and
    /// scans it (<see cref="ScanLinuxOverSsh"/>). Every credential tried is listed on the asset; when none logs in the
    /// asset gets an authentication error naming them, when there is none a missing-credential error.
    /// </summary>
    public static void ProbeSshByFingerprintAndLookupCredentials(ScanningAsset asset, IDbConnection conn, object credentialManager)
    {
        var credentials = asset.Credentials.Get(CredentialFamily.Linux);
        if (credentials.Count == 0)
        {
            Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, "No SSH credentials found to scan " + asset.IpAddress);
            asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.MissingCredential, ErrorText = "No SSH credentials defined." });
            return;
        }

        var port = asset.SshPort <= 0 ? 22 : asset.SshPort;
        using var ssh = new SshHelper().CreateNewSsh();
        ssh.LogWriter = new RebexLogger(asset, LogSection.SSH);
        ssh.Timeout = 60 * 1000;
        try
        {
            ssh.Connect(asset.IpAddress, port);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, $"Could not connect via SSH to {asset.IpAddress}:{port}: {ex.Message}");
            asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.GeneralScanError, ErrorText = ex.Message });
            return;
        }
        asset.SSHServer = ssh.Session.ServerIdentification;

        foreach (var credential in credentials)
        {
            asset.CredentialsTried.Add(credential);
            try
            {
                var password = credential.Password.SecureStringToString();
                if (credential.Type == CredentialType.SshPkc || credential.Type == CredentialType.Ssh && credential.SshSubType == SshCredentialSubType.Key)
                    ssh.Login(credential.Username, new Rebex.Net.SshPrivateKey(Encoding.ASCII.GetBytes((string)credential.SSHKey), password));
                else
                    ssh.Login(credential.Username, password);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, $"Could not login via SSH to {asset.IpAddress} using credentials for '{credential.Username}': {ex.Message}");
                continue;
            }

            var hostInfo = new UnixSshDataSource(ssh);
            var invalid = hostInfo.checkIfValid();
            if (invalid != null)
            {
                asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.GeneralScanError, ErrorText = invalid.Message });
                return;
            }
            // the credential that worked is offered first on the next scan
            (credentialManager as Miletra.Scanning.ICredentialManager)?.SetCorrectCredentialForIpMacAddress(asset.SameSubnet ? asset.Mac : asset.IpAddress, CredentialFamily.Linux, credential.Id);
            KernelAssetClassifier.Classify(hostInfo, asset);
            asset.SSH = true;
            asset.LoggedOn = DiContainer.GetInstance<IDateTimeService>().GetDatabaseDateTime();
            asset.Sudo = credential.GetSudo(credentials);
            ssh.Settings.SshParameters.Compression = true;
            ScanLinuxOverSsh(asset, new SshDataSource(asset.Sudo, ssh.UserName, ssh.ServerName, ssh));
            ssh.Disconnect();
            return;
        }

        var tried = string.Join(", ", credentials.Select(c => c.DisplayName + " - " + c.Username));
        asset.AssetErrors.Add(new AssetError { Errortype = AssetErrorType.AuthFail, ErrorText = "Could not login via SSH with credentials " + tried });
    }

    /// <summary>
    /// The Linux scan of a host (logged in over SSH, or the agent's own machine): the system (uname, OS release, memory), processors,
    /// disks, network interfaces and packages, each read with the Linux commands (140) and their fallbacks.
    /// </summary>
    public static LinuxScanResult ScanLinux(PrineMex.Utilities.DataSource.IDataSource dataSource, ISystemCommands system, IProcessorCommands processorCommands,
        ISoftwareCommands software, IHardDiskCommands hardDisks, INetworkDetectionCommands networkDetection)
    {
        var version = system.GetVersionWithCatEtcVersion(dataSource);
        var processors = processorCommands.GetPhysicalProcessorsWithLscpu(dataSource) ?? processorCommands.GetPhysicalProcessorsWithCatProcCpuinfo(dataSource);
        return new LinuxScanResult
        {
            System = new LinuxSystemInfo
            {
                NetworkNodeHostname = system.GetNetworkNodeHostnameWithUnameN(dataSource),
                KernelName = system.GetKernelNameWithUnameS(dataSource),
                KernelRelease = system.GetKernelReleaseWithUnameR(dataSource),
                KernelVersion = system.GetKernelVersionWithUnameV(dataSource),
                MachineHardwareName = system.GetMachineHardwareNameWithUnameM(dataSource),
                ProcessorType = system.GetProcessorTypeWithUnameP(dataSource),
                HardwarePlatform = system.GetHardwarePlatformWithUnameI(dataSource),
                OperatingSystem = system.GetOperatingSystemWithUnameO(dataSource),
                OsRelease = system.GetOsReleaseWithHostnamectl(dataSource, version) ?? system.GetOsReleaseWithCatEtcRelease(dataSource, version),
                TotalMemory = system.GetTotalMemoryWithCatProcMeminfo(dataSource),
                CpuName = processors?.FirstOrDefault()?.ModelName,
                CpuCount = processors?.Sum(p => Math.Max(1, p.Sockets)) ?? 0,
            },
            PhysicalProcessors = processors,
            HardDisks = hardDisks.GetHardDisksWithDfTk(dataSource) ?? hardDisks.GetHardDisksWithDfk(dataSource),
            NetworkDetection = networkDetection.GetNetworkInterfacesWithSbinIpA(dataSource),
            Software = software.GetSoftwareWithDpkgQuery(dataSource) ?? software.GetSoftwareWithRpm(dataSource),
        };
    }

    /// <summary>The Linux scan of a host logged in over SSH, as the asset's Linux result.</summary>
    internal static void ScanLinuxOverSsh(ScanningAsset asset, PrineMex.Utilities.DataSource.IDataSource dataSource)
    {
        asset.LinuxScanResult = ScanLinux(dataSource, DiContainer.GetInstance<ISystemCommands>(), DiContainer.GetInstance<IProcessorCommands>(),
            DiContainer.GetInstance<ISoftwareCommands>(), DiContainer.GetInstance<IHardDiskCommands>(), DiContainer.GetInstance<INetworkDetectionCommands>());
        Logger.LogSection(LogSection.Sshscan, LogLevel.Info, asset, $"Linux scan over SSH: {asset.LinuxScanResult.System.OsRelease}, {asset.LinuxScanResult.Software?.Count ?? 0} packages");
    }
}
