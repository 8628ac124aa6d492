/*
 * Pairs a Unix command that yields a bool with its string parameters, which start as an empty
 * list.
 */
using System.Collections.Generic;
using Miletra.IT.Sensor.Unix.Commands;

namespace Miletra.IT.Sensor.Unix.DataProviders.Common;

public record TestCommand
{
    public TestCommand()
    {
        Parameters = new List<string>();
    }
    public IUnixCommand<bool> Command { get; init; }

    public List<string> Parameters { get; init; }
}
