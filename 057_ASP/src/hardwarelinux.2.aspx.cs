/*
 * Renders the detail pane of an asset hardware page inside the asset master page.
 * RenderAssetDetail reads the section (maindet) and sub-detail (SubDet, subdet) from the request
 * and loads one DataTable from a stored procedure or an inline query. It then writes the top menu,
 * the section's submenu, an optional last-scan banner, and either a per-row card view
 * (WriteDetailView) or a column table (WriteTableView). The detail placeholder is rendered through
 * a delegate, so all markup is written straight to the HtmlTextWriter at render time rather than
 * built as child controls. The menu helpers form a start, items, end sequence that keeps the
 * nested table rows balanced.
 */
using System;
using LS;
using Miletra.FeatureToggles;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using LS.Models.Citrix;
using LS.Controllers.Citrix;
using System.Globalization;
using System.Collections.Generic;
using LS.Models.Assets.Hardware;

public partial class hardwarelinux
{
    /// <summary>
    /// Lower-case captions of scan timestamp columns. Both views lower-case each caption and drop
    /// any column that matches, so every spelling listed here, with or without spaces, is hidden.
    /// </summary>
    private static readonly List<string> ScanDateColumns = new List<string> { "lastseen", "last scanned", "last changed", "lastchanged", "last seen", "lastscanned" };
    /// <summary>
    /// Lower-cased subdet values whose "key" column IsHiddenKeyColumn hides from the table view,
    /// but only when maindet is "xenserver".
    /// </summary>
    private static readonly List<string> KeyedExtraInfo = new List<string> { "extrainfo_2", "extrainfo_9", "extrainfo_10" };

