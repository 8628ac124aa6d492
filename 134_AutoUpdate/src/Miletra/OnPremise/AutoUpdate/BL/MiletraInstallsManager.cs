/*
 * Builds the list of installations polled within the last seven days of database time, covering
 * both scan servers and website installs, and lowercases their machine names. Entries that share a
 * machine name, compared case-insensitively, are merged into one. Along the way it assigns the
 * scan server names and a machine-name-to-website-install map to static members of
 * AutoUpdateHistoryManager. It also resolves the primary server from the stored config, saving one
 * only when exactly one active scan server exists.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL;

public class MiletraInstallsManager : IMiletraInstallsManager
{
    /// <summary>
    /// An install counts as active only while its last poll time plus this many days is still later
    /// than the database time.
    /// </summary>
    private const double ActivePeriodInDays = 7;

    private readonly ILogger<MiletraInstallsManager> logger;
    private readonly IAsServerRepository asServerRepository;
    private readonly IWebsiteInstallRepository websiteInstallRepository;
    private readonly IAutoUpdateConfigRepository autoUpdateConfigRepository;
    private readonly IDateTimeService dateTimeService;

    public MiletraInstallsManager(
        ILogger<MiletraInstallsManager> logger,
        IAsServerRepository asServerRepository,
        IWebsiteInstallRepository websiteInstallRepository,
        IAutoUpdateConfigRepository autoUpdateConfigRepository,
        IDateTimeService dateTimeService
        )
    {
        this.logger = logger;
        this.asServerRepository = asServerRepository;
        this.websiteInstallRepository = websiteInstallRepository;
        this.autoUpdateConfigRepository = autoUpdateConfigRepository;
        this.dateTimeService = dateTimeService;
    }

    public async Task<AllMiletraInstallations> GetAllInstallsInUseAsync(
        CancellationToken stoppingToken)
    {
        var list = new List<MiletraInstall>();

        var asServers = (await this.asServerRepository.GetAsServersAsync(stoppingToken))
            .Where(this.IsActiveAsServer);

        var asServerInstalls = asServers
            .Select(a => new MiletraInstall(
                a.ServerName.ToLowerInvariant(),
                a.Version,
                isScanServer: true,
                websiteInstall: null))
            .ToList();

        // Replaced on every call, so it holds only the scan servers found active in the latest
        // scan.
        AutoUpdateHistoryManager.ScanServerNames
            = asServerInstalls.Select(a => a.MachineName).ToList();

        var websiteInstalls = (await this.websiteInstallRepository.GetWebsiteInstallsAsync(stoppingToken))
            .Where(this.IsActiveWebsiteInstall);

        var websiteInstallInstalls = websiteInstalls
            .Select(a => new MiletraInstall(
                a.MachineName.ToLowerInvariant(),
                a.Version,
                isScanServer: false,
                websiteInstall: a))
            .ToList();

        // ToDictionary throws if two active website installs lowercase to the same machine name,
        // because each key may appear only once.
        AutoUpdateHistoryManager.MachineNameToWebsiteInstallMap
            = websiteInstallInstalls.Select(a => new KeyValuePair<string, WebsiteInstall?>(
                a.MachineName,
                a.WebsiteInstall)).ToDictionary();

        list.AddRange(asServerInstalls);

        // Only scan server names are candidates, so website-only machines can never become the
        // primary server.
        string? primaryServer = await this.GetOrSetPrimaryServerAsync(
            asServerInstalls.Select(a => a.MachineName),
            stoppingToken);

        list.AddRange(websiteInstallInstalls);

        var groups = list
            .GroupBy(
                a => a.MachineName,
                StringComparer.InvariantCultureIgnoreCase);

        var distinctList = new List<MiletraInstall>();

        foreach (var group in groups)
        {
            var asList = group.ToList();
            int count = asList.Count;

            if (count == 0)
            {
                continue;
            }

            if (count == 1)
            {
                distinctList.Add(asList[0]);
            }
            else
            {
                // Version comes from a scan server entry when one exists, because ordering by
                // IsScanServer descending puts true first. For example, host "srv1" as a scan
                // server at 2.0 and as a website at 1.0 merges to version 2.0, IsScanServer true,
                // and keeps the website install.
                distinctList.Add(new MiletraInstall(
                    group.Key,
                    asList.OrderByDescending(a => a.IsScanServer).First().Version,
                    asList.Any(a => a.IsScanServer),
                    asList.FirstOrDefault(a => a.WebsiteInstall != null)?.WebsiteInstall));
            }
        }

        return new AllMiletraInstallations
        {
            Installs = distinctList,
            PrimaryServer = primaryServer
        };
    }

    /// <summary>
    /// Returns the configured primary server if one is set. If none is set and exactly one name is
    /// given, it stores that name on the config object and persists it through the repository. Zero
    /// names, several names, or a missing config return null.
    /// </summary>
    public async Task<string?> GetOrSetPrimaryServerAsync(
        IEnumerable<string> allInstalls,
        CancellationToken stoppingToken)
    {
        var config = await this.autoUpdateConfigRepository.GetConfigAsync(stoppingToken);
        if (config == null)
        {
            this.logger.LogWarning("No auto-update configuration found");
            return null;
        }

        if (!string.IsNullOrEmpty(config.PrimaryServer))
        {
            return config.PrimaryServer;
        }

        if (allInstalls.Count() == 1)
        {
            config.PrimaryServer = allInstalls.First();
            this.logger.LogInformation("Setting primary server to {@ServerName}", config.PrimaryServer);
            await this.autoUpdateConfigRepository.SetPrimaryServer(config.PrimaryServer, stoppingToken);
            return config.PrimaryServer;
        }

        this.logger.LogWarning("No primary server selected");
        return null;
    }

    private bool IsActiveAsServer(AsServer a)
    {
        // A scan server that has never been polled is always treated as inactive.
        if (a.ServiceLastPolled.HasValue)
        {
            return a.ServiceLastPolled.Value.AddDays(ActivePeriodInDays)
                    > this.dateTimeService.GetDatabaseDateTime();
        }

        return false;
    }

    private bool IsActiveWebsiteInstall(WebsiteInstall a)
    {
        // The comparison is strict: a site polled at noon on day 1 counts as active until just
        // before noon on day 8.
        return a.LastPolledUtc.AddDays(ActivePeriodInDays)
                > this.dateTimeService.GetDatabaseDateTime();
    }
}
