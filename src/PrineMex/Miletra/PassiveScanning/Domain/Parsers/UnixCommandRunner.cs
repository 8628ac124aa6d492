extern alias sensor;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Miletra.Discovery.Common.DataSources;
using sensor::Miletra.IT.Sensor.Unix;
using sensor::Miletra.IT.Sensor.Unix.Commands;

namespace Miletra.PassiveScanning.Domain.Parsers;

/// <summary>
/// 140's Linux commands (<c>*Commands.Get…With…</c>) run as the same-named command classes of 224 (<c>…With…Command</c>),
/// the ones the IT sensor runs, registered as the sensor registers them; their output comes from the scan's data source.
/// </summary>
internal static class UnixCommandRunner
{
    private static readonly Lazy<IUnixCommandFactory> Factory = new(() =>
        new ServiceCollection().AddLogging().AddUnixScanning().BuildServiceProvider().GetRequiredService<IUnixCommandFactory>());

    /// <summary>What the command parsed from its output; the default when it could not run or parse.</summary>
    public static T Run<TCommand, T>(global::PrineMex.Utilities.DataSource.IDataSource dataSource) where TCommand : UnixCommand<T>
        => Factory.Value.GetCommand<TCommand>().ExecuteCommand(new SensorDataSource(dataSource)).GetAwaiter().GetResult().Item1;

    /// <summary>
    /// As <see cref="Run{TCommand,T}(global::PrineMex.Utilities.DataSource.IDataSource)"/> with the command's parameters (a tool's
    /// path, a device name) and whether sudo may be used: a command that may run with sudo does so only when allowed, one that
    /// needs it gives the default without it (as the sensor's command information decides).
    /// </summary>
    public static T Run<TCommand, T>(global::PrineMex.Utilities.DataSource.IDataSource dataSource, bool useSudo, params string[] variables) where TCommand : UnixCommand<T>
    {
        var command = Factory.Value.GetCommand<TCommand>();
        var information = new Google.Protobuf.Collections.RepeatedField<Miletra.Discovery.Model.Proto.Sensor.Unix.CommandInformation>
        {
            new Miletra.Discovery.Model.Proto.Sensor.Unix.CommandInformation { Command = command.BaseCommand.ToString(), IsSudoAvailable = useSudo },
        };
        return command.ExecuteCommand(new SensorDataSource(dataSource), information, default, variables).GetAwaiter().GetResult().Item1;
    }

    public static List<TItem> RunList<TCommand, TEntry, TItem>(global::PrineMex.Utilities.DataSource.IDataSource dataSource, bool useSudo, Func<TEntry, TItem> map, params string[] variables)
        where TCommand : UnixCommand<List<TEntry>>
        => Run<TCommand, List<TEntry>>(dataSource, useSudo, variables)?.Select(map).ToList();

    public static List<TItem> RunList<TCommand, TEntry, TItem>(global::PrineMex.Utilities.DataSource.IDataSource dataSource, Func<TEntry, TItem> map)
        where TCommand : UnixCommand<List<TEntry>>
        => Run<TCommand, List<TEntry>>(dataSource)?.Select(map).ToList();

    private sealed class SensorDataSource(global::PrineMex.Utilities.DataSource.IDataSource dataSource) : IDataSource
    {
        public string IpAddress => null;

        public Task<CommandResult> RunCommand(string command, bool sudo, CancellationToken cancellationToken = default)
        {
            var (output, status) = dataSource.RunCommand(command, sudo);
            return Task.FromResult(new CommandResult { Output = output, StatusCode = status });
        }
    }
}
