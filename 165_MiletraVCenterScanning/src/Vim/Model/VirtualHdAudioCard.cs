/*
 * Sound card subtype VirtualHdAudioCard, registered for deserialization by VirtualSoundCard's
 * XmlInclude list.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualHdAudioCard : VirtualSoundCard {}
