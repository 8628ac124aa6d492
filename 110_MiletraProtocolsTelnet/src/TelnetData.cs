/*
 * Carries a received banner; ToString returns that banner, or an empty string when none is set.
 */
namespace Miletra.Protocols.Telnet;

public class TelnetData
{
    public string? Banner { get; set; }

    public override string ToString() => Banner ?? string.Empty;
}
