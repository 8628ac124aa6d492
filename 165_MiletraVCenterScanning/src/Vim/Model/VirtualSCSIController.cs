/*
 * SCSI controller base. Its XmlInclude list registers the BusLogic, LsiLogic SAS and LsiLogic
 * subtypes, so xsi:type values naming them deserialize into those classes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
[XmlType(Namespace = "urn:vim25")]
[XmlInclude(typeof(VirtualBusLogicController))]
[XmlInclude(typeof(VirtualLsiLogicSASController))]
[XmlInclude(typeof(VirtualLsiLogicController))]
[Serializable]
public class VirtualSCSIController : VirtualController {}
