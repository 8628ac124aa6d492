/*
 * Builds the header notification menu as raw HTML, writing markup straight to the response in
 * Render after OnInit turns view state off. Render writes a jQuery script and an outer container,
 * then adds sections according to the current user's permissions: a warnings page executed in
 * place, installation alerts, and, for agents, unassigned tickets, ticket notifications and
 * calendar event reminders. Each Render* method writes the same shape: a link with an icon and a
 * count badge, a dropdown hidden by inline style with an arrow and a header, then item rows. Data
 * comes from ViewModel, mostly its HdCache collections, and dates use the current user's formats.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using LS;
using LS.Extensions;
using LS.Models.Helpdesk;
using Enums = LS.Enums;

public partial class MainMaster_MenuNotifications : LS.NoViewStatePage
{
    /// <summary>
    /// Turns view state off before the base initialization runs, so nothing in the base chain sees
    /// it enabled; the page output is built entirely by Render below.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        // Set ahead of base.OnInit so the flag is already false when the base class initializes.
        EnableViewState = false;
        base.OnInit(e);
    }

    /// <summary>
    /// Replaces normal control rendering with handwritten markup. The section order here sets the
    /// left-to-right order of the menu icons, and each section's dropdown arrow uses a fixed right
    /// offset, so reordering or removing sections also affects those offsets.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // On document ready, the script fills every div with class menuHistoryNotificationItem
        // from its data- attributes by calling makeTicketHistoryItem. Those divs are written empty
        // by RenderNotifications, so the attribute names here and there must stay in step. The
        // rule-name argument is passed last, and two empty strings fill the slots between.
        writer.Write(@"
<script type=""text/javascript"">
    $('document').ready(function () {
        $('.menuHistoryNotificationItem').each(function () {
            $(this).html(makeTicketHistoryItem(parseInt($(this).attr('data-typeid')), $(this).attr('data-action'), $(this).attr('data-actionname'), $(this).attr('data-type'), $(this).attr('data-iconcolor'), '', '', $(this).attr('data-rulename')));
        });
    });
</script>
<div id=""menunotifications"">
");

        // Server.Execute runs the warnings page and puts its output into the current response at
        // this point in the sequence.
        if (LS.User.Current().IsInRole(Enums.Permission.Warnings))
            Server.Execute(General.PathPrefix() + "MainMaster/WarningsFeaturesInfo.aspx");

        if (LS.User.Current().IsInRole(Enums.Permission.ManageSiteAndImport))
            RenderInstallationNotifications(writer);

        // The three sections below are shown only to agents; within them, the calendar section
        // also needs the ViewCalendar permission.
        if (LS.User.Current().IsAgent())
        {
            RenderUnassignedTickets(writer);
            RenderNotifications(writer);

            // Without calendar permission, a hidden empty div still carries the eventreminders id,
            // so the page keeps an element with that id.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.ViewCalendar))
                RenderEventReminders(writer);
            else
                writer.Write("<div style=\"display: none; margin-top: 8px; margin-right: 11px; visibility: hidden;\" id=\"eventreminders\"></div>");
        }

        // Closes the menunotifications container opened in the script block above.
        writer.Write("\r\n</div>\r\n");
    }

    /// <summary>
    /// Writes the installation-alert icon, badge and dropdown, or nothing at all when there is no
    /// asset-limit breach, no scan server notification and no cloud configuration error. Items are
    /// grouped by notification category, in the order the Category enum declares its values.
    /// </summary>
    private void RenderInstallationNotifications(HtmlTextWriter writer)
    {
        // The badge count starts from the number of scan server notifications and can grow by one
        // for each of the next two conditions. Example: 2 notifications, above the asset limit, no
        // SyncServerDown entry and at least one cloud config row gives 2 + 1 + 1 = 4.
        int notificationcount = ViewModel.HdCache.ScanServerNotifications.Count;
        if (ViewModel.License.AboveAssetLimit(ViewModel.AssetCount)) notificationcount++;
        if (ViewModel.HdCache.ScanServerNotifications.Count > 0 && !ViewModel.HdCache.ScanServerNotifications.Contains(LS.ScanServerNotifications.SyncServerDown) && ViewModel.DsCloudConfig.Count > 0) notificationcount++;
        // Early return: if none of the three conditions holds, the icon and its badge are not
        // written.
        if (!(ViewModel.License.AboveAssetLimit(ViewModel.AssetCount)
            || ViewModel.HdCache.ScanServerNotifications.Count > 0
            || (ViewModel.DsCloudConfig.Count > 0 && ViewModel.CloudConfigurationErrorStatuses.Contains(ViewModel.DsCloudConfig[0].Status))))
            return;

        // The wrapper div id and the link class are the hooks for the dropdown; the count span is
        // hidden when the computed count is 0.
        writer.Write("<div style=\"display: inline-block; margin-top: 4px; margin-right: 10px;\" id=\"scanservernotifications\">");
        writer.Write("<a href=\"#\" class=\"scanservernotifications\">");
        writer.Write("<img src=\"" + General.PathPrefix() + "images/alert.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\" class=\"white-invert\"/>");
        writer.Write("<span " + (notificationcount == 0 ? "style=\"display: none;\"" : " style=\"margin-left: 1px;\" ") + ">");
        writer.Write(notificationcount > 0 ? notificationcount.ToString() : "");
        writer.Write("</span></a>");
        writer.Write("<div style=\"min-width: 380px; max-height: 490px;border-radius:5px; display:none;\" id=\"scanservernotificationsdiv\">");
        writer.Write("<p class=\"rightmenuitemarrow\" style=\"background-image: url(" + General.PathPrefix() + "images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top: 40px; right: 257px; padding: 0px; margin: 0px; border: none;\"></p>");

        // Starts false, so the first category header gets default styling; once any header is
        // written it becomes true and every later header gets the transparent, borderless style.
        bool insertedempty = false;
        if (ViewModel.DsCloudConfig.Count == 0 || !ViewModel.CloudConfigurationErrorStatuses.Contains(ViewModel.DsCloudConfig[0].Status))
        {
            if (ViewModel.HdCache.ScanServerNotifications.Count == 0 && !ViewModel.License.AboveAssetLimit(ViewModel.AssetCount))
            {
                writer.Write("<p id=\"noInstallationStatusesParagraph\">Installation status</p>");
                writer.Write("<table cellpadding=\"0\" style=\"width: 100%;\"\"><tbody>");
                writer.Write("<tr id=\"noInstallationStatusAlertsRow\"><td colspan=\"3\">");
                writer.Write("<div><img src=\"" + General.PathPrefix() + "images/no-errors.png\" width=\"24\" height=\"24\"/></div>");
                writer.Write("<div style=\"margin-bottom: 3px;\"><b>No installation status alerts</b></div>");
                writer.Write("<div>You don't have any installation status alerts.</div>");
                writer.Write("</td></tr></tbody></table>");
            }
        }

        // Walks every Category value. For each one it may write a header, the asset-limit table
        // (License only), the scan server notifications in that category, and the cloud
        // configuration error (RemoteAgent only).
        foreach (LS.Enums.Notification.Category category in System.Enum.GetValues(typeof(LS.Enums.Notification.Category)))
        {
            // A header appears when the category has scan server notifications, or when it is
            // License and the asset limit is exceeded.
            if ((category == Enums.Notification.Category.License && ViewModel.License.AboveAssetLimit(ViewModel.AssetCount)) || ViewModel.HdCache.ScanServerNotifications.Where(x => x.Category == category).Count() > 0)
            {
                writer.Write("<p " + (insertedempty ? "style=\"background-color: transparent; border-bottom: none; padding-top: 4px; padding-bottom: 4px;\"" : "") + ">");
                writer.Write(HttpUtility.HtmlEncode(category.GetDescription()));
                writer.Write("</p>");
                insertedempty = true;
            }

            if (category == Enums.Notification.Category.License && ViewModel.License.AboveAssetLimit(ViewModel.AssetCount))
            {
                writer.Write("<article><table id=\"aboveAssetLimitTable\" style=\"width: 100%;\">");
                // Builds a synthetic notification for the asset limit. If scanning is still
                // allowed, the text points to the account manager and KbUrl is empty; otherwise it
                // asks for an upgrade and the link ends in "exceeded" or "reached" depending on
                // Above10PercentOfAssetLimitMargin, followed by FeatureWarningQuerystring.
                writer.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationControl() { ID = "aboveassetlimitdetails", InstallationNotification = new LS.Models.LocalInstallationNotification() { Title = "Asset limit reached", Icon = "Error.png", Description = "You've reached your asset limit. " + (ViewModel.License.IsAssetScanningAllowed(ViewModel.AssetCount) ? "Please contact your account manager for more information on how to proceed." : "To continue scanning, please upgrade your license."), MenuUrl = "Configuration/", CustomMenuUrlTitle = "View license", KbUrl = ViewModel.License.IsAssetScanningAllowed(ViewModel.AssetCount) ? "" : "https://miletra.com/upgradelicense/limit" + (ViewModel.License.Above10PercentOfAssetLimitMargin(ViewModel.AssetCount) ? "exceeded" : "reached") + "?data=" + ViewModel.FeatureWarningQuerystring, CustomKbUrlTitle = "Upgrade", Criticality = Enums.Notification.Criticality.Medium } });
                writer.Write("</table></article>");
            }

            if (ViewModel.HdCache.ScanServerNotifications.Where(x => x.Category == category).Count() > 0)
            {
                writer.Write("<article style=\"overflow-y: auto; overflow-x: hidden;\"><table style=\" width: 100%;\"><tbody>");
                if (ViewModel.HdCache.ScanServerNotifications.Count > 0)
                {
                    // Copies this category's notifications into a list sorted by Title, ascending.
                    List<LS.Models.Notification> scanservernotifications = new List<LS.Models.Notification>(ViewModel.HdCache.ScanServerNotifications.Where(x => x.Category == category).OrderBy(x => x.Title));
                    // Walks the list from the end, so rows come out in descending Title order;
                    // with titles A, B, C the rows read C, B, A.
                    for (int i = scanservernotifications.Count - 1; i > -1; i--)
                    {
                        // Only the last path segment of Icon is passed on, e.g. "a/b/Error.png"
                        // becomes "Error.png"; an Icon without '/' is used whole.
                        string[] icondescriptionsplit = scanservernotifications[i].Icon.Split('/');

                        // A single leading '/' is removed from MenuUrl, so "/Configuration/"
                        // becomes "Configuration/"; the Length check keeps an empty MenuUrl from
                        // being indexed.
                        writer.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationControl() { InstallationNotification = new LS.Models.LocalInstallationNotification() { Title = scanservernotifications[i].Title, Icon = icondescriptionsplit[icondescriptionsplit.Length - 1], Description = scanservernotifications[i].FullDescription, MenuUrl = scanservernotifications[i].MenuUrl.Length > 0 && scanservernotifications[i].MenuUrl[0] == '/' ? scanservernotifications[i].MenuUrl.Substring(1) : scanservernotifications[i].MenuUrl, KbUrl = scanservernotifications[i].KbUrl, Criticality = scanservernotifications[i].Criticality } });
                    }
                }
                writer.Write("</tbody></table></article>");
            }

            // Only the first cloud configuration entry is checked, and the error row is written
            // only when its Status is in CloudConfigurationErrorStatuses.
            if (category == Enums.Notification.Category.RemoteAgent && ViewModel.DsCloudConfig.Count > 0 && ViewModel.CloudConfigurationErrorStatuses.Contains(ViewModel.DsCloudConfig[0].Status))
            {
                // The "ERROR: " prefix is removed from FeedbackMessage before it is shown; the row
                // links to the cloud site linking page.
                writer.Write(new LS.CustomControls.Notifications.LsLocalInstallationNotificationControl() { InstallationNotification = new LS.Models.LocalInstallationNotification() { Title = "Configuration Error", Icon = "Error.png", Description = ViewModel.DsCloudConfig[0].FeedbackMessage.Replace("ERROR: ", ""), MenuUrl = "Configuration/LinkWithCloudSite/", Criticality = Enums.Notification.Criticality.Medium } });
            }
        }

        // Closes the dropdown div and the scanservernotifications wrapper.
        writer.Write("</div></div>");
    }

    /// <summary>
    /// Writes the unassigned-ticket icon with a count badge and a dropdown listing each unassigned
    /// ticket, newest first.
    /// </summary>
    private void RenderUnassignedTickets(HtmlTextWriter writer)
    {
        writer.Write("<div style=\"display: inline-block; margin-top: 4px; margin-right: 10px;\" id=\"unassignedtickets\">");
        writer.Write("<a href=\"#\" class=\"unassignedtickets\"><img alt=\"unassignedtickets\" src=\"" + General.PathPrefix() + "images/full-star.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\" class=\"white-invert\"/>");
        // With zero tickets the badge span is hidden and left empty; otherwise it shows the count.
        writer.Write("<span " + (ViewModel.HdCache.Unassigned.Count == 0 ? "style=\"display: none;\"" : "style=\"margin-left: 1px;\"") + ">");
        writer.Write(ViewModel.HdCache.Unassigned.Count > 0 ? ViewModel.HdCache.Unassigned.Count.ToString() : "");
        writer.Write("</span></a>");
        writer.Write("<div style=\"display: none;border-radius:5px\" id=\"unassignedticketsdiv\">");
        writer.Write("<p class=\"rightmenuitemarrow\" style=\"background-image: url(" + General.PathPrefix() + "images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top: 40px; right: 212px; padding: 0px; margin: 0px; border: none;\"></p>");
        writer.Write("<p>" + Tr.Do("Unassigned tickets") + "</p>");
        writer.Write("<div><table cellpadding=\"1\" style=\"width: 100%;\"><tbody>");
        // The empty-state row is written in every case and hidden by inline style when tickets
        // exist, so it stays in the table either way.
        writer.Write("<tr id=\"noUnassignedTicketsRow\" " + (ViewModel.HdCache.Unassigned.Count > 0 ? "style=\"display: none;\"" : "") + ">");
        writer.Write("<td colspan=\"3\">");
        writer.Write("<div><img src=\"" + General.PathPrefix() + "images/no-events.png\" width=\"24\" height=\"24\"/></div>");
        writer.Write("<div style=\"margin-bottom: 3px;\"><b>" + Tr.Do("No new tickets") + "</b></div>");
        writer.Write("<div>" + Tr.Do("You don't have any new tickets") + ".</div>");
        writer.Write("</td></tr>");

        if (ViewModel.HdCache.Unassigned.Count > 0)
        {
            // Values are copied to a list and sorted by Date descending, so the most recent ticket
            // comes first.
            foreach (UnassignedNotification n in ViewModel.HdCache.Unassigned.Values.ToList().OrderByDescending(x => x.Date).ToList())
            {
                // The rel value combines a prefix with the ticket ID, and data-tid holds the same
                // ID.
                writer.Write("<tr class=\"popup\" rel=\"hdi||" + n.TicketID + "\" data-tid=\"" + n.TicketID + "\">");
                // The priority name goes in the cell tooltip; the dot's colour and background both
                // use the priority colour.
                writer.Write("<td valign=\"top\" title=\"" + HttpUtility.HtmlEncode(n.Priority.Name) + "\">");
                writer.Write("<span class=\"coloredDot\" style=\"color: " + n.Priority.Color + "; background: " + n.Priority.Color + ";\"></span>");
                writer.Write("</td>");
                writer.Write("<td width=\"100%\">");
                // The link opens the ticket page; the stoppropagation class marks it apart from
                // the row's own popup class.
                writer.Write("<a class=\"stoppropagation\" style=\"display: block;\" href=\"" + General.PathPrefix() + "helpdesk/Ticket.aspx?tid=" + n.TicketID + "\">");
                writer.Write("<b style=\"width: 100%;\">#" + n.TicketID + ": " + HttpUtility.HtmlEncode(n.Subject) + "</b>");
                writer.Write("<div style=\"margin-top: 6px;\">");
                writer.Write("<span>" + Tr.Do("type") + ":&nbsp;</span>");
                // In dark mode the type text uses a fixed CSS variable instead of the ticket
                // type's own colour.
                writer.Write("<span style=\"color: " + (LS.User.Current().DarkMode ? "var(--global-white-80)" : n.TicketType.Color) + ";\"><img align=\"absbottom\" alt=\"\" src=\"" + General.PathPrefix() + "helpdesk/icons/" + n.Icon + "\"/>&nbsp;" + HttpUtility.HtmlEncode(n.TicketType.Name) + "</span>");
                writer.Write("</div>");
                writer.Write("<div style=\"margin-top: 4px;\">" + Tr.Do("created") + ":&nbsp;" + n.Date.ToString(LS.User.Current().DateTimeFormat) + "</div>");
                writer.Write("</a></td>");
                writer.Write("<td height=\"100%\">&nbsp;</td>");
                writer.Write("</tr>");
            }
        }

        // Closes the table, its inner div, the dropdown div and the unassignedtickets wrapper.
        writer.Write("</tbody></table></div></div></div>");
    }

    /// <summary>
    /// Writes the notification icon, badge and dropdown, with a Clear all link when notifications
    /// exist. Rows come from HdCache.Notifications, newest first, filtered against the current
    /// user's own activity and capped at 200 rendered rows.
    /// </summary>
    private void RenderNotifications(HtmlTextWriter writer)
    {
        writer.Write("<div style=\"display: inline-block; margin-top: 4px; margin-right: 10px;\" id=\"notifications\">");
        writer.Write("<a href=\"#\" class=\"notifications\"><img alt=\"notifications\" src=\"" + General.PathPrefix() + "images/notification.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\" class=\"white-invert\"/>");
        // The badge shows the full notification count, which can be higher than the number of rows
        // rendered below.
        writer.Write("<span " + (ViewModel.HdCache.Notifications.Count == 0 ? "style=\"display: none;\"" : "") + ">");
        writer.Write(ViewModel.HdCache.Notifications.Count > 0 ? ViewModel.HdCache.Notifications.Count.ToString() : "");
        writer.Write("</span></a>");
        writer.Write("<div style=\"display: none;border-radius:5px\" id=\"notificationsdiv\">");
        writer.Write("<p class=\"rightmenuitemarrow\" style=\"background-image: url(" + General.PathPrefix() + "images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top: 40px; right: 177px; padding: 0px; margin: 0px; border: none;\"></p>");
        writer.Write("<p>" + Tr.Do("Notifications"));
        if (ViewModel.HdCache.Notifications.Count > 0)
        {
            writer.Write("<a style=\"float: right; margin-right: 10px; font-size: 12px; color: var(--text-secondary); font-weight: 400;\" href=\"#\" id=\"clearallnotifications\">" + Tr.Do("Clear all") + "</a>");
        }
        writer.Write("</p>");
        writer.Write("<div style=\"width: 100%;\"><table cellpadding=\"0\" style=\"width: 100%;\"><tbody>");
        // The empty-state row is written in every case and hidden when notifications exist.
        writer.Write("<tr id=\"noNotificationsRow\" " + (ViewModel.HdCache.Notifications.Count > 0 ? "style=\"display: none;\"" : "") + ">");
        writer.Write("<td colspan=\"3\">");
        writer.Write("<div><img src=\"" + General.PathPrefix() + "images/no-notifications.png\" width=\"24\" height=\"24\"/></div>");
        writer.Write("<div style=\"margin-bottom: 3px;\"><b>" + Tr.Do("No notifications") + "</b></div>");
        writer.Write("<div>" + Tr.Do("You don't have any new notifications") + ".</div>");
        writer.Write("</td></tr>");

        if (LS.User.Current().IsAgent() && ViewModel.HdCache.Notifications.Count > 0)
        {
            // Holds tickets on which the current user's own notification has been seen during the
            // walk.
            List<int> ticketnos = new List<int>();
            // Counts rendered rows from 1; only rows actually written increase it, so at most 200
            // rows appear.
            int notificationnumber = 1;
            // Sorted by Date descending, so for each ticket, notifications newer than the user's
            // own are reached first.
            foreach (Notification n in ViewModel.HdCache.Notifications.Values.ToList().OrderByDescending(x => x.Date).ToList())
            {
                // Once a ticket is in ticketnos, all of its later (older) notifications are
                // skipped. For a ticket with notifications at 10:00 by another user, 9:00 by the
                // current user and 8:00 by another user, only the 10:00 one is shown.
                if (notificationnumber <= 200 && !ticketnos.Contains(n.TicketID))
                {
                    // The current user's own notifications are never shown; they only add the
                    // ticket ID to the filter and do not count toward the 200.
                    if (n.UserID == LS.User.Current().UserId) ticketnos.Add(n.TicketID);
                    else
                    {
                        writer.Write("<tr class=\"popup\" rel=\"hdi||" + n.TicketID + "\" data-tid=\"" + n.TicketID + "\">");
                        writer.Write("<td valign=\"top\" title=\"" + HttpUtility.HtmlEncode(n.PriorityName) + "\">");
                        writer.Write("<span class=\"coloredDot\" style=\"color: " + n.PriorityColor + "; background: " + n.PriorityColor + ";\"></span>");
                        writer.Write("</td>");
                        writer.Write("<td width=\"100%\">");
                        writer.Write("<a class=\"stoppropagation\" style=\"display: block;\" href=\"" + General.PathPrefix() + "helpdesk/Ticket.aspx?tid=" + n.TicketID + "\">");
                        writer.Write("<b style=\"width: 100%;\">#" + n.TicketID + ": " + HttpUtility.HtmlEncode(n.Subject) + "</b>");
                        writer.Write("<div style=\"margin-top: 6px;\">");
                        // The label depends on TypeID: rows with TypeID 19 get one label and all
                        // others get the User label, followed by the encoded Name.
                        writer.Write((n.TypeID == 19 ? Tr.Do("dispatching rule") : Tr.Do("User")) + ":&nbsp;" + HttpUtility.HtmlEncode(n.Name));
                        writer.Write("</div>");
                        // Written empty; the document-ready script in Render fills it from these
                        // encoded data- attributes.
                        writer.Write("<div style=\"margin-top: 4px;\" class=\"menuHistoryNotificationItem\" data-typeid=\"" + HttpUtility.HtmlEncode(n.TypeID) + "\" data-action=\"" + HttpUtility.HtmlEncode(n.Action) + "\" data-actionname=\"" + HttpUtility.HtmlEncode(n.ActionName) + "\" data-type=\"" + HttpUtility.HtmlEncode(n.Type) + "\" data-iconcolor=\"" + HttpUtility.HtmlEncode(n.IconColor) + "\" data-rulename=\"" + HttpUtility.HtmlEncode(n.RuleName) + "\"></div>");
                        writer.Write("<div class=\"notificationhistoryid\">");
                        // HistoryID is written into its own div with class notificationhistoryid
                        // inside the row's link.
                        writer.Write(n.HistoryID);
                        writer.Write("</div>");
                        writer.Write("<div style=\"margin-top: 4px;\">" + Tr.Do("Date") + ":&nbsp;" + n.Date.ToString(LS.User.Current().DateTimeFormat) + "</div>");
                        writer.Write("</a></td>");
                        writer.Write("<td valign=\"top\">");
                        // The close image with class notificationcheck is the row's dismiss
                        // control.
                        writer.Write("<img alt=\"\" src=\"" + General.PathPrefix() + "images/close.png\" width=\"16\" height=\"16\" class=\"notificationcheck\" title=\"" + HttpUtility.HtmlEncode(Tr.Do("Dismiss")) + "\"/>&nbsp;");
                        writer.Write("</td>");
                        writer.Write("</tr>");
                        notificationnumber++;
                    }
                }
            }
        }

        // Closes the table, its inner div, the dropdown div and the notifications wrapper.
        writer.Write("</tbody></table></div></div></div>");
    }

    /// <summary>
    /// Writes the calendar icon, badge and dropdown with one row per event reminder. Rows that
    /// include the Reminder type get a due string and a snooze selector; other rows show who
    /// changed the event, how and when. Rows for deleted or replaced events get no link and no
    /// popup hook.
    /// </summary>
    private void RenderEventReminders(HtmlTextWriter writer)
    {
        writer.Write("<div style=\"display: inline-block; margin-top: 4px; margin-right: 10px;\" id=\"eventreminders\">");
        writer.Write("<a href=\"#\" class=\"eventreminders\"><img alt=\"tasks\" src=\"" + General.PathPrefix() + "images/date-white.png\" align=\"absbottom\" alt=\"\" width=\"16\" height=\"16\" class=\"white-invert\"/>");
        writer.Write("<span " + (ViewModel.HdCache.EventReminders.Count == 0 ? "style=\"display: none;\"" : "") + ">");
        writer.Write(ViewModel.HdCache.EventReminders.Count > 0 ? ViewModel.HdCache.EventReminders.Count.ToString() : "");
        writer.Write("</span></a>");
        writer.Write("<div style=\"display: none; opacity: 1;border-radius:5px\" id=\"eventremindersdiv\">");
        writer.Write("<p class=\"rightmenuitemarrow\" style=\"background-image: url(" + General.PathPrefix() + "images/tarrow.png); width: 16px; height: 16px; display: block; position: fixed; top: 40px; right: 177px; padding: 0px; margin: 0px; border: none;\"></p>");
        writer.Write("<p>" + Tr.Do("Events") + "</p>");
        writer.Write("<div><table cellpadding=\"0\" style=\"width: 100%;\"><tbody>");
        // The empty-state row is written in every case and hidden when reminders exist.
        writer.Write("<tr id=\"noEventsRow\" " + (ViewModel.HdCache.EventReminders.Count > 0 ? "style=\"display: none;\"" : "") + ">");
        writer.Write("<td colspan=\"3\">");
        writer.Write("<div><img src=\"" + General.PathPrefix() + "images/no-events.png\" width=\"24\" height=\"24\"/></div>");
        writer.Write("<div style=\"margin-bottom: 3px;\"><b>" + Tr.Do("No events") + "</b></div>");
        writer.Write("<div>" + Tr.Do("You don't have any event notifications") + ".</div>");
        writer.Write("</td></tr>");

        // Rows follow the order of HdCache.EventReminders; no sorting is done here.
        foreach (EventNotification notification in ViewModel.HdCache.EventReminders)
        {
            // Any notification whose ReminderTypes include Reminder is classed as "reminder", even
            // if other types are present; all others are "eventInfo".
            string type = notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? "reminder" : "eventInfo";

            writer.Write("<tr title=\"" + HttpUtility.HtmlAttributeEncode(notification.Event.Title) + "\" ");
            // Deleted or replaced events get the removedevent class and a default cursor, with no
            // data-id or rel, so they lack the popup hooks that live events carry.
            if (notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) || notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Replaced))
                writer.Write("class=\"removedevent eventRow " + HttpUtility.HtmlEncode(type) + "\" style=\"cursor: default; background-color: #ffffff;\"");
            else
                writer.Write("class=\"popup eventRow " + HttpUtility.HtmlEncode(type) + "\" data-id=\"" + notification.Event.EventID + "\" rel=\"cal||" + notification.Event.EventID + "\"");
            writer.Write(">");

            // Picks the icon: reminders use date_repeat.png for repeating events and date.png
            // otherwise; other rows use date_delete.png if deleted, else date_edit.png, which also
            // covers replaced events.
            writer.Write("<td valign=\"top\"><img src=\"" + General.PathPrefix() + "images/date" + (notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? notification.Event.IsRepeating ? "_repeat" : "" : notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) ? "_delete" : "_edit") + ".png\" align=\"absbottom\" width=\"12\" height=\"12\" style=\"padding-top: 3px;\"/></td>");
            writer.Write("<td style=\"padding-right: 7px;white-space: nowrap;\">");

            // The link opens only for events not deleted or replaced; the matching closing tags
            // further down test the same condition, so the markup stays balanced.
            if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Replaced))
            {
                writer.Write("<a class=\"stoppropagation\" style=\"display: inline-block;vertical-align: middle; width: 310px; " + (notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder) ? "margin-bottom: 8px;" : "") + "\" href=\"" + General.PathPrefix() + "Calendar/Default.aspx?reid=" + notification.Event.EventID + "&edit=1\">");
            }

            // The change-info branch, for notifications that do not include Reminder.
            if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder))
            {
                writer.Write("<div style=\"display: inline-block;max-width: 310px;width: 310px;vertical-align: middle\">");
                writer.Write("<div><b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow: hidden;display: inline-block;\">" + HttpUtility.HtmlEncode(notification.Event.Title) + "</b></div>");
                // All-day events show only the date plus an all-day note; others show date and
                // time. Repeating events add their repeat summary.
                writer.Write("<div style=\"max-width: 310px;\">" + (notification.Event.IsAllDay ?
                    notification.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day") + ")" :
                    notification.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (notification.Event.IsRepeating ? ", " + notification.Event.GetRepeatSummary() : "") + " </div>");
                writer.Write("<div style=\"max-width: 310px; white-space: normal; margin-top: 6px;\">");
                // A missing User is shown with the "unknown" text instead of a name.
                writer.Write(HttpUtility.HtmlEncode(Tr.Do("User")) + ":&nbsp;" + HttpUtility.HtmlEncode(notification.User != null ? notification.User.Name : Tr.Do("unknown")));
                writer.Write("</div>");
                writer.Write("<div style=\"max-width: 310px; white-space: normal;\">");
                // Called just before ReminderTypeString is read on the next write.
                notification.TranslateReminderTypes();
                writer.Write(HttpUtility.HtmlEncode(notification.ReminderTypeString));
                writer.Write("</div>");
                writer.Write("<div style=\"max-width: 310px; white-space: normal;\">");
                writer.Write(HttpUtility.HtmlEncode(Tr.Do("Date")) + ":&nbsp;" + notification.ChangeDate.ToString(LS.User.Current().DateTimeFormat));
                writer.Write("</div>");
                writer.Write("</div>");
                if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Replaced))
                {
                    writer.Write("</a>");
                }
            }
            else
            {
                // The reminder branch uses a 300px width, while the change-info branch above uses
                // 310px.
                writer.Write("<b style=\"white-space: nowrap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inline-block;\">" + HttpUtility.HtmlEncode(notification.Event.Title) + "</b>");
                writer.Write("<div style=\"max-width: 300px;\">" + (notification.Event.IsAllDay ?
                    notification.Event.Start.ToString(LS.User.Current().DateFormat) + " (" + LS.Tr.Do("all day") + ")" :
                    notification.Event.Start.ToString(LS.User.Current().DateTimeFormat)) + (notification.Event.IsRepeating ? ", " + notification.Event.GetRepeatSummary() : "") + " </div>");
                // The due line gets the rred class once the event start is earlier than the
                // server's local time.
                writer.Write("<div style=\"max-width: 300px; margin-top: 6px;\" " + (notification.Event.Start < DateTime.Now ? "class=\"rred\"" : "") + ">" + notification.DueString + "</div>");
                if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Deleted) && !notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Replaced))
                {
                    // Closes the link here so that the snooze controls below sit outside it.
                    writer.Write("</a>");
                }
                writer.Write("<div>");
                // The snooze control and the select carry the event ID in rel; option values below
                // are minutes.
                writer.Write("<div href=\"#\" rel=\"" + notification.Event.EventID + "\" class=\"snoozeevent\">" + LS.Tr.Do("Snooze") + "</div>");
                writer.Write("<select class=\"snoozeselect\" style=\"width: 175px;\">");
                // The "before start" choices, with negative values -5 and -10, are offered only
                // while the event has not started yet; in that case -5 is preselected.
                if (notification.Event.Start > DateTime.Now)
                {
                    writer.Write("<optgroup class=\"removableoptgroup\">");
                    writer.Write("<option value=\"-5\" selected=\"selected\">5 " + LS.Tr.Do("minutes").ToLower() + " " + Tr.Do("before start") + "</option>");
                    writer.Write("<option value=\"-10\">10 " + LS.Tr.Do("minutes").ToLower() + " " + Tr.Do("before start") + "</option>");
                    writer.Write("</optgroup>");
                }
                writer.Write("<optgroup label=\"--------------------\">");
                writer.Write("<option value=\"5\">5 " + LS.Tr.Do("minutes").ToLower() + "</option>");
                writer.Write("<option value=\"10\">10 " + LS.Tr.Do("minutes").ToLower() + "</option>");
                writer.Write("<option value=\"15\">15 " + LS.Tr.Do("minutes").ToLower() + "</option>");
                writer.Write("<option value=\"30\">30 " + LS.Tr.Do("minutes").ToLower() + "</option>");
                writer.Write("</optgroup>");
                writer.Write("<optgroup label=\"--------------------\">");
                // i doubles on each pass (1, 2, 4, 8), giving options of 60, 120, 240 and 480
                // minutes; 16 stops the loop.
                for (int i = 1; i < 9; i += i)
                {
                    writer.Write("<option value=\"" + (i * 60) + "\">" + i + " " + LS.Tr.Do("hours") + "</option>");
                }
                // 720 minutes is 12 hours, shown as half a day; the next group adds 1440 to 5760
                // minutes (1 to 4 days).
                writer.Write("<option value=\"720\">0.5 " + LS.Tr.Do("days").ToLower() + "</option>");
                writer.Write("</optgroup>");
                writer.Write("<optgroup label=\"--------------------\">");
                writer.Write("<option value=\"1440\">1 " + LS.Tr.Do("day").ToLower() + "</option>");
                writer.Write("<option value=\"2880\">2 " + LS.Tr.Do("days").ToLower() + "</option>");
                writer.Write("<option value=\"4320\">3 " + LS.Tr.Do("days").ToLower() + "</option>");
                writer.Write("<option value=\"5760\">4 " + LS.Tr.Do("days").ToLower() + "</option>");
                writer.Write("</optgroup>");
                writer.Write("<optgroup label=\"--------------------\">");
                // 10080 and 20160 minutes are one and two weeks.
                writer.Write("<option value=\"10080\">1 " + LS.Tr.Do("week").ToLower() + "</option>");
                writer.Write("<option value=\"20160\">2 " + LS.Tr.Do("weeks").ToLower() + "</option>");
                writer.Write("</optgroup>");
                writer.Write("</select>");
                writer.Write("</div>");
            }

            writer.Write("</td>");
            writer.Write("<td valign=\"top\"><div style=\"width: 10px;\">");
            // Change-info rows get a checkevent dismiss image with the event ID in data-id and
            // ReminderID in data-info; reminder rows get a dismissevent image with the event ID in
            // rel.
            if (!notification.ReminderTypes.Contains(LS.Enums.EventInfoType.Reminder))
            {
                writer.Write("<img alt=\"\" src=\"" + General.PathPrefix() + "images/close.png\" width=\"16\" height=\"16\" data-id=\"" + notification.Event.EventID + "\" data-info=\"" + notification.ReminderID + "\" class=\"checkevent\" title=\"" + HttpUtility.HtmlEncode(Tr.Do("Dismiss")) + "\"/>");
            }
            else
            {
                writer.Write("<img src=\"" + General.PathPrefix() + "images/close.png\" width=\"16\" height=\"16\" rel=\"" + notification.Event.EventID + "\" class=\"dismissevent\" title=\"" + HttpUtility.HtmlEncode(Tr.Do("Dismiss")) + "\"/>");
            }
            writer.Write("&nbsp;</div></td>");
            writer.Write("</tr>");
        }

        // Closes the table, its inner div, the dropdown div and the eventreminders wrapper.
        writer.Write("</tbody></table></div></div></div>");
    }
}
