/*
 * Maps a host record from the urn:vim25 XML namespace onto typed properties, building on
 * ManagedEntity, whose constructor throws ArgumentNullException for a null client or reference.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class HostSystem : ManagedEntity
    {
        /// <summary>
        /// Each repeated vm element becomes one reference in this list, with no wrapper element
        /// around them; the list starts empty rather than null.
        /// </summary>
        [XmlElement("vm")]
        public List<ManagedObjectReference> Vm { get; set; } = [];

        [XmlElement("runtime")]
        public HostRuntimeInfo Runtime { get; set; }

        [XmlElement("summary")]
        public HostListSummary Summary { get; set; }

        [XmlElement("hardware")]
        public HostHardwareInfo Hardware { get; set; }

        [XmlElement("config")]
        public HostConfigInfo Config { get; set; }

        [XmlElement("datastore")]
        public List<ManagedObjectReference> Datastore { get; set; } = [];

        /// <summary>
        /// Both arguments go unchanged to the ManagedEntity constructor, which does the null
        /// checks.
        /// </summary>
        public HostSystem(IVimClient client, ManagedObjectReference moRef) : base(client, moRef)
        {
        }
    }
}
