/*
 * Carries, as settable properties, the inputs and outputs of one ADSI search. These include the
 * SQL connection, domain and server settings, the LDAP path and domain names, the raw
 * SearchResultEntry results, the ADObjects built from them, exceptions each paired with a string,
 * and extra parameters keyed by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices.Protocols;
using PrineMex.Utilities.BaseClasses;
using PrineMex.IBL.DatabaseCache;

namespace PrineMex.AD
{
    public sealed class AdsiSearchAndResultModel
    {
        public IDbConnection SqlConnection { get; set; }

        public Domain LsDomain { get; set; }

        public ITsysASServersCachedRow ServerSettings { get; set; }

        [CLSCompliant(false)]
        public ICollection<ADObject> OuContents { get; set; }

        public IEnumerable<SearchResultEntry> AdsiEntriesFound { get; set; }

        public ICollection<Tuple<string, Exception>> Exceptions { get; set; }

        public string AdsiPath { get; set; }

        public string DomainNetBiosName { get; set; }
        
        public string PreferredDcOrDomainDnsName { get; set; }

        public Dictionary<string, object> ExtraParameters { get; set; }
    }
}
