/*
 * Before each save, sync or async, this trims string properties on every tracked entity that is
 * added or modified. It strips trailing NUL, carriage-return and line-feed characters and cuts any
 * value longer than the property's configured maximum length, logging a warning when it cuts.
 * StringTrimHelper does the trimming with the same trim characters used for the length check. The
 * save then goes on through the base interceptor with its result unchanged.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Miletra.EF.Toolkit.Interceptors;

public class StringTrimmerInterceptor(ILogger<StringTrimmerInterceptor> logger = null) : SaveChangesInterceptor
{
    /// <summary>
    /// Falls back to a no-op logger when none is injected, so warnings can always be written.
    /// </summary>
    private readonly ILogger logger = logger ?? Microsoft.Extensions.Logging.Abstractions.NullLogger<StringTrimmerInterceptor>.Instance;

    public override InterceptionResult<int> SavingChanges(
        DbContextEventData eventData,
        InterceptionResult<int> result)
    {
        TrimAllStrings(eventData.Context);
        return base.SavingChanges(eventData, result);
    }

    public override ValueTask<InterceptionResult<int>> SavingChangesAsync(
        DbContextEventData eventData,
        InterceptionResult<int> result,
        CancellationToken cancellationToken = default)
    {
        TrimAllStrings(eventData.Context);
        return base.SavingChangesAsync(eventData, result, cancellationToken);
    }

    private void TrimAllStrings(DbContext context)
    {
        // Saves with no context have nothing to trim.
        if (context == null)
        {
            return;
        }

        // trim all strings
        foreach (var entry in context.ChangeTracker.Entries()
                                     .Where(e => e.State is EntityState.Added or EntityState.Modified))
        {
            foreach (var property in entry.Properties)
            {
                // Only non-null string values are processed.
                if (property.Metadata.ClrType != typeof(string)
                    || property.CurrentValue == null)
                {
                    continue;
                }

                var originalValue = (string)property.CurrentValue!;
                var maxLength = property.Metadata.GetMaxLength();
                // The length is measured after the trailing characters are removed, so only real
                // truncation warns: with max 5, "abc\r\n\r\n" is shortened silently, but "abcdefg"
                // logs a warning.
                if (maxLength.HasValue && originalValue.TrimEnd(StringTrimHelper.TrimChars).Length > maxLength.Value)
                {
                    logger.LogWarning("Trimming value for {EntityType}.{PropertyName} to maximum length", entry.Metadata.DisplayName(), property.Metadata.Name);
                }

                var trimmed = StringTrimHelper.TrimForStore(originalValue, maxLength);
                // TrimEnd hands back the same instance when nothing is removed, so only values
                // that actually changed are written back.
                if (!ReferenceEquals(trimmed, originalValue))
                {
                    property.CurrentValue = trimmed;
                }
            }
        }
    }
}
