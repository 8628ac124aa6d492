using System.Management;
using PrineMex.Utilities.Wmi;

namespace Miletra.Scanning.Windows.Wmi;

/// <summary>WMI of this computer (root\cimv2 of the local computer, the process's own account), as the service's WmiUtils reads it.</summary>
public partial class WmiScanner : IWmiScanner
{
    public List<WmiResultDictionary> Query(string query)
    {
        var scope = new ManagementScope(@"root\cimv2");
        scope.Connect();
        return WmiUtils.GetForwardOnlyObjectCollection(query, scope);
    }
}
