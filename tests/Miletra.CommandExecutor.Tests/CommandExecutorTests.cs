using System.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using Miletra.CommandExecutor;

namespace Miletra.CommandExecutor.Tests;

public class CommandExecutorTests
{
    private static ICommandExecutor Executor() =>
        new ServiceCollection().AddCommandExecutor().BuildServiceProvider().GetRequiredService<ICommandExecutor>();

    [Fact]
    public async Task Output_holds_stdout_and_stderr_lines_without_blank_lines()
    {
        var output = await Executor().ExecuteCommandAsync("sh", "-c \"echo out; echo; echo err 1>&2\"");
        var lines = output.Split(Environment.NewLine, StringSplitOptions.None).SkipLast(1).Order();
        Assert.Equal(["err", "out"], lines);
    }

    [Fact]
    public async Task Exit_code_of_the_command_is_returned()
    {
        Assert.Equal(3, await Executor().GetExitCodeFromExecuteCommandAsync("sh", "-c \"echo x; exit 3\""));
    }

    [Fact]
    public async Task Missing_executable_throws()
    {
        await Assert.ThrowsAsync<Win32Exception>(() => Executor().ExecuteCommandAsync("no-such-command-4711", ""));
    }

    [Fact]
    public async Task Cancellation_kills_the_process_and_rethrows()
    {
        using var cts = new CancellationTokenSource(200);
        var started = DateTime.UtcNow;
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => Executor().GetExitCodeFromExecuteCommandAsync("sleep", "30", cts.Token));
        Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(10));
    }
}
