/*
 * Builds the status filter and view model for the auto-update history page; one static
 * hidden-status list both trims the shared status list and goes to the page loader.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using LS;
using LS.Enums;
using LS.WS.AutoUpdate;
using LS.Models.AutoUpdate;
using LS.Models.ViewModels.AutoUpdate;
using LS.Utility;

public class configuration_AutoUpdate_AutoUpdateHistory : NoViewStatePage
{
    /// <summary>
    /// Must stay above Statuses: static initializers run in textual order, so below it would be
    /// null there.
    /// </summary>
    private static List<string> HiddenStatuses = GetHiddenStatuses();

    public AutoUpdateHistoryViewModel ViewModel;

    public static readonly List<AutoUpdateStatusObject> Statuses =
        AutoUpdateStatusMethods.GetAllStatuses()
        .Where(status => !HiddenStatuses.Contains(status))
        .Select(x => new AutoUpdateStatusObject {
            Id = x,
            Name = AutoUpdateStatusMethods.GetDescription(x),
            Color = AutoUpdateStatusMethods.GetColor(x)
        })
        .OrderBy(x => x.Name)
        .ToList();

    private static List<string> GetHiddenStatuses()
    {
        // Only the exact value "1" shows every status; otherwise None and Downloaded stay hidden.
        if (ConfigurationManager.AppSettings[AppSettings.ShowAllAutoUpdateHistory] == "1")
        {
            return new List<string>();
        }

        return new List<string>
        {
            "None",
            "Downloaded"
        };
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = AutoUpdateHistoryPage.Load(HiddenStatuses);
    }
}
