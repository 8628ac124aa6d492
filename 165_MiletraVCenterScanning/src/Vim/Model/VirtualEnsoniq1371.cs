/*
 * Sound card subtype for VirtualEnsoniq1371, made known to the serializer through
 * VirtualSoundCard's XmlInclude list.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualEnsoniq1371 : VirtualSoundCard {}
