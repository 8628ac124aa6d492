/*
 * Gate state record holding an open flag, failed servers, awaited installs and an installing flag;
 * a null WaitingFor becomes an empty list, as in Open.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.BL;

public record PrimaryGate(
    bool IsOpen,
    IReadOnlyList<string> FailedServers,
    IReadOnlyList<MiletraInstall>? WaitingFor = null,
    bool Installing = false)
{
    /// <summary>
    ///     The task is ready to begin
    /// </summary>
    public static PrimaryGate Open { get; } = new(true, Array.Empty<string>());

    public IReadOnlyList<MiletraInstall> WaitingFor { get; } = WaitingFor ?? Array.Empty<MiletraInstall>();
}
