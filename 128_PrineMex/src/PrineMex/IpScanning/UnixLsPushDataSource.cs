/*
 * Declares a data-source type built from an XmlDocument.
 */
using System.Xml;

namespace PrineMex.IpScanning
{
    public class UnixLspushDataSource
    {
        public UnixLspushDataSource(XmlDocument xmldoc) {

        }
    }
}
