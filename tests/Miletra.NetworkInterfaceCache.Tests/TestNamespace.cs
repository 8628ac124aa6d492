using System.Diagnostics;

/// <summary>
/// A network namespace with one end of a veth pair (10.79.{n}.1/24, up), the other end in this
/// namespace; made only where the run may (root, iproute2), else <see cref="Name"/> is null.
/// </summary>
public sealed class TestNamespace : IDisposable
{
    public TestNamespace()
    {
        if (Environment.UserName != "root" || !File.Exists("/usr/sbin/ip") && !File.Exists("/sbin/ip") && !File.Exists("/usr/bin/ip"))
            return;
        var id = Environment.ProcessId % 200 + 20;
        var name = $"libs1c{id}";
        Ip($"netns del {name}");
        if (Ip($"netns add {name}") != 0)
            return;
        Name = name;
        Link = $"lc{id}b";
        Subnet = $"10.79.{id}";
        Ip($"link add lc{id}a type veth peer name {Link} netns {name}");
        Ip($"-n {name} addr add {Subnet}.1/24 dev {Link}");
        Ip($"-n {name} link set {Link} up");
        Ip($"link set lc{id}a up");
    }

    public string Name { get; }
    public string Link { get; }
    public string Subnet { get; }

    private static int Ip(string arguments)
    {
        using var process = Process.Start(new ProcessStartInfo("ip", arguments) { RedirectStandardError = true });
        process!.WaitForExit();
        return process.ExitCode;
    }

    public void Dispose()
    {
        if (Name is not null)
            Ip($"netns del {Name}");
    }
}
