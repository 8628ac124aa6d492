// Missing product code (Miletra.Discovery.Hub.Application.Contracts.Models), named by 219's CancelAllScansCommand.
namespace Miletra.Discovery.Hub.Application.Contracts.Models;

public class ScanGroups;
