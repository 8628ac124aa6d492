/*
 * Plain data for one sub-component file: name, version, owning component, hash, URL, file name and
 * size.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class SubComponent
{
    public string Name { get; set; }
    public string Version { get; set; }
    public string Component { get; set; }
    public string Hash { get; set; }
    public string Url { get; set; }
    public string FileName { get; set; }
    public int FileSize { get; set; }
}
