// Missing product code (Miletra.Discovery.Common.Services.Common): the discovery programs as services (223), their
// control (stop/start around an update) and the settings that say where each program's executable lies.
namespace Miletra.Discovery.Common.Services.Common;

public enum ServiceType
{
    Hub,
    ItSensor,
    OtSensor,
    Update,
    ItAgent
}

public interface IServiceController
{
    string ServiceName { get; }
    Task<Result> Start(CancellationToken cancellationToken = default);
    Task<Result> Stop(CancellationToken cancellationToken = default);
}

public interface IServiceControllerProvider
{
    ICollection<IServiceController> GetServices();

    /// <summary>null when no service has that name.</summary>
    IServiceController GetService(string serviceName);
}

/// <summary>Executable path of each program; a missing one is the program's name in the working folder.</summary>
public class ServicesOptions
{
    public string HubPath { get; set; }
    public string ITSensorPath { get; set; }
    public string OTSensorPath { get; set; }
    public string UpdatePath { get; set; }
    public string ITAgentPath { get; set; }
}
