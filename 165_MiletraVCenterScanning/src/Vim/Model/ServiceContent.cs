/*
 * Gathers references to the root folder, property collector, session manager and setting objects
 * plus the about information; each reference is a type/value pair compared by value, so it can be
 * matched against references found elsewhere.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class ServiceContent
    {
        [XmlElement("rootFolder")]
        public ManagedObjectReference RootFolder { get; set; }

        [XmlElement("propertyCollector")]
        public ManagedObjectReference PropertyCollector { get; set; }

        [XmlElement("about")]
        public AboutInfo About { get; set; }

        [XmlElement("sessionManager")]
        public ManagedObjectReference SessionManager { get; set; }

        [XmlElement("setting")]
        public ManagedObjectReference Setting { get; set; }
    }
}
