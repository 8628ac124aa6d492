using System.Diagnostics;
using System.Net.NetworkInformation;
using Microsoft.Extensions.DependencyInjection;
using Miletra.NetworkNamespace;
using Miletra.NetworkNamespace.Exceptions;

namespace Miletra.NetworkNamespace.Tests;

/// <summary>Makes a fresh network namespace holding a veth pair (needs root and iproute2), deletes it afterwards.</summary>
public sealed class TestNamespace : IDisposable
{
    public string Name { get; } = $"mlt{Environment.ProcessId}";
    public const string Interface = "mltveth0", Peer = "mltveth1";

    public TestNamespace()
    {
        Ip($"netns add {Name}");
        try { Ip($"-n {Name} link add {Interface} type veth peer name {Peer}"); }
        catch { Dispose(); throw; }
    }

    public void Dispose() => Ip($"netns delete {Name}");

    private static void Ip(string args)
    {
        using var p = Process.Start(new ProcessStartInfo("ip", args) { RedirectStandardError = true })!;
        var err = p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0) throw new InvalidOperationException($"ip {args}: {err}");
    }
}

public class NetworkNamespaceServiceTests(TestNamespace ns) : IClassFixture<TestNamespace>
{
    private static readonly INetworkNamespaceService Service =
        new ServiceCollection().AddNetworkNamespaceService().BuildServiceProvider().GetRequiredService<INetworkNamespaceService>();

    private static string[] InterfaceNames() => NetworkInterface.GetAllNetworkInterfaces().Select(n => n.Name).Order().ToArray();

    [Fact]
    public void Function_runs_inside_the_namespace_and_the_thread_returns()
    {
        var inside = Service.ExecuteInNamespaceIfNeeded(ns.Name, InterfaceNames);
        Assert.Equal(["lo", TestNamespace.Interface, TestNamespace.Peer], inside);
        Assert.DoesNotContain(TestNamespace.Interface, InterfaceNames());
    }

    [Fact]
    public void No_namespace_runs_the_function_here()
    {
        Assert.Equal(InterfaceNames(), Service.ExecuteInNamespaceIfNeeded(null, InterfaceNames));
    }

    [Fact]
    public void Missing_namespace_throws_open_error()
    {
        var ex = Assert.Throws<NetworkNamespaceException>(() => Service.ExecuteInNamespaceIfNeeded("mlt-no-such-ns", () => 1));
        Assert.Equal(NetworkNamespaceErrorCode.OpenFileDescriptorError, ex.ErrorCode);
    }

    [Fact]
    public void Exception_of_the_function_reaches_the_caller_after_the_restore()
    {
        Assert.Throws<FormatException>(() => Service.ExecuteInNamespaceIfNeeded<int>(ns.Name, () => throw new FormatException()));
        Assert.DoesNotContain(TestNamespace.Interface, InterfaceNames());
    }
}
