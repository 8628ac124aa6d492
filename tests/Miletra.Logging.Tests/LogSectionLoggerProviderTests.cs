using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Miletra.Logging;

namespace Miletra.Logging.Tests;

public class LogSectionLoggerProviderTests
{
    /// <summary>Records the categories the logger factory asks its provider for.</summary>
    public sealed class RecordingProvider(List<string> seen) : ILoggerProvider
    {
        public ILogger CreateLogger(string categoryName) { seen.Add(categoryName); return Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance; }
        public void Dispose() { }
    }

    public enum Registration { Instance, Type, Factory }

    [Theory]
    [InlineData(Registration.Instance)]
    [InlineData(Registration.Type)]
    [InlineData(Registration.Factory)]
    public void Section_categories_reach_every_provider_without_the_prefix(Registration registration)
    {
        var seen = new List<string>();
        var services = new ServiceCollection().AddSingleton(seen);
        services.AddLogging(b =>
        {
            switch (registration)
            {
                case Registration.Instance: b.AddProvider(new RecordingProvider(seen)); break;
                case Registration.Type: b.Services.AddSingleton<ILoggerProvider, RecordingProvider>(); break;
                default: b.Services.AddSingleton<ILoggerProvider>(_ => new RecordingProvider(seen)); break;
            }
            b.WrapLogSectionLoggerProvider();
        });
        using var sp = services.BuildServiceProvider();
        var factory = sp.GetRequiredService<ILoggerFactory>();

        sp.GetRequiredService<ILogger<LogSections.DnsSd>>();
        factory.CreateLogger("Miletra.Logging.LogSections.");
        factory.CreateLogger("Miletra.Protocols.Arp");

        Assert.Equal(["DnsSd", "Miletra.Logging.LogSections.", "Miletra.Protocols.Arp"], seen);
    }
}
