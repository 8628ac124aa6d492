/*
 * Identifies a server object by its type attribute and the element text, with value equality so
 * two separately parsed copies compare equal and can serve as dictionary keys.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    [XmlType(Namespace = "urn:vim25")]
    [Serializable]
    [ExcludeFromCodeCoverage(Justification = "Not able to mock")]
    public class ManagedObjectReference
    {
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlText]
        public string Value { get; set; }

        public override string ToString()
        {
            return Type + "-" + Value;
        }
        public override bool Equals(object obj)
        {
            ManagedObjectReference other = obj as ManagedObjectReference;
            if (other == null)
                return false;

            return other.Type == this.Type && other.Value == this.Value;
        }

        /// <summary>
        /// Hashes the joined Type-Value string, so equal pairs always hash alike; type a-b with
        /// value c and type a with value b-c both give a-b-c and share a hash, yet Equals tells
        /// them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
    }
}
