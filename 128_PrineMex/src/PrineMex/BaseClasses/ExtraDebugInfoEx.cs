/*
 * Gates extra HTTP, HTTPS, UPnP, SIP, DNS-SD and SSDP debug text on the configuration's WWWHeaders
 * switch. It chooses a field value, copies trimmed debug strings into a DataRow, and adds the
 * matching ntext columns to tblAssetCustom. The column names that UpdateAssetWWWHeaders writes are
 * the same ones CreateDbFields adds, so a row that lacks them makes the indexer throw.
 */
using System;
using System.Data;

using PrineMex.BL;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Data;

namespace PrineMex.BaseClasses
{
    /// <summary>
    /// Stateless helpers; each method takes the configuration as an argument and reads it directly
    /// without a null check.
    /// </summary>
    public static class ExtraDebugInfoEx
    {
        /// <summary>
        /// Get, or sets a debug field, depends on the scan configuration.
        /// </summary>
        /// <param name="field">The property to get, or set</param>
        /// <param name="value">The new value</param>
        /// <param name="scanConfig">The scan configuration, holding information if debug information is desired</param>
        public static string SetDebugField(string field, string value, IScanConfig scanConfig)
        {
            if (!scanConfig.WWWHeaders)
            {
                return field;
            }
            // A null value and an empty value are treated the same, so neither can clear an
            // existing field.
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            return field;
        }
        /// <summary>
        /// Does nothing when WWWHeaders is off. Otherwise it overwrites all eighteen columns, so
        /// every debugInfo property must be non-null or Trim throws NullReferenceException partway
        /// through and leaves the row partly updated.
        /// </summary>
        public static void UpdateAssetWWWHeaders(ExtraDebugInfo debugInfo, DataRow myRow, IScanConfig scanConfig)
        {
            if (!scanConfig.WWWHeaders)
            {
                return;
            }
            // Each value is trimmed before storage, so leading and trailing whitespace from raw
            // protocol output is dropped.
            myRow["CustTTL"] = debugInfo.CustTTL.Trim();
            myRow["CustHTTPWWWAuthenticate"] = debugInfo.CustHTTPWWWAuthenticate.Trim();
            myRow["CustHTTPBODY"] = debugInfo.CustHTTPBODY.Trim();
            myRow["CustHTTPHEADERS"] = debugInfo.CustHTTPHEADERS.Trim();
            myRow["CustHTTPRESPONSEURI"] = debugInfo.CustHTTPRESPONSEURI.Trim();
            myRow["CustHTTPSWWWAuthenticate"] = debugInfo.CustHTTPSWWWAuthenticate.Trim();
            myRow["CustHTTPSBODY"] = debugInfo.CustHTTPSBODY.Trim();
            myRow["CustHTTPSHEADERS"] = debugInfo.CustHTTPSHEADERS.Trim();
            myRow["CustHTTPSRESPONSEURI"] = debugInfo.CustHTTPSRESPONSEURI.Trim();
            myRow["CustHTTPSCertificateSubject"] = debugInfo.CustHTTPSCertificateSubject.Trim();
            myRow["CustHTTPSCertificateIssuers"] = debugInfo.CustHTTPSCertificateIssuers.Trim();
            myRow["CustUPNPOutput"] = debugInfo.CustUPNPOutput.Trim();
            myRow["CustUPNPXml"] = debugInfo.CustUPNPXml.Trim();
            myRow["CustSIPResponse"] = debugInfo.CustSIPResponse.Trim();
            myRow["CustDNSSDOutput"] = debugInfo.CustDNSSDOutput.Trim();
            myRow["CustSSDPOutput"] = debugInfo.CustSSDPOutput.Trim();
            myRow["CustSSDPXML"] = debugInfo.CustSSDPXML.Trim();
            myRow["CustSSDPDevices"] = debugInfo.CustSSDPDevices.Trim();
        }
        /// <summary>
        /// Adds the debug columns as nullable ntext on the connection that is passed in; the
        /// statement runs through the IDB abstraction rather than a command built here.
        /// </summary>
        public static void CreateDbFields(IDbConnection starterSqlConnection, IDB db)
        {
            // COL_LENGTH returns NULL when a column is missing, so the whole block runs only when
            // CustTTL is absent. Repeated calls are harmless, but if CustTTL exists while others
            // are missing, none of the others get added.
            db.ExecuteNonQuery(starterSqlConnection, "IF NOT COL_LENGTH('dbo.tblassetcustom', 'CustTTL') IS NOT NULL\r\n" +
                    "                    BEGIN\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustTTL] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPWWWAuthenticate] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPBODY] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPHEADERS] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPRESPONSEURI] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPSWWWAuthenticate] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPSBODY] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPSHEADERS] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPSRESPONSEURI] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPSCertificateSubject] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustHTTPSCertificateIssuers] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustUPNPOutput] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustUPNPXml] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustSIPResponse] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustDNSSDOutput] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustSSDPOutput] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustSSDPXML] ntext NULL\r\n" +
                    "                    ALTER TABLE tblAssetCustom ADD [CustSSDPDevices] ntext NULL\r\n" +
                    "                    END");
        }
    }
}
