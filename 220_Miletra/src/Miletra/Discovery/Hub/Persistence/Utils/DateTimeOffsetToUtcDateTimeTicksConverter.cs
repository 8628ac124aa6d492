using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Miletra.Discovery.Hub.Persistence.Utils;

[ExcludeFromCodeCoverage]
public class DateTimeOffsetToUtcDateTimeTicksConverter()
    : ValueConverter<DateTimeOffset, long>(dto => dto.UtcDateTime.Ticks, time => new DateTimeOffset(time, TimeSpan.Zero))
{
    public static ValueConverterInfo DefaultInfo { get; } = new(typeof(DateTimeOffset),
        typeof(long),
        info => new DateTimeOffsetToUtcDateTimeTicksConverter());
}
