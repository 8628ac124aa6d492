using System.Threading;
using PrineMex.Logging;

namespace PrineMex.Utilities.Jobs;

public interface IJobDefinition
{
    string Name { get; }
    TimeSpan Interval { get; set; }
    TimeSpan? InitialDelay { get; set; }
    bool TriggerOnStartup { get; set; }
    bool TriggerAsSingleton { get; }
    bool AwaitStart { get; }
    bool Enabled { get; set; }
    void Execute(JobExecutionResultEventArgs e);
}

public enum JobReturnStatus { Done, RescheduleNow, JobSuccessfullyRescheduled }

public class JobExecutionResultEventArgs : EventArgs
{
    public JobReturnStatus ReturnStatus { get; set; }
    public CancellationToken CancellationToken { get; init; }
}

/// <summary>
/// A job the runner executes every <see cref="Interval"/>: first right at start when <see cref="TriggerOnStartup"/> is set,
/// otherwise after <see cref="InitialDelay"/> (or one interval). A zero interval runs it once. A singleton job never
/// runs twice at the same time: a tick that comes while it still runs is skipped.
/// </summary>
public abstract class JobDefinition : IJobDefinition
{
    protected JobDefinition(TimeSpan interval, object state = null, bool awaitStart = false, bool triggerAsSingleton = false, bool enabled = true)
    {
        Interval = interval;
        State = state;
        AwaitStart = awaitStart;
        TriggerAsSingleton = triggerAsSingleton;
        Enabled = enabled;
    }

    public virtual string Name => GetType().Name;
    public TimeSpan Interval { get; set; }
    public TimeSpan? InitialDelay { get; set; }
    public bool TriggerOnStartup { get; set; }
    public bool TriggerAsSingleton { get; }
    /// <summary>The job waits for the service start; the runner receives jobs only once the start-up work is done.</summary>
    public bool AwaitStart { get; }
    public bool Enabled { get; set; }
    public object State { get; }

    public abstract void Execute(JobExecutionResultEventArgs e);
}

public interface IJobRunner
{
    void AddJobs(IEnumerable<IJobDefinition> jobs);
    /// <summary>Stops scheduling; running executions finish.</summary>
    void Stop();
    IReadOnlyCollection<IJobDefinition> Jobs { get; }
}

/// <summary>Runs each job on its own schedule until <see cref="Stop"/> or the service's lifetime token ends.</summary>
public class JobRunner : IJobRunner, IDisposable
{
    private readonly CancellationTokenSource stop = new();
    private readonly List<IJobDefinition> jobs = new();

    public IReadOnlyCollection<IJobDefinition> Jobs { get { lock (jobs) return jobs.ToArray(); } }

    public void AddJobs(IEnumerable<IJobDefinition> definitions)
    {
        var token = CancellationTokenSource.CreateLinkedTokenSource(stop.Token, PrineMexLifetime.PrineMexLifetime.Token).Token;
        foreach (var job in definitions)
        {
            if (job == null || !job.Enabled) continue;
            lock (jobs) jobs.Add(job);
            Logger.LogSection(LogSection.Job, LogLevel.Info, "Job added: " + job.Name + ", interval " + job.Interval);
            _ = Task.Run(() => Schedule(job, token), CancellationToken.None);
        }
    }

    // The interval is read again after every run, so a job that changes it (and asks to be rescheduled) gets the new one.
    private async Task Schedule(IJobDefinition job, CancellationToken token)
    {
        int running = 0;
        try
        {
            if (!job.TriggerOnStartup && job.Interval <= TimeSpan.Zero && job.InitialDelay == null) return;
            TimeSpan wait = job.TriggerOnStartup ? TimeSpan.Zero : job.InitialDelay ?? job.Interval;
            while (!token.IsCancellationRequested)
            {
                if (wait > TimeSpan.Zero) await Task.Delay(wait, token);
                var status = JobReturnStatus.Done;
                if (!job.TriggerAsSingleton) status = RunOnce(job, token);
                else if (Interlocked.CompareExchange(ref running, 1, 0) == 0)
                    _ = Task.Run(() => { try { RunOnce(job, token); } finally { Volatile.Write(ref running, 0); } }, CancellationToken.None);
                if (job.Interval <= TimeSpan.Zero) return;
                // a job that changed its interval may ask to run again right away (the deployment jobs do)
                wait = status.HasFlag(JobReturnStatus.RescheduleNow) ? TimeSpan.Zero : job.Interval;
            }
        }
        catch (OperationCanceledException) { }
    }

    private static JobReturnStatus RunOnce(IJobDefinition job, CancellationToken token)
    {
        var e = new JobExecutionResultEventArgs { CancellationToken = token };
        try
        {
            job.Execute(e);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Job, LogLevel.Error, "Job " + job.Name + " failed", ex);
        }
        return e.ReturnStatus;
    }

    public void Stop() => stop.Cancel();

    public void Dispose() { stop.Cancel(); stop.Dispose(); }
}
