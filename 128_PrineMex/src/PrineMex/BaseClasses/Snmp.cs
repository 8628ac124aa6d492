/*
 * Plain mutable ISnmp implementation holding six SNMP string values, all starting null with no
 * validation on set.
 */
using PrineMex.Domain.Scanning;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// Every property is a direct field wrapper with no trimming or format checks.
    /// </summary>
    public class Snmp : ISnmp
    {
        private string _sysoid;
        private string _contact;
        private string _name;
        private string _description;
        private string _location;
        private string _model;
        public Snmp()
        {
        }
        /// <summary>
        /// Stored exactly as given; nothing checks its OID format.
        /// </summary>
        public string Sysoid
        {
            get { return _sysoid; }
            set { _sysoid = value; }
        }
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }
    }
}
