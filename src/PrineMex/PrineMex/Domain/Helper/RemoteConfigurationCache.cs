using System;
using System.Data;

namespace PrineMex.Domain.Helper;

/// <summary>The deployment wizard runs' configuration as of its change time (tsysupdate.DeploymentWizardRunCaches). Nothing in the repo
/// holds wizard runs, so the cache keeps the change time it has seen.</summary>
public partial class RemoteConfigurationCache
{
    private DateTime? lastUpdate;

    public void Update(IDbConnection conn, DateTime? lastChanged) => lastUpdate = lastChanged;
}
