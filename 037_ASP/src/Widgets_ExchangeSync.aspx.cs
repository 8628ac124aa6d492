/*
 * Exchange ActiveSync widget: after the InventoryReports check,
 * Widgets.ExchangeRecentActiveSync.Load sets through ref parameters the domain filter, the top
 * device count and the list of recently synced devices.
 */
using System;
using System.Collections.Generic;
using System.Web;
using LS.Models;
using LS.Repositories;
using LS.Services;
using LS.Services.Abstracts;
using LS.Functions;
using LS.Models.Exchange;

public partial class Widgets_ExchangeSync : BaseControl
{
	public string DomainFilter;
	public int TopDevices;
	public List<ExchangeActiveSyncDevice> LastSyncDevices;

	protected void Page_Load(object sender, EventArgs e)
    {
        User.Current().CheckRoleRedirect(Enums.Permission.InventoryReports);

		Widgets.ExchangeRecentActiveSync.Load(sender, e, ref WidgetForm, ref DomainFilter, ref TopDevices, ref LastSyncDevices);
	}
}
