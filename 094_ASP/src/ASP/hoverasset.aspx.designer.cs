namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using LS;
    using LS.Enums;

    public class hoverasset_aspx : global::hoverasset
    {
        private const string MobileManagementUrl = "https://www.vendor.example/Vmware-Airwatch/";
        private const string VirtualEnvironmentsUrl = "https://vendor.example/VirtualEnvironments/";
        private const string CloudScanningUrl = "https://vendor.example/cloud-scanning/";

        private const string PageStyle = "\r\n\r\n<style>\r\n    .iconRowBlock {\r\n        display: flex;\r\n        margin: 5px;\r\n        justify-content: space-evenly;\r\n    }\r\n\r\n    .iconBlock {\r\n        flex: 1 1 auto;\r\n    }\r\n\r\n    .mcontentpc-break-word { \r\n        overflow-wrap: break-word;\r\n        max-width: 340px;\r\n    }\r\n\r\n    #assetHoverDataTbl tr td:nth-child(2) {\r\n        display: flex;\r\n        flex-direction: row;\r\n        justify-content: flex-start;\r\n        align-content: center;\r\n    }\r\n\r\n    #assetHoverDataTbl tr td:nth-child(2) a {\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n        display: inline-block;\r\n        width: 230px;\r\n    }\r\n</style>\r\n";

        private const string HideLoaderStyle = "\r\n<style type=\"text/css\">\r\n    #load {\r\n        display: none !important;\r\n    }\r\n</style>\r\n";

        private const string ThumbnailRefreshScript = "\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n        $('#hoverassetthumbnail').attr('src', $('#hoverassetthumbnail').attr('src') + '&ddd=' + Math.round(Math.random() * 10000));\r\n    });\r\n</script>\r\n";

        private const string TicketStyle = "\r\n<style type=\"text/css\">\r\n    .metroimgs p \r\n    {\r\n        float: left;\r\n        display: block;\r\n        white-space:pre;\r\n        margin: 0px;\r\n    }\r\n    .lastnote *\r\n    {\r\n        max-width: 160px;\r\n    }\r\n    .hovertickettblellipsis\r\n    {\r\n        width: 275px;\r\n        max-width: 275px;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n        white-space: nowrap;\r\n        word-break: break-all;\r\n        word-wrap: break-word;\r\n    }\r\n</style>\r\n<script>\r\n    $(document).ready(function () {\r\n        $('.lastnote').next().find('img').remove();\r\n    });\r\n</script>\r\n";

        private const string EventCellStyle = "word-break: break-word; word-wrap: break-word;max-width: 335px;";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            ContentType = "text/html";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            Response.Charset = "UTF-8";
            writer.Write(PageStyle);
            if (ViewModel.Type == HoverType.None)
            {
                writer.Write(HideLoaderStyle);
                return;
            }

            writer.Write("\r\n<div id=\"hvr\">\r\n");
            if (ViewModel.ItemData.Rows.Count == 0 && ReferenceEquals(ViewModel.Ev, null) && ViewModel.Type != HoverType.ScanIssues)
            {
                RenderMissing(writer);
            }
            else
            {
                switch (ViewModel.Type)
                {
                    case HoverType.Asset:
                        RenderAsset(writer);
                        break;
                    case HoverType.User:
                        RenderUser(writer);
                        break;
                    case HoverType.HelpdeskUser:
                        RenderHelpdeskUser(writer);
                        break;
                    case HoverType.Ticket:
                        RenderTicket(writer);
                        break;
                    case HoverType.Event:
                        RenderEvent(writer);
                        break;
                    case HoverType.Html:
                        writer.Write("\r\n<table width=\"396\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-left: 10px; margin-bottom:10px\">\r\n<tr>\r\n<td  valign=\"middle\">\r\n");
                        writer.Write(ViewModel.ItemData.Rows[0][0]);
                        writer.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n");
                        break;
                    case HoverType.Execute:
                        writer.Write("\r\n<table width=\"396\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-left: 10px; margin-bottom:10px\">\r\n<tr>\r\n<td  valign=\"middle\">\r\n");
                        Server.Execute(ViewModel.ItemData.Rows[0][0].ToString());
                        writer.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n");
                        break;
                    case HoverType.ScanIssues:
                        RenderScanIssues(writer);
                        break;
                    default:
                        writer.Write(HideLoaderStyle);
                        break;
                }
            }
            writer.Write("\r\n</div>\r\n");
        }

        private void RenderMissing(HtmlTextWriter w)
        {
            string item = ViewModel.Type == HoverType.Ticket ? "ticket"
                : ViewModel.Type == HoverType.Asset ? "asset"
                : ViewModel.Type == HoverType.Event ? "event"
                : "user";
            w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n<tr>\r\n<td>\r\n<div style=\"padding:30px\" class=\"rred\">This ");
            w.Write(Html(item));
            w.Write(" does not exist or is deleted.</div>\r\n</td>\r\n</tr>\r\n</table>\r\n");
        }

        private void RenderAsset(HtmlTextWriter w)
        {
            string assetId = Request["comp"];
            if (LS.User.Current().IsInRole(Permission.EditAssets))
            {
                string editPage = Field("Assettype") == "66" ? "Map.aspx" : "editasset.aspx";
                WriteEditLink(w, Prefix + editPage + "?assetid=" + Url(assetId), Strings.UCaseFirst(Translate("edit")));
            }

            w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n<tr>\r\n<td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n<tr>\r\n");
            int pictureId = int.Parse(assetId);
            if (System.IO.File.Exists(Server.MapPath("~/assetpictures/\\" + pictureId) + ".jpg"))
            {
                w.Write("<td width=\"52\"><img src=\"" + Prefix + "Thumbnail.aspx?assetid=" + Html(Url(assetId)) + "&size=100");
                var versions = (Dictionary<int, int>)Application["AssetThumbnailVersions"];
                if (versions != null && versions.ContainsKey(pictureId))
                {
                    Response.Write("&imageversion=" + versions[pictureId]);
                }
                w.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" width=\"100\" height=\"100\"/></td>\r\n");
            }
            else
            {
                w.Write("<td width=\"52\" ><img width=\"50\" height=\"50\" src=\"" + Prefix + "images/");
                if ((int)Value("assettype") == -1)
                {
                    if (Field("state") != "1")
                    {
                        w.Write("computerbiggr.png");
                    }
                    else if (Field("OS") != "")
                    {
                        w.Write("computerbig.png");
                    }
                    else
                    {
                        w.Write("computerbignok.png");
                    }
                }
                else
                {
                    w.Write(Html(Field("AssettypeIcon48")));
                }
                w.Write("\" alt=\"\" hspace=\"14\" ");
                w.Write((int)Value("assettype") != -1 ? "vspace=\"3\"" : "vspace=\"2\"");
                w.Write(" /></td>\r\n");
            }

            int assetType = (int)Value("assettype");
            w.Write("<td><table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n<tr>\r\n<td class=\"lijntje\" style=\"word-wrap:break-word; width: 290px; display: block;\"><span class=\"bigt\" >\r\n");
            if (Field("Assetname") != "")
            {
                w.Write(Html(Field("Assetname")));
            }
            else
            {
                string fqdn = Field("fqdn");
                int dot = Strings.InStr(fqdn, ".");
                if (dot != -1)
                {
                    w.Write(Html(Strings.Left(fqdn, dot)));
                    w.Write("<font color=\"#999999\" size=\"1\">" + Html(Strings.Mid(fqdn, dot)) + "</font>");
                }
                else
                {
                    w.Write(Html(fqdn));
                }
            }
            w.Write("\r\n</span>\r\n");
            if (Field("state") != "1")
            {
                w.Write("\r\n - <span class=\"rred\">" + Html(Field("Statename")) + "</span>\r\n");
            }
            string adEnabled = Convert.ToString(Value("IsAssetADEnabled"));
            if (!string.IsNullOrEmpty(adEnabled) && !bool.Parse(adEnabled))
            {
                w.Write("\r\n - <span class=\"rred\">Disabled in AD</span>\r\n");
            }
            w.Write("\r\n</td>\r\n</tr>\r\n<tr>\r\n<td valign=\"middle\" style=\"word-wrap:break-word; width: 290px; display: block;\">\r\n");
            if (assetType != -1)
            {
                if (assetType == 66)
                {
                    w.Write(Html(ViewModel.Children) + "&nbsp; assets in location \r\n");
                }
                w.Write(Html(Value("IP Address")));
                w.Write("\r\n");
                if (Field("mac") != "")
                {
                    if (Field("IP Address") != "")
                    {
                        w.Write("\r\n -\r\n");
                    }
                    w.Write(Html(Value("mac")));
                    w.Write("\r\n");
                }
            }
            else
            {
                string[] parts = { Field("IP Address"), Field("Domain"), Field("Description") };
                w.Write("\r\n<span style=\"word-wrap:break-word; width: 250px;\">\r\n");
                w.Write(Html(string.Join(" - ", parts.Where(part => !string.IsNullOrEmpty(part)))));
                w.Write("\r\n</span>\r\n");
            }
            w.Write("\r\n</td>\r\n</tr>\r\n</table></td>\r\n</tr>\r\n</table></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\r\n<table id=\"assetHoverDataTbl\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n");

            WriteRowStart(w, "74", "Asset Type");
            WriteIcon(w, Url(Field("AssettypeIcon16")));
            WriteLink(w, Prefix + "Report/report.aspx?det=Web50getdevicebytype&title=All%20" + Url(Field("assettypename")) + "%20assets&@devicetype=" + Url(Field("assettype")), Field("assettypename"));
            WriteRowEnd(w);

            if (Field("OS") != "" && Field("OSRelease") == "" && (int)Value("Assettype") != 84)
            {
                WriteRowStart(w, "74", "OS");
                string osIcon = !Field("OS").ToLowerInvariant().Contains("windows") ? "osLinux.png" : ViewModel.WinBuildIcon;
                WriteIcon(w, Html(osIcon));
                w.Write("\r\n<span>\r\n");
                string os = Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(Field("OS"), "(R)", ""), "(TM)", ""), "®", ""), "™", ""), "microsoft", "");
                w.Write(Html(Strings.Trim(os)));
                w.Write("\r\n");
                if (Strings.LCase(Strings.Left(Field("systemtype"), 3)) == "x64")
                {
                    w.Write("\r\n(x64)\r\n");
                }
                if (Field("SP") != "0" && Field("SP") != "")
                {
                    w.Write("\r\nSP" + Html(Field("SP")) + "\r\n");
                }
                w.Write("\r\n</span>");
                WriteRowEnd(w);
            }

            if (Field("SystemVersion") != "")
            {
                WriteRowStart(w, "74", "OS");
                WriteIcon(w, Url(Field("AssettypeIcon16")));
                w.Write("<span>" + Html(Field("SystemVersion")) + "</span>");
                WriteRowEnd(w);
            }

            if (Field("Sortorder") != "" && (int)Value("Sortorder") != 99 && (int)Value("Sortorder") > 17)
            {
                if (Field("Build") != "" && Field("OSName") != "")
                {
                    WriteOsDetailRow(w, "Build", "Web50GetOSBuild", "%20computers%20with%20build%20", "build", Field("Build"));
                }
                if (Field("Version") != "")
                {
                    WriteOsDetailRow(w, "Version", "Web50GetOSVersion", "%20computers%20with%20OS%20version%20", "version", Field("Version"));
                }
            }

            if (Field("OSRelease") != "")
            {
                WriteRowStart(w, "74", "OS");
                WriteIcon(w, Url(Field("AssettypeIcon16")));
                w.Write("<span>" + Html(Regex.Replace(Field("OSRelease"), "\\\\.", "")) + "</span>");
                WriteRowEnd(w);
            }

            bool isAppleDevice = assetType == 206 || assetType == 204 || assetType == 68;
            if (assetType == 200 && !string.IsNullOrEmpty(Field("AndroidOsName")))
            {
                WriteMobileOsNameRow(w, "AndroidOsName", "Web50FindAndroidOsName");
            }
            if (isAppleDevice && !string.IsNullOrEmpty(Field("IosName")))
            {
                WriteMobileOsNameRow(w, "IosName", "Web50FindIosName");
            }

            string mobileVersion = Field("MobileOsVersion");
            if (!string.IsNullOrEmpty(mobileVersion))
            {
                WriteMobileRowStart(w, "OS version");
                if (ViewModel.License.HasAccessToFeatures())
                {
                    w.Write("<td align=\"left\" class=\"stippel\">");
                    WriteMobileIcon(w);
                    string report = Prefix + "Report/report.aspx?det=";
                    if (assetType == 200)
                    {
                        WriteLink(w, report + "Web50FindAndroidOsVersion&amp;@osname=" + Url(Field("AndroidOsName")) + "&amp;@osversion=" + Url(mobileVersion) + "&amp;title=Os%20name%20report%20for%20" + Url(Field("AndroidOsName")) + "%20with%20version%20" + Url(mobileVersion), mobileVersion);
                    }
                    else if (isAppleDevice)
                    {
                        WriteLink(w, report + "Web50FindIosVersion&amp;@osversion=" + Url(mobileVersion) + "&amp;@assettype=" + Url(Field("assettype")) + "&amp;title=Os%20name%20report%20for%20" + Url(Field("IosName")) + "%20with%20version%20" + Url(mobileVersion), mobileVersion);
                    }
                    else if (assetType == 91)
                    {
                        WriteLink(w, report + "Web50FindWindowsPhoneOSVersion&amp;@osversion=" + Url(mobileVersion) + "&amp;title=Windows%20Phone%20with%20version%20" + Url(mobileVersion), mobileVersion);
                    }
                    else if (assetType == 201)
                    {
                        WriteLink(w, report + "Web50FindCellPhoneOSVersion&amp;@osversion=" + Url(mobileVersion) + "&amp;title=Cell%20phone%20with%20version%20" + Url(mobileVersion), mobileVersion);
                    }
                    else
                    {
                        w.Write(Html(mobileVersion));
                    }
                    w.Write("\r\n</td>\r\n");
                }
                else
                {
                    w.Write("<td>");
                    WriteNotScanned(w, MobileManagementUrl);
                    w.Write("</td>\r\n");
                }
                w.Write("</tr>\r\n");
            }

            if (Field("PoolName") != "")
            {
                WriteGatedAssetRow(w, "Pool", "XENServer_Pool16.png", "PoolAssetID", "PoolName");
            }
            if (Field("HostName") != "")
            {
                WriteGatedAssetRow(w, "XenServer", "XENServer_Host16.png", "HostAssetID", "HostName");
            }
            if (Field("HostId") != "")
            {
                WriteRowStart(w, "74", "Host");
                WriteIcon(w, "Host1_16.png");
                if (!ViewModel.License.HasAccessToFeatures())
                {
                    WriteNotScanned(w, CloudScanningUrl);
                }
                else
                {
                    w.Write(Html(Field("HostId")) + " ");
                }
                WriteRowEnd(w);
            }
            if (Field("esxihostname") != "")
            {
                WriteRowStart(w, "74", "ESXi server");
                WriteIcon(w, "vmware16.png");
                WriteAssetLink(w, "esxihostassetid", "esxihostname");
                WriteRowEnd(w);
            }
            if (Field("vcentername") != "")
            {
                WriteGatedAssetRow(w, "VCenter", "vcenter16.png", "vcenterassetid", "vcentername");
            }

            if (ViewModel.HyperVGuests != null && ViewModel.HyperVGuests.Count > 0)
            {
                WriteRowStart(w, "86", "Hyper-V host" + Html(ViewModel.HyperVGuests.Count > 1 ? "s" : ""));
                for (int index = 0; index < ViewModel.HyperVGuests.Count; index++)
                {
                    var guest = ViewModel.HyperVGuests[index];
                    w.Write("\r\n<div style=\"margin-bottom: 2px;\">\r\n");
                    WriteIcon(w, "windows16.png");
                    w.Write("\r\n<a href=\"" + Prefix + "asset.aspx?AssetID=" + Html(guest.AssetId) + "\" style=\"margin-bottom: 2px;\" title=\"" + Html(guest.HostName) + "\">" + Html(guest.HostName) + "</a>\r\n");
                    w.Write(index < ViewModel.HyperVGuests.Count - 1 ? ",</br>" : "");
                    w.Write("\r\n</div>\r\n");
                }
                WriteRowEnd(w);
            }

            if (Field("domain") != "")
            {
                string domain = Field("domain");
                WriteRowStart(w, "74", "Domain");
                WriteIcon(w, "scanning-ad-domain-16.png");
                WriteLink(w, Prefix + "Report/report.aspx?det=Web50getdomain&@domain=" + Url(domain) + "&title=Computers%20in%20" + Url(domain), domain);
                WriteRowEnd(w);
            }

            if (Field("Assettype") != "66" && Field("IP Address") != "")
            {
                string ipLocation = Field("iplocation");
                WriteRowStart(w, "74", "IP Location");
                WriteIcon(w, "network.gif");
                w.Write("\r\n<a href=\"" + Prefix + "Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=" + Url(ipLocation) + "&amp;title=IP Location " + Url(ipLocation) + "\" title=\"" + Html(ipLocation) + "\">\r\n");
                w.Write(string.IsNullOrEmpty(ipLocation) ? "Unknown" : Html(ipLocation));
                w.Write("\r\n</a>");
                WriteRowEnd(w);
            }

            if (Field("Manufacturer") != "")
            {
                string manufacturer = Field("Manufacturer");
                WriteRowStart(w, "74", "Manufacturer");
                WriteIcon(w, "vendor.png");
                WriteLink(w, Prefix + "Report/report.aspx?det=web50getbymanufacturer&title=Assets%20from%20" + Url(manufacturer) + "&@manufacturer=" + Url(manufacturer), manufacturer);
                WriteRowEnd(w);
            }

            if (Field("Model") != "")
            {
                string model = Field("Model");
                WriteRowStart(w, "74", "Model");
                WriteIcon(w, "modeloverview.png");
                WriteLink(w, Prefix + "Report/report.aspx?det=web50findbymodel&title=Model%20" + Url(model) + "&@model=" + Url(model), model);
                WriteRowEnd(w);
            }

            if (!ReferenceEquals(ViewModel.ChromeOs, null))
            {
                RenderChromeOs(w);
            }

            RenderLastUser(w);

            if (!string.IsNullOrEmpty(Field("first seen")))
            {
                WriteRowStart(w, "74", "Created at");
                WriteIcon(w, "clock_green.png");
                w.Write(((DateTime)Value("first seen")).ToString(LS.User.Current().DateTimeFormat));
                WriteRowEnd(w);
            }

            if (ViewModel.ShowLastseen)
            {
                w.Write("\r\n<tr>\r\n");
                if (Field("Assettype") != "66")
                {
                    w.Write("<td width=\"130\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last successful scan:</strong>&nbsp;</td>\r\n");
                }
                else
                {
                    w.Write("<td width=\"74\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Last changed:</strong>&nbsp;</td>\r\n");
                }
                w.Write("<td class=\"stippel\">");
                WriteIcon(w, "clock_green.png");
                w.Write(((DateTime)Value("lastseen")).ToString(LS.User.Current().DateTimeFormat));
                WriteRowEnd(w);
            }

            string lastTried = Field("Lasttried");
            string lastSeen = Field("lastseen");
            if (lastTried != lastSeen && lastTried != "")
            {
                if (lastSeen == "" || (DateTime)Value("Lasttried") > (DateTime)Value("lastseen"))
                {
                    w.Write("\r\n<tr>\r\n<td width=\"130\" align=\"right\" valign=\"top\"><strong>Last scan attempt:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                    WriteIcon(w, "clock_yellow.png");
                    w.Write("<span class=\"rred\">" + ((DateTime)Value("Lasttried")).ToString(LS.User.Current().DateFormat + " HH:mm:ss") + "</span>");
                    WriteRowEnd(w);
                }
            }

            foreach (LS.Models.IndirectScan scan in ViewModel.IndirectScans)
            {
                w.Write("\r\n<tr>\r\n<td width=\"130\" align=\"right\" valign=\"top\"><strong>Last ");
                w.Write(Html(LS.Extensions.EnumExtension.GetDescription<ScannedBy>(scan.ScannedById)));
                w.Write(" scan:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                WriteIcon(w, Html(ScannedByMethods.GetIcon(scan.ScannedById)));
                w.Write("<span>" + Html(scan.LastChanged.ToString(LS.User.Current().DateFormat + " HH:mm:ss")) + "</span>");
                WriteRowEnd(w);
            }

            if (ViewModel.DsAssetRelations.Rows.Count > 0)
            {
                RenderAssetRelations(w);
            }

            w.Write("\r\n</table>\r\n\r\n</div></td>\r\n</tr>\r\n<tr>\r\n<td height=\"30\" valign=\"top\" >\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td>\r\n<table border=\"0\" cellpadding=\"1\" cellspacing=\"2\" style=\"width: 100%;\">\r\n<tr>\r\n");
            int column = 0;
            int itemCount = ViewModel.MenuItems.Count;
            foreach (LS.Models.Assets.AssetMenuItem item in ViewModel.MenuItems)
            {
                if (column == 5 || (itemCount > 5 && itemCount < 9 && column == 4) || (itemCount > 10 && itemCount < 13 && column == 4))
                {
                    column = 0;
                    w.Write("\r\n</tr></table><table style=\"border-top: 1px dotted #e1e1e1; width: 100%;\" cellpadding=\"1\" cellspacing=\"2\"><tr>\r\n");
                }
                w.Write("\r\n<td width=\"70\" align=\"center\" " + (column > 0 ? "class=\"lef2\"" : "") + ">\r\n");
                w.Write("<a href=\"" + Html(item.Link) + "\" " + (item.IsHighlightedLink ? "style=\"color: #f88f00;\"" : "") + ">\r\n");
                w.Write("<img src=\"" + Prefix + "images/" + Html(item.Image) + "\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br />\r\n");
                w.Write(Html(item.Title));
                w.Write("\r\n</a>\r\n</td>\r\n");
                column++;
            }
            w.Write("\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n");
        }

        private void RenderChromeOs(HtmlTextWriter w)
        {
            var chromeOs = ViewModel.ChromeOs;
            if (!string.IsNullOrEmpty(chromeOs.OsVersion))
            {
                WriteRowStart(w, "74", "OS Version");
                WriteIcon(w, "cellphone16.png");
                WriteLink(w, Prefix + "Report/report.aspx?det=web50getbychromeososversion&title=All%20Chrome%20OS%20assets%20with%20OS%20version%20" + Html(chromeOs.OsVersion) + "&@version=" + Html(chromeOs.OsVersion), chromeOs.OsVersion);
                WriteRowEnd(w);
            }
            if (!string.IsNullOrEmpty(chromeOs.OrgUnitPath))
            {
                WriteRowStart(w, "74", "OU");
                WriteIcon(w, "activedirectory.png");
                WriteLink(w, Prefix + "Report/report.aspx?det=web50getbychromeosou&title=" + Html(chromeOs.OrgUnitPath) + "&@ou=" + Html(chromeOs.OrgUnitPath), chromeOs.OrgUnitPath);
                WriteRowEnd(w);
            }
            var lastUser = ViewModel.ChromeOsLastUser;
            if (string.IsNullOrEmpty(Field("Username")) && !ReferenceEquals(lastUser, null))
            {
                WriteRowStart(w, "74", "Last user");
                if (!string.IsNullOrEmpty(lastUser.Userdomain) && !string.IsNullOrEmpty(lastUser.Username))
                {
                    w.Write("\r\n<img src=\"Thumbnail.aspx?user=" + Url(lastUser.Username) + "&amp;domain=" + Url(lastUser.Userdomain) + "&amp;size=16");
                    w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", lastUser.Userdomain, lastUser.Username));
                    w.Write("\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n");
                    w.Write("<a href=\"" + Prefix + "user.aspx?username=" + Url(lastUser.Username) + "&amp;userdomain=" + Url(lastUser.Userdomain) + "\" class=\"popup\" rel=\"u||" + Url(lastUser.Userdomain) + "||" + Url(lastUser.Username) + "\">\r\n");
                    if (lastUser.Displayname != "")
                    {
                        w.Write(Html(lastUser.Displayname));
                    }
                    else
                    {
                        w.Write(Html(lastUser.Userdomain) + "\\" + Html(lastUser.Username));
                    }
                    w.Write("\r\n</a>\r\n");
                }
                else
                {
                    w.Write("\r\n<img src=\"" + Prefix + "images/user.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n");
                    w.Write(Html(lastUser.Email));
                    w.Write("\r\n");
                }
                WriteRowEnd(w);
            }
        }

        private void RenderLastUser(HtmlTextWriter w)
        {
            if (Field("Username") != "")
            {
                string userName = Field("Username");
                string userDomain = Field("userdomain");
                w.Write("\r\n<tr>\r\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:&nbsp;</strong></td>\r\n<td class=\"stippel\">\r\n");
                w.Write("<img class=\"rimage avatar\" width=\"16\" border=\"0\" height=\"16\" align=\"absbottom\" style=\"border: 0px;\" alt=\"\" src=\"" + Prefix + "Thumbnail.aspx?user=" + Url(userName) + "&domain=" + Url(userDomain) + "&size=16");
                w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", userDomain, Field("username")));
                w.Write("\">&nbsp;\r\n");
                if (!IsBuiltInAdmin(userDomain, userName))
                {
                    w.Write("<a href=\"" + Prefix + "user.aspx?username=" + Url(userName) + "&amp;userdomain=" + Url(userDomain) + "\">\r\n");
                    if (Field("Displayname") != "")
                    {
                        w.Write(Html(Field("Displayname")));
                    }
                    else
                    {
                        w.Write(Html(Field("Userdomain")) + "\\" + Html(userName));
                    }
                    w.Write("\r\n</a>\r\n");
                }
                else
                {
                    w.Write("\r\n<span>Built-in Admin</span>\r\n");
                }
                WriteRowEnd(w);
            }
            else if (Field("Displayname") != "")
            {
                string displayName = Field("Displayname");
                w.Write("\r\n<tr>\r\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>Last user:&nbsp;</strong></td>\r\n<td class=\"stippel\">\r\n");
                w.Write("<img class=\"rimage avatar\" src=\"Thumbnail.aspx?user=" + Url(displayName) + "&amp;size=16");
                w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", "", displayName));
                w.Write("\" alt=\"\" width=\"16\" border=\"0\" height=\"16\" align=\"absbottom\" style=\"border: 0px;\"/>\r\n");
                w.Write(Html(Value("Displayname")));
                WriteRowEnd(w);
            }
        }

        private void RenderAssetRelations(HtmlTextWriter w)
        {
            w.Write("\r\n<tr ID=\"assetrelationsdiv\">\r\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>Relations:</strong>&nbsp;</td>\r\n<td>\r\n<div style=\"max-height: 83px; overflow-y: auto; overflow-x: hidden; width: 250px;\">\r\n<table>\r\n");
            foreach (DataRow relation in ViewModel.DsAssetRelations.Rows)
            {
                w.Write("\r\n<tr title=\"" + Html(relation["Comments"]) + "\" ");
                if (relation["Greyed"].ToString() == "1")
                {
                    w.Write("class=\"greyRelation\"");
                }
                w.Write(">\r\n<td><img alt=\"\" src=\"" + Prefix + "images/" + Url(relation["iconType"].ToString()) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n");
                w.Write("<td style=\"white-space: nowrap;\">" + Html(relation["Type"]) + "</td>\r\n");
                if (relation["isuser"].ToString() == "1")
                {
                    if (!string.IsNullOrEmpty(relation["Ou"].ToString()))
                    {
                        string ou = relation["Ou"].ToString();
                        WriteRelationUserIcon(w, "ou.gif");
                        w.Write("<td>\r\n<div class=\"relationSelectionLink\">\r\n");
                        WriteLink(w, Prefix + "Report/report.aspx?det=web50findusersbyOU&title=" + Url(ou) + "&@OU=" + Url(ou), ou);
                        w.Write("\r\n</div>\r\n</td>\r\n");
                    }
                    else if (!string.IsNullOrEmpty(relation["AdObjectId"].ToString()))
                    {
                        WriteRelationUserIcon(w, "user2.png");
                        w.Write("<td>\r\n<div class=\"relationSelectionLink\">\r\n");
                        w.Write("<a href=\"" + Prefix + "Report/report.aspx?det=web50usersbyadgroup&title=" + Url(relation["AdGroupName"].ToString()) + "&@id=" + Html(relation["AdObjectId"]) + "\" title=\"" + Html(relation["AdGroupName"]) + "\">" + Html(relation["AdGroupName"]) + "</a>");
                        w.Write("\r\n</div>\r\n</td>\r\n");
                    }
                    else if (relation["IsLocalUser"].ToString() == "1")
                    {
                        WriteRelationUserIcon(w, "user.png");
                        string account = relation["udom"] + "\\" + relation["uname"];
                        w.Write("<td>\r\n<div class=\"relationSelectionLink\">\r\n");
                        w.Write("<a title=\"" + Html(account) + "\" href=\"" + Prefix + "user.aspx?username=" + Html(relation["uname"]) + "&amp;userdomain=" + Html(relation["udom"]) + "\">");
                        w.Write(Html(account.Length > 22 ? account.Substring(0, 20) + "..." : account));
                        w.Write("</a>\r\n</div>\r\n</td>\r\n");
                    }
                    else
                    {
                        w.Write("\r\n<td><img alt=\"\" src=\"" + Prefix + "images/users.png\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n<td>\r\n");
                        if (!IsBuiltInAdmin(relation["udom"].ToString(), relation["uname"].ToString()))
                        {
                            w.Write("<a title=\"" + Html(relation["assetname"]) + "\" href=\"" + Prefix + "user.aspx?username=" + Url(relation["uname"].ToString()) + "&amp;userdomain=" + Url(relation["udom"].ToString()) + "\">");
                            w.Write(Html(LS.WS.HoverAsset.LimitAssetName(relation["assetname"].ToString())));
                            w.Write("</a>\r\n");
                        }
                        else
                        {
                            w.Write("\r\n<span>Built-in Admin</span>\r\n");
                        }
                        w.Write("\r\n</td>\r\n");
                    }
                }
                else
                {
                    w.Write("\r\n<td><img alt=\"\" src=\"" + Prefix + "images/");
                    w.Write(Html(relation["icon"]));
                    w.Write("\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n<td>\r\n");
                    w.Write("<a title=\"" + Html(relation["assetname"]) + "\" href=\"" + Prefix + "asset.aspx?assetid=" + Html(relation["otherassetid"]) + "\">");
                    w.Write(Html(LS.WS.HoverAsset.LimitAssetName(relation["assetname"].ToString())));
                    w.Write("</a>\r\n</td>\r\n");
                }
                w.Write("\r\n</tr>\r\n");
            }
            w.Write("\r\n</table>\r\n</div>\r\n</td>\r\n</tr>\r\n");
        }

        private void WriteRelationUserIcon(HtmlTextWriter w, string image)
        {
            w.Write("\r\n<td>\r\n<img width=\"16\" height=\"16\" valign=\"top\" style=\"margin-top: 2px\" src=\"" + Prefix + "images/" + image + "\" />\r\n</td>\r\n");
        }

        private void RenderUser(HtmlTextWriter w)
        {
            General.CheckWebsiteAccess();
            w.Write(ThumbnailRefreshScript);
            string userDomain = Field("Userdomain");
            string userName = Field("Username");
            bool builtInAdmin = IsBuiltInAdmin(userDomain, userName);
            if (LS.User.Current().IsInRole(Permission.EditAssets))
            {
                if (!builtInAdmin && !string.IsNullOrWhiteSpace(userDomain) && !string.IsNullOrWhiteSpace(userName))
                {
                    WriteEditLink(w, Prefix + "user.aspx?username=" + Url(userName) + "&userdomain=" + Url(userDomain) + "&edit=1", "edit");
                }
                else if (!string.IsNullOrEmpty(Field("UserID")))
                {
                    WriteEditLink(w, Prefix + "hduser.aspx?uid=" + Url(Field("UserID")) + "&edit=1", "edit");
                }
            }

            w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n<tr>\r\n<td height=\"50\" valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n<tr>\r\n<td width=\"70\" style=\"white-space: wrap; word-break: break-all;\">\r\n");
            if (!builtInAdmin)
            {
                w.Write("<a href=\"" + Prefix + "user.aspx?username=" + Url(userName) + "&userdomain=" + Url(userDomain) + "\">\r\n");
                w.Write("<img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"" + Prefix + "Thumbnail.aspx?user=" + Url(userName) + "&amp;domain=" + Url(userDomain) + "&amp;name=" + Url(Field("Displayname")) + "&amp;size=80");
                w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", userDomain, userName));
                w.Write("\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\r\n</a>\r\n");
            }
            else
            {
                w.Write("\r\n<span>Built-in Admin</span>\r\n");
            }
            w.Write("\r\n</td>\r\n<td>\r\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n<tr>\r\n<td class=\"lijntje\">\r\n<span class=\"bigt\"  style=\"word-wrap:break-word; width: 275px;\">\r\n");
            w.Write(Html(string.IsNullOrEmpty(Field("Displayname")) ? Value("Userdomain") + "\\" + Value("Username") : Value("Displayname")));
            w.Write("\r\n</span>\r\n");
            if (Field("IsEnabled") == "0")
            {
                w.Write("\r\n - <span class=\"bigt rred\">Disabled in AD</span>\r\n");
            }
            w.Write("\r\n</td>\r\n</tr>\r\n<tr>\r\n<td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n");
            w.Write(Html(Value("email")));
            w.Write("\r\n");
            if (Field("Description") != "")
            {
                w.Write("\r\n - <span style=\"word-wrap:break-word; width: 250px;\">" + Html(Field("Description")) + "</span>\r\n");
            }
            w.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n</table></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\"><div class=\"mcontentpc\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n");

            if (userDomain != "")
            {
                WriteRowStart(w, "74", "Domain");
                w.Write("\r\n<div class=\"mcontentpc-break-word\"><a href=\"" + Prefix + "Report/report.aspx?det=web50findusersbydomain&title=Users%20in%20domain%20" + Url(userDomain) + "&@domain=" + Url(userDomain) + "\">" + Url(userDomain) + "</a></div>");
                WriteRowEnd(w);
            }
            if (userName != "")
            {
                WriteRowStart(w, "74", "Username");
                w.Write("<div class=\"mcontentpc-break-word\">" + Html(Value("Username")) + "</div>");
                WriteRowEnd(w);
            }
            if (Field("OU") != "")
            {
                string ou = Field("OU");
                WriteRowStart(w, "74", "OU");
                w.Write("\r\n<div class=\"mcontentpc-break-word\"><a style=\"white-space:normal\" href=\"" + Prefix + "Report/report.aspx?det=web50findusersbyOU&amp;title=" + Url(ou) + "&amp;@OU=" + Url(ou) + "\">");
                w.Write(Html(Strings.Replace(Strings.Replace(ou, ",", ", "), "\\,", ",")));
                w.Write("</a></div>");
                WriteRowEnd(w);
            }
            if (Field("Telephone") != "")
            {
                WriteRowStart(w, "74", "Telephone");
                w.Write("\r\n<div class=\"mcontentpc-break-word\">" + Html(Field("Telephone")) + "</div>");
                WriteRowEnd(w);
            }
            if (Field("email") != "")
            {
                WriteRowStart(w, "74", "E-mail");
                w.Write("\r\n<div class=\"mcontentpc-break-word\">" + Html(Field("email")) + "</div>");
                WriteRowEnd(w);
            }
            if (ViewModel.LastLogon.Rows.Count > 0)
            {
                DataRow lastLogon = ViewModel.LastLogon.Rows[0];
                w.Write("\r\n<tr>\r\n<td width=\"100\" align=\"right\" valign=\"top\"><strong>Last Computer:</strong>&nbsp;</td>\r\n");
                w.Write("<td align=\"left\" class=\"stippel\" style=\"white-space: wrap;max-width:300px\"><img src=\"" + Prefix + "images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> ");
                w.Write("<a href=\"" + Prefix + "asset.aspx?AssetID=" + Html(lastLogon["AssetID"]) + "\" > " + Html(General.GetAssetID(lastLogon["AssetUnique"].ToString())) + "</a></td>\r\n</tr>\r\n");
            }
            if (Field("whenCreated") != "")
            {
                w.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\" width=\"95\"><strong>Created:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                w.Write(Html(((DateTime)Value("whenCreated")).ToString(LS.User.Current().DateTimeFormat)));
                w.Write("</td>\r\n</tr>\r\n");
            }
            if (Field("whenChanged") != "")
            {
                w.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\" width=\"95\"><strong>Changed:</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">");
                w.Write(Html(((DateTime)Value("whenChanged")).ToString(LS.User.Current().DateTimeFormat)));
                w.Write("</td>\r\n</tr>\r\n");
            }
            if (ViewModel.AssetUserRelations.Any())
            {
                w.Write("\r\n<tr id=\"userrelationsdiv\">\r\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>Relations:</strong>&nbsp;</td>\r\n<td>\r\n<div style=\"max-height: 80px; overflow-y: auto; overflow-x: hidden;\">\r\n<table>\r\n");
                foreach (LS.Models.Assets.AssetUserRelation relation in ViewModel.AssetUserRelations)
                {
                    w.Write("\r\n<tr title=\"" + Html(relation.Comments) + "\" ");
                    if (relation.Greyed == true)
                    {
                        w.Write("class=\"greyRelation\"");
                    }
                    w.Write(">\r\n<td><img alt=\"\" src=\"" + Prefix + "images/" + Html(relation.Type.RelationTypeIcon16) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n");
                    w.Write("<td style=\"white-space: nowrap;\">" + Html(relation.Type.Name) + "</td>\r\n");
                    w.Write("<td><img alt=\"\" src=\"" + Prefix + "images/" + Html(relation.AssetTypeIcon16) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/></td>\r\n");
                    w.Write("<td>\r\n<a title=\"" + Html(relation.AssetName) + "\" href=\"" + Prefix + "asset.aspx?assetid=" + Html(relation.AssetId) + "\">" + Html(relation.AssetName) + "</a>\r\n</td>\r\n</tr>\r\n");
                }
                w.Write("\r\n</table>\r\n</div>\r\n</td>\r\n</tr>\r\n");
            }
            w.Write("\r\n</table>\r\n</div></td>\r\n</tr>\r\n");

            if (ViewModel.ExistsInDatabase)
            {
                RenderUserSources(w);
            }
            w.Write("\r\n</table>\r\n");
        }

        private void RenderUserSources(HtmlTextWriter w)
        {
            bool adUser = Field("AdUser") == "1";
            bool azureAdUser = Field("AzureAdUser") == "1";
            if (adUser)
            {
                WriteSectionSeparator(w);
                w.Write("\r\n<tr>\r\n<td width=\"74\" valign=\"top\" style=\"white-space: nowrap; padding-left: 10px\"><strong>On-premises AD:</strong>&nbsp;</td>\r\n</tr>\r\n<tr height=\"30\" valign=\"top\">\r\n<td colspan=\"2\">\r\n<div class=\"iconRowBlock\">");
                for (int subTab = 1; subTab <= 6; subTab++)
                {
                    WriteTabBlock(w, subTab > 1, UserTabLink(1, subTab), OnPremisesIcon(subTab),
                        Html(LS.Extensions.EnumExtension.GetDescription<OnPremisesAdUserDataType>((OnPremisesAdUserDataType)subTab)));
                }
                w.Write("\r\n</div>\r\n</td>\r\n</tr>\r\n");
            }
            if (azureAdUser)
            {
                WriteSectionSeparator(w);
                w.Write("\r\n<tr>\r\n<td width=\"74\" style=\"white-space: nowrap; padding-left: 10px;\"><strong>" + Html("Microsoft Entra ID (Azure Active Directory)") + ":</strong>&nbsp;</td>\r\n</tr>\r\n<tr height=\"30\" valign=\"top\">\r\n<td colspan=\"2\">\r\n<div class=\"iconRowBlock\">");
                for (int subTab = 1; subTab <= 5; subTab++)
                {
                    WriteTabBlock(w, subTab > 1, Prefix + "user.aspx?upn=" + Url(Field("UPN")) + "&maintab=2&subtab=" + subTab, OnPremisesIcon(subTab),
                        Html(LS.Extensions.EnumExtension.GetDescription<AzureAdUserDataType>((AzureAdUserDataType)subTab)));
                }
                w.Write("\r\n</div>\r\n</td>\r\n</tr>\r\n");
            }

            bool office365User = Field("office365user") == "1";
            bool helpdeskUser = !string.IsNullOrEmpty(Field("UserID"));
            bool exchangeUser = Field("Exchangeuser") == "1";
            if (office365User || helpdeskUser || exchangeUser || !adUser)
            {
                WriteSectionSeparator(w);
                if (adUser || azureAdUser)
                {
                    w.Write("\r\n<tr>\r\n<td width=\"74\" valign=\"top\" style=\"white-space: nowrap;  padding-left: 10px;\"><strong>Other:</strong>&nbsp;</td>\r\n<td></td>\r\n</tr>\r\n");
                }
                w.Write("\r\n<tr>\r\n<td colspan=\"2\">\r\n<div class=\"iconRowBlock\">");
                bool separated = false;
                if (!adUser)
                {
                    WriteTabBlock(w, false, UserTabLink(1, 1), OnPremisesIcon(1), "On-premises AD");
                    separated = true;
                }
                if (office365User)
                {
                    WriteUserDataBlock(w, separated, UserDataType.Office365);
                    separated = true;
                }
                if (helpdeskUser)
                {
                    WriteUserDataBlock(w, separated, UserDataType.Helpdesk);
                    separated = true;
                }
                if (exchangeUser)
                {
                    WriteUserDataBlock(w, separated, UserDataType.Exchange);
                }
                w.Write("\r\n</div>\r\n</td>\r\n</tr>\r\n");
            }
        }

        private void WriteUserDataBlock(HtmlTextWriter w, bool separated, UserDataType type)
        {
            WriteTabBlock(w, separated, UserTabLink((int)type, 1), UserDataTypeMethods.GetIcon(type),
                Html(LS.Extensions.EnumExtension.GetDescription<UserDataType>(type)));
        }

        private string UserTabLink(int mainTab, int subTab)
        {
            return Prefix + "user.aspx?username=" + Url(Field("Username")) + "&userdomain=" + Url(Field("Userdomain")) + "&upn=" + Url(Field("UPN")) + "&maintab=" + mainTab + "&subtab=" + subTab;
        }

        private static string OnPremisesIcon(int subTab)
        {
            return OnPremisesAdUserDataTypeMethods.GetIcon((OnPremisesAdUserDataType)subTab);
        }

        private void WriteTabBlock(HtmlTextWriter w, bool separated, string href, string icon, string text)
        {
            w.Write("\r\n<div width=\"70\" align=\"center\" class=\"" + (separated ? "lef2 " : "") + "inline-block iconBlock\">\r\n");
            w.Write("<a href=\"" + href + "\">\r\n");
            w.Write("<img src=\"" + Prefix + "images/" + Html(icon) + "\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\" /><br />\r\n");
            w.Write(text);
            w.Write("\r\n</a>\r\n</div>");
        }

        private static void WriteSectionSeparator(HtmlTextWriter w)
        {
            w.Write("\r\n<tr>\r\n<td colspan=\"2\" style=\"border-top: 1px dotted #e1e1e1;\">\r\n</tr>");
        }

        private void RenderHelpdeskUser(HtmlTextWriter w)
        {
            w.Write(ThumbnailRefreshScript);
            if (LS.User.Current().IsInRole(Permission.ViewUsers) && LS.User.Current().IsInRole(Permission.EditAssets))
            {
                WriteEditLink(w, Prefix + "hduser.aspx?uid=" + Html(Request["comp"].Substring(5)) + "&edit=1", "edit");
            }
            w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n<tr>\r\n<td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n<tr>\r\n<td width=\"70\">\r\n");
            if (Field("username") != "" && Field("userdomain") != "")
            {
                w.Write("<img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"" + Prefix + "Thumbnail.aspx?user=" + Url(Field("username")) + "&amp;domain=" + Url(Field("userdomain")) + "&amp;name=" + Url(Field("name")) + "&amp;size=80&amp;file=" + Url(Field("img")) + "&amp;uid=" + Html(Value("userid")) + "\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\" vspace=\"6\"/>\r\n");
            }
            else
            {
                w.Write("<img id=\"hoverassetthumbnail\" class=\"avatar\" src=\"" + Prefix + "Thumbnail.aspx?user=" + Url(Field("name")) + "&amp;uid=" + Html(Value("userid")) + "&amp;name=" + Url(Field("name")) + "&amp;file=" + Url(Field("img")) + "&amp;size=80\" alt=\"\" width=\"80\" height=\"80\" hspace=\"6\"  vspace=\"6\"/>\r\n");
            }
            w.Write("\r\n</td>\r\n<td>\r\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n<tr>\r\n<td class=\"lijntje\"><div class=\"bigt\" style=\"word-wrap:break-word; width: 275px;\">");
            w.Write(Html(Field("name")));
            w.Write("</div></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"middle\" style=\"word-wrap:break-word; width: 250px; display: block;\">\r\n");
            if (Field("description") != "")
            {
                w.Write("<span style=\"word-wrap:break-word; width: 250px;\">" + Html(Field("Description")) + "</span>\r\n");
            }
            w.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n\r\n</table></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n");
            string[,] details =
            {
                { "Description", "description" },
                { "Address", "address" },
                { "Telephone", "telephone" },
                { "E-mail", "email" },
                { "Mobile", "mobile" },
                { "Fax", "fax" },
                { "Company", "company" },
                { "Info", "info" }
            };
            for (int index = 0; index < details.GetLength(0); index++)
            {
                string column = details[index, 1];
                if (Field(column) != "")
                {
                    w.Write("\r\n<tr>\r\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>" + Translate(details[index, 0]) + ":</strong></td>\r\n");
                    w.Write("<td class=\"stippel\">" + Html(Value(column)) + "</td>\r\n</tr>\r\n");
                }
            }
            w.Write("\r\n</table>\r\n</div></td>\r\n</tr>\r\n</table>\r\n");
        }

        private void RenderTicket(HtmlTextWriter w)
        {
            var currentUser = LS.User.Current();
            w.Write(TicketStyle);
            if (currentUser.IsAgent() && currentUser.IsInRole(Permission.EditTickets) && ViewModel.SubType < 2)
            {
                WriteEditLink(w, Prefix + "helpdesk/Ticket.aspx?tid=" + Html(Request["comp"].Substring(5)) + "&edit=1", Translate("edit"));
            }
            w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\" id=\"hovertickettbl\">\r\n<tr>\r\n<td height=\"50\" valign=\"top\" class=\"stippel\"><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n<tr>\r\n");
            if (ViewModel.ShowPriority)
            {
                w.Write("<td style=\"width: 6px; background-color: " + Html(Value("prioritycolor")) + ";\"></td>\r\n");
            }
            w.Write("<td width=\"70\" valign=\"top\">\r\n<div style=\"margin-left: 5px; margin-top: 5px;\" class=\"metroimgs\">\r\n");
            RenderMetroImages(w);
            w.Write("\r\n<div style=\"clear:both;\"></div>\r\n</div>\r\n</td>\r\n<td>\r\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" width=\"100%\" class=\"lijntje\">\r\n<tr>\r\n<td style=\"height: 20px; white-space: wrap; word-break: break-all;\" valign=\"top\">\r\n");

            string stateId = Field("ticketstateid");
            w.Write("<span class=\"ticketstate\" style=\"" + LS.WS.HelpdeskActions.GetStateStyle(stateId, (LS.Models.WebUser)null) + "; margin-bottom: 0px; float: left;\">");
            w.Write(Html(Cached(CacheItem.TicketState, TranslationAttribute.Name, stateId)));
            w.Write("</span>\r\n<span style=\"margin-top: 2px; float: left; font-size: 14px; margin-bottom: 6px;\">#" + Html(Value("ticketid")) + "</span>\r\n");
            w.Write("</td>\r\n</tr>\r\n<tr>\r\n<td>\r\n<b style=\"font-size: 14px;\">" + Html(Field("subject")) + "</b>\r\n</td>\r\n</tr>\r\n</table>\r\n");
            w.Write("<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\" width=\"100%\">\r\n<tr>\r\n<td>\r\n<img alt=\"\" src=\"" + Prefix + "helpdesk/icons/");
            w.Write(Html(Value("sourceicon")));
            string minuteFormat = currentUser.DateFormat + " HH:mm";
            w.Write("\" align=\"absbottom\"/>&nbsp;" + ((DateTime)Value("date")).ToString(minuteFormat) + "\r\n");
            if ((bool)Value("ispersonal"))
            {
                w.Write("&nbsp; - &nbsp;<img alt=\"\" src=\"" + Prefix + "images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">personal</b>\r\n");
            }
            w.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n</table></td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\" class=\"stippel\"><div class=\"mcontentpc\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n");

            string updated = ((DateTime)Value("updated")).ToString(minuteFormat);
            if (((DateTime)Value("date")).ToString(minuteFormat) != updated)
            {
                WriteTicketRowStart(w, "Last updated");
                w.Write(Html(updated));
                WriteRowEnd(w);
            }

            WriteTicketRowStart(w, "User");
            w.Write("\r\n<table>\r\n<tr>\r\n<td>\r\n");
            WriteSmallAvatar(w, "fromusername", "fromuserdomain", "fromname", "fromuserid");
            w.Write("\r\n</td>\r\n<td class=\"hovertickettblellipsis\" title=\"" + Html(Value("fromname")) + "\">\r\n");
            string fromDomain = Field("fromuserdomain");
            string fromUserName = Field("fromusername");
            if (currentUser.IsInRole(Permission.ViewUsers) && fromDomain != "" && fromUserName != "" && !IsBuiltInAdmin(fromDomain, fromUserName))
            {
                w.Write("<a href=\"" + Prefix + "user.aspx?username=" + Url(fromUserName) + "&userdomain=" + Url(fromDomain) + "\">" + Html(Field("fromname")) + "</a>\r\n");
            }
            else if (currentUser.IsInRole(Permission.ViewUsers))
            {
                w.Write("<a href=\"" + Prefix + "hduser.aspx?uid=" + Url(Field("fromuserid")) + "\" rel=\"hdu||" + Url(Field("fromuserid")) + "\">" + Html(Value("fromname")) + "</a>\r\n");
            }
            else
            {
                w.Write(Html(Value("fromname")));
                w.Write("\r\n");
            }
            w.Write("\r\n</td>\r\n</tr>\r\n</table>");
            WriteRowEnd(w);

            WriteTicketRowStart(w, "Agent");
            if (Field("agentname") != "")
            {
                w.Write("\r\n<table>\r\n<tr>\r\n<td>\r\n");
                WriteSmallAvatar(w, "agentusername", "agentuserdomain", "agentname", "agentuserid");
                w.Write("\r\n</td>\r\n<td class=\"hovertickettblellipsis\" title=\"" + Html(Value("agentname")) + "\">\r\n");
                string agentDomain = Field("agentuserdomain");
                string agentUserName = Field("agentusername");
                if (currentUser.IsInRole(Permission.ViewUsers) && agentDomain != "" && agentUserName != "" && !IsBuiltInAdmin(agentDomain, agentUserName))
                {
                    w.Write("<a href=\"" + Prefix + "user.aspx?username=" + Url(agentUserName) + "&userdomain=" + Url(agentDomain) + "\">" + Html(Field("agentname")) + "</a>\r\n");
                }
                else
                {
                    w.Write(Html(Value("agentname")));
                    w.Write("\r\n");
                }
                w.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n");
            }
            else
            {
                w.Write(Translate("Unassigned"));
                w.Write("\r\n");
            }
            WriteRowEnd(w);

            string typeId = Field("tickettypeid");
            WriteTicketRowStart(w, "Type");
            w.Write("\r\n<span style=\"color: " + (currentUser.DarkMode ? "var(--global-white-80)" : Html(Cached(CacheItem.TicketType, TranslationAttribute.Color, typeId))) + "; font-weight: bold;\">");
            w.Write("<img alt=\"\" src=\"" + Prefix + "helpdesk/icons/" + Html(Cached(CacheItem.TicketType, TranslationAttribute.Icon, typeId)) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;");
            w.Write(Html(Cached(CacheItem.TicketType, TranslationAttribute.Name, typeId)));
            w.Write("</span>");
            WriteRowEnd(w);

            string team = Cached(CacheItem.Team, TranslationAttribute.Name, Field("teamid"));
            if (team != "")
            {
                WriteTicketRowStart(w, "Team");
                w.Write("\r\n<img align=\"absbottom\" src=\"" + Prefix + "images/group.png\" width=\"16\" height=\"16\" />\r\n<span style=\"color: ");
                w.Write(currentUser.DarkMode ? "var(--global-white-80)" : Html(Value("teamcolor")));
                w.Write(";\">" + Html(team) + "</span>");
                WriteRowEnd(w);
            }

            if (Field("slaname") != "" && stateId != "1")
            {
                TimeSpan remaining = (DateTime)Value("slatime") - new DateTime(1900, 1, 1);
                int sign = remaining.Ticks < 0L ? -1 : 1;
                string color = (remaining.Days * sign == 0 && remaining.Hours * sign == 0 && remaining.Minutes * sign < 31) || sign == -1 ? "var(--text-danger)" : "var(--text-primary)";
                bool initialResponse = Field("slatype") == "0";
                WriteTicketRowStart(w, "SLA");
                w.Write("\r\n<span title=\"" + (initialResponse ? Translate("Initial response time") : Translate("Resolve time")) + "\" style=\"color: " + color + ";\">");
                w.Write("<img style=\"margin-right: 5px;\" align=\"absbottom\" alt=\"\" src=\"" + Prefix + "images/" + (initialResponse ? "clock_green" : "alarm-clock-select-remain") + ".png\" width=\"16\" height=\"16\"/>");
                w.Write("<b style=\"margin-right: 2px;\">" + (sign < 0 ? "- " : "") + remaining.Days * sign + "d " + remaining.Hours * sign + "h " + remaining.Minutes * sign + "m</b>");
                w.Write("<b style=\"font-weight: normal; font-size: 10px;\">(" + Html(Value("slaname")) + ")</b></span>");
                WriteRowEnd(w);
            }

            if (bool.Parse(Field("flagged")))
            {
                WriteTicketRowStart(w, "Follow up");
                w.Write("\r\n<img alt=\"\" src=\"" + Prefix + "images/flag_" + Html(Value("flagcolor")) + ".png\" align=\"absbottom\" width=\"16\" height=\"16\"/>\r\n");
                if (Field("flagcolor") != "blue")
                {
                    w.Write("<span><strong " + (int.Parse(Field("fld")) < 0 ? "class=\"rred\"" : "") + ">\r\n");
                    if (Field("fld") == "0")
                    {
                        w.Write(Translate("today"));
                    }
                    else
                    {
                        w.Write(Html(Value("fld")));
                        w.Write("&nbsp;" + Translate("days"));
                    }
                    w.Write("\r\n</strong></span>\r\n");
                }
                WriteRowEnd(w);
            }

            List<LS.Models.Helpdesk.Client> ccUsers = LS.WS.HelpdeskActions.GetTicketCCusers((int)Value("ticketid"), false);
            if (ccUsers.Count > 0)
            {
                WriteNameListStart(w, Translate("CC users"));
                foreach (LS.Models.Helpdesk.Client client in ccUsers)
                {
                    WriteNameListItem(w, "user.png", Html(client.Name));
                }
                WriteNameListEnd(w);
            }

            if (ViewModel.SubType < 2 && ViewModel.Subscribers.Rows.Count > 0)
            {
                WriteNameListStart(w, Strings.UCaseFirst(Translate("Subscribers")));
                foreach (DataRow subscriber in ViewModel.Subscribers.Rows)
                {
                    string icon;
                    switch (subscriber["type"].ToString())
                    {
                        case "2":
                            icon = "note.gif";
                            break;
                        case "3":
                            icon = "eye.png";
                            break;
                        default:
                            icon = "agent.png";
                            break;
                    }
                    WriteNameListItem(w, Url(icon), Html(subscriber["name"]));
                }
                WriteNameListEnd(w);
            }
            w.Write("\r\n</table>\r\n</div></td>\r\n</tr>\r\n");

            if (ViewModel.Notes > 0 || ViewModel.AgentNotes > 0 || ViewModel.Children > 0 || ViewModel.Tasks > 0)
            {
                w.Write("\r\n<tr>\r\n<td height=\"30\" valign=\"top\" ><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n<tr>\r\n<td ><table border=\"0\" cellpadding=\"0\" cellspacing=\"2\">\r\n<tr>\r\n");
                if (ViewModel.Notes > 0)
                {
                    WriteCounter(w, null, "note3.png", "Notes", ViewModel.Notes);
                }
                if (currentUser.IsAgent() && ViewModel.AgentNotes > 0)
                {
                    WriteCounter(w, ViewModel.Notes > 0 ? "lef2" : "", "note.gif", "Agent notes", ViewModel.AgentNotes);
                }
                if (currentUser.IsAgent() && ViewModel.Children > 0)
                {
                    WriteCounter(w, ViewModel.Notes > 0 || ViewModel.AgentNotes > 0 ? "lef2" : "", "block.png", "Assets", ViewModel.Children);
                }
                if (currentUser.IsAgent() && ViewModel.Tasks > 0)
                {
                    WriteCounter(w, ViewModel.Notes > 0 || ViewModel.AgentNotes > 0 || ViewModel.Children > 0 ? "lef2" : "", "date.png", "Events", ViewModel.Tasks);
                }
                w.Write("\r\n</tr>\r\n</table></td>\r\n</tr>\r\n</table></td>\r\n<td></td>\r\n</tr>\r\n");
            }
            w.Write("\r\n</table>\r\n");
        }

        private void RenderMetroImages(HtmlTextWriter w)
        {
            string[] images = ViewModel.MetroImgs;
            string firstStyle = images[1] == "" && images[2] == "" && images[3] == ""
                ? "border-radius: 3px;"
                : "border-top-left-radius: 3px;" + (images[1] == "" || images[2] == "" || images[3] == "" ? "border-bottom-left-radius: 3px;" : "");
            w.Write("<p rel=\"1\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px;width: 25px;\"><img style=\"margin: 0px; " + firstStyle + "\" src=\"" + images[0] + "\" alt=\"\"  hspace=\"6\"/></p>\r\n");
            if (images[1] != "")
            {
                w.Write("<p rel=\"2\" style=\"display:inline-block; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; border-top-right-radius: 3px; " + (images[2] == "" && images[3] == "" ? "border-bottom-right-radius: 3px;" : "") + "\" src=\"" + images[1] + "\" alt=\"\"  hspace=\"6\"/></p>");
            }
            if (images[2] != "")
            {
                string thirdStyle = images[1] != "" && images[3] != "" ? "border-bottom-left-radius: 3px;" : images[1] != "" ? "border-bottom-right-radius: 3px" : "border-top-right-radius: 3px;";
                w.Write("<p rel=\"3\" style=\"display:inline-block; padding-right: 1px; padding-bottom: 1px; width: 25px;\"><img style=\"margin: 0px; " + thirdStyle + "\" src=\"" + images[2] + "\" alt=\"\"  hspace=\"6\"/></p>");
            }
            if (images[3] != "")
            {
                w.Write("<p rel=\"4\" style=\"display:inline-block; width: 25px;\"><img style=\"margin: 0px; border-bottom-right-radius: 3px;\" src=\"" + images[3] + "\" alt=\"\"  hspace=\"6\"/></p>");
            }
        }

        private void WriteSmallAvatar(HtmlTextWriter w, string userNameColumn, string domainColumn, string nameColumn, string idColumn)
        {
            w.Write("<img class=\"avatar\" src=\"" + Prefix + "thumbnail.aspx?user=");
            if (Field(userNameColumn) != "" && Field(domainColumn) != "")
            {
                w.Write(Url(Field(userNameColumn)) + "&domain=" + Url(Field(domainColumn)) + "&size=20&name=" + Url(Field(nameColumn)));
            }
            else
            {
                w.Write(Url(Field(nameColumn)) + "&size=20&uid=" + Url(Field(idColumn)) + "&name=" + Url(Field(nameColumn)));
            }
            w.Write("\" alt=\"\" width=\"20\" height=\"20\" style=\"float: left;\"/>\r\n");
        }

        private static void WriteTicketRowStart(HtmlTextWriter w, string label)
        {
            w.Write("\r\n<tr>\r\n<td width=\"80\" align=\"right\"><strong>" + Translate(label) + ":</strong></td>\r\n<td class=\"stippel\">\r\n");
        }

        private static void WriteNameListStart(HtmlTextWriter w, string label)
        {
            w.Write("\r\n<tr>\r\n<td width=\"74\" align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\r\n<td>\r\n<div style=\"max-height: 80px; *height: 40px; overflow-y: auto; overflow-x: hidden;\">\r\n<table>\r\n");
        }

        private void WriteNameListItem(HtmlTextWriter w, string icon, string name)
        {
            w.Write("\r\n<tr>\r\n<td>\r\n<table>\r\n<tr>\r\n<td valign=\"top\"><img align=\"absbottom\" alt=\"\" src=\"" + Prefix + "images/" + icon + "\" width=\"16\" height=\"16\"/></td>\r\n<td><b>" + name + "</b></td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n");
        }

        private static void WriteNameListEnd(HtmlTextWriter w)
        {
            w.Write("\r\n</table>\r\n</div>\r\n</td>\r\n</tr>\r\n");
        }

        private void WriteCounter(HtmlTextWriter w, string cssClass, string image, string label, object count)
        {
            w.Write("\r\n<td width=\"100\" align=\"center\"" + (cssClass == null ? "" : " class=\"" + cssClass + "\"") + ">\r\n");
            w.Write("<img src=\"" + Prefix + "images/" + image + "\" alt=\"\" width=\"16\" height=\"16\" border=\"0\" align=\"absbottom\"/><br/>" + Translate(label) + " (" + Html(count) + ")\r\n</td>\r\n");
        }

        private void RenderEvent(HtmlTextWriter w)
        {
            var calendarEvent = ViewModel.Ev;
            var currentUser = LS.User.Current();
            if (LS.Controllers.Helpdesk.EventController.IsEventEditable(calendarEvent))
            {
                WriteEditLink(w, Prefix + "Calendar/Default.aspx?eid=" + Url(Request["comp"].Substring(5)) + "&edit=1", Translate("edit"));
            }
            w.Write("\r\n<table width=\"416\" border=\"0\" cellspacing=\"0\" cellpadding=\"2\">\r\n<tr>\r\n<td height=\"64\" valign=\"top\" class=\"stippel\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" >\r\n<tr>\r\n");
            w.Write("<td width=\"64\" ><img width=\"64\" height=\"64\" src=\"" + Prefix + "images/schedule.png\" /></td>\r\n<td>\r\n<table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n<tr>\r\n");
            w.Write("<td class=\"lijntje\" style=\"word-break: break-word; word-wrap: break-word; max-width: 320px;\">\r\n<span class=\"bigt\">" + Html(calendarEvent.Title) + "</span>\r\n</td>\r\n</tr>\r\n");
            if (calendarEvent.IsRepeating)
            {
                w.Write("<tr>\r\n<td style=\"" + EventCellStyle + "\">\r\n<span>\r\n<img alt=\"\" src=\"" + Prefix + "images/126.png\"/>&nbsp;" + Html(calendarEvent.Summary) + "\r\n</span>\r\n</td>\r\n</tr>\r\n");
            }
            w.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n<tr>\r\n<td valign=\"top\" class=\"stippel\">\r\n<div class=\"mcontentpc\">\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n");

            WriteEventRowStart(w, null, Translate("Type"));
            w.Write("<span style=\"color: " + (currentUser.DarkMode ? "var(--global-white-80)" : Html(calendarEvent.EventType.Color)) + ";\">" + Html(calendarEvent.EventType.Name) + "</span>");
            WriteRowEnd(w);

            WriteEventRowStart(w, null, Translate("Agents"));
            w.Write(Html(string.Join(", ", calendarEvent.Agents.Select(agent => agent.Value.Agent.Client.Name).ToList())));
            WriteRowEnd(w);

            WriteEventRowStart(w, "74", Translate("Start"));
            w.Write(calendarEvent.Start.ToString(currentUser.ShortDateTimeFormat));
            WriteRowEnd(w);

            WriteEventRowStart(w, "74", Translate("End"));
            w.Write(calendarEvent.End.ToString(currentUser.ShortDateTimeFormat));
            WriteRowEnd(w);

            if (calendarEvent.IsRepeating)
            {
                WriteEventRowStart(w, "120", Strings.UCaseFirst(Translate("Stops repeating")));
                switch (calendarEvent.EndType)
                {
                    case 1:
                        w.Write(Strings.UCaseFirst(Translate("Never")));
                        break;
                    case 2:
                        w.Write(Strings.UCaseFirst(Translate("After")) + " " + Html(calendarEvent.Occurences) + " " + Translate("occurrences"));
                        w.Write(" (" + calendarEvent.RepeatEndDate.ToString(currentUser.DateFormat) + ")");
                        break;
                    case 3:
                        w.Write(calendarEvent.RepeatEndDate.ToString(currentUser.DateFormat));
                        break;
                }
                WriteRowEnd(w);
            }

            if (!string.IsNullOrWhiteSpace(calendarEvent.Description))
            {
                WriteEventRowStart(w, "74", Translate("Description"));
                w.Write(Html(calendarEvent.Description));
                WriteRowEnd(w);
            }

            if (!ReferenceEquals(calendarEvent.Ticket, null))
            {
                var ticket = calendarEvent.Ticket;
                WriteEventRowStart(w, "74", Translate("Ticket"));
                if (LS.Controllers.Helpdesk.TicketController.HasTicketAccess(ticket.TicketID))
                {
                    w.Write("<a  href=\"" + Prefix + "helpdesk/Ticket.aspx?tid=" + Html(ticket.TicketID) + "\" style=\"white-space: normal; color: #0084B4;\" rel=\"hdi||" + Html(ticket.TicketID) + "\">#" + Html(ticket.TicketID) + "&nbsp;" + Html(ticket.Subject) + "</a>\r\n");
                }
                else
                {
                    w.Write("<span>#" + Html(ticket.TicketID) + "</span>\r\n");
                }
                WriteRowEnd(w);
            }
            w.Write("\r\n</table>\r\n</div>\r\n</td>\r\n</tr>\r\n</table>\r\n");
        }

        private static void WriteEventRowStart(HtmlTextWriter w, string width, string label)
        {
            w.Write("\r\n<tr>\r\n<td" + (width == null ? "" : " width=\"" + width + "\"") + " align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\r\n<td class=\"stippel\" style=\"" + EventCellStyle + "\">\r\n");
        }

        private void RenderScanIssues(HtmlTextWriter w)
        {
            w.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        var callingElement = $('.popup[rel=\"sci||");
            w.Write(ViewModel.AssetId);
            w.Write("\"]');\r\n        if (callingElement !== undefined && callingElement.length > 0) {\r\n            var childDiv = callingElement.find('> div');\r\n            if (childDiv !== undefined && childDiv.length === 1) {\r\n                var clone = childDiv.clone();\r\n                clone.css('display', '');\r\n                $('#hvr').append(clone);\r\n            }\r\n            else {\r\n                $('#hvr').load('");
            w.Write(Prefix + "Asset/ScanIssues.aspx?popup=1&assetid=" + Html(ViewModel.AssetId));
            w.Write("', function () {\r\n                    callingElement.find('> div').remove();\r\n                    var clone = $('#hvr').clone();\r\n                    var cloneContents = clone.find('> div.scanIssuesPopup');\r\n                    if(cloneContents.length > 0) {\r\n                        cloneContents.css('display', 'none');\r\n                        callingElement.append(cloneContents);\r\n                    }\r\n                });\r\n            }\r\n        }\r\n    });\r\n</script>\r\n");
        }

        private void WriteOsDetailRow(HtmlTextWriter w, string label, string report, string titleText, string parameter, string value)
        {
            w.Write("\r\n<tr>\r\n<td align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\r\n<td align=\"left\" class=\"stippel\">\r\n");
            WriteIcon(w, ViewModel.WinBuildIcon);
            WriteLink(w, Prefix + "Report/report.aspx?det=" + report + "&amp;title=" + Url(Field("OSname")) + titleText + Url(value) + "&amp;@OS=" + Url(Field("OSName")) + "&amp;@" + parameter + "=" + Url(value), value);
            WriteRowEnd(w);
        }

        private void WriteMobileRowStart(HtmlTextWriter w, string label)
        {
            w.Write("\r\n<tr>\r\n<td width=\"90\" align=\"right\" valign=\"top\" style=\"white-space: nowrap\"><strong>" + label + ":</strong></td>\r\n");
        }

        private void WriteMobileIcon(HtmlTextWriter w)
        {
            w.Write("\r\n<img align=\"absbottom\" alt=\"\" height=\"16\" width=\"16\" src=\"" + Prefix + "images/" + Html(ViewModel.MobileOsImage) + "\"/>&nbsp;\r\n");
        }

        private void WriteMobileOsNameRow(HtmlTextWriter w, string column, string report)
        {
            WriteMobileRowStart(w, "OS");
            if (ViewModel.License.HasAccessToFeatures())
            {
                string osName = Field(column);
                w.Write("<td align=\"left\" class=\"stippel\">");
                WriteMobileIcon(w);
                WriteLink(w, Prefix + "Report/report.aspx?det=" + report + "&amp;@osname=" + Url(osName) + "&amp;title=Os%20name%20report%20for%20" + Url(osName), osName);
                w.Write("\r\n</td>\r\n");
            }
            else
            {
                w.Write("<td>\r\n");
                WriteNotScanned(w, MobileManagementUrl);
                w.Write("\r\n</td>\r\n");
            }
            w.Write("</tr>\r\n");
        }

        private void WriteGatedAssetRow(HtmlTextWriter w, string label, string image, string idColumn, string nameColumn)
        {
            WriteRowStart(w, "74", label);
            WriteIcon(w, image);
            if (!ViewModel.License.HasAccessToFeatures())
            {
                WriteNotScanned(w, VirtualEnvironmentsUrl);
            }
            else
            {
                WriteAssetLink(w, idColumn, nameColumn);
            }
            WriteRowEnd(w);
        }

        private void WriteAssetLink(HtmlTextWriter w, string idColumn, string nameColumn)
        {
            WriteLink(w, Prefix + "asset.aspx?AssetID=" + Html(Value(idColumn)), Field(nameColumn));
        }

        private void WriteNotScanned(HtmlTextWriter w, string url)
        {
            w.Write("\r\n<a href=\"" + url + "?data=" + Html(ViewModel.FeatureGatingQuerystring) + "\" target=\"_blank\"><b style=\"color: #FF8A00;\">Information not scanned</b></a>\r\n");
        }

        private static void WriteEditLink(HtmlTextWriter w, string href, string text)
        {
            w.Write("\r\n<a style=\"position: absolute; right: 5px; top: 5px;\" href=\"" + href + "\">" + text + "</a> \r\n");
        }

        private static void WriteRowStart(HtmlTextWriter w, string width, string label)
        {
            w.Write("\r\n<tr>\r\n<td width=\"" + width + "\" align=\"right\" valign=\"top\"><strong>" + label + ":</strong>&nbsp;</td>\r\n<td class=\"stippel\">\r\n");
        }

        private static void WriteRowEnd(HtmlTextWriter w)
        {
            w.Write("\r\n</td>\r\n</tr>\r\n");
        }

        private void WriteIcon(HtmlTextWriter w, string image)
        {
            w.Write("<img width=\"16\" height=\"16\" align=\"absbottom\" src=\"" + Prefix + "images/" + image + "\" alt=\"\">&nbsp;\r\n");
        }

        private static void WriteLink(HtmlTextWriter w, string href, string text)
        {
            w.Write("<a href=\"" + href + "\" title=\"" + Html(text) + "\">" + Html(text) + "</a>");
        }

        private static bool IsBuiltInAdmin(string domain, string userName)
        {
            return domain == ".." && userName == "Unauthenticated";
        }

        private string Field(string column)
        {
            return ViewModel.ItemData.Rows[0][column].ToString();
        }

        private object Value(string column)
        {
            return ViewModel.ItemData.Rows[0][column];
        }

        private string Prefix
        {
            get { return General.PathPrefix(); }
        }

        private static string Translate(string text)
        {
            return Tr.Do(text, Tr.TranslationEncoding.Html);
        }

        private static string Cached(CacheItem item, TranslationAttribute attribute, string id)
        {
            return LS.Controllers.CacheController.GetItemFromCache(item, attribute, id, (LS.Models.WebUser)null);
        }

        private static string Html(object value)
        {
            return HttpUtility.HtmlEncode(value);
        }

        private static string Url(string value)
        {
            return HttpUtility.UrlEncode(value);
        }
    }
}
