/*
 * Checks after an update that the installed product works, in a fixed order. Each required service
 * for the installation must be found and, if stopped, started. The AutoUpdate database must accept
 * a connection, and the website, if installed, must answer on its IIS port. The first three checks
 * stop at the first failing step and return the collected issues as a failed Result. The service
 * endpoint check, which posts a hello request, only logs a warning when it fails. Any unexpected
 * exception elsewhere is logged and turned into one generic failure.
 */
using System.Net.Http;
using FluentResults;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IBL;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Persistence;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Update;
internal class UpdateVerifier : IUpdateVerifier
{
    private readonly IMiletraInstallationInformationProvider _miletraInstallationInformationProvider;
    private readonly IServiceControllerProvider _serviceControllerProvider;
    private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;
    private readonly IAsServerRepository _asServerRepository;
    private readonly ILogger<UpdateVerifier> _logger;

    public UpdateVerifier(IMiletraInstallationInformationProvider miletraInstallationInformationProvider,
        IServiceControllerProvider serviceControllerProvider,
        IDbContextFactory<AutoUpdateContext> dbContextFactory,
        IAsServerRepository asServerRepository,
        ILogger<UpdateVerifier> logger)
    {
        _miletraInstallationInformationProvider = miletraInstallationInformationProvider;
        _serviceControllerProvider = serviceControllerProvider;
        _dbContextFactory = dbContextFactory;
        _asServerRepository = asServerRepository;
        _logger = logger;
    }

    public async Task<Result> VerifyUpdate()
    {
        try
        {
            MiletraInstallation miletraInstallation = _miletraInstallationInformationProvider.GetInstalledMiletraInfo();
            var installationChecks = _miletraInstallationInformationProvider.GetServicesForInstallation(miletraInstallation).ToArray();
            var issues = new List<string>();

            // All checks share one issues list, and each returns false only after adding to it, so
            // the whole list becomes the failure's errors.
            if (!await VerifyRequiredServiceIsRunning(installationChecks, issues))
            {
                return Result.Fail(issues);
            }

            if (!await VerifyDatabaseConnection(issues))
            {
                return Result.Fail(issues);
            }

            if (miletraInstallation.IsWebsiteInstalled && !await VerifyWebsiteIsRunning(miletraInstallation, issues))
            {
                return Result.Fail(issues);
            }

            // The inner try stops exceptions from the endpoint check, such as HTTP errors, from
            // reaching the outer catch, so the update is still reported as successful.
            try
            {
                if (miletraInstallation.IsServiceInstalled && !await VerifyServiceEndpoint(issues))
                {
                    _logger.LogWarning("Cannot connect to the service endpoint. Reasons: {issues}", issues);
                }
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Cannot connect to the service endpoint.");
            }

            return Result.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "An error occurred while verifying the update");
            return Result.Fail("An error occurred while verifying the update");
        }
    }

    /// <summary>
    /// Goes through every service even after one fails, so all missing or unstartable services are
    /// reported together. A stopped service counts as fine once Start succeeds. The result relies
    /// on issues being empty on entry, which holds because this check runs first.
    /// </summary>
    private async Task<bool> VerifyRequiredServiceIsRunning(IEnumerable<string> installationServices, List<string> issues)
    {
        foreach (var service in installationServices)
        {
            var serviceController = _serviceControllerProvider.GetService(service);

            if (serviceController == null)
            {
                issues.Add($"Service {service} not found.");
                continue;
            }

            if (serviceController.Status != ServiceStatus.Running)
            {
                if ((await serviceController.Start()).IsFailed)
                {
                    issues.Add($"Service {service} is not running.");
                }
            }
        }

        return issues.Count == 0;
    }

    private async Task<bool> VerifyDatabaseConnection(List<string> issues)
    {
        try
        {
            // Creating the context does not contact the server, so OpenConnectionAsync forces a
            // real connection, and any exception's message becomes the issue text.
            await using AutoUpdateContext dbContext = await _dbContextFactory.CreateDbContextAsync();
            await dbContext.Database.OpenConnectionAsync();
            return true;
        }
        catch (Exception ex)
        {
            issues.Add($"Database connection failed: {ex.Message}");
            return false;
        }
    }

    private async Task<bool> VerifyServiceEndpoint(List<string> issues)
    {
        // The server row is looked up by machine name in lower case, so a host named SCAN01 is
        // queried as scan01.
        AsServer? asServer = await _asServerRepository.GetAsServerAsync(Environment.MachineName.ToLowerInvariant(), CancellationToken.None);

        if (asServer == null)
        {
            issues.Add("Scan server not found in the database");
            return false;
        }

        var port = asServer.ListenPort;
        // A stored port of 0 is treated as unset rather than as a port to call.
        if (port == 0)
        {
            issues.Add("Listenport not found");
            return false;
        }

        // The validation callback returns true for every certificate, so the localhost HTTPS call
        // proceeds whatever certificate the endpoint presents.
        var httpClient = new HttpClient(new HttpClientHandler()
        {
            ClientCertificateOptions = ClientCertificateOption.Manual,
            ServerCertificateCustomValidationCallback = (_, _, _, _) => true
        });

        var content = new FormUrlEncodedContent(new Dictionary<string, string> { { "action", "hello" } });
        var request = new HttpRequestMessage
        {
            Method = HttpMethod.Post,
            RequestUri = new Uri($"https://localhost:{port}/lsagent"),
            Content = content
        };
        HttpResponseMessage resultresponse = await httpClient.SendAsync(request, CancellationToken.None);
        // Any non-success status fails the check, while connection errors throw instead and are
        // caught in VerifyUpdate.
        if (!resultresponse.IsSuccessStatusCode)
        {
            issues.Add("Service endpoint check failed");
            return false;
        }

        return true;
    }

    private static async Task<bool> VerifyWebsiteIsRunning(MiletraInstallation miletraInstallation, List<string> issues)
    {
        // With no IIS port configured there is nothing to probe, so the check passes.
        if (!miletraInstallation.IisPort.HasValue)
        {
            return true;
        }

        string url = $"http://localhost:{miletraInstallation.IisPort}";
        using var httpClient = new HttpClient();
        // The 10 second timeout bounds the wait. A timeout or refused connection throws, and the
        // outer catch in VerifyUpdate turns that into the generic failure rather than a listed
        // issue.
        httpClient.Timeout = TimeSpan.FromSeconds(10);

        HttpResponseMessage response = await httpClient.GetAsync(url);
        if (response.IsSuccessStatusCode)
        {
            return true;
        }
        issues.Add($"Website is not running on {url}.");
        return false;
    }
}
