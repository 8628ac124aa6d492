/*
 * Holds per-asset scan state behind plain get/set pairs. The state covers the asset, the database
 * connection, adapter, table and row, a date-time service and timestamp, a per-field change-source
 * map, and new, changed, loaded and dirty flags. Each setter only stores its argument, with no
 * checks, so a getter returns what was last set, or the type's default before any set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Scanning;
using PrineMex.Utilities;

internal sealed class ScanContext
{
    private ScanningAsset _asset;
    private IDbConnection _connection;
    private IDateTimeService _dateTimeService;
    private bool _isNewAsset;
    /// <summary>
    /// Exposed as GetChangeSources and SetChangeSources despite its field name.
    /// </summary>
    private Dictionary<AssetField, AssetChangeSource> _assetFieldIndicators;
    private bool _isChanged;
    private bool _isLoaded;
    private bool _isDirty;
    private DataRow _dataRow;
    /// <summary>
    /// Exposed as GetTimestamp and SetTimestamp.
    /// </summary>
    private DateTime _date;
    private DbDataAdapter _dataAdapter;
    private DataTable _dataTable;

    public ScanningAsset GetAsset()
    {
        return _asset;
    }

    public void SetAsset(ScanningAsset asset)
    {
        _asset = asset;
    }

    public IDbConnection GetConnection()
    {
        return _connection;
    }

    public void SetConnection(IDbConnection connection)
    {
        _connection = connection;
    }

    public IDateTimeService GetDateTimeService()
    {
        return _dateTimeService;
    }

    public void SetDateTimeService(IDateTimeService dateTimeService)
    {
        _dateTimeService = dateTimeService;
    }

    public bool GetIsNewAsset()
    {
        return _isNewAsset;
    }

    public void SetIsNewAsset(bool isNewAsset)
    {
        _isNewAsset = isNewAsset;
    }

    public Dictionary<AssetField, AssetChangeSource> GetChangeSources()
    {
        // The dictionary is returned by reference, so changes a caller makes to it are seen
        // through this context.
        return _assetFieldIndicators;
    }

    public void SetChangeSources(Dictionary<AssetField, AssetChangeSource> changeSources)
    {
        _assetFieldIndicators = changeSources;
    }

    public bool GetIsChanged()
    {
        return _isChanged;
    }

    public void SetIsChanged(bool isChanged)
    {
        _isChanged = isChanged;
    }

    public bool GetIsLoaded()
    {
        return _isLoaded;
    }

    public void SetIsLoaded(bool isLoaded)
    {
        _isLoaded = isLoaded;
    }

    public bool GetIsDirty()
    {
        return _isDirty;
    }

    public void SetIsDirty(bool isDirty)
    {
        _isDirty = isDirty;
    }

    public DataRow GetRow()
    {
        return _dataRow;
    }

    public void SetRow(DataRow row)
    {
        _dataRow = row;
    }

    public DateTime GetTimestamp()
    {
        return _date;
    }

    public void SetTimestamp(DateTime timestamp)
    {
        _date = timestamp;
    }

    public DbDataAdapter GetAdapter()
    {
        return _dataAdapter;
    }

    public void SetAdapter(DbDataAdapter adapter)
    {
        _dataAdapter = adapter;
    }

    public DataTable GetTable()
    {
        return _dataTable;
    }

    public void SetTable(DataTable table)
    {
        _dataTable = table;
    }
}
