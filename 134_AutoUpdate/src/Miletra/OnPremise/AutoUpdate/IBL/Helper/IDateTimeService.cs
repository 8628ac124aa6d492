/*
 * Declares reading the database's current time and refreshing its time zone.
 */
namespace Miletra.OnPremise.AutoUpdate.IBL.Helper;

public interface IDateTimeService
{
    DateTime GetDatabaseDateTime();
    void RefreshDbTimeZone();
}
