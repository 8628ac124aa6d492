using PrineMex.Logging;

namespace PrineMex.Utilities.Strings;

/// <summary>Writes an SSH session's log lines to the service log, in the given section, for the asset scanned.</summary>
public class RebexLogger : Rebex.ILogWriter
{
    private readonly object _scanningAsset;
    private readonly LogSection _section;

    public RebexLogger(object scanningAsset, LogSection sSH)
    {
        _scanningAsset = scanningAsset;
        _section = sSH;
    }

    public void Write(string message) => Logger.LogSection(_section, LogLevel.Debug, _scanningAsset, message);
}
