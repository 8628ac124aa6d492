// Missing product code: consumer of the schedule list (get-all-schedules).
using Microsoft.EntityFrameworkCore;
using Miletra.Discovery.Common.Messaging;
using Miletra.Discovery.Hub.Application.Contracts.Schedules;
using Miletra.Discovery.Hub.Persistence;
using Miletra.Discovery.Model;

namespace Miletra.Discovery.Hub.Application.Schedules;

public class GetSchedulesConsumer(HubContext dbContext) : Consumer<GetSchedulesQuery, IEnumerable<Schedule>>
{
    protected override async Task<Result<IEnumerable<Schedule>>> Consume(GetSchedulesQuery message, CancellationToken cancellationToken)
        => Result.Ok<IEnumerable<Schedule>>(await dbContext.Schedules.AsNoTracking().OrderBy(s => s.Name).ToListAsync(cancellationToken));
}
