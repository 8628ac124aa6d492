using System.ComponentModel;

namespace LS.Enums
{
    /// <summary>How a SQL Server instance lets users sign in (the instance's LoginMode: 1 Windows only, 2 mixed).</summary>
    public enum SqlServerAuthentication
    {
        [Description("Windows Authentication")] Windows = 1,
        [Description("SQL Server and Windows Authentication")] Mixed = 2,
    }
}
