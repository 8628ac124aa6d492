/*
 * Immutable record pairing a server name with a status string and a version string.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain;

public record LatestHistory(string ServerName, string Status, string Version);
