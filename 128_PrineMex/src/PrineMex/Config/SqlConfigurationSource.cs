using Microsoft.Extensions.Configuration;

namespace PrineMex.Config;

/// <summary>
/// Configuration source that loads Kestrel binding values during the ASP.NET host build phase.
/// </summary>
public class SqlConfigurationSource : IConfigurationSource
{
    /// <summary>
    /// Builds the SQL-backed provider consumed by the ASP.NET configuration builder.
    /// </summary>
    /// <param name="builder">Configuration builder supplied by the host.</param>
    /// <returns>Provider that populates <c>MiletraApis:ListenPort</c>.</returns>
    public IConfigurationProvider Build(IConfigurationBuilder builder)
    {
        // A new provider per build, so each host build reads the port afresh.
        return new SqlConfigurationProvider();
    }
}
