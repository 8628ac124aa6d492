/*
 * Writes the VMware Workspace One UEM section of an asset summary into the response as HTML table
 * rows during PreRender, and writes nothing when VMwareWorkspaceOneUEMDevice is null. The OS icon
 * comes from General.GetMobileOsImage for the asset type. The type also decides which OS name and
 * version cells link to report.aspx. The OS, OS version and codename rows appear only for
 * non-empty values, while the IMEI and enrollment date rows are always written through
 * MakeSummaryRow.
 */
using System;
using LS;
using Enums = LS.Enums;
using LS.WS;
using System.Web;
using System.Web.UI;

public partial class Asset_Summary_VMwareWorkspaceOneUem // its other half names the base class and loads the device
{
	protected void Page_PreRender(object sender, EventArgs e) // after the other half's Page_Load (a second Page_Load cannot be)
	{
		if (VMwareWorkspaceOneUEMDevice != null)
		{
			// The asset type enum is cast to its int value for GetMobileOsImage. The returned file
			// name is used for the icon in both the OS row and the OS version row.
			var osImageText = General.GetMobileOsImage((int)Type);

			Response.Write(AssetPageActions.MakeSummaryHeaderRow("VMware Workspace One UEM", false, 2));

			if (!string.IsNullOrEmpty(VMwareWorkspaceOneUEMDevice.OsName))
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>OS:</strong></td>
            <td align=""left"">
                <img align=""absbottom"" alt="""" height=""16"" width=""16"" style=""margin-right: 3px;"" src=""" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(osImageText) + @"""/>
                ");
				// Only Android and the three iOS types get a link to an OS name report; other
				// types show the name as plain text. Query values are URL-encoded, the visible
				// text is HTML-encoded, and the ampersands are written as &amp; because the URL
				// sits inside an HTML attribute.
				if (Type == Enums.AssetType.AndroidDevice)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindAndroidOsName&amp;@osname=" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsName) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsName) + @""">" + HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsName) + @"</a>
                ");
				}
				else if (Type == Enums.AssetType.Ipad || Type == Enums.AssetType.Iphone || Type == Enums.AssetType.IosDevice)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindIosName&amp;@osname=" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsName) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsName) + @""">" + HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsName) + @"</a>
                ");
				}
				else
				{
					Response.Write(HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsName) + @"
                ");
				}
            Response.Write(@"	
            </td>
        </tr>
    ");
			}

			if (!string.IsNullOrEmpty(VMwareWorkspaceOneUEMDevice.OsVersion))
			{
				Response.Write(@"
        <tr>
            <td width=""90"" align=""right"" valign=""top"" style=""white-space: nowrap""><strong>OS version:</strong></td>
            <td align=""left""><img align=""absbottom"" alt="""" height=""16"" width=""16"" src=""" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(osImageText) + @"""/>
                ");

				// Five types get a version link. The Android report takes both osname and
				// osversion, while the iOS, Windows Phone and cell phone reports filter on
				// osversion alone.
				if (Type == Enums.AssetType.AndroidDevice)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindAndroidOsVersion&amp;@osname=" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsName) + "&amp;@osversion=" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsName) + "%20with%20version%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @""">" + HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @"</a>
                ");
				}
				else if (Type == Enums.AssetType.Ipad || Type == Enums.AssetType.Iphone || Type == Enums.AssetType.IosDevice)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindIosVersion&amp;@osversion=" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + "&amp;title=Os%20name%20report%20for%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsName) + "%20with%20version%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @""">" + HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @"</a>
                ");
				}
				else if (Type == Enums.AssetType.WindowsPhone)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindWindowsPhoneOSVersion&amp;@osversion=" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + "&amp;title=Windows%20Phone%20with%20version%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @""">" + HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @"</a>
                ");
				}
				else if (Type == Enums.AssetType.CellPhone)
				{
					Response.Write(@"
                    <a href=""" + General.PathPrefix() + @"Report/report.aspx?det=Web50FindCellPhoneOSVersion&amp;@osversion=" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + "&amp;title=Cell%20phone%20with%20version%20" + HttpUtility.UrlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @""">" + HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @"</a>
                ");
				}
				else
				{
					Response.Write(HttpUtility.HtmlEncode(VMwareWorkspaceOneUEMDevice.OsVersion) + @"
                ");
				}

            Response.Write(@"	
            </td>
        </tr>
        ");
			}

			if (!string.IsNullOrEmpty(VMwareWorkspaceOneUEMDevice.CodeName))
			{
				Response.Write(AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "OS codename", Data = VMwareWorkspaceOneUEMDevice.CodeName, Icon = "package.png" }));
			}

			// Imei is not checked for emptiness, so this row is written even when Imei is null or
			// empty; what it shows then depends on MakeSummaryRow.
			Response.Write(AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "IMEI", Data = VMwareWorkspaceOneUEMDevice.Imei, Icon = "barcode.png" }));

			string enrollmentDate;
			// If formatting with the current user's DateTimeFormat throws, enrollmentDate falls
			// back to the default ToString of LastEnrolledOn.
			try
			{
				enrollmentDate = VMwareWorkspaceOneUEMDevice.LastEnrolledOn.ToString(LS.User.Current().DateTimeFormat);
			}
			catch
			{
				enrollmentDate = VMwareWorkspaceOneUEMDevice.LastEnrolledOn.ToString();
			}
			// The date text goes to MakeSummaryRow as Data, so any encoding of it is left to that
			// method, unlike the inline rows above.
			Response.Write(AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Enrollment date", Data = enrollmentDate, Icon = "enrolled.png" }));
		}
	}
}
