using PrineMex.Utilities.Wmi;

namespace Miletra.Scanning.Windows.Wmi;

/// <summary>WMI of the computer the agent runs on.</summary>
public partial interface IWmiScanner
{
    /// <summary>The rows a WQL query of root\cimv2 gives.</summary>
    List<WmiResultDictionary> Query(string query);
}
