/*
 * Runs the scheduled domain-user scans. After the first run has finished, it reads every user
 * schedule row and decides whether that row is due. For each due row it queues the target AD path
 * and stamps the row as scanned with any error text, then stamps tsysupdate. One connection is
 * used for the whole pass and closed at the end.
 */
using PrineMex.BL;
using PrineMex.IBL.Helper;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Sql;
using PrineMex.Logging;
using PrineMex.Utilities.Data;
using PrineMex.Interfaces;
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// All dependencies are required; the constructor throws ArgumentNullException for any null one.
/// </summary>
internal sealed class UserScanner : IUserScanning
{
    private readonly IFirstRunHelper _firstRunHelper;
    private readonly IScanConfig _scanConfig;
    private readonly IDB _db;
    private readonly IActiveDirectory _activeDirectory;
    private readonly IDateTimeService _dateTimeService;

    public UserScanner(
        IScanConfig scanConfig,
        IDB db,
        IActiveDirectory activeDirectory,
        IDateTimeService dateTimeService,
        IFirstRunHelper firstRunHelper)
    {
        _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
        _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
        _db = db ?? throw new ArgumentNullException("db");
        _activeDirectory = activeDirectory ?? throw new ArgumentNullException("activeDirectory");
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
    }

    public async Task UserSchedule()
    {
        Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        #pragma warning disable 0168 // variable declared but never used.
        var exceptionHandler = new PrineMex.Utilities.Threading.ThreadExceptionHandler();
        #pragma warning restore 0168
        using (var conn = _db.NewDbConnection())
        {
            // The wait happens before any schedule row is read, so no scan is queued until the
            // first run has completed.
            await _firstRunHelper.WaitForFirstRun();

            try
            {
                foreach (var row in _scanConfig.TsysUserSchedule.GetData())
                {
                    // Each row has its own try, so a failing row is logged and the next rows are
                    // still checked.
                    try
                    {
                        var run = false;

                        // ScanNow forces a scan whatever the time or last scan.
                        if (row.ScanNow == true)
                        {
                            run = true;
                        }
                        else
                        {
                            var date = _dateTimeService.GetDatabaseDateTime();
                            // Only the time set for today's weekday counts; null means no scan is
                            // scheduled today.
                            var scheduledTime = row.GetSchedule(date.DayOfWeek);
                            if (scheduledTime != null && scheduledTime <= _dateTimeService.GetDatabaseDateTime().TimeOfDay)
                            {
                                if (row.LastScan == null)
                                {
                                    run = true;
                                }
                                else
                                {
                                    // A row is due if it was never scanned, was last scanned on an
                                    // earlier day, or was last scanned today before the scheduled
                                    // time. E.g. scheduled 08:00 and now 09:30: a last scan at
                                    // 07:00 runs again, one at 08:15 does not.
                                    if (row.LastScan.Value.Date < _dateTimeService.GetDatabaseDateTime().Date)
                                    {
                                        run = true;
                                    }
                                    else
                                    {
                                        if (row.LastScan.Value.Date == _dateTimeService.GetDatabaseDateTime().Date)
                                        {
                                            if (row.LastScan.Value.TimeOfDay < scheduledTime)
                                            {
                                                run = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (run)
                        {
                            string errorMsg;
                            _activeDirectory.EnqueueScheduleUserAdsiPath(row.ScanTarget, row.NetbiosDomain, conn, out errorMsg);
                            // scannow is cleared here, so a forced scan runs once per request.
                            _db.ExecuteNonQuery(conn, "update tsysuserschedule set lastscanned=" + _scanConfig.SqlRepository.GetCurrentDateSql + ", scannow=0, ErrorText=@ErrorText where scheduleid=@scheduleid",
                                _db.NewDBParameter("@lastscanned", _dateTimeService.GetDatabaseDateTime()),
                                _db.NewDBParameter("@scheduleid", row.Id),
                                _db.NewDBParameter("@ErrorText", errorMsg));
                            _db.ExecuteNonQuery(conn, "UPDATE tsysupdate SET DomainUserScanning=" + _scanConfig.SqlRepository.GetCurrentDateSql);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Info(ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex.Message + " " + ex.StackTrace);
            }
            finally
            {
                _db.CloseConn(conn);
            }
        }
    }
}
