/*
 * Maps an environment name, which defaults to Production, to ConfigurationEnvironment: a name that
 * lowercases to "staging" gives Staging, and every other name gives Production.
 */
using Miletra.OnPremise.AutoUpdate.Enum;
using Microsoft.Extensions.Hosting;

namespace Miletra.OnPremise.AutoUpdate.Configuration.Options;

public class EnvironmentOptions
{
    public const string EnvironmentOptionsSection = "Environment";

    public string Name { get; init; } = Environments.Production;

    public ConfigurationEnvironment Environment =>
        Name.ToLower() == "staging"
            ? ConfigurationEnvironment.Staging
            : ConfigurationEnvironment.Production;
}
