/*
 * SCSI controller subtype VirtualLsiLogicSASController, registered through VirtualSCSIController's
 * XmlInclude list, with no added members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[Serializable]
public class VirtualLsiLogicSASController : VirtualSCSIController {}
