/*
 * Gives the current date and time as the database server sees it, by keeping the server's UTC
 * offset as a fixed-offset TimeZoneInfo and converting the machine's UTC clock through it. Until
 * RefreshDbTimeZone succeeds, GetDatabaseDateTime returns plain UTC. A refresh resolves the
 * connection string, queries the server, replaces the zone only on success and logs both offsets.
 * It does nothing if the last refresh ran less than five minutes ago.
 */
using System.Data.Common;

using Miletra.OnPremise.AutoUpdate.IBL.Helper;
using Miletra.OnPremise.AutoUpdate.Utilities;

using Microsoft.Data.SqlClient;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace Miletra.OnPremise.AutoUpdate.BL.Helper;

public class DateTimeService : IDateTimeService
{
    private readonly ILogger<DateTimeService> _logger;
    private readonly IMiletraInstallationInformationProvider _miletraInstallationInformationProvider;
    private readonly IMemoryCache _cache;
    private string _databaseConnectionString;
    /// <summary>
    /// Starts as a zero-offset zone and is replaced only by a zone that was queried successfully,
    /// so a failed query keeps the last known offset.
    /// </summary>
    private TimeZoneInfo _dbTimeZone;
    /// <summary>
    /// Whole minutes of the database offset, used only for logging; a failed query leaves the
    /// previous value in place.
    /// </summary>
    private int _dbTimeOffsetMinutes;
    private DateTime _dbTimeZoneUpdated = DateTime.MinValue;

    public DateTimeService(ILogger<DateTimeService> logger,
                           IMiletraInstallationInformationProvider miletraInstallationInformationProvider,
                           IMemoryCache cache)
    {
        _logger = logger;
        _miletraInstallationInformationProvider = miletraInstallationInformationProvider;
        _cache = cache;

        _dbTimeZone = CreateCustomTimeZone(TimeSpan.Zero);
    }

    public void RefreshDbTimeZone()
    {
        // Limits server round trips to one per five minutes; the timestamp is set even when the
        // query fails, so a failure is retried only after that interval.
        if (_dbTimeZoneUpdated <= DateTime.UtcNow.AddMinutes(-5))
        {
            _databaseConnectionString = GetMiletraConnectionString();

            TimeZoneInfo? timeZone = TryGetDbTimeZone();
            if (timeZone is not null)
            {
                _dbTimeZone = timeZone;
            }

            LogTimeRefresh();

            _dbTimeZoneUpdated = DateTime.UtcNow;
        }
    }

    public DateTime GetDatabaseDateTime()
    {
        return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, _dbTimeZone);
    }

    private string GetMiletraConnectionString()
    {
        // A connection string cached under "conn" takes precedence; otherwise it is read from the
        // installation's config files, which may yield null.
        if (_cache.TryGetValue("conn", out object? cachedConnectionString) && cachedConnectionString != null)
        {
            return cachedConnectionString.ToString();
        }

        return _miletraInstallationInformationProvider.GetConnectionString(null);
    }

    private TimeZoneInfo? TryGetDbTimeZone()
    {
        try
        {
            // A blank connection string means zero offset without any query; any exception while
            // querying or building the zone makes this method return null.
            TimeZoneInfo timezone = string.IsNullOrWhiteSpace(_databaseConnectionString) ? CreateCustomTimeZone(TimeSpan.Zero) : GetDatabaseTimeZoneFromConnection();
            // The zone has a fixed offset, so the date passed here does not change the result; for
            // example, +05:30 gives 330.
            _dbTimeOffsetMinutes = Convert.ToInt32(timezone.GetUtcOffset(DateTime.Now).TotalMinutes);

            return timezone;
        }
        catch
        {
            return null;
        }
    }

    private void LogTimeRefresh()
    {
        double webServerOffset = GetApplicationTimeZoneOffsetToUtc();
        double dbTimeOffsetHours = GetDatabaseTimeZoneOffsetToUtc();
        _logger.LogInformation("DateTimeService time refresh: service UTC{ServiceUtc}, database UTC{DatabaseUtc}",
                               webServerOffset.AddSignToInputValue(),
                               dbTimeOffsetHours.AddSignToInputValue());
    }

    private static double GetApplicationTimeZoneOffsetToUtc()
    {
        DateTime now = DateTime.Now;
        TimeSpan timeOffset = now.Subtract(DateTime.UtcNow);
        // Rounding removes sub-minute jitter between the two clock reads; for example, 59.998
        // minutes becomes 60 and is returned as 1.0 hours.
        return TimeSpan.FromMinutes(Math.Round(timeOffset.TotalMinutes, 0)).TotalHours;
    }

    private double GetDatabaseTimeZoneOffsetToUtc()
    {
        return TimeSpan.FromMinutes(_dbTimeOffsetMinutes).TotalHours;
    }

    private static TimeZoneInfo CreateCustomTimeZone(TimeSpan utcOffset)
    {
        string customName = $"Custom{utcOffset}";
        // Builds a zone with no adjustment rules and daylight saving disabled, named, for example,
        // Custom02:00:00 for a two-hour offset.
        return TimeZoneInfo.CreateCustomTimeZone(customName, utcOffset, customName, customName, customName, [], true);
    }

    private TimeZoneInfo GetDatabaseTimeZoneFromConnection()
    {
        using SqlConnection connection = new(_databaseConnectionString);
        connection.Open();

        using SqlCommand offsetCommand = new("SELECT SYSDATETIMEOFFSET()", connection);
        // SYSDATETIMEOFFSET reports the server's current offset directly; the fallback below runs
        // only when the result is not a DateTimeOffset.
        object? offsetValue = offsetCommand.ExecuteScalar();
        if (offsetValue != null && offsetValue != DBNull.Value && offsetValue is DateTimeOffset dbDateTimeOffset)
        {
            return CreateCustomTimeZone(dbDateTimeOffset.Offset);
        }

        using SqlCommand getDateCommand = new("SELECT GETDATE() - GETUTCDATE()", connection);
        object? timeDiff = getDateCommand.ExecuteScalar();
        if (timeDiff != null && timeDiff != DBNull.Value && timeDiff is DateTime dbTimeOffset)
        {
            // The difference comes back as a datetime counted from the base date, so its time of
            // day holds the offset; for example, a server two hours ahead yields 02:00, which is
            // 120 minutes.
            return CreateCustomTimeZone(TimeSpan.FromMinutes(Math.Round(dbTimeOffset.TimeOfDay.TotalMinutes, 0)));
        }

        // Neither query gave a usable value, so a zero offset is assumed.
        return CreateCustomTimeZone(TimeSpan.Zero);
    }
}
