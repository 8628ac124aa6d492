/*
 * Abstract base for entries that queue a scan after directory processing. It holds the OU, the
 * last scan time, the logged-in and force-rescan flags, and the minimum and maximum rescan
 * intervals in seconds. Each subclass decides in AddToScanQueue how its entry is queued.
 */
using System;
using Miletra.Scanning;
using PrineMex;

namespace PrineMex.BaseClasses
{
  // class that stores information about OU scans
  public abstract class ActiveScanInfo
  {
    private DateTime _lastScan;
    private string _ou;
    private bool _loggedIn;
    private bool _forceRescan;
    private int _minRescanTimeInSeconds;
    private int _maxRescanTimeInSeconds;

    /// <summary>
    /// Receives the database's current time and an asset factory. Both subclasses shown return
    /// without queuing when their identifying value (IP or NetBIOS name) is blank.
    /// </summary>
    public abstract void AddToScanQueue(DateTime currentDbDateTime, IAssetFactory assetFactory);

    public DateTime LastScan
    {
      get
      {
        return _lastScan;
      }
      set
      {
        _lastScan = value;
      }
    }

    public string OU
    {
      get
      {
        return _ou;
      }
      set
      {
        _ou = value;
      }
    }

    public bool LoggedIn
    {
      get
      {
        return _loggedIn;
      }
      set
      {
        _loggedIn = value;
      }
    }

    public bool ForceRescan
    {
      get
      {
        return _forceRescan;
      }
      set
      {
        _forceRescan = value;
      }
    }

    public int MinRescanTimeInSeconds
    {
      get
      {
        return _minRescanTimeInSeconds;
      }
      set
      {
        _minRescanTimeInSeconds = value;
      }
    }

    public int MaxRescanTimeInSeconds
    {
      get
      {
        return _maxRescanTimeInSeconds;
      }
      set
      {
        _maxRescanTimeInSeconds = value;
      }
    }
  }
}
