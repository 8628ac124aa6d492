/*
 * Decides whether an asset's agent version meets a 9.4 minimum. The directly reported version is
 * preferred, with the relay-reported one as a fallback, and a missing version counts as supported.
 */
using PrineMex.Domain.Scanning;
using System;

internal static class AgentVersionChecker
{
  public static bool CheckAgentVersion(IScanningAsset asset)
  {
    string agentVersion = string.Empty;
    if (!string.IsNullOrWhiteSpace(asset.LsAgentVersion))
    {
      agentVersion = asset.LsAgentVersion;
    }

    if (string.IsNullOrWhiteSpace(agentVersion) && !string.IsNullOrWhiteSpace(asset.LsAgentVersionThroughRelay))
    {
      agentVersion = asset.LsAgentVersionThroughRelay;
    }
    return IsVersionSupported(agentVersion);
  }

  public static bool IsVersionSupported(string agentVersion)
  {
    if (string.IsNullOrWhiteSpace(agentVersion))
    {
      return true;
    }

    Version minimumVersion = new Version(9, 4);
    // Example: "9.3.1" is below 9.4 and fails, while "10.0" passes. Text that Version cannot
    // parse, such as "9", throws rather than returning false.
    return new Version(agentVersion) >= minimumVersion;
  }
}
