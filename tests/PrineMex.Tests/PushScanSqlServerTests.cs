using System.Xml;
using Xunit;

namespace PrineMex.Tests;

/// <summary>A SQL Server instance in a Windows agent scan's XML (PushScanningService.GetSqlServerFromNode, behind the agent queue's licence
/// check): its service pack is worked out from a 2016 build the instance reports with level 0.</summary>
public class PushScanSqlServerTests
{
    private static PrineMex.Domain.SQL_Server.SqlServer Read(string xml)
    {
        var document = new XmlDocument();
        document.LoadXml(xml);
        return PushScanningService.GetSqlServerFromNode(document.DocumentElement!);
    }

    [Fact]
    public void A_2016_instance_reported_at_level_0_gets_its_service_pack_from_the_build_others_keep_theirs()
    {
        var sp2 = Read("<SQLSERVER><Version>13.0.5026.0</Version><SpLevel>0</SpLevel></SQLSERVER>");
        Assert.Equal(("13.0.5026.0", 2), (sp2.Version, sp2.SpLevel));
        // the first 2016 release and later releases (no service packs) stay at 0; a reported level is kept
        Assert.Equal(0, Read("<SQLSERVER><Version>13.0.1601.5</Version><SpLevel>0</SpLevel></SQLSERVER>").SpLevel);
        Assert.Equal(0, Read("<SQLSERVER><Version>15.0.4345.5</Version><SpLevel>0</SpLevel></SQLSERVER>").SpLevel);
        Assert.Equal(1, Read("<SQLSERVER><Version>13.0.6300.2</Version><SpLevel>1</SpLevel></SQLSERVER>").SpLevel);
    }
}
