using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain;

namespace PrineMex.BL.Aix;

/// <summary>The Windows scan's Exchange step (behind its licence check): whether the Exchange section (TsysWaittime 82) is due and
/// whether the computer runs Exchange, before an Exchange rescan of it is queued.</summary>
public partial class ExchangeManager
{
    public bool IsScanNow(object assetIdNumeric, object waitDays, object mode, PrineMex.DL.DatabaseContext ctx) =>
        AssetManager.IsSectionDue(assetIdNumeric, 82, waitDays, mode, ctx);

    /// <summary>Whether a Microsoft Exchange service (Win32_Service named MSExchange…) is running on the computer at the address, over WMI
    /// with the first of its Windows credentials it accepts; a computer WMI does not reach counts as none (the error is logged).</summary>
    public bool HasRunningExchangeService(object ipAddress, IEnumerable<object> accounts)
    {
        try
        {
            return PrineMex.BL.HyperV.HyperVLogManager.Query(ipAddress?.ToString(), accounts?.OfType<SystemCredential>().ToList(),
                "SELECT Name FROM Win32_Service WHERE Name LIKE 'MSExchange%' AND State = 'Running'").Count > 0;
        }
        catch (Exception e)
        {
            PrineMex.Logging.Logger.Error("Exchange service check of " + ipAddress + " failed", e);
            return false;
        }
    }
}
