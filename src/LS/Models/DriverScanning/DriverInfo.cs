using System.Collections.Generic;
using System.Data;

namespace LS.Models.DriverScanning
{
    /// <summary>An asset's drivers by kind, whether each kind is scanned (TsysWaittime.Mode) and its last scan row (CFGname, Waitdays,
    /// Lasttime, Scantime); the printer driver scan's error.</summary>
    public class DriverInfo
    {
        public int AssetId { get; set; }
        public List<SystemDriver> SystemDrivers { get; set; } = new List<SystemDriver>();
        public List<PnpSignedDriver> PnpSignedDrivers { get; set; } = new List<PnpSignedDriver>();
        public List<PrinterDriver> PrinterDrivers { get; set; } = new List<PrinterDriver>();
        public bool IsSystemDriverScanningEnabled { get; set; }
        public bool IsPnpSignedDriverScanningEnabled { get; set; }
        public bool IsPrinterDriverScanningEnabled { get; set; }
        public DataRow SystemDriverScanTime { get; set; }
        public DataRow PnpSignedDriverScanTime { get; set; }
        public DataRow PrinterDriversScanTime { get; set; }
        public string PrinterDriverErrorText { get; set; }
    }
}
