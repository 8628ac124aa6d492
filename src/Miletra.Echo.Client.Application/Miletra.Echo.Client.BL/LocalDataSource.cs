using Miletra.Discovery.Common.DataSources;
using PrineMex.Utilities.DataSource;

namespace Miletra.Echo.Client.BL;

/// <summary>The Linux commands' data source on the agent's own machine: /bin/sh (the IT sensor's local shell), sudo only where it
/// needs no password.</summary>
public class LocalDataSource : PrineMex.Utilities.DataSource.IDataSource
{
    private readonly ShellDataSource _shell = new();

    public (string Output, int? StatusCode) RunCommand(string command, bool sudo)
    {
        var result = _shell.RunCommand(command, sudo).GetAwaiter().GetResult();
        return (result.Output, result.StatusCode);
    }
}
