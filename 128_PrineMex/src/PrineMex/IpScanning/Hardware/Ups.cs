using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpScanning;
using SnmpSharpNet;

namespace PrineMex.IpScanning.Hardware
{
    /// <summary>UPS class</summary>
    [CLSCompliant(false)]
	public static class Ups
	{
		/// <summary>Check for UPS</summary>
		/// <param name="scanningAsset">Scanning ip</param>
		/// <returns>True, if UPS is found</returns>
		public static bool CheckUps(IScanningAsset scanningAsset)
		{
			// Only the first HTTP response whose Server header starts with "ups_server" (any case)
			// is used; a null header counts as no match.
			var info = scanningAsset.HttpData.FirstOrDefault(e => e.HttpServer?.StartsWith("ups_server", StringComparison.InvariantCultureIgnoreCase) ?? false);
			if (info == null)
			{
				return false;
			}

			// UPS units are filed under the printer asset type here.
			scanningAsset.AssetType = AssetTypes.printer;
			foreach (var authenticate in info.HttpHeaderWwwAuthenticate)
			{
				try
				{
					// Takes the first quoted value from each WWW-Authenticate header, e.g. Basic
					// realm="X1" gives X1; with several headers the last non-blank one wins.
					var mod = authenticate.Substring(authenticate.IndexOf('"') + 1);
					mod = mod.Remove(mod.IndexOf('"'));
					if (!string.IsNullOrWhiteSpace(mod))
					{
						scanningAsset.Model = mod;
					}
				}
				catch
				{
					// ignored
				}
			}

			return true;
		}
        /// <summary>
        /// Scans a device that it thinks is a UPS device using SNMP
        /// </summary>
        /// <param name="scanningAsset">The scanned asset</param>
        /// <param name="provider">the snmp handler</param>
        public static void UpsSnmp(ScanningAsset scanningAsset, SnmpProvider provider)
        {
            try
            {
                Oid tmpOid;
                var info = UpsSnmpInfo.GetAllOids();
                Dictionary<string, string> chosenOid = null;

                // Each OID set is tried in turn by querying only its "Model" OID; the first set
                // that answers with a real value is chosen.
                foreach (var oid in info)
                {
                    var pdu = new FixedPdu { Type = SnmpSharpNet.PduType.Get };

                    // First throws if a set has no "Model" entry; the outer catch then logs and
                    // ends the scan.
                    tmpOid = new Oid(oid.First(e => e.Value == "Model").Key);
                    pdu.VbList.Add(tmpOid);

                    var dict = provider.Get(pdu, "");
                    if (dict == null || dict.Count == 0)
                    {
                        continue;
                    }

                    if (!dict.ContainsKey(tmpOid))
                    {
                        continue;
                    }

                    if (dict[tmpOid] == null)
                    {
                        continue;
                    }

                    // Some agents return the text "null" instead of a missing value, so that also
                    // counts as no answer.
                    if (dict[tmpOid].ToString()?.Trim().ToLowerInvariant() == "null")
                    {
                        continue;
                    }

                    chosenOid = oid;
                    break;
                }

                if (chosenOid == null)
                {
                    return;
                }

                // The asset type is set as soon as a model OID answers, even if the full query
                // below returns nothing.
                scanningAsset.AssetType = AssetTypes.printer;

                var pduData = new FixedPdu(SnmpSharpNet.PduType.Get);
                // All OIDs of the chosen set are fetched in one Get request.
                pduData.VbList.Add(chosenOid.Keys.Select(e => new Oid(e)).ToList());

                var dictData = provider.Get(pduData, "");
                if (dictData == null || dictData.Count == 0)
                {
                    return;
                }

                var upsInfo = new UpsSnmpInfo(dictData, chosenOid);
                scanningAsset.UpsSnmpInfo = upsInfo;

                // SNMP values only fill model, manufacturer and description when they are still
                // blank.
                if (!string.IsNullOrWhiteSpace(upsInfo.Model) && string.IsNullOrWhiteSpace(scanningAsset.Model))
                {
                    scanningAsset.Model = upsInfo.Model;
                }

                if (!string.IsNullOrWhiteSpace(upsInfo.Manufacturer) && string.IsNullOrWhiteSpace(scanningAsset.Manufacturer))
                {
                    scanningAsset.Manufacturer = upsInfo.Manufacturer;
                }

                if (!string.IsNullOrWhiteSpace(upsInfo.Name) && string.IsNullOrWhiteSpace(scanningAsset.Description))
                {
                    scanningAsset.Description = upsInfo.Name;
                }
            }
            catch (Exception ex)
            {
                Logger.DBG(ex, "Error scanning UPS SNMP: ");
            }
        }
    }
}
