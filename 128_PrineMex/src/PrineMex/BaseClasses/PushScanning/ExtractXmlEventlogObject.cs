/*
 * Holds per-run state for extracting event log entries from pushed XML: the source nodes, a target
 * row, scan timestamps, a hash, and database parameters paired with string fields for log file,
 * source name, user and message. There is no extraction logic here. The constructor stamps
 * StartDate from the database clock and asks the IDB for five fresh parameters, so each instance
 * carries its own parameter objects.
 */
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using System;
using System.Data;
using System.Xml;

namespace PrineMex.BaseClasses.PushScanning
{
    /// <summary>
    /// Mutable holder; every property has a plain getter and setter with no validation.
    /// </summary>
    public class ExtractXmlEventlogObject
    {
        private DataRow _myRow;
        private DateTime _startDate;
        private XmlNodeList _xmlNodes;
        private DateTime _lastEventScan;
        /// <summary>
        /// Nullable, unlike LastEventScan, so null can mean no new timestamp has been recorded yet;
        /// it starts null.
        /// </summary>
        private DateTime? _newLastEventScan;
        private IDbDataParameter _hashParam;

        private IDbDataParameter _logFile;
        private IDbDataParameter _sourceName;
        private IDbDataParameter _logUser;
        private IDbDataParameter _msg;
        /// <summary>
        /// String fields start empty rather than null, so reading them before any assignment is
        /// safe for string operations.
        /// </summary>
        private string _hash = string.Empty;
        private string _logFileString = string.Empty;
        private string _logUserString = string.Empty;
        private string _sourceNameString = string.Empty;
        private string _mgString = string.Empty;
        /// <summary>
        /// Both dependencies are used only here and are not stored.
        /// </summary>
        public ExtractXmlEventlogObject(IDB idb, IDateTimeService dateTimeService)
        {
            // Taken from the database clock rather than the local machine clock.
            StartDate = dateTimeService.GetDatabaseDateTime();
            // Each parameter comes from NewDBParameter, so its provider type matches the
            // connection IDB serves.
            HashParam = idb.NewDBParameter();
            LogFile = idb.NewDBParameter();
            SourceName = idb.NewDBParameter();
            LogUser = idb.NewDBParameter();
            Msg = idb.NewDBParameter();
        }
        public DataRow MyRow
        {
            get
            {
                return _myRow;
            }
            set
            {
                _myRow = value;
            }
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
        /// <summary>
        /// Null until a caller assigns the node list.
        /// </summary>
        public XmlNodeList XmlNodes
        {
            get
            {
                return _xmlNodes;
            }
            set
            {
                _xmlNodes = value;
            }
        }
        public DateTime LastEventScan
        {
            get
            {
                return _lastEventScan;
            }
            set
            {
                _lastEventScan = value;
            }
        }
        /// <summary>
        /// Callers can replace or clear the value freely; the class does not compare it with
        /// LastEventScan.
        /// </summary>
        public DateTime? NewLastEventScan
        {
            get
            {
                return _newLastEventScan;
            }
            set
            {
                _newLastEventScan = value;
            }
        }
        public string Hash
        {
            get
            {
                return _hash;
            }
            set
            {
                _hash = value;
            }
        }
        public IDbDataParameter HashParam
        {
            get
            {
                return _hashParam;
            }
            set
            {
                _hashParam = value;
            }
        }
        public IDbDataParameter LogFile
        {
            get
            {
                return _logFile;
            }
            set
            {
                _logFile = value;
            }
        }
        public IDbDataParameter SourceName
        {
            get
            {
                return _sourceName;
            }
            set
            {
                _sourceName = value;
            }
        }
        public IDbDataParameter LogUser
        {
            get
            {
                return _logUser;
            }
            set
            {
                _logUser = value;
            }
        }
        public IDbDataParameter Msg
        {
            get
            {
                return _msg;
            }
            set
            {
                _msg = value;
            }
        }
        /// <summary>
        /// Starts empty; the class never copies it into the LogFile parameter itself.
        /// </summary>
        public string LogFileString
        {
            get
            {
                return _logFileString;
            }
            set
            {
                _logFileString = value;
            }
        }
        public string LogUserString
        {
            get
            {
                return _logUserString;
            }
            set
            {
                _logUserString = value;
            }
        }
        public string SourceNameString
        {
            get
            {
                return _sourceNameString;
            }
            set
            {
                _sourceNameString = value;
            }
        }
        /// <summary>
        /// MgString is independent of Msg here; any syncing between them is up to the caller.
        /// </summary>
        public string MgString
        {
            get
            {
                return _mgString;
            }
            set
            {
                _mgString = value;
            }
        }
    }
}
