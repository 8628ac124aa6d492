/*
 * Records each server's update-service heartbeat in the database through Entity Framework Core and
 * reads back when each server last polled. Every public method creates its own context from the
 * factory and disposes it on return, so no tracked entities carry over between calls.
 * WriteServiceStatus inserts or updates a row keyed by server name. The read methods order rows
 * newest poll first and keep the first row seen for each name.
 */
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.IPersistence;
using Microsoft.EntityFrameworkCore;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Repository
{
    internal class AutoUpdateServiceRepsitory : IAutoUpdateServiceRepository
    {
        private readonly IDbContextFactory<AutoUpdateContext> _dbContextFactory;

        public AutoUpdateServiceRepsitory(IDbContextFactory<AutoUpdateContext> dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
        }

        /// <summary>
        /// On an existing row, the start time changes only when started is true and the version
        /// only when a non-empty one is given, while the poll time is always refreshed. A new row
        /// gets both start and poll time set to now whatever started is, and a null version is
        /// stored as an empty string.
        /// </summary>
        public async Task WriteServiceStatus(string serverName, string version, CancellationToken cancellationToken, bool started = false)
        {
            await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);

            var serviceEntity = await context.AutoUpdateService
                .FirstOrDefaultAsync(x => string.Equals(x.ServerName, serverName), cancellationToken);

            // One timestamp is read once, so on a new row the start and poll times are identical.
            var now = DateTime.UtcNow;
            if (serviceEntity is not null)
            {
                if (started)
                {
                    serviceEntity.ServicestartedUtc = now;
                }

                if (!string.IsNullOrEmpty(version))
                {
                    serviceEntity.Version = version;
                }
                serviceEntity.ServiceLastPolledUtc = now;
            }
            else
            {
                var entityToAdd = new AutoUpdateServiceSys
                {
                    ServerName = serverName,
                    Version = version ?? string.Empty,
                    ServicestartedUtc = now,
                    ServiceLastPolledUtc = now
                };
                await context.AutoUpdateService.AddAsync(entityToAdd, cancellationToken);
            }

            await context.SaveChangesAsync(cancellationToken);
        }

        public async Task<DateTime?> GetLastPolledUtc(string serverName, CancellationToken cancellationToken)
        {
            await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
            // Sorting newest first means that if several rows match the name, the most recent poll
            // time is the one returned.
            return await LastPolledQuery(context, serverName)
                .Select(x => x.ServiceLastPolledUtc)
                .FirstOrDefaultAsync(cancellationToken);
        }

        public async Task<Dictionary<string, DateTime?>> GetLastPolledUtc(IReadOnlyCollection<string> serverNames, CancellationToken cancellationToken)
        {
            // An empty name list returns an empty case-insensitive dictionary without opening a
            // context or querying.
            if (serverNames.Count == 0)
            {
                return new Dictionary<string, DateTime?>(StringComparer.OrdinalIgnoreCase);
            }

            await using var context = await _dbContextFactory.CreateDbContextAsync(cancellationToken);
            var rows = await LastPolledQuery(context, serverNames).ToListAsync(cancellationToken);

            return FirstPerServer(rows);
        }


        internal static IQueryable<AutoUpdateServiceSys> LastPolledQuery(AutoUpdateContext context, IReadOnlyCollection<string> serverNames)
            => context.AutoUpdateService
                .Where(x => serverNames.Contains(x.ServerName))
                .OrderByDescending(x => x.ServiceLastPolledUtc);

        internal static IQueryable<AutoUpdateServiceSys> LastPolledQuery(AutoUpdateContext context, string serverName)
            => context.AutoUpdateService
                .Where(x => string.Equals(x.ServerName, serverName))
                .OrderByDescending(x => x.ServiceLastPolledUtc);

        /// <summary>
        /// Depends on the input already being newest first, because TryAdd keeps only the first
        /// value per key. For example, rows "SRV1" at 10:05 and "srv1" at 10:00 give one entry,
        /// SRV1 at 10:05, since the comparer ignores case.
        /// </summary>
        internal static Dictionary<string, DateTime?> FirstPerServer(IEnumerable<AutoUpdateServiceSys> newestFirst)
        {
            var result = new Dictionary<string, DateTime?>(StringComparer.OrdinalIgnoreCase);
            foreach (var row in newestFirst)
            {
                result.TryAdd(row.ServerName, row.ServiceLastPolledUtc);
            }
            return result;
        }
    }
}
