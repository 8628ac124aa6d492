/*
 * Names the kinds of installed component: scanning service, website, SQL Express or SQL Server.
 */
namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum ComponentType
{
    ScanningService,

    Website,

    SqlExpress,
    SqlServer
}
