/*
 * Holds a session's key, user name and full name, with no namespace attribute of its own.
 */
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim.Model
{
    public class UserSession
    {
        [XmlElement("key")]
        public string Key { get; set; }

        [XmlElement("userName")]
        public string UserName { get; set; }

        [XmlElement("fullName")]
        public string FullName { get; set; }
    }
}
