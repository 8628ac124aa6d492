using System.Diagnostics;
using Miletra.Timeout;

namespace Miletra.Timeout.Tests;

public class TimeoutHelperTests
{
    [Fact]
    public async Task Async_work_past_the_limit_throws_TimeoutException()
    {
        var ex = await Assert.ThrowsAsync<TimeoutException>(async () =>
            await TimeoutHelper.ExecuteAsyncWithTimeout(async ct => { await Task.Delay(10_000, ct); return 1; }, 100, CancellationToken.None));
        Assert.IsAssignableFrom<OperationCanceledException>(ex.InnerException);
    }

    [Fact]
    public async Task Async_work_within_the_limit_returns_its_result()
    {
        var result = await TimeoutHelper.ExecuteAsyncWithTimeout(async ct => { await Task.Delay(10, ct); return 42; }, 5_000, CancellationToken.None);
        Assert.Equal(42, result);
    }

    [Fact]
    public async Task Caller_cancellation_stays_a_cancellation()
    {
        using var cts = new CancellationTokenSource(100);
        await Assert.ThrowsAnyAsync<OperationCanceledException>(async () =>
            await TimeoutHelper.ExecuteAsyncWithTimeout(ct => new ValueTask(Task.Delay(10_000, ct)), 10_000, cts.Token));
    }

    [Fact]
    public void Sync_work_polling_the_token_times_out()
    {
        Assert.Throws<TimeoutException>(() =>
            TimeoutHelper.ExecuteSyncWithTimeout(ct => { while (true) { ct.ThrowIfCancellationRequested(); Thread.Sleep(5); } }, 100, CancellationToken.None));
    }

    [Fact]
    public async Task Force_immediate_return_does_not_wait_for_work_that_ignores_the_token()
    {
        var sw = Stopwatch.StartNew();
        await Assert.ThrowsAsync<TimeoutException>(() =>
            TimeoutHelper.ExecuteSyncWithTimeoutForceImmediateReturn(_ => { Thread.Sleep(5_000); return 1; }, 100, CancellationToken.None));
        Assert.True(sw.Elapsed < TimeSpan.FromSeconds(3), $"returned after {sw.Elapsed}");
    }
}
