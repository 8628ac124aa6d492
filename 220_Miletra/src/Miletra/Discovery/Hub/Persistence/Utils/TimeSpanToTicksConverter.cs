using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Miletra.Discovery.Hub.Persistence.Utils;

[ExcludeFromCodeCoverage]
public class TimeSpanToTicksConverter() : ValueConverter<TimeSpan, long>(time => time.Ticks, ticksSpan => TimeSpan.FromTicks(ticksSpan))
{
    public static ValueConverterInfo DefaultInfo { get; } = new(typeof(TimeSpan),
        typeof(long),
        info => new TimeSpanToTicksConverter());
}
