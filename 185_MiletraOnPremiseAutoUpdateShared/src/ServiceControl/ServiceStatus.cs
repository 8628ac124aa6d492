/*
 * States a service controller reports; Unknown, valued zero, is the enum default.
 */
namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl
{
    public enum ServiceStatus
    {
        Unknown,
        Stopped,
        Running
    }
}