    /// <summary>
    /// Runs before the control tree is built. It sets the master page, turns off view state and
    /// registers builders for the master's "assethead" and "assetdetail" placeholders.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        Title = "";
        MasterPageFile = "~/asset.master";
        EnableViewState = false;
        AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(BuildAssetHead));
        AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(BuildAssetDetail));
    }

    /// <summary>
    /// The head placeholder only ever receives a single line break.
    /// </summary>
    private void BuildAssetHead(System.Web.UI.Control container)
    {
        container.Controls.Add(new System.Web.UI.LiteralControl("\r\n"));
    }

    /// <summary>
    /// Adds no child controls to the container. Its rendering is replaced by RenderAssetDetail, so
    /// the whole detail pane is produced when the container renders.
    /// </summary>
    private void BuildAssetDetail(System.Web.UI.Control container)
    {
        container.SetRenderMethodDelegate(RenderAssetDetail);
    }

    /// <summary>
    /// Returns true when every character is a letter or digit. Null and empty strings count as
    /// plain, because the loop body never runs. Callers use it before appending a name to a stored
    /// procedure name, for example "Bios" passes and "Bios;x" does not.
    /// </summary>
    private static bool IsPlainName(string name)
    {
        foreach (char c in name ?? "")
        {
            if (!char.IsLetterOrDigit(c))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Order matters here: role check, host lookup, data load, dmidecode flag, extra info types and
    /// scan time all happen before anything is written, then the menus, the banner and the body
    /// follow.
    /// </summary>
    private void RenderAssetDetail(System.Web.UI.HtmlTextWriter writer, System.Web.UI.Control container)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);
        // int.Parse throws on a missing or non-numeric assetid, before any output. hostId falls
        // back to 0 when the asset has no host record and is still passed to the procedures.
        CitrixHost citrixHost = CitrixHostController.GetHostByAssetId(int.Parse(Request["assetid"]));
        var hostId = citrixHost == null ? 0 : citrixHost.HostId;
        DataTable data = new DataTable();
        // An underscore marks an extra-info subdetail of the form "ExtraInfo_<id>", as built by
        // WriteXenServerMenu. For example, "ExtraInfo_3" calls "Web50configcitrixhostExtraInfo"
        // with @infoTypeId "3". Only the first two parts of the split are used.
        bool isExtraInfo = SubDet.Contains("_");
        string extraInfoIcon = null;

        if (isExtraInfo)
        {
            string[] parts = SubDet.Split('_');
            if (IsPlainName(parts[0]))
            {
                // The table is loaded only when the procedure suffix passes IsPlainName. Otherwise
                // data stays empty and the page falls through to the "no information" branch
                // later.
                data = DB.ExecuteObject("Web50configcitrixhost" + parts[0], true, new IDbDataParameter[] { DB.NewDBParameter("@hostId", hostId), DB.NewDBParameter("@infoTypeId", parts[1]) });
            }
            // Convert.ToInt32 throws if the part after the underscore is not numeric. The icon
            // found here becomes the fallback row icon in WriteTableView.
            extraInfoIcon = CitrixHostController.GetExtraInfoTypeIcon(Convert.ToInt32(parts[1]));
        }
        else if (SubDet == "VitalProductData")
        {
            // Vital product data uses a fixed parameterised query instead of a named procedure.
            data = DB.ExecuteDataset("SELECT Name, RecordName, FlagField, LocationCode, SerialNumber, FruNumber, PartNumber, CustomerCardIdNumber, Version, SizeInMb FROM tblAixVitalProductData WHERE AssetId = @AssetId", new IDbDataParameter[] { DB.NewDBParameter("@AssetId", Request["assetid"]) });
        }
        else if (!string.Equals(MainDet, "azure", StringComparison.InvariantCultureIgnoreCase))
        {
            // For every other subdetail outside the "azure" section, the procedure name is the
            // prefix plus SubDet, so "Bios" becomes "Web50hwlinuxBios". The "azure" section loads
            // nothing here.
            string procedure = "Web50hwlinux" + SubDet;
            if (IsPlainName(SubDet))
            {
                data = DB.ExecuteObject(procedure, true, new IDbDataParameter[] { DB.NewDBParameter("@AssetID", Request["assetid"]), DB.NewDBParameter("@hostId", hostId) });
                // The procedure name is lower-cased, so "Memorydevices" matches in any case. When
                // 16 or more rows have Size 'No Module Installed', all of those rows are removed
                // and only rows with another Size are kept.
                if (procedure.ToLower().Equals("web50hwlinuxmemorydevices") && data.Select("Size = 'No Module Installed'").Length >= 16)
                {
                    data = data.Select("Size <> 'No Module Installed'").CopyToDataTable();
                }
            }
        }

        // Expects a tblassetcustom row for the asset. The cast flag later decides whether an empty
        // result shows the dmidecode hint.
        bool dmidecodeError = (bool)DB.ExecuteDataset("Select dmidecodeerror from tblassetcustom WHERE AssetID=@assetID", true, new IDbDataParameter[] { DB.NewDBParameter("@assetID", Request["assetid"]) }).Rows[0]["dmidecodeerror"];
        // Loaded on every request, but only the "xenserver" submenu uses the list, and its first
        // entry builds the Extra Info link.
        List<CitrixHostExtraInfoType> extraInfoTypes = CitrixHostController.GetExtraInfoTypes();
        // Forwarded only to the top menu page, and only when onlySCCM is present and non-empty.
        string sccmQuery = string.IsNullOrEmpty(Request["onlySCCM"]) ? "" : "&onlySCCM=1";
        DataTable scanTime = null;
        // Every submenu link carries cfgname, so the scan banner appears only after a subdetail
        // has been chosen.
        if (Request["cfgname"] != null)
        {
            scanTime = DB.ExecuteObject("web50getScantime", true, new IDbDataParameter[] { DB.NewDBParameter("@comp", Request["assetid"]), DB.NewDBParameter("@CFGNAME", Request["cfgname"]) });
        }

        writer.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
        // Each flag value is URL-encoded, but the separators are plain '&'. The menu helpers
        // HTML-encode the whole string when writing it into an href, which turns each '&' into
        // "&amp;".
        string linkQuery = "&lin=" + HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + HttpUtility.UrlEncode(Request["vm"]) + "&xen=" + HttpUtility.UrlEncode(Request["xen"]) + "&showAzure=" + HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + HttpUtility.UrlEncode(Request["showAws"]);
        writer.Write("\r\n<tr>\r\n<td>\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n<tr>\r\n<td>\r\n");
        // Runs HardwareConfigMenu.aspx in-process for the cell opened above, passing the asset id,
        // maindet, the view flags and the optional onlySCCM flag.
        Server.Execute(General.PathPrefix() + "HardwareConfigMenu.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + HttpUtility.UrlEncode(Request["maindet"]) + linkQuery + sccmQuery);
        writer.Write("\r\n</td>\r\n</tr>\r\n</table>\r\n");

        // An empty maindet becomes "userinfo", which no case below matches. A missing maindet
        // stays null and matches no case either, so in both cases no submenu is written.
        string mainDet = Request["maindet"] == "" ? "userinfo" : Request["maindet"];
        // pageUrl is HTML-encoded by each writer that puts it into an href, so "&maindet=" ends up
        // as "&amp;maindet=" in the markup.
        string pageUrl = General.PathPrefix() + "hardwarelinux.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + mainDet;

        // Matching is case-sensitive, so "linuxUserInfo" must arrive exactly like this. Any other
        // value writes no submenu.
        switch (mainDet)
        {
            case "xenserver":
                WriteXenServerMenu(writer, pageUrl, linkQuery, extraInfoTypes, isExtraInfo);
                break;
            case "hardware":
                WriteMenuStart(writer);
                // Query fragments already use &amp; because WriteMenuItem writes them raw. long=1
                // selects the per-row card view, and any other value selects the table. The
                // subclass argument picks the CSS class that marks the active item.
                WriteMenuItem(writer, pageUrl, linkQuery, "physicalprocessor.png", "&amp;cfgname=LinuxProcessor&amp;subdet=PhysicalProcessor&amp;long=1", "PhysicalProcessor", "Processor");
                WriteMenuItem(writer, pageUrl, linkQuery, "processor.png", "&amp;cfgname=LinuxProcessor&amp;subdet=Processor&amp;long=0", "Processor", "Processor core");
                WriteMenuItem(writer, pageUrl, linkQuery, "memoryarray.png", "&amp;cfgname=MemoryDevices&amp;subdet=Memorydevices&amp;long=0", "Memorydevices", "Memory devices");
                WriteMenuItem(writer, pageUrl, linkQuery, "memory.png", "&amp;cfgname=MemoryController&amp;subdet=Memorycontroller&amp;long=1", "Memorycontroller", "Memory controller");
                WriteMenuItem(writer, pageUrl, linkQuery, "bios.png", "&amp;cfgname=Bios&amp;subdet=Bios&amp;long=1", "Bios", "Bios");
                WriteMenuItem(writer, pageUrl, linkQuery, "baseboard.png", "&amp;cfgname=Baseboard&amp;subdet=Baseboard&amp;long=1", "Baseboard", "Baseboard");
                WriteMenuItem(writer, pageUrl, linkQuery, "sound.png", "&amp;cfgname=Sound&amp;subdet=Sound&amp;long=0", "Sound", "Sound");
                WriteMenuItem(writer, pageUrl, linkQuery, "memoryarray.png", "&amp;cfgname=Memorymodules&amp;subdet=Memorymodules&amp;long=0", "Memorymodules", "Memory modules");
                WriteMenuItem(writer, pageUrl, linkQuery, "hardware.png", "&amp;cfgname=Pcicards&amp;subdet=pcicards&amp;long=0", "pcicards", "PCI-cards");
                WriteMenuItem(writer, pageUrl, linkQuery, "chassis.png", "&amp;cfgname=Enclosure&amp;subdet=Enclosure&amp;long=1", "Enclosure", "Enclosure");
                WriteMenuItem(writer, pageUrl, linkQuery, "VitalProductData.png", "&amp;cfgname=VitalProductData&amp;subdet=VitalProductData&amp;long=0", "VitalProductData", "Vital product data");
                WriteMenuEnd(writer);
                break;
            case "display":
                WriteMenuStart(writer);
                // The Video and Network items pass smallIcon, which wraps their image in a span
                // with the "small" class. The Video query also carries a Title value.
                WriteMenuItem(writer, pageUrl, linkQuery, "video.png", "&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1&amp;Title=Devices : Video", "Video", "Video card", null, true);
                WriteMenuEnd(writer);
                break;
            case "network":
                WriteMenuStart(writer);
                WriteMenuItem(writer, pageUrl, linkQuery, "network.png", "&amp;cfgname=Network&amp;subdet=Network", "Network", "Network", null, true);
                WriteMenuEnd(writer);
                break;
            case "disk":
                WriteMenuStart(writer);
                WriteMenuItem(writer, pageUrl, linkQuery, "physicalharddisks.png", "&amp;cfgname=PhysicalHardDisks&amp;subdet=PhysicalHardDisks&amp;long=0", "PhysicalHardDisks", "Harddisk");
                WriteMenuItem(writer, pageUrl, linkQuery, "diskpartition.png", "&amp;cfgname=Diskpartition&amp;subdet=Diskpartition&amp;long=0", "Diskpartition", "Partitions");
                WriteMenuItem(writer, pageUrl, linkQuery, "drives.png", "&amp;cfgname=Volumes&amp;subdet=Volumes", "Volumes", "Volumes");
                WriteMenuItem(writer, pageUrl, linkQuery, "drives.png", "&amp;cfgname=VolumeGroups&amp;subdet=VolumeGroups&amp;long=0", "VolumeGroups", "Volume groups");
                WriteMenuItem(writer, pageUrl, linkQuery, "drives.png", "&amp;cfgname=PhysicalVolumes&amp;subdet=PhysicalVolumes&amp;long=0", "PhysicalVolumes", "Physical volumes");
                WriteMenuItem(writer, pageUrl, linkQuery, "drives.png", "&amp;cfgname=LogicalVolumes&amp;subdet=LogicalVolumes&amp;long=0", "LogicalVolumes", "Logical volumes");
                WriteMenuItem(writer, pageUrl, linkQuery, "ide.png", "&amp;cfgname=Cdrom&amp;subdet=Cdrom&amp;long=0", "Cdrom", "CDrom");
                WriteMenuEnd(writer);
                break;
            case "scannedinfo":
                WriteMenuStart(writer);
                // The one scannedinfo item is written by hand. Its markup matches WriteMenuItem
                // except for an added empty alt attribute.
                writer.Write("\r\n<td>\r\n<img src=\"");
                writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                writer.Write("images/file.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" alt=\"\" />\r\n<a href=\"");
                writer.Write(HttpUtility.HtmlEncode(pageUrl));
                writer.Write("&amp;cfgname=LinuxFiles&amp;subdet=FileInfo&amp;long=1");
                writer.Write(HttpUtility.HtmlEncode(linkQuery));
                writer.Write("\" class=\"");
                writer.Write(HttpUtility.HtmlEncode(General.getSubclass("FileInfo")));
                writer.Write("\">File and directory info</a>\r\n</td>");
                WriteMenuEnd(writer);
                break;
            case "linuxUserInfo":
                WriteMenuStart(writer);
                // All four user items share cfgname LinuxUsersAndGroups, so they show the same
                // scan banner and differ only in subdet.
                WriteMenuItem(writer, pageUrl, linkQuery, "logoninfo.png", "&amp;cfgname=LinuxUsersAndGroups&amp;subdet=LinuxUserLogons", "LinuxUserLogons", "Last Logon");
                WriteMenuItem(writer, pageUrl, linkQuery, "user.png", "&amp;cfgname=LinuxUsersAndGroups&amp;subdet=LinuxUsers", "LinuxUsers", "Users");
                WriteMenuItem(writer, pageUrl, linkQuery, "groups.png", "&amp;cfgname=LinuxUsersAndGroups&amp;subdet=LinuxGroups", "LinuxGroups", "Groups");
                WriteMenuItem(writer, pageUrl, linkQuery, "users.png", "&amp;cfgname=LinuxUsersAndGroups&amp;subdet=LinuxUsersInGroups", "LinuxUsersInGroups", "Users In groups");
                WriteMenuEnd(writer);
                break;
        }

        writer.Write("\r\n</tr>\r\n");

        // The banner needs a scan row. Lasttime must be a non-null DateTime and is formatted with
        // the current user's date-time format.
        if (scanTime != null && scanTime.Rows.Count > 0)
        {
            DataRow scan = scanTime.Rows[0];
            writer.Write("\r\n<tr>\r\n<td class=\"mhead\">\r\n<table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n<tr>\r\n<td>Last scan at ");
            writer.Write(((DateTime)scan["Lasttime"]).ToString(LS.User.Current().DateTimeFormat));
            writer.Write(" took \r\n");
            try
            {
                writer.Write(Convert.ToDouble(scan["Scantime"]).ToString("N2"));
                writer.Write("\r\n");
            }
            catch
            {
                writer.Write("\r\n&nbsp;\r\n");
            }
            writer.Write(" \r\nseconds, \r\n");
            // A Mode of 0 prints the disabled notice. Any other Mode prints the Waitdays value
            // unformatted.
            if ((int)scan["Mode"] == 0)
            {
                writer.Write("<span class=\"rred\">item is disabled from scanning.</span>\r\n");
            }
            else
            {
                writer.Write("\r\nwaittime is ");
                writer.Write(scan["Waitdays"]);
                writer.Write(" days.\r\n");
            }
            writer.Write("<br />\r\n</td>\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n");
        }

        // Without feature access, the "xenserver" and "azure" sections show the FeatureError page
        // instead of the data body. With access, "azure" matches none of these branches and writes
        // no body.
        if (string.Equals(Request["maindet"], "xenserver", StringComparison.InvariantCultureIgnoreCase) && !((assetmaster)Master).license.HasAccessToFeatures())
        {
            writer.Write("\r\n<tr>\r\n<td>\r\n");
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 7);
            writer.Write("\r\n</td>\r\n</tr>\r\n");
        }
        else if (string.Equals(Request["maindet"], "azure", StringComparison.InvariantCultureIgnoreCase) && !((assetmaster)Master).license.HasAccessToFeatures())
        {
            writer.Write("\r\n<tr>\r\n<td>\r\n");
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + 22);
            writer.Write("\r\n</td>\r\n</tr>\r\n");
        }
        else if (!string.Equals(Request["maindet"], "azure", StringComparison.InvariantCultureIgnoreCase))
        {
            // A non-empty table is drawn as cards when long is exactly "1", and as a column table
            // for any other long value, including a missing one.
            if (data.Rows.Count > 0)
            {
                if (Request["long"] == "1")
                {
                    WriteDetailView(writer, data);
                }
                else
                {
                    WriteTableView(writer, data, extraInfoIcon);
                }
            }
            else
            {
                writer.Write("\r\n<tr>\r\n<td>\r\n<br />\r\n");
                // The dmidecode hint takes precedence whenever the flag is set, except for the
                // Diskpartition and Network subdetails (a case-sensitive match on the raw subdet).
                // The AIX note applies only to VitalProductData.
                if (Request["subdet"] != "Diskpartition" && Request["subdet"] != "Network" && dmidecodeError)
                {
                    writer.Write("\r\n&nbsp; &nbsp;<img src=\"");
                    writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                    writer.Write("images/hand.png\" width=\"16\" height=\"16\" align=\"absbottom\"><a style=\"color: red\" href=\"https://community.example/t5/troubleshooting-scanning-issues/dmidecode-error-during-linux-scanning/ta-p/64289\" target=\"_blank\"> More information about this asset is available if you install dmidecode. </a>\r\n");
                }
                else if (SubDet == "VitalProductData")
                {
                    writer.Write("\r\n&nbsp;Vital product data is only available for AIX operating systems.<br />\r\n<br />\r\n");
                }
                else
                {
                    writer.Write("\r\n&nbsp;No information found<br />\r\n<br />\r\n");
                }
                writer.Write("\r\n</td>\r\n</tr>\r\n");
            }
        }

        writer.Write("\r\n</table>\r\n");
    }

    /// <summary>
    /// Writes the main "xenserver" menu row. On an extra-info subdetail it wraps that row in its
    /// own compmenu table, closes it, and adds a second row with one link per extra info type.
    /// extraInfoTypes must have at least one entry, because the Extra Info item reads index 0.
    /// </summary>
    private void WriteXenServerMenu(System.Web.UI.HtmlTextWriter writer, string pageUrl, string linkQuery, List<CitrixHostExtraInfoType> extraInfoTypes, bool isExtraInfo)
    {
        if (isExtraInfo)
        {
            writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"compmenu\">\r\n");
        }
        WriteMenuStart(writer);
        WriteMenuItem(writer, pageUrl, linkQuery, "XENServer_Host16.png", "&amp;cfgname=Host&amp;subdet=Host&amp;long=1", "Host", "Host");
        WriteMenuItem(writer, pageUrl, linkQuery, "PCIs.png", "&amp;cfgname=PCIs&amp;subdet=PCIs&amp;long=0", "PCIs", "PCIs");
        WriteMenuItem(writer, pageUrl, linkQuery, "PhysicalCPUs.png", "&amp;cfgname=PhysicalCPUs&amp;subdet=PhysicalCPUs&amp;long=0", "PhysicalCPUs", "Physical CPUs");
        WriteMenuItem(writer, pageUrl, linkQuery, "CrashDumps.png", "&amp;cfgname=CrashDumps&amp;subdet=CrashDumps&amp;long=0", "CrashDumps", "Crash Dumps");
        // The Extra Info item opens the first type. Its subdet "ExtraInfo_<id>" is what
        // RenderAssetDetail splits at the underscore.
        WriteMenuItem(writer, pageUrl, linkQuery, "ExtraInfo.png", "&amp;cfgname=" + HttpUtility.HtmlEncode(extraInfoTypes[0].Name) + "&amp;subdet=ExtraInfo_" + HttpUtility.HtmlEncode(extraInfoTypes[0].InfoTypeId.ToString()) + "&amp;long=0", "ExtraInfo", "Extra Info");
        // The "dark-invert" image class matches the class WriteTableView gives to patch row icons.
        WriteMenuItem(writer, pageUrl, linkQuery, "patches.png", "&amp;cfgname=Patches&amp;subdet=Patches&amp;long=0", "Patches", "Patches", "dark-invert");
        WriteMenuEnd(writer);

        if (!isExtraInfo)
        {
            return;
        }

        writer.Write("\r\n</table>\r\n");
        WriteMenuStart(writer);
        foreach (CitrixHostExtraInfoType infoType in extraInfoTypes)
        {
            writer.Write("\r\n<td>\r\n<img src=\"");
            writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(infoType.ExtraInfoTypeIcon16));
            writer.Write(" \" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" />\r\n<a href=\"");
            writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
            writer.Write("hardwarelinux.aspx?AssetID=");
            // The asset id is URL-encoded for the query string, then HTML-encoded because it sits
            // inside an href attribute.
            writer.Write(HttpUtility.HtmlEncode(HttpUtility.UrlEncode(Request["assetid"])));
            writer.Write("&amp;maindet=xenserver&amp;cfgname=");
            writer.Write(HttpUtility.HtmlEncode(infoType.Name));
            writer.Write("&amp;subdet=ExtraInfo_");
            writer.Write(HttpUtility.HtmlEncode(infoType.InfoTypeId.ToString()));
            writer.Write("&amp;Title=");
            writer.Write(HttpUtility.HtmlEncode(infoType.Name));
            writer.Write(HttpUtility.HtmlEncode(linkQuery));
            writer.Write("\" class=\"");
            // The subclass key includes the type id, so each extra info link gets its own class
            // lookup.
            writer.Write(HttpUtility.HtmlEncode(General.getSubclass("ExtraInfo_" + infoType.InfoTypeId.ToString())));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(infoType.Name));
            writer.Write(" </a>\r\n</td>");
        }
        WriteMenuEnd(writer);
    }

    /// <summary>
    /// Opens a row, a cell, a nested table and its inner row. WriteMenuEnd closes exactly these
    /// four elements, so each start needs one end with only td items written in between.
    /// </summary>
    private static void WriteMenuStart(System.Web.UI.HtmlTextWriter writer)
    {
        writer.Write("\r\n<tr>\r\n<td align=\"left\" valign=\"top\">\r\n<table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n<tr>");
    }

    private static void WriteMenuEnd(System.Web.UI.HtmlTextWriter writer)
    {
        writer.Write("\r\n</tr>\r\n</table>\r\n</td>\r\n</tr>\r\n");
    }

    /// <summary>
    /// pageUrl and linkQuery are HTML-encoded here, but icon, query, caption and imageClass are
    /// written as given. For example, pageUrl "…?AssetID=5&amp;maindet=hardware" becomes
    /// "…?AssetID=5&amp;amp;maindet=hardware", followed by the pre-escaped query and then the
    /// encoded flags.
    /// </summary>
    private static void WriteMenuItem(System.Web.UI.HtmlTextWriter writer, string pageUrl, string linkQuery, string icon, string query, string subclass, string caption, string imageClass = null, bool smallIcon = false)
    {
        // With smallIcon, the span opened before the image is closed right after it, so the link
        // itself sits outside the span.
        writer.Write(smallIcon ? "\r\n<td><span class=\"small\">\r\n<img src=\"" : "\r\n<td>\r\n<img src=\"");
        writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
        writer.Write("images/" + icon + "\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\"");
        writer.Write(imageClass == null ? " />" : " class=\"" + imageClass + "\"/>");
        if (smallIcon)
        {
            writer.Write("</span>");
        }
        writer.Write("<a href=\"");
        writer.Write(HttpUtility.HtmlEncode(pageUrl));
        writer.Write(query);
        writer.Write(HttpUtility.HtmlEncode(linkQuery));
        writer.Write("\" class=\"");
        writer.Write(HttpUtility.HtmlEncode(General.getSubclass(subclass)));
        writer.Write("\">" + caption + "</a></td>");
    }

    /// <summary>
    /// Writes one card per data row: a header line with an icon, a title and (when there are
    /// several rows) an item number, followed by one label-value line for each column that is not
    /// skipped.
    /// </summary>
    private void WriteDetailView(System.Web.UI.HtmlTextWriter writer, DataTable data)
    {
        int itemNumber = 0;
        writer.Write("\r\n<tr>\r\n<td>\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n");
        foreach (DataRow row in data.Rows)
        {
            itemNumber++;
            writer.Write("\r\n<tr>\r\n<td colspan=\"4\" class=\"mhead lijntje\" style=\"height: 19px\">\r\n");
            // The icon file name comes from subdet, with two renames: "System" becomes
            // systemproduct.png and "FileInfo" becomes file.png. Any other value is used as is, so
            // "Bios" gives Bios.png.
            string icon = Request["subdet"];
            if (icon.ToLower() == "system")
            {
                icon = "systemproduct";
            }
            if (icon.ToLower() == "fileinfo")
            {
                icon = "file";
            }
            writer.Write("\r\n<img src=\"");
            writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
            writer.Write("images/");
            writer.Write(HttpUtility.HtmlEncode(icon));
            writer.Write(".png\" align=\"absbottom\" alt=\"\" />\r\n&nbsp;\r\n");
            writer.Write(HttpUtility.HtmlEncode(PageSettings != null && PageSettings.Title != null ? PageSettings.Title : Request["subdet"]));
            writer.Write(" ");
            // Numbers appear only when there are several rows. For example, two rows under subdet
            // PhysicalProcessor without a page title give "PhysicalProcessor 1" and
            // "PhysicalProcessor 2".
            if (data.Rows.Count > 1)
            {
                writer.Write(HttpUtility.HtmlEncode(itemNumber.ToString()));
            }
            writer.Write("</td>\r\n</tr>\r\n<tr>\r\n");

            int rowNumber = 1;
            foreach (DataColumn column in data.Columns)
            {
                HardwareFieldSettings fieldSettings = null;
                if (PageSettings != null && PageSettings.FieldSettings != null)
                {
                    // Field settings are matched to the caption case-insensitively and can replace
                    // the displayed label.
                    fieldSettings = PageSettings.FieldSettings.Find(x => x.Field.ToLowerInvariant() == column.Caption.ToLowerInvariant());
                }
                if (LS.Strings.LCase(column.Caption) == "notscanned")
                {
                    continue;
                }
                writer.Write("\r\n</tr>\r\n");

                string value = row[column.Caption].ToString();
                // DBNull values become "" through ToString and are skipped like any other empty
                // value. So are scan dates, "applied", the placeholder asset tag text and a
                // version of "N/A".
                if (value == "")
                {
                    continue;
                }
                string caption = LS.Strings.LCase(column.Caption);
                if (ScanDateColumns.Contains(caption) || caption == "applied")
                {
                    continue;
                }
                if (caption == "smbiosassettag" && value == "No Asset Tag")
                {
                    continue;
                }
                if (caption == "version" && value == "N/A")
                {
                    continue;
                }

                writer.Write("\r\n<tr ");
                if (rowNumber % 2 == 0)
                {
                    writer.Write("class=\"ne\" ");
                }
                writer.Write(">\r\n<td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>\r\n<td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>");
                writer.Write(HttpUtility.HtmlEncode(fieldSettings != null && fieldSettings.AlternateName != null ? fieldSettings.AlternateName : column.Caption));
                writer.Write(":&nbsp;</b></td>\r\n<td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\r\n");
                // FormatDetailValue returns markup that is already HTML-encoded, so it is written
                // without further encoding.
                writer.Write(FormatDetailValue(row, column));
                writer.Write("\r\n</td>\r\n<td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n</tr>\r\n");
                rowNumber++;
            }
        }
        writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n");
    }

    /// <summary>
    /// Size and memoryoverhead values are turned into a human-readable size only for the host and
    /// fileinfo subdetails. The ismaster and enabled values show as yes or no only for host. If
    /// parsing fails or no case applies, the raw value is HTML-encoded and returned.
    /// </summary>
    private string FormatDetailValue(DataRow row, DataColumn column)
    {
        switch (column.Caption.ToLowerInvariant())
        {
            case "size":
            case "memoryoverhead":
                float size = 0f;
                string sizeSubDet = Request["subdet"].ToLower();
                // The value is parsed with the current culture but passed on as an invariant
                // string. For example, "2048" is handed over as "2048".
                if ((sizeSubDet == "host" || sizeSubDet == "fileinfo") && float.TryParse(row[column.Caption].ToString(), out size))
                {
                    return HttpUtility.HtmlEncode(General.ConvertSizeToHumanReadableFormat(size.ToString(CultureInfo.InvariantCulture), true));
                }
                break;
            case "ismaster":
            case "enabled":
                bool flag;
                if (Request["subdet"].ToLower() == "host" && bool.TryParse(row[column.Caption].ToString(), out flag))
                {
                    return HttpUtility.HtmlEncode(flag ? "yes" : "no");
                }
                break;
        }
        return HttpUtility.HtmlEncode(row[column.Caption]);
    }

    /// <summary>
    /// True only for a column captioned "key" in the "xenserver" section on a listed subdetail. For
    /// example, "ExtraInfo_9" lower-cases to a listed value and its key is hidden, while
    /// "ExtraInfo_3" keeps it.
    /// </summary>
    private bool IsHiddenKeyColumn(DataColumn column)
    {
        return column.Caption.ToLower() == "key" && Request["maindet"].ToLower() == "xenserver" && KeyedExtraInfo.Contains(Request["subdet"].ToLower());
    }

    /// <summary>
    /// Writes a header row, then one row per data row: an icon cell followed by value cells. The
    /// header loop and the body loop skip the same columns (the hidden key, scan dates, icon), so
    /// headers and values stay aligned.
    /// </summary>
    private void WriteTableView(System.Web.UI.HtmlTextWriter writer, DataTable data, string extraInfoIcon)
    {
        writer.Write("\r\n<tr>\r\n<td>");
        int rowNumber = 1;
        writer.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"border-top: 1px solid #CCCCCC; border-color: var(--text-muted-subtle);\">\r\n<tr>\r\n<td width=\"10\" class=\"tblcell\">&nbsp;</td>\r\n");

        // Holds the caption of the last column that passed the key check. If that caption is
        // "notscanned", the body loop writes no rows and only the header remains.
        string lastCaption = "";
        foreach (DataColumn column in data.Columns)
        {
            HardwareFieldSettings fieldSettings = null;
            if (PageSettings != null)
            {
                fieldSettings = PageSettings.FieldSettings.Find(x => x.Field.ToLowerInvariant() == column.Caption.ToLowerInvariant());
            }
            if (IsHiddenKeyColumn(column))
            {
                continue;
            }
            lastCaption = column.Caption;
            string caption = column.Caption.ToLower();
            if (ScanDateColumns.Contains(caption) || caption == "icon")
            {
                continue;
            }
            // Changes the column's own Caption, so any later read of Caption in this request sees
            // "MTU".
            if (column.Caption.ToLowerInvariant() == "mtu")
            {
                column.Caption = column.Caption.ToUpperInvariant();
            }
            writer.Write("\r\n<td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
            writer.Write(HttpUtility.HtmlEncode(fieldSettings != null && fieldSettings.AlternateName != null ? fieldSettings.AlternateName : column.Caption));
            writer.Write("\r\n");
            // The help image carries the encoded tooltip text in its rel attribute, prefixed with
            // "1".
            if (fieldSettings != null && fieldSettings.Tooltip != null)
            {
                writer.Write("\r\n<img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");
                writer.Write(HttpUtility.HtmlEncode(fieldSettings.Tooltip));
                writer.Write("\" />\r\n");
            }
            writer.Write("\r\n</td>\r\n");
        }
        writer.Write("\r\n</tr>\r\n\r\n");

        foreach (DataRow row in data.Rows)
        {
            if (LS.Strings.LCase(lastCaption) == "notscanned")
            {
                continue;
            }
            writer.Write("\r\n<tr ");
            if (rowNumber % 2 == 0)
            {
                writer.Write("class=\"ne\" ");
            }
            writer.Write(">\r\n<td width=\"16\" valign=\"top\" class=\"stippel\">\r\n");
            // Icon order: the row's own Icon value, then the extra info type icon, then subdet
            // plus ".png". Patch rows add the same "dark-invert" class the menu uses.
            if (row.Table.Columns.Contains("Icon") && row["Icon"] != DBNull.Value)
            {
                writer.Write("\r\n<img src=\"");
                writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(row["Icon"]));
                writer.Write("\" width=\"16\" height=\"16\" />\r\n");
            }
            else if (extraInfoIcon != null)
            {
                writer.Write("\r\n<img src=\"");
                writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(extraInfoIcon));
                writer.Write("\" width=\"16\" height=\"16\" />\r\n");
            }
            else
            {
                writer.Write("\r\n<img src=\"");
                writer.Write(HttpUtility.HtmlEncode(General.PathPrefix()));
                writer.Write("images/");
                writer.Write(HttpUtility.HtmlEncode(Request["subdet"]));
                writer.Write(".png\" width=\"16\" height=\"16\" ");
                if (Request["subdet"].ToLowerInvariant() == "patches")
                {
                    writer.Write("class=\"dark-invert\"");
                }
                writer.Write("/>\r\n");
            }
            // cellNumber counts only the cells actually written. The first one gets the "stippel"
            // class, right-aligned when its caption is "family". Later cells get "lef" for size
            // and "cll" with left alignment otherwise.
            int cellNumber = 0;
            writer.Write("\r\n</td>\r\n");

            foreach (DataColumn column in data.Columns)
            {
                if (IsHiddenKeyColumn(column))
                {
                    continue;
                }
                string lowerCaption = LS.Strings.LCase(column.Caption);
                if (ScanDateColumns.Contains(lowerCaption) || lowerCaption == "icon")
                {
                    continue;
                }
                cellNumber++;
                writer.Write("\r\n<td valign=\"top\"\r\n");
                if (cellNumber != 1)
                {
                    if (column.Caption.ToLower() == "size")
                    {
                        writer.Write("class=\"lef\"\r\n");
                    }
                    else
                    {
                        writer.Write("class=\"cll\"\r\nalign=\"left\" ");
                    }
                }
                else if (column.Caption.ToLower() == "family")
                {
                    writer.Write("class=\"stippel\"\r\nalign=\"right\" ");
                }
                else
                {
                    writer.Write("class=\"stippel\"\r\n");
                }
                writer.Write("\r\nstyle=\"max-width: 200px\">\r\n");

                string value = row[column.Caption].ToString();
                float size = 0f;
                string subDet = Request["subdet"].ToLower();
                string caption = column.Caption.ToLower();
                // The && conditions bind before ||, which forms two groups. Partition size, used
                // and available values, and patch sizes, are multiplied by 1024 before conversion,
                // so "512" on Diskpartition is passed as "524288". Hard disk sizes are passed
                // unscaled.
                if (subDet == "diskpartition" && (caption == "size" || caption == "used" || caption == "available") && float.TryParse(value, out size)
                    || subDet == "patches" && caption == "size" && float.TryParse(value, out size))
                {
                    writer.Write(HttpUtility.HtmlEncode(General.ConvertSizeToHumanReadableFormat((size * 1024f).ToString(CultureInfo.InvariantCulture), true)));
                    writer.Write("\r\n");
                }
                else if (subDet == "physicalharddisks" && caption == "size" && float.TryParse(value, out size))
                {
                    writer.Write(HttpUtility.HtmlEncode(General.ConvertSizeToHumanReadableFormat(size.ToString(CultureInfo.InvariantCulture), true)));
                    writer.Write("\r\n");
                }
                else if (subDet == "patches" && caption == "applied")
                {
                    // "applied" is not among the skipped captions, so on patches it is cast to
                    // DateTime and shown in the current user's date-time format.
                    writer.Write(HttpUtility.HtmlEncode(((DateTime)row[column.Caption]).ToString(LS.User.Current().DateTimeFormat)));
                    writer.Write("\r\n\r\n");
                }
                else
                {
                    // Every other value, including DBNull shown as empty, is HTML-encoded as plain
                    // text.
                    writer.Write(HttpUtility.HtmlEncode(value));
                    writer.Write("\r\n");
                }
                writer.Write(" \r\n</td>\r\n");
            }
            writer.Write("\r\n</tr>\r\n");
            rowNumber++;
        }
        writer.Write("\r\n</table>\r\n</td>\r\n</tr>\r\n");
    }
}
