// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.DataSource;

/// <summary>Where the Linux commands (140) run: an SSH session to the asset (PrineMex.Utilities.Strings.SshDataSource).</summary>
public interface IDataSource
{
    /// <summary>Runs one command line on the host, with sudo when asked: its standard output and exit status (null when
    /// the status could not be read).</summary>
    (string Output, int? StatusCode) RunCommand(string command, bool sudo);
}
