/*
 * IWarrantyScraper inherits IHasProxySettings, so every scraper also exposes read-only Proxy and
 * TimeOut values alongside its warranty lookup.
 */
using System.Collections.Generic;
using System.Net;
using PrineMex.BL;
using Miletra.WarrantyScanning;
using Miletra.WarrantyScanning.Helper;

namespace PrineMex.WarrantyScanning;

public interface IHasProxySettings
{
  IWebProxy Proxy { get; }
  int TimeOut { get; }
}

public interface IWarrantyScraper : IHasProxySettings
{
  /// <summary>
  /// Login, password and domain default to null, so callers may set a proxy address, port and
  /// timeout without credentials.
  /// </summary>
  void SetProxy(string proxyAddress, int proxyPort, int proxyTimeout, string login = null,
    string password = null, string domain = null);

  List<Warranty> GetWarranty(NormalWarranty assetWarranty, IScanConfig scanConfig,
    bool forceManufacturer = false);
}
