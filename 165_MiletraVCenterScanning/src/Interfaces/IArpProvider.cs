/*
 * Declares one method that returns IP information as a string-to-string dictionary.
 */
namespace Miletra.VCenterScanning.Interfaces;

public interface IArpProvider
{
    IDictionary<string, string> GetIpInfo();
}
