using System;
using System.Collections.Generic;
using System.Linq;
using Miletra.OnPremise.AutoUpdate.Domain;
using Miletra.OnPremise.AutoUpdate.Utilities;

// ReSharper disable NotNullOrRequiredMemberIsNotInitialized
namespace Miletra.OnPremise.AutoUpdate.BL;

/// <summary>
/// This class represents the distribution of the Miletra installation across several machines.
/// </summary>
public class AllMiletraInstallations
{
    /// <summary>
    /// Installation details.
    /// </summary>
    public required List<MiletraInstall> Installs { get; init; }

    /// <summary>
    /// Name of the primary machine.
    /// </summary>
    public string? PrimaryServer { get; init; }

    /// <summary>
    /// Whether this is a multi-server installation.
    /// </summary>
    public bool IsDistributed => Installs.Count > 1;

    private bool? _isThisMachine;

    /// <summary>
    /// Whether the machine this code runs on is the primary server.
    /// </summary>
    public bool IsThisMachineThePrimaryServer() 
    {
        if (_isThisMachine.HasValue)
        {
            return _isThisMachine.Value;
        }
        var result = PrimaryServer != null && string.Equals(PrimaryServer, Environment.MachineName, StringComparison.InvariantCultureIgnoreCase);
        _isThisMachine = result;
        return result;
    }

    public bool HasPrimaryServer => !string.IsNullOrWhiteSpace(PrimaryServer);
    
    /// <summary>
    /// Find the primary server.
    /// </summary>
    /// <returns>Installation the primary server</returns>
    public MiletraInstall? GetPrimary()
    {
        return Installs.FirstOrDefault(a => string.Equals(a.MachineName, PrimaryServer, StringComparison.InvariantCultureIgnoreCase)); 
    }

    /// <summary>
    /// Find a list of the names of the servers that make up this installation. 
    /// </summary>
    /// <returns>List of machine names</returns>
    public IList<string> GetServerNames()
    {
        return Installs.Select(a => a.MachineName).ToList();
    }

    /// <summary>
    /// Whether this Miletra installation has at least one install with a version that is lower than the given version.
    /// </summary>
    /// <param name="version">Version to compare with</param>
    /// <returns>True: at least one Miletra install has a lower version than the one given</returns>
    public bool HasInstallBelow(string version)
    {
        return Installs.Any(a => VersionUtils.CompareVersions(a.Version, version) is { IsSuccess: true, Value: < 0 });
    }
}
