namespace Miletra.PassiveScanning.Domain.Parsers;

public partial class DateTimeService
{
    /// <summary>A time of the database's clock as UTC (less the database's offset to UTC); null stays null.</summary>
    public System.DateTime? DatabaseToUtcDateTime(object value) => value == null || value == System.DBNull.Value ? null : System.Convert.ToDateTime(value) - databaseUtcOffset;
}
