/*
 * Pairs a protocol name with its scanner settings; each implementing type also exposes a static
 * Default instance.
 */
using Miletra.Protocols.Abstractions.Models;

namespace Miletra.Protocols.Abstractions.Interfaces;

public interface IDefaultSettings
{
    static abstract IDefaultSettings Default { get; }

    string Protocol { get; }

    ScannerSettings ScannerSettings { get; }
}
