/*
 * Sorts scan exceptions into categories, decides whether the asset's scan must stop, and records
 * the message as an error row per asset and section. HandleConnectionError tests shutdown messages
 * and two COM error codes first, then WMI ManagementException codes, then unauthorized access, and
 * finally anything else. Each path ends in WriteErrorToDatabase unless the section is exempt.
 * WriteErrorToDatabase drops certain messages, then deletes the asset's existing row for that
 * section and inserts the new one on the caller's connection.
 */
using System;
using System.Data;
using System.Management;
using System.Runtime.InteropServices;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Interfaces;

/// <summary>
/// Handles errors raised while scanning and records them in the database.
/// </summary>
internal sealed class ScanErrorHandler : IScanningBase
{
    /// <summary>
    /// unchecked is needed because these HRESULT values exceed int.MaxValue; they are compared with
    /// COMException.ErrorCode.
    /// </summary>
    private const int RpcServerUnavailableHResult = unchecked((int)0x800706BA);
    private const int ServiceDisabledHResult = unchecked((int)0x80070422);

    private readonly IDB _db;

    /// <summary>
    /// Constructor containing all injected dependencies.
    /// </summary>
    public ScanErrorHandler(IDB db)
    {
        // A null database dependency is rejected at construction, so later methods can use _db
        // without checks.
        _db = db ?? throw new ArgumentNullException(nameof(db));
    }

    /// <summary>
    /// Handles connection errors during scanning.
    /// </summary>
    /// <param name="e">The exception.</param>
    /// <param name="asset">The asset.</param>
    /// <param name="section">The scanning section.</param>
    /// <param name="connection">The connection to use.</param>
    public void HandleConnectionError(Exception e, IScanningAsset asset, string section, IDbConnection connection)
    {
        // Message tests are case-insensitive substring matches. These cases set StopScanning
        // before the error is written.
        if (e.Message.ToLowerInvariant().Contains("shutdown is in progress") ||
            e.Message.ToLowerInvariant().Contains("shutdown in progress") ||
            e.Message.ToLowerInvariant().Contains("shutting down") ||
            (e is COMException && (((COMException)e).ErrorCode == RpcServerUnavailableHResult || ((COMException)e).ErrorCode == ServiceDisabledHResult)))
        {
            asset.StopScanning = true;
            WriteErrorToDatabase(asset, section, e.Message, connection);
            return;
        }

        if (e is ManagementException)
        {
            var ex = e as ManagementException;

            switch (ex.ErrorCode)
            {
                case ManagementStatus.Failed:
                case ManagementStatus.ProviderFailure:
                case ManagementStatus.InvalidClass:
                case ManagementStatus.ProviderLoadFailure:
                    WriteErrorToDatabase(asset, section, e.Message, connection);
                    break;
                case ManagementStatus.ShuttingDown:
                    asset.StopScanning = true;
                    WriteErrorToDatabase(asset, section, e.Message, connection);
                    break;
                case ManagementStatus.InvalidNamespace:
                    // Invalid-namespace errors in the ENCRYPTABLEVOLUME and ANTIVIRUS sections are
                    // ignored entirely, with no log and no row; the section test is
                    // case-insensitive.
                    if (section.ToUpperInvariant() != "ENCRYPTABLEVOLUME" &&
                        section.ToUpperInvariant() != "ANTIVIRUS")
                    {
                        Logger.DBG(e, "Error during handle connection error: invalid namespace for asset " + asset.AssetName + " " + section + " (ManagementException " + ex.ErrorCode.ToString() + ")");
                        WriteErrorToDatabase(asset, section, e.Message, connection);
                    }

                    break;
                case ManagementStatus.AccessDenied:
                    // Access denied is ignored only for the ANTIVIRUS section.
                    if (section.ToUpperInvariant() != "ANTIVIRUS")
                    {
                        Logger.DBG(e, "Error during handle connection error: access denied for asset " + asset.AssetName + " " + section + " (ManagementException " + ex.ErrorCode.ToString() + ")");
                        WriteErrorToDatabase(asset, section, e.Message, connection);
                    }

                    break;
                default:
                    Logger.DBG(e, "Error during handle connection error: default for asset" + asset.AssetName + " " + section + " (ManagementException " + ex.ErrorCode.ToString() + ")");
                    WriteErrorToDatabase(asset, section, e.Message, connection);
                    break;
            }

            // ErrorInformation is disposed after the error is written, whichever case ran.
            ex.ErrorInformation?.Dispose();
            return;
        }

        if (e is UnauthorizedAccessException)
        {
            Logger.DBG(e, "Unauthorized access in section "+section);
            WriteErrorToDatabase(asset, section, e.Message, connection);
            return;
        }
        
        // The fallback logs with the asset and records the error just like the other paths.
        Logger.DBG(asset, e, "Connection error in section "+section);
        WriteErrorToDatabase(asset, section, e.Message, connection);
    }

    private void WriteErrorToDatabase(
        IScanningAsset asset,
        string configSource,
        string errorText,
        IDbConnection connection)
    {
        // We're not writing these errors to the database so nobody gets confused.
        if (errorText.ToLowerInvariant().StartsWith("invalid class"))
        {
            return;
        }

        // "generic failure" messages are dropped only for the "printers" section; other sections
        // still record them.
        if (configSource.ToLowerInvariant() == "printers" && errorText.ToLowerInvariant().StartsWith("generic failure"))
        {
            return;
        }

        try
        {
            // Deleting before inserting means this method leaves one row per AssetID and cfgname,
            // replacing any earlier error.
            using (var deleteCommand = _db.NewDbCommand("delete from tblerrors where AssetID =@AssetID and cfgname =@cfgname", connection))
            {
                _db.AddParameterWithValue(deleteCommand, "@AssetID", asset.AssetIdNumeric);
                _db.AddParameterWithValue(deleteCommand, "@cfgname", configSource);

                deleteCommand.CommandType = CommandType.Text;
                deleteCommand.ExecuteNonQuery();
            }

            using (var insertCommand = _db.NewDbCommand("INSERT INTO tblerrors (AssetID, CFGname, Errortext) VALUES (@AssetID, @cfgname, @Errortext)", connection))
            {
                _db.AddParameterWithValue(insertCommand, "@AssetID", asset.AssetIdNumeric);
                _db.AddParameterWithValue(insertCommand, "@cfgname", configSource);
                _db.AddParameterWithValue(insertCommand, "@Errortext", errorText);

                insertCommand.CommandType = CommandType.Text;
                insertCommand.ExecuteNonQuery();
            }
        }
        catch (Exception ex)
        {
            // Database failures are logged and swallowed, so recording an error never throws back
            // to the handler's caller.
            Logger.DBG(ex, "Error saving scan error");
        }
    }
}
