using System.Collections.Generic;

namespace LS.Models.ActiveDirectory
{
    /// <summary>The address attributes of an Active Directory user.</summary>
    public class AdUserAddress
    {
        public string Street;
        public string PostOfficeBox;
        public string City;
        public string Zip;
        public string State;
        public string Country;
        /// <summary>The country's two-letter code (the directory's "c" attribute).</summary>
        public string CountryCode;
        public string C => CountryCode;
        /// <summary>The lines of the postal address.</summary>
        public List<string> PostalAddress = new List<string>();
    }
}
