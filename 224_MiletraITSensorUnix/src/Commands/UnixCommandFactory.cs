/*
 * Holds the registered commands keyed by the hash code of their runtime type and returns one by
 * the requested type.
 */
using Miletra.IT.Sensor.Unix.Commands.User;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Miletra.IT.Sensor.Unix.Commands;

public class UnixCommandFactory : IUnixCommandFactory
{
    private readonly IImmutableDictionary<int, IUnixCommand> _commands;

    public UnixCommandFactory(IEnumerable<IUnixCommand> commands)
    {
        // Two registered instances of the same type produce the same key, and
        // ToImmutableDictionary then throws ArgumentException.
        _commands = commands.ToImmutableDictionary(c => c.GetType().GetHashCode(), c => c);
    }

    /// <summary>
    /// The key is typeof(T), so T must be the concrete registered class; asking for an interface or
    /// base type finds nothing.
    /// </summary>
    public bool TryGetCommand<T>(out T command) where T : IUnixCommand
    {
        if (_commands.TryGetValue(typeof(T).GetHashCode(), out var result))
        {
            command = (T)result;
            return true;
        }

        command = default;
        return false;
    }

    /// <exception cref="ArgumentException">Thrown when <typeparam name="T"/> is not defined in the factory</exception>
    public T GetCommand<T>() where T : IUnixCommand
    {
        if (_commands.TryGetValue(typeof(T).GetHashCode(), out var result))
        {
            return (T)result;
        }

        throw new ArgumentException($"'{nameof(T)}' type '{typeof(T).Name}' is not defined in factory.");
    }
}
