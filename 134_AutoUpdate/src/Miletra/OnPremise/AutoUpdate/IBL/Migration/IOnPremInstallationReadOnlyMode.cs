/*
 * Declares async read-only mode control: a migrated check, start, stop, and a restart of service
 * and website.
 */
namespace Miletra.OnPremise.AutoUpdate.IBL.Migration;

public interface IOnPremInstallationReadOnlyMode
{
    Task<bool> IsMigrated(CancellationToken cancellationToken);
    Task Start(CancellationToken cancellationToken);
    /// <summary>
    /// restart defaults to true, so a plain Stop call also asks for a restart.
    /// </summary>
    Task Stop(CancellationToken cancellationToken, bool restart = true);
    Task RestartServiceAndWebsite();
}
