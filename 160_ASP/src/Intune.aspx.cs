/*
 * Writes the Intune section of an asset summary straight into the response as HTML table rows
 * during PreRender, and writes nothing when IntuneDevice is null. A header row comes first, then
 * one row for each device field that has a value, in a fixed order; empty strings and absent or
 * zero storage sizes are skipped. The asset Type picks the OS icon and decides whether the OS name
 * and version cells are plain text or links to report.aspx that carry the name or version as query
 * parameters. The enrollment date and last sync rows follow unconditionally, formatted with the
 * current user's date format when that works.
 */
using System;
using LS;
using Enums = LS.Enums;
using LS.WS;
using System.Web;
using System.Web.UI;

public partial class Asset_Summary_Intune // its other half names the base class and loads the device
{
	protected void Page_PreRender(object sender, EventArgs e) // after the other half's Page_Load (a second Page_Load cannot be)
	{
		if (IntuneDevice != null)
		{
			// Android maps to android16.png, the three iOS types (Ipad, Iphone, IosDevice) map to
			// applemac16.png, and WindowsPhone maps to windows16.png. Every other type, CellPhone
			// included, falls through to cellphone16.png. The same file name is reused for the
			// icon in both the OS row and the OS version row.
			string osImageText = Type == Enums.AssetType.AndroidDevice ? "android16.png" :
													 Type == Enums.AssetType.Ipad ||
                             Type == Enums.AssetType.Iphone ||
                             Type == Enums.AssetType.IosDevice ? "applemac16.png" :
													 Type == Enums.AssetType.WindowsPhone ? "windows16.png" : "cellphone16.png";

			// Each row written after the header is a bare tr, so the section only renders as a
			// table if the surrounding markup has already opened one.
			Response.Write(AssetPageActions.MakeSummaryHeaderRow("Intune", false, 2));

			if (!string.IsNullOrEmpty(IntuneDevice.OsName))
			{
				// The td is left open here; one of the three branches below writes its content,
				// and the write that follows them closes the td and the tr.
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>OS:</strong></td>
            <td align=""left"">
                <img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(osImageText) + @"""/>
                ");
				// Only Android and the three iOS types get a link to an OS name report; other
				// types show the name as plain text. Values in the query string are URL-encoded,
				// the visible text is HTML-encoded, and the ampersands are written as &amp;
				// because the URL sits inside an HTML attribute.
				if (Type == Enums.AssetType.AndroidDevice)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindAndroidOsName&amp;@osname=" + HttpUtility.UrlEncode(IntuneDevice.OsName) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(IntuneDevice.OsName) + @""">" + HttpUtility.HtmlEncode(IntuneDevice.OsName) + @"</a>
                ");
				}
                else if (Type == Enums.AssetType.Ipad || Type == Enums.AssetType.Iphone || Type == Enums.AssetType.IosDevice)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindIosName&amp;@osname=" + HttpUtility.UrlEncode(IntuneDevice.OsName) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(IntuneDevice.OsName) + @""">" + HttpUtility.HtmlEncode(IntuneDevice.OsName) + @"</a>
                ");
				}
				else
				{
					Response.Write(HttpUtility.HtmlEncode(IntuneDevice.OsName) + @"
                ");
				}
            Response.Write(@"	
            </td>
        </tr>
    ");
			}

			// Unlike the OS name row, the version row also links for WindowsPhone and CellPhone,
			// so five types get a link and any other type falls to the last branch.
			if (!string.IsNullOrEmpty(IntuneDevice.OsVersion))
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>OS version:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" src=""" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(osImageText) + @"""/>
                ");

				if (Type == Enums.AssetType.AndroidDevice)
				{
					// The Android version report takes both osname and osversion, while the iOS,
					// Windows Phone and cell phone version reports filter on osversion alone. The
					// iOS title still names the OS.
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindAndroidOsVersion&amp;@osname=" + HttpUtility.UrlEncode(IntuneDevice.OsName) + "&amp;@osversion=" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(IntuneDevice.OsName) + "%20with%20version%20" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + @""">" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + @"</a>
                ");
				}
                else if (Type == Enums.AssetType.Ipad || Type == Enums.AssetType.Iphone || Type == Enums.AssetType.IosDevice)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindIosVersion&amp;@osversion=" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(IntuneDevice.OsName) + "%20with%20version%20" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + @""">" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + @"</a>
                ");
				}
				else if (Type == Enums.AssetType.WindowsPhone)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindWindowsPhoneOSVersion&amp;@osversion=" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + "&amp;title=Windows%20Phone%20with%20version%20" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + @""">" + HttpUtility.HtmlEncode(IntuneDevice.OsVersion) + @"</a>
                ");
				}
				else if (Type == Enums.AssetType.CellPhone)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindCellPhoneOSVersion&amp;@osversion=" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + "&amp;title=Cell%20phone%20with%20version%20" + HttpUtility.UrlEncode(IntuneDevice.OsVersion) + @""">" + HttpUtility.HtmlEncode(IntuneDevice.OsVersion) + @"</a>
                ");
				}
				else
				{
					Response.Write(HttpUtility.UrlEncode(IntuneDevice.OsVersion) + @"
                ");
				}

            Response.Write(@"	
            </td>
        </tr>
    ");
			}

			// The codename row is built by MakeSummaryRow from Title, Data and Icon rather than
			// written inline like the neighbouring rows.
			if (!string.IsNullOrEmpty(IntuneDevice.CodeName))
			{
				Response.Write(AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "OS codename", Data = IntuneDevice.CodeName, Icon = "package.png" }));
			}

			// The IMEI and MEID rows share the barcode icon, and each appears only when its own
			// string is non-empty.
			if (!string.IsNullOrEmpty(IntuneDevice.Imei))
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>IMEI:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/barcode.png""/>" + HttpUtility.HtmlEncode(IntuneDevice.Imei) + @"</td>
        </tr>
    ");
			}

			if (!string.IsNullOrEmpty(IntuneDevice.Meid))
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>MEID:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/barcode.png""/>" + HttpUtility.HtmlEncode(IntuneDevice.Meid) + @"</td>
        </tr>
    ");
			}

			// A null or zero byte count hides the row. The count's ToString gives its digits as
			// text, and that string is what ConvertSizeToHumanReadableFormat receives before the
			// result is HTML-encoded.
			if (IntuneDevice.FreeStorageSpaceInBytes.HasValue && IntuneDevice.FreeStorageSpaceInBytes != 0)
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>Free storage space:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/diskpartition.png""/>" + HttpUtility.HtmlEncode(General.ConvertSizeToHumanReadableFormat(IntuneDevice.FreeStorageSpaceInBytes.ToString(), true)) + @"</td>
        </tr>
    ");
			}

			if (IntuneDevice.TotalStorageSpaceInBytes.HasValue && IntuneDevice.TotalStorageSpaceInBytes != 0)
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>Total storage space:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/diskpartition.png""/>" + HttpUtility.HtmlEncode(General.ConvertSizeToHumanReadableFormat(IntuneDevice.TotalStorageSpaceInBytes.ToString(), true)) + @"</td>
        </tr>
    ");
			}

			if (!string.IsNullOrEmpty(IntuneDevice.SubscriberCarrier))
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>Subscriber carrier:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/provider.png""/>" + HttpUtility.HtmlEncode(IntuneDevice.SubscriberCarrier) + @"</td>
        </tr>
    ");
			}

			// Nothing here checks Type, so the patch level row appears for any device whose
			// AndroidSecurityPatchLevel is non-empty.
			if (!string.IsNullOrEmpty(IntuneDevice.AndroidSecurityPatchLevel))
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>Security patch level:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/security.png""/>" + HttpUtility.HtmlEncode(IntuneDevice.AndroidSecurityPatchLevel) + @"</td>
        </tr>
    ");
			}

			// The enrollment date and last sync rows are written for every device, so their labels
			// show even when the dates themselves cannot be formatted.
			Response.Write(@"
				 <tr>
          <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>Enrollment date:</strong></td>
          <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/enrolled.png""/>");
			// If reading .Value or formatting with the user's DateTimeFormat throws, the catch
			// writes the raw EnrolledDateTime HTML-encoded instead, so the page keeps rendering.
			try
			{
				Response.Write(IntuneDevice.EnrolledDateTime.Value.ToString(LS.User.Current().DateTimeFormat));
			}
			catch
			{
				Response.Write(HttpUtility.HtmlEncode(IntuneDevice.EnrolledDateTime));
			}
			Response.Write(@"</td>
     </tr>
				  <tr>
          <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>Last sync:</strong></td>
          <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + @"images/swap.png""/>");
			// This uses the same fallback as the enrollment date: if the formatted write throws,
			// the raw LastSyncDateTime is written HTML-encoded.
			try
			{
				Response.Write(IntuneDevice.LastSyncDateTime.Value.ToString(LS.User.Current().DateTimeFormat));
			}
			catch
			{
				Response.Write(HttpUtility.HtmlEncode(IntuneDevice.LastSyncDateTime));
			}
			// This closes the last row only; no table end tag is written here.
			Response.Write(@"</td>
     </tr>
");
		}
	}
}
