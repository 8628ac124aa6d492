/*
 * Every 30 seconds until cancellation, writes this machine's lowercased name and the executing
 * assembly's version through the repository. When isLocalDb is true, a round writes only if the
 * service controller named miletraLocalDbService exists and reports Running; otherwise the round
 * is skipped and logged. The last argument of the write is true until one write succeeds, and
 * false after that. Failures are counted across rounds and logged on every fourth one; a
 * successful write resets the count.
 */
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Miletra.OnPremise.AutoUpdate.Shared.ServiceControl;
using Microsoft.Extensions.Logging;
using System.Reflection;

namespace Miletra.OnPremise.AutoUpdate.Service {
    internal class ServiceStatusJob {
        private readonly IAutoUpdateServiceRepository _autoUpdateServiceRepository;
        private readonly ILogger<ServiceStatusJob> _logger;
        private readonly IServiceControllerProvider _serviceControllerProvider;
        /// <summary>
        /// Failed writes since the last successful one. It lives on the instance, so the count
        /// survives between loop rounds; a skipped round leaves it unchanged.
        /// </summary>
        private int _failureCounter = 0;

        public ServiceStatusJob(IAutoUpdateServiceRepository autoUpdateServiceRepository, ILogger<ServiceStatusJob> logger, IServiceControllerProvider serviceControllerProvider) {
            _autoUpdateServiceRepository = autoUpdateServiceRepository;
            _logger = logger;
            _serviceControllerProvider = serviceControllerProvider;
        }

        public async Task RunAsync(bool isLocalDb, CancellationToken stoppingToken) {
            // Stays false until a write succeeds, so every attempt up to and including the first
            // success passes true.
            bool statusWritten = false;
            while (!stoppingToken.IsCancellationRequested) {
                try {
                    try {
                        bool canWriteServiceStatus = true;
                        if (isLocalDb) {
                            var localDbServiceController = _serviceControllerProvider.GetService("miletraLocalDbService");
                            if (localDbServiceController == null || localDbServiceController.Status != Shared.ServiceControl.ServiceStatus.Running) {
                                // If the LocalDB service is not running, we cannot set the service status.
                                _logger.LogInformation("Cannot set service status: {MiletraLocalDbService} is down.", "miletraLocalDbService");
                                canWriteServiceStatus = false;
                            }
                        }
                        if (canWriteServiceStatus) {
                            string machineName = Environment.MachineName.ToLowerInvariant();
                            string? version = Assembly.GetExecutingAssembly().GetName().Version?.ToString();
                            await _autoUpdateServiceRepository.WriteServiceStatus(machineName, version, stoppingToken, !statusWritten);
                            statusWritten = true;
                            _failureCounter = 0;
                        }
                    }
                    catch (OperationCanceledException ex) {
                        _logger.LogInformation(ex, "Cancellation requested, stopping service status job.");
                        // The break still runs the finally block. Task.Delay with an already
                        // cancelled token throws at once and is caught there, so the loop ends
                        // without waiting.
                        break;
                    }
                    catch (Exception ex) {
                        _failureCounter++;
                        // Logs only at counts 4, 8, 12 and so on. For example, failures 1 to 3 are
                        // silent and the 4th is logged with count 4.
                        if (_failureCounter % 4 == 0) {
                            _logger.LogError(ex, "Error occurred while writing service status. Failure count: {FailureCount}", _failureCounter);
                        }
                    }
                }
                finally {
                    try {
                        // Runs after every round, whether it succeeded, failed or was skipped,
                        // which sets the 30-second period. Cancellation during the wait is caught
                        // here, and the while condition then ends the loop.
                        await Task.Delay(TimeSpan.FromSeconds(30), stoppingToken);
                    }
                    catch (OperationCanceledException ex) {
                        _logger.LogInformation(ex, "Cancellation requested during delay, stopping service status job.");
                    }
                }
            }
        }
    }
}
