/*
 * Pairs a request type with the path of an XML file.
 */
namespace Miletra.VCenterScanning.Domain;

public class TestXmlResponse
{
    public Type? RequestType { get; set; }
    public string XmlPath { get; set; } = string.Empty;
};
