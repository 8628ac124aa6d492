/*
 * Base for server objects that carry both a client and the reference identifying the object, plus
 * the parent reference and name read from XML.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class ManagedEntity
    {
        public ManagedObjectReference MoRef { get; set; }

        public IVimClient Client { get; set; }

        /// <summary>
        /// Throws ArgumentNullException if either argument is null, so construction never yields an
        /// entity lacking a client or reference.
        /// </summary>
        public ManagedEntity(IVimClient client, ManagedObjectReference moRef)
        {
            Client = client ?? throw new ArgumentNullException(nameof(client));
            MoRef = moRef ?? throw new ArgumentNullException(nameof(moRef));
        }

        [XmlElement("parent")]
        public ManagedObjectReference Parent { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }
    }
}
