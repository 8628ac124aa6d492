using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using SqlServerInstance = PrineMex.Domain.SQL_Server.SqlServer;
using PrineMex.Utilities.Wmi;

namespace Miletra.Scanning.Windows.Wmi;

/// <summary>
/// The SQL Server instances of a Windows computer as SQL Server's own WMI provider gives them (root\Microsoft\SqlServer\ComputerManagement…,
/// one namespace per SQL Server release, newest first): each database engine service's (SqlServiceAdvancedProperty of SqlServiceType 1)
/// VERSION and SPLEVEL. The software scan puts the build version on a "Microsoft SQL Server YYYY" entry the registry lists without one.
/// </summary>
public partial class WmiSqlServerManager
{
    private static readonly string[] Namespaces = ["16", "15", "14", "13", "12", "11", "10", ""];

    public List<SqlServerInstance> GetSqlServerVersions(object omsWMI, object options)
    {
        var services = new Dictionary<string, SqlServerInstance>(StringComparer.OrdinalIgnoreCase);
        foreach (var release in Namespaces)
        {
            List<WmiResultDictionary> rows;
            try
            {
                rows = WmiUtils.GetForwardOnlyObjectCollection("SELECT ServiceName, PropertyName, PropertyStrValue, PropertyNumValue FROM SqlServiceAdvancedProperty WHERE SqlServiceType = 1",
                    WmiUtils.GetScope(@"root\Microsoft\SqlServer\ComputerManagement" + release, omsWMI, options, false, true));
            }
            catch (ManagementException e) when (e.ErrorCode == ManagementStatus.InvalidNamespace)
            {
                continue;
            }
            foreach (var service in rows.GroupBy(r => r["ServiceName"]?.ToString() ?? string.Empty).Where(g => !services.ContainsKey(g.Key)))
            {
                var version = service.FirstOrDefault(r => "VERSION".Equals(r["PropertyName"] as string, StringComparison.OrdinalIgnoreCase));
                var spLevel = service.FirstOrDefault(r => "SPLEVEL".Equals(r["PropertyName"] as string, StringComparison.OrdinalIgnoreCase));
                services[service.Key] = new SqlServerInstance { Version = version?["PropertyStrValue"] as string, SpLevel = Convert.ToInt32(spLevel?["PropertyNumValue"] ?? 0) };
            }
        }
        return services.Values.ToList();
    }
}
