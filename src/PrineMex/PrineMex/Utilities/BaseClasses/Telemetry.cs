// 128's telemetry wrapper (missing): runs work inside a System.Diagnostics activity with the default tags.
// No collector is joined here; the activities go to whatever ActivityListener the host adds.
using System.Diagnostics;
using Miletra.PassiveScanning.Domain.Parsers;

namespace PrineMex.Utilities.BaseClasses;

public sealed class Telemetry : ITelemetry
{
    public static Telemetry Instance { get; } = new();

    private readonly Dictionary<string, object> defaultTags = new();
    private ActivitySource source;

    public bool IsInitialized => source != null;

    public void Init(string appVersion, object collectorHost, object collectorPort, object collectorSourceName)
    {
        source = new ActivitySource(collectorSourceName?.ToString() ?? "PrineMex", appVersion);
    }

    public void AddDefaultTag(string key, object value) => defaultTags[key] = value;

    public void Close()
    {
        source?.Dispose();
        source = null;
    }

    private Activity Start(Dictionary<string, object> additionalTags, bool useSampling, string activityName)
    {
        var activity = source?.StartActivity(activityName ?? "PrineMex");
        if (activity == null)
            return null;
        foreach (var tag in defaultTags.Concat(additionalTags ?? new Dictionary<string, object>()))
            activity.SetTag(tag.Key, tag.Value);
        return activity;
    }

    public void Execute(Action<Activity> action, Dictionary<string, object> additionalTags, bool useSampling, string activityName)
    {
        using var activity = Start(additionalTags, useSampling, activityName);
        action(activity);
    }

    public async Task Execute(Func<Activity, Task> action, Dictionary<string, object> additionalTags, bool useSampling, string activityName)
    {
        using var activity = Start(additionalTags, useSampling, activityName);
        await action(activity);
    }
}
