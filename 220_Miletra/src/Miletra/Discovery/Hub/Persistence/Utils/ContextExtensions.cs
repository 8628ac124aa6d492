using Miletra.Discovery.Common.Exceptions;
using Miletra.Discovery.Model.Common;
using Microsoft.EntityFrameworkCore;

namespace Miletra.Discovery.Hub.Persistence.Utils;

public static class ContextExtensions
{
    public static T UseDbTrackedItem<T>(this DbContext context, T disconnectedEntry)
        where T : class, IEntity
    {
        var trackedEntry = context.Set<T>().Local.FirstOrDefault(bo => bo.Id == disconnectedEntry.Id);
        trackedEntry ??= context.Set<T>().FirstOrDefault(bo => bo.Id == disconnectedEntry.Id);

        if (trackedEntry is null)
        {
            throw new DataNotFoundException(disconnectedEntry.Id, nameof(disconnectedEntry));
        }

        return trackedEntry;
    }
}
