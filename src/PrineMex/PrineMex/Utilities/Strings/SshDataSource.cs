using PrineMex.Utilities.DataSource;

namespace PrineMex.Utilities.Strings;

/// <summary>
/// Runs the Linux commands over a logged-in SSH session. A command asked with sudo runs through "sudo -S" with the
/// credential's sudo password (not for root). Its standard error is dropped, and its exit status is read from a line
/// echoed after it.
/// </summary>
public class SshDataSource : IDataSource
{
    private const string ExitMarker = "__prinemex_exit_status=";
    private readonly string _sudo;
    private readonly Rebex.Net.Ssh _ssh;

    public SshDataSource(string sudo, string userName, string serverName, Rebex.Net.Ssh ssh)
    {
        _sudo = sudo;
        UserName = userName;
        ServerName = serverName;
        _ssh = ssh;
    }

    public string UserName { get; }

    public string ServerName { get; }

    public (string Output, int? StatusCode) RunCommand(string command, bool sudo)
    {
        var line = sudo && UserName != "root"
            ? $"printf '%s\\n' {Quote(_sudo ?? string.Empty)} | sudo -S -p '' sh -c {Quote(command)}"
            : command;
        var output = _ssh.RunCommand($"{{ {line}\n}} 2>/dev/null; echo \"{ExitMarker}$?\"");
        var at = output.LastIndexOf(ExitMarker, StringComparison.Ordinal);
        if (at < 0)
            return (output, null);
        return (output.Substring(0, at), int.TryParse(output.Substring(at + ExitMarker.Length).Trim(), out var status) ? status : null);
    }

    private static string Quote(string text) => "'" + text.Replace("'", "'\\''") + "'";
}
