/*
 * Adds nothing to VirtualSCSIController; its type alone marks a controller as this kind.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class VirtualBusLogicController : VirtualSCSIController
    {
    }
}
