// Missing product code (Miletra.Discovery.Common.PhoneHome): the update events 223 reports to the configuration service.
namespace Miletra.Discovery.Common.PhoneHome;

public enum PhoneHomeEventType
{
    UpdatedAfterServiceRestart,
    UpdateFailed
}
