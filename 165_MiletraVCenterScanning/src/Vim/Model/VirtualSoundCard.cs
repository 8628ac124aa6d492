/*
 * Sound card base type. XmlInclude registers VirtualSoundBlaster16, VirtualHdAudioCard and
 * VirtualEnsoniq1371, so their xsi:type values map to those subclasses.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(VirtualSoundBlaster16))]
[XmlInclude(typeof(VirtualHdAudioCard))]
[XmlInclude(typeof(VirtualEnsoniq1371))]
[Serializable]
public class VirtualSoundCard : VirtualDevice {}
