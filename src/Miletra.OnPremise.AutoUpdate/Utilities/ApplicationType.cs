// Missing product type (134): the Restart Manager's RM_APP_TYPE, the AppKind field of RestartManager.ProcessInfo.
namespace Miletra.OnPremise.AutoUpdate.Utilities;

public enum ApplicationType
{
    UnknownApp = 0,
    MainWindow = 1,
    OtherWindow = 2,
    Service = 3,
    Explorer = 4,
    Console = 5,
    Critical = 1000
}
