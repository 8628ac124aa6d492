/*
 * Two mutable state holders used while extracting pushed XML scan data, with no logic beyond their
 * constructors. ExtractedXmlData carries one section's context: the original DataTable, an empty
 * schema copy for new rows, uptime scan timestamps, and collected software, SQL Server, cluster
 * and Hyper-V results. GetDataPassthroughObject carries per-item scratch values: names, captions,
 * location and installer with two database parameters, a parameter list, a StringBuilder for hash
 * input, and uptime and hardware figures.
 */
using PrineMex.Domain.HyperV;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.SQL_Server;
using PrineMex.Domain.WindowsCluster;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace PrineMex.BaseClasses.PushScanning
{
    /// <summary>
    /// Constructed once per section; the collections below start empty except Software.
    /// </summary>
    public class ExtractedXmlData
    {
        private DateTime _startDate;
        private DataTable _rstOriginal;
        private DataTable _rstNewscan;
        /// <summary>
        /// Left null, unlike the other lists, so callers must assign it before adding items.
        /// </summary>
        private List<PushScanningSoftware> _software;
        /// <summary>
        /// Starts at DateTime.MinValue (zero ticks) rather than null, so HasValue is true until a
        /// caller sets it to null.
        /// </summary>
        private DateTime? _newLastUptimeScan = new DateTime?(new DateTime(0L));
        private List<SqlServer> _sqlServers = new List<SqlServer>();
        private List<WindowsCluster> _windowsClusters = new List<WindowsCluster>();
        private WindowsClusterLogScanResult _windowsClusterLogs = new WindowsClusterLogScanResult();
        private HyperVLogScanResult _hyperVLogs = new HyperVLogScanResult();
        private string _section;
        private string _table;
        private DateTime _lastUptimeScan;
        private bool _isLsPush;
        /// <summary>
        /// rstOriginal must be non-null because the constructor calls Clone on it.
        /// </summary>
        public ExtractedXmlData(string section, string table, DateTime lastUptimeScan, bool isLsPush, DataTable rstOriginal, IDateTimeService dateTimeService)
        {
            Section  = section;
            Table  = table;
            LastUptimeScan  = lastUptimeScan;
            IsLsPush  = isLsPush;
            RstOriginal = rstOriginal;
            // DataTable.Clone copies the schema and constraints but no rows, so RstNewscan starts
            // empty with the same columns as RstOriginal.
            RstNewscan = rstOriginal.Clone();
            // Stamped from the database clock when the object is created, not when it is later
            // used.
            StartDate = dateTimeService.GetDatabaseDateTime();
        }
        public DateTime StartDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }
        public DataTable RstOriginal
        {
            get
            {
                return _rstOriginal;
            }
            set
            {
                _rstOriginal = value;
            }
        }
        /// <summary>
        /// Replacing this table drops the schema link set up in the constructor; nothing re-checks
        /// column compatibility.
        /// </summary>
        public DataTable RstNewscan
        {
            get
            {
                return _rstNewscan;
            }
            set
            {
                _rstNewscan = value;
            }
        }
        /// <summary>
        /// Same zero-tick default as GetDataPassthroughObject.NewLastUptimeScan.
        /// </summary>
        public DateTime? NewLastUptimeScan
        {
            get
            {
                return _newLastUptimeScan;
            }
            set
            {
                _newLastUptimeScan = value;
            }
        }
        public List<SqlServer> SqlServers
        {
            get
            {
                return _sqlServers;
            }
            set
            {
                _sqlServers = value;
            }
        }
        public List<WindowsCluster> WindowsClusters
        {
            get
            {
                return _windowsClusters;
            }
            set
            {
                _windowsClusters = value;
            }
        }
        /// <summary>
        /// Starts as a new empty result object, so callers can add to it without a null check.
        /// </summary>
        public WindowsClusterLogScanResult WindowsClusterLogs
        {
            get
            {
                return _windowsClusterLogs;
            }
            set
            {
                _windowsClusterLogs = value;
            }
        }
        public HyperVLogScanResult HyperVLogs
        {
            get
            {
                return _hyperVLogs;
            }
            set
            {
                _hyperVLogs = value;
            }
        }
        /// <summary>
        /// Returns null until assigned (see the field).
        /// </summary>
        public List<PushScanningSoftware> Software
        {
            get
            {
                return _software;
            }
            set
            {
                _software = value;
            }
        }
        public string Section
        {
            get
            {
                return _section;
            }
            set
            {
                _section = value;
            }
        }
        public string Table
        {
            get
            {
                return _table;
            }
            set
            {
                _table = value;
            }
        }
        public DateTime LastUptimeScan
        {
            get
            {
                return _lastUptimeScan;
            }
            set
            {
                _lastUptimeScan = value;
            }
        }
        /// <summary>
        /// Plain flag stored from the constructor; this class does not read it.
        /// </summary>
        public bool IsLsPush
        {
            get
            {
                return _isLsPush;
            }
            set
            {
                _isLsPush = value;
            }
        }
    }

    /// <summary>
    /// Marked not CLS-compliant because it exposes the ushort property UptimeEventType.
    /// </summary>
    [CLSCompliant(false)]
    public class GetDataPassthroughObject
    {
        private IDbDataParameter _locationDbParameter;
        private IDbDataParameter _installedByDbParameter;
        /// <summary>
        /// Defaults to false, so items are added unless a caller sets this.
        /// </summary>
        private bool _doNotAdd;
        private ushort _uptimeEventType;
        private DateTime _lastUptimeScan;
        private DateTime _startdate;
        private long _totalMem;
        private int _amountOfProcessors;
        private string _softwareName = string.Empty;
        private string _softwarePublisher = string.Empty;
        private string _featureName = string.Empty;
        private string _featureCaption = string.Empty;
        private string _name = string.Empty;
        private string _sid = string.Empty;
        private string _caption = string.Empty;
        private string _command = string.Empty;
        private string _location = string.Empty;
        private string _installedBy = string.Empty;
        private string _hash = string.Empty;
        /// <summary>
        /// Starts empty; filled only by callers, and nothing here links it to the two dedicated
        /// parameters.
        /// </summary>
        private List<IDbDataParameter> _parameters = new List<IDbDataParameter>();
        /// <summary>
        /// One builder per object; this class never clears it, so reusing the object across items
        /// keeps appending to earlier content.
        /// </summary>
        private StringBuilder _stringToHash = new StringBuilder();
        /// <summary>
        /// Zero ticks (DateTime.MinValue), not null.
        /// </summary>
        private DateTime? _newLastUptimeScan = new DateTime?(new DateTime(0L));
        private string _processor = string.Empty;
        /// <summary>
        /// Creates only the location and installed-by parameters; other parameters go into
        /// Parameters.
        /// </summary>
        public GetDataPassthroughObject(IDB db, DateTime startdate, DateTime lastUptimeScan)
        {
            LocationDbParameter = db.NewDBParameter();
            InstalledByDbParameter = db.NewDBParameter();
            Startdate = startdate;
            LastUptimeScan = lastUptimeScan;
        }

        public string SoftwareName
        {
            get { return _softwareName; }
            set { _softwareName = value; }
        }

        public string SoftwarePublisher
        {
            get { return _softwarePublisher; }
            set { _softwarePublisher = value; }
        }

        public string FeatureName
        {
            get { return _featureName; }
            set { _featureName = value; }
        }

        public string FeatureCaption
        {
            get { return _featureCaption; }
            set { _featureCaption = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Lower-case name kept as is; it backs _sid.
        /// </summary>
        public string sid
        {
            get { return _sid; }
            set { _sid = value; }
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        public string Command
        {
            get { return _command; }
            set { _command = value; }
        }

        /// <summary>
        /// Created by the IDB in the constructor; Location holds the separate string value.
        /// </summary>
        public IDbDataParameter LocationDbParameter
        {
            get { return _locationDbParameter; }
            set { _locationDbParameter = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public IDbDataParameter InstalledByDbParameter
        {
            get { return _installedByDbParameter; }
            set { _installedByDbParameter = value; }
        }

        public string InstalledBy
        {
            get { return _installedBy; }
            set { _installedBy = value; }
        }

        public string Hash
        {
            get { return _hash; }
            set { _hash = value; }
        }

        public List<IDbDataParameter> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        public StringBuilder StringToHash
        {
            get { return _stringToHash; }
            set { _stringToHash = value; }
        }

        public bool DoNotAdd
        {
            get { return _doNotAdd; }
            set { _doNotAdd = value; }
        }

        /// <summary>
        /// Unsigned 16-bit, so only values from 0 to 65535 fit; this type is the reason for the
        /// CLSCompliant(false) attribute.
        /// </summary>
        public ushort UptimeEventType
        {
            get { return _uptimeEventType; }
            set { _uptimeEventType = value; }
        }

        public DateTime LastUptimeScan
        {
            get { return _lastUptimeScan; }
            set { _lastUptimeScan = value; }
        }

        public DateTime? NewLastUptimeScan
        {
            get { return _newLastUptimeScan; }
            set { _newLastUptimeScan = value; }
        }

        public DateTime Startdate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }

        /// <summary>
        /// A long, so large memory totals do not overflow an int; the unit is not set here.
        /// </summary>
        public long TotalMem
        {
            get { return _totalMem; }
            set { _totalMem = value; }
        }

        public int AmountOfProcessors
        {
            get { return _amountOfProcessors; }
            set { _amountOfProcessors = value; }
        }

        /// <summary>
        /// Starts empty, like the other string fields here.
        /// </summary>
        public string Processor
        {
            get { return _processor; }
            set { _processor = value; }
        }
    }
}
