/*
 * Plain data for one installer entry; every string here may be null because none has a default.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class Installer
{
    public string Name { get; set; }
    public string Type { get; set; }
    public string Cdn { get; set; }
    public string Version { get; set; }
    public string Rid { get; set; }
    public string Format { get; set; }
    public string Checksum { get; set; }
    public int FileSizeInBytes { get; set; }
}
