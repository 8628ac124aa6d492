/*
 * Declares control of one named service: its status, plus asynchronous, cancellable start and stop
 * that each return a Result.
 */
using System.Threading;
using System.Threading.Tasks;
using FluentResults;

namespace Miletra.OnPremise.AutoUpdate.Shared.ServiceControl
{
    public interface IServiceController
    {
        string ServiceName { get; }
        ServiceStatus Status { get; }
        Task<Result> Start(CancellationToken cancellationToken = default);
        Task<Result> Stop(CancellationToken cancellationToken = default);
    }
}
