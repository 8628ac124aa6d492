namespace Miletra.VCenterScanning.Interfaces;

/// <summary>
/// The returned string is null when neither name resolves.
/// </summary>
public interface IIpAddressDataProvider
{
    /// <summary>
    /// Return ip of the FQDN or Hostname from Name
    /// </summary>
    /// <param name="fqdn"></param>
    /// <param name="assetName"></param>
    /// <returns>if the data is found otherwise null</returns>
    string? GetIpAddressForFqdnOrHostName(string fqdn, string assetName);
}
