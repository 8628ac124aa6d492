using System.Collections.Concurrent;
using PrineMex.Utilities.Jobs;

namespace PrineMex.Core.Tests;

public class JobRunnerTests
{
    private sealed class CountingJob : JobDefinition
    {
        public readonly ConcurrentQueue<DateTime> Runs = new();
        private readonly TimeSpan work;
        private int running, maxParallel;
        public int MaxParallel => maxParallel;

        public CountingJob(TimeSpan interval, bool singleton = false, TimeSpan work = default) : base(interval, triggerAsSingleton: singleton) => this.work = work;

        public override void Execute(JobExecutionResultEventArgs e)
        {
            var now = Interlocked.Increment(ref running);
            InterlockedMax(ref maxParallel, now);
            Runs.Enqueue(DateTime.UtcNow);
            if (work > TimeSpan.Zero) Thread.Sleep(work);
            Interlocked.Decrement(ref running);
        }

        private static void InterlockedMax(ref int target, int value)
        {
            int seen;
            while (value > (seen = Volatile.Read(ref target)) && Interlocked.CompareExchange(ref target, value, seen) != seen) { }
        }
    }

    [Fact]
    public async Task RunsAtStartOnceWhenIntervalIsZero()
    {
        using var runner = new JobRunner();
        var job = new CountingJob(TimeSpan.Zero) { TriggerOnStartup = true };
        runner.AddJobs(new IJobDefinition[] { job, null });
        await Task.Delay(400);
        Assert.Single(job.Runs);
        Assert.Single(runner.Jobs);
    }

    [Fact]
    public async Task WaitsOneIntervalThenRepeats()
    {
        using var runner = new JobRunner();
        var job = new CountingJob(TimeSpan.FromMilliseconds(300));
        var added = DateTime.UtcNow;
        runner.AddJobs(new[] { job });
        await Task.Delay(150);
        Assert.Empty(job.Runs);
        await Task.Delay(900);
        Assert.InRange(job.Runs.Count, 2, 4);
        Assert.True(job.Runs.First() - added >= TimeSpan.FromMilliseconds(250));
    }

    [Fact]
    public async Task SingletonSkipsTicksWhileRunning()
    {
        using var runner = new JobRunner();
        var job = new CountingJob(TimeSpan.FromMilliseconds(50), singleton: true, work: TimeSpan.FromMilliseconds(400)) { TriggerOnStartup = true };
        runner.AddJobs(new[] { job });
        await Task.Delay(1000);
        runner.Stop();
        Assert.Equal(1, job.MaxParallel);
        Assert.InRange(job.Runs.Count, 2, 3);
    }

    [Fact]
    public async Task DisabledJobAndStoppedRunnerDoNotRun()
    {
        using var runner = new JobRunner();
        var disabled = new CountingJob(TimeSpan.FromMilliseconds(50)) { TriggerOnStartup = true, Enabled = false };
        var job = new CountingJob(TimeSpan.FromMilliseconds(100)) { TriggerOnStartup = true };
        runner.AddJobs(new IJobDefinition[] { disabled, job });
        await Task.Delay(250);
        runner.Stop();
        var count = job.Runs.Count;
        await Task.Delay(300);
        Assert.Empty(disabled.Runs);
        Assert.Equal(count, job.Runs.Count);
    }
}
