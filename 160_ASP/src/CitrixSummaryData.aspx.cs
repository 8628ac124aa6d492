/*
 * Writes a read-only HTML summary of XenServer hosts, guests, interfaces, networks, storage,
 * virtual block devices and appliances, plus pool settings for a pool asset, straight to the
 * response writer instead of through child controls. FrameworkInitialize routes rendering to
 * RenderSummary. RenderSummary calls one Render method for each non-empty collection in a fixed
 * order, then writes the pool block. Every table section is built from the same static writers: a
 * section start, a thead of header cells closed by a filler cell, rows of cells closed by a
 * matching filler, and a section end. Each opening helper must therefore be paired with its
 * closing one, and each row must write as many cells as its header. Storage and virtual block
 * device rows can carry hidden nested tables and expand images, whose classes and index counters
 * tie a parent row to its child rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using LS.WS;
using LS.Models.Assets;
using LS.Models.Citrix;
using AssetType = LS.Enums.AssetType;

public partial class Asset_Summary_CitrixSummaryData : LS.BaseLicensedUserControl
{
    /// <summary>
    /// Runs before the control tree is built. After the base setup, view state is turned off so
    /// this control keeps nothing in the page's view state. SetRenderMethodDelegate then makes the
    /// page call RenderSummary in place of rendering any child controls.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        EnableViewState = false;
        SetRenderMethodDelegate(RenderSummary);
    }

    /// <summary>
    /// Sections appear in the order of the checks below, and each is skipped when its collection
    /// has no items. Each collection is read through Count without a null check, so all of them
    /// must be non-null by render time; only DsPool is tested for null.
    /// </summary>
    private void RenderSummary(HtmlTextWriter writer, Control container)
    {
        if (DsHost.Count > 0)
            RenderHosts(writer);
        if (DsGuest.Count > 0)
            RenderGuests(writer);
        if (DsCitrixPhysicalInterface.Count > 0)
            RenderPhysicalInterfaces(writer);
        if (DsCitrixVirtualInterface.Count > 0)
            RenderVirtualInterfaces(writer);
        if (DsCitrixNetwork.Count > 0)
            RenderNetworks(writer);
        if (DsCitrixStorage.Count > 0)
            RenderStorage(writer);
        if (DsCitrixVirtualBlockDevice.Count > 0)
            RenderVirtualBlockDevices(writer);
        if (CitrixApplicances.Count > 0)
            RenderAppliances(writer);

        // The wrapper div is written on every render. It stays empty when the asset is not a pool
        // or DsPool is null.
        writer.Write("<div id=\"citrixSummaryTemp\">");
        if (Type == (int)AssetType.CitrixPool && DsPool != null)
            RenderPool(writer);
        writer.Write("</div>");
    }

    /// <summary>
    /// The host table has an unlabelled icon column, seven labelled columns and the filler, nine
    /// cells in all. Each row matches that count with the icon, the hostname link, six value cells
    /// and the row end.
    /// </summary>
    private void RenderHosts(HtmlTextWriter writer)
    {
        WriteSectionStart(writer, "XENserver1_16.png", "XenServer Hosts");
        WriteHeaderStart(writer);
        // The icon column header is written directly so it can use the tblcellleft class, because
        // WriteHeaderCell always uses tblcell.
        writer.Write("<td valign=\"middle\" class=\"tblcellleft\">&nbsp;</td>");
        WriteHeaderCell(writer, "Hostname", true);
        WriteHeaderCell(writer, "Name", true);
        WriteHeaderCell(writer, "Description", true);
        WriteHeaderCell(writer, "Master", true);
        WriteHeaderCell(writer, "Address", true);
        WriteHeaderCell(writer, "Edition", true);
        WriteHeaderCell(writer, "Enabled", true);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < DsHost.Count; ii++)
        {
            writer.Write("<tr>");
            WriteIconCell(writer, "stippel", "XENServer_Host16.png");
            // The hostname cell links to the host's own asset page through its AssetId.
            WriteAssetLinkCell(writer, DsHost[ii].AssetId, DsHost[ii].Hostname);
            WriteCell(writer, "lef", DsHost[ii].Name, false);
            WriteCell(writer, "lef", DsHost[ii].Description, false);
            // Boolean flags are shown as lowercase yes or no through YesNo, the same words the
            // pool rows use.
            WriteCell(writer, "lef", YesNo(DsHost[ii].IsMaster), false);
            WriteCell(writer, "lef", DsHost[ii].Address, false);
            WriteCell(writer, "lef", DsHost[ii].Edition, false);
            WriteCell(writer, "lef", YesNo(DsHost[ii].Enabled), false);
            WriteRowEnd(writer, "lef");
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The guest table has two unlabelled columns, for the live status image and the guest icon,
    /// then six labelled ones and the filler: nine cells, matched by each row below.
    /// </summary>
    private void RenderGuests(HtmlTextWriter writer)
    {
        WriteSectionStart(writer, "xenserver_guest16.png", "XenServer Guests");
        WriteHeaderStart(writer);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "Name", false);
        WriteHeaderCell(writer, "Memory", false);
        WriteHeaderCell(writer, "Description", false);
        WriteHeaderCell(writer, "Cpu Count", true);
        WriteHeaderCell(writer, "State", false);
        WriteHeaderCell(writer, "Last Updated", true);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < DsGuest.Count; ii++)
        {
            writer.Write("<tr><td width=\"20\" align=\"center\">");
            // Live guests get ok.png titled Approved, all others nok.png titled Not approved.
            if (DsGuest[ii].Live)
                writer.Write("<img src=\"" + General.PathPrefix() + "images/ok.png\" title=\"Approved\" hspace=\"1\" vspace=\"2\" />");
            else
                writer.Write("<img src=\"" + General.PathPrefix() + "images/nok.png\" title=\"Not approved\"  hspace=\"1\" vspace=\"2\"/>");
            writer.Write("</td>");
            // The guest's Icon value is a file name under images/. It is HTML-encoded because it
            // comes from the data, unlike the literal icon names passed to WriteIconCell.
            writer.Write("<td width=\"20\" align=\"center\"><img src=\"" + General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(DsGuest[ii].Icon) + "\" hspace=\"1\" vspace=\"2\" /></td>");
            WriteAssetLinkCell(writer, DsGuest[ii].AssetId, DsGuest[ii].Name);
            // Memory is turned into text first and then reformatted by
            // ConvertSizeToHumanReadableFormat with false as its second argument, while the
            // storage sizes below pass true.
            WriteCell(writer, "lef", General.ConvertSizeToHumanReadableFormat(DsGuest[ii].Memory.ToString(), false), true);
            WriteCell(writer, "lef", DsGuest[ii].Description, false);
            WriteCell(writer, "cll", DsGuest[ii].CpuCount, true);
            WriteCell(writer, "lef", DsGuest[ii].State, false);
            // LastUpdated is nullable; a null value leaves the cell empty.
            WriteCell(writer, "lef", FormatUpdated(DsGuest[ii].LastUpdated), false);
            WriteRowEnd(writer, "lef");
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The physical interface table has an icon column, twelve labelled columns and the filler,
    /// fourteen cells. Each row writes the icon, twelve values and the row end.
    /// </summary>
    private void RenderPhysicalInterfaces(HtmlTextWriter writer)
    {
        WriteSectionStart(writer, "CitrixPhysicalInterface_2_16.png", "Citrix Physical Interface");
        WriteHeaderStart(writer);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "Device Name", true);
        WriteHeaderCell(writer, "MAC", false);
        WriteHeaderCell(writer, "MTU", false);
        WriteHeaderCell(writer, "Speed", false);
        WriteHeaderCell(writer, "IP", false);
        WriteHeaderCell(writer, "DNS", false);
        WriteHeaderCell(writer, "Gateway", false);
        WriteHeaderCell(writer, "Netmask", false);
        WriteHeaderCell(writer, "Vendor", false);
        WriteHeaderCell(writer, "Last Updated", true);
        WriteHeaderCell(writer, "Currently Attached", true);
        WriteHeaderCell(writer, "Disallow Unplug", true);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < DsCitrixPhysicalInterface.Count; ii++)
        {
            writer.Write("<tr>");
            WriteIconCell(writer, "stippel", "CitrixPhysicalInterface16.png");
            WriteCell(writer, "lef", DsCitrixPhysicalInterface[ii].DeviceName, false);
            WriteCell(writer, "lef", DsCitrixPhysicalInterface[ii].Mac, false);
            // Numeric columns here use the cll class with right alignment, text columns use lef.
            WriteCell(writer, "cll", DsCitrixPhysicalInterface[ii].Mtu, true);
            WriteCell(writer, "cll", DsCitrixPhysicalInterface[ii].Speed, true);
            WriteCell(writer, "lef", DsCitrixPhysicalInterface[ii].Ip, false);
            WriteCell(writer, "lef", DsCitrixPhysicalInterface[ii].Dns, false);
            WriteCell(writer, "lef", DsCitrixPhysicalInterface[ii].Gateway, false);
            WriteCell(writer, "lef", DsCitrixPhysicalInterface[ii].Netmask, false);
            WriteCell(writer, "lef", DsCitrixPhysicalInterface[ii].Vendor, false);
            WriteCell(writer, "lef", FormatUpdated(DsCitrixPhysicalInterface[ii].LastUpdated), false);
            WriteCell(writer, "lef", YesNo(DsCitrixPhysicalInterface[ii].CurrentlyAttached), false);
            WriteCell(writer, "lef", YesNo(DsCitrixPhysicalInterface[ii].DisallowUnplug), false);
            WriteRowEnd(writer, "lef");
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The virtual interface table has an icon column, ten labelled columns and the filler, twelve
    /// cells. Each row writes the icon, ten values and the row end.
    /// </summary>
    private void RenderVirtualInterfaces(HtmlTextWriter writer)
    {
        WriteSectionStart(writer, "CitrixVirtualInterface_2_16.png", "Citrix Virtual Interface");
        WriteHeaderStart(writer);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "Device", false);
        WriteHeaderCell(writer, "MAC", false);
        WriteHeaderCell(writer, "MAC Auto Generated", true);
        WriteHeaderCell(writer, "MTU", false);
        WriteHeaderCell(writer, "Gateway", false);
        WriteHeaderCell(writer, "Status Code", true);
        WriteHeaderCell(writer, "Status Details", true);
        WriteHeaderCell(writer, "Currently Attached", true);
        WriteHeaderCell(writer, "Qos Algorithm Type", true);
        WriteHeaderCell(writer, "Qos Algorithms", true);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < DsCitrixVirtualInterface.Count; ii++)
        {
            writer.Write("<tr>");
            WriteIconCell(writer, "stippel", "CitrixVirtualInterface16.png");
            WriteCell(writer, "lef", DsCitrixVirtualInterface[ii].Device, false);
            WriteCell(writer, "lef", DsCitrixVirtualInterface[ii].Mac, false);
            // MacAutoGenerated goes through WriteCell without YesNo, so it shows the value's own
            // text form.
            WriteCell(writer, "lef", DsCitrixVirtualInterface[ii].MacAutoGenerated, false);
            WriteCell(writer, "cll", DsCitrixVirtualInterface[ii].Mtu, true);
            WriteCell(writer, "lef", DsCitrixVirtualInterface[ii].Gateway, false);
            WriteCell(writer, "cll", DsCitrixVirtualInterface[ii].StatusCode, true);
            WriteCell(writer, "lef", DsCitrixVirtualInterface[ii].StatusDetails, false);
            WriteCell(writer, "lef", YesNo(DsCitrixVirtualInterface[ii].CurrentlyAttached), false);
            WriteCell(writer, "lef", DsCitrixVirtualInterface[ii].QosAlgorithmType, false);
            WriteCell(writer, "lef", DsCitrixVirtualInterface[ii].QosAlgorithms, false);
            WriteRowEnd(writer, "lef");
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The network table has an icon column, five labelled columns and the filler, seven cells.
    /// Each row writes the icon, the name link, four values and the row end.
    /// </summary>
    private void RenderNetworks(HtmlTextWriter writer)
    {
        WriteSectionStart(writer, "CitrixNetwork_2_16.png", "Citrix Network");
        WriteHeaderStart(writer);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "Name", false);
        WriteHeaderCell(writer, "Description", false);
        WriteHeaderCell(writer, "Bridge", false);
        WriteHeaderCell(writer, "MTU", false);
        WriteHeaderCell(writer, "Tags", false);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < DsCitrixNetwork.Count; ii++)
        {
            writer.Write("<tr>");
            WriteIconCell(writer, "stippel", "CitrixNetwork16.png");
            // The network name goes into the link twice. In the query string it is URL-encoded as
            // the report title; in the link text it is HTML-encoded. The id is HTML-encoded, and
            // the separators are written as &amp; because they sit inside an attribute.
            writer.Write("<td class=\"lef\" style=\"white-space: nowrap\"><a href=\"" + General.PathPrefix()
                + "Report/report.aspx?det=Web50citrixnetworkinterfaces&amp;@networkid=" + HttpUtility.HtmlEncode((object)DsCitrixNetwork[ii].NetworkId)
                + "&amp;title=Network%20interfaces%20of%20network:%20" + HttpUtility.UrlEncode(DsCitrixNetwork[ii].Name) + "\">"
                + HttpUtility.HtmlEncode(DsCitrixNetwork[ii].Name) + "</a></td>");
            WriteCell(writer, "lef", DsCitrixNetwork[ii].Description, false);
            WriteCell(writer, "lef", DsCitrixNetwork[ii].Bridge, false);
            WriteCell(writer, "lef", DsCitrixNetwork[ii].Mtu, false);
            WriteCell(writer, "lef", DsCitrixNetwork[ii].Tags, false);
            WriteRowEnd(writer, "lef");
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The storage table has an expander column, an icon column, eleven labelled columns and the
    /// filler, fourteen cells. Each storage entry may be followed by hidden nested rows for its
    /// physical block devices and virtual disk images.
    /// </summary>
    private void RenderStorage(HtmlTextWriter writer)
    {
        // showAll becomes true as soon as one storage entry has a non-empty list of physical block
        // devices or virtual disk images, and only then does the section header get its Show all
        // link. A null list counts as empty.
        bool showAll = DsCitrixStorage.Any(x => (x.CitrixPhysicalBlockDevices != null && x.CitrixPhysicalBlockDevices.Count > 0) || (x.CitrixVirtualDiskImages != null && x.CitrixVirtualDiskImages.Count > 0));
        WriteExpandableSectionStart(writer, "diskpartition.png", "Citrix Storage", "showallcitrixstoragedata", showAll);
        WriteHeaderStart(writer);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "Name", false);
        WriteHeaderCell(writer, "Description", false);
        WriteHeaderCell(writer, "Physical Size", true);
        WriteHeaderCell(writer, "Physical Utilization", true);
        WriteHeaderCell(writer, "Type", false);
        WriteHeaderCell(writer, "Content Type", true);
        WriteHeaderCell(writer, "Clustered", false);
        WriteHeaderCell(writer, "Is ToolsStorage", true);
        WriteHeaderCell(writer, "Local Cache", true);
        WriteHeaderCell(writer, "Tags", false);
        WriteHeaderCell(writer, "Virtual Allocation", true);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < DsCitrixStorage.Count; ii++)
        {
            // The same test, applied to each entry, decides whether this row gets an expand image
            // and which nested tables follow it.
            bool hasBlockDevices = DsCitrixStorage[ii].CitrixPhysicalBlockDevices != null && DsCitrixStorage[ii].CitrixPhysicalBlockDevices.Count > 0;
            bool hasDiskImages = DsCitrixStorage[ii].CitrixVirtualDiskImages != null && DsCitrixStorage[ii].CitrixVirtualDiskImages.Count > 0;

            // The expander cell is always written so the row keeps its fourteen cells. It holds
            // the expand image only when the entry has something to expand.
            writer.Write("<tr><td class=\"leftop\" style=\"white-space: nowrap\">");
            if (hasBlockDevices || hasDiskImages)
                WriteExpandImage(writer, "expandcitrixstorage", ii);
            writer.Write("</td>");
            // Parent rows in this table use the stiptop and leftop classes, while their nested
            // rows use stippel and lef.
            WriteIconCell(writer, "stiptop", "CitrixStorage16.png");
            WriteCell(writer, "leftop", DsCitrixStorage[ii].Name, false);
            WriteCell(writer, "leftop", DsCitrixStorage[ii].Description, false);
            WriteCell(writer, "leftop", General.ConvertSizeToHumanReadableFormat(DsCitrixStorage[ii].PhysicalSize.ToString(), true), true);
            WriteCell(writer, "leftop", General.ConvertSizeToHumanReadableFormat(DsCitrixStorage[ii].PhysicalUtilization.ToString(), true), true);
            WriteCell(writer, "leftop", DsCitrixStorage[ii].Type, false);
            WriteCell(writer, "leftop", DsCitrixStorage[ii].ContentType, false);
            WriteCell(writer, "leftop", YesNo(DsCitrixStorage[ii].Clustered), false);
            WriteCell(writer, "leftop", YesNo(DsCitrixStorage[ii].IsToolsStorage), false);
            WriteCell(writer, "leftop", YesNo(DsCitrixStorage[ii].LocalCache), false);
            WriteCell(writer, "leftop", DsCitrixStorage[ii].Tags, false);
            WriteCell(writer, "leftop", General.ConvertSizeToHumanReadableFormat(DsCitrixStorage[ii].VirtualAllocation.ToString(), true), true);
            WriteRowEnd(writer, "leftop");

            // Nested rows are written right after their parent row, inside the same section table,
            // block devices first and disk images second. A colspan of 13 plus the empty leading
            // cell from WriteNestedStart spans the parent table's fourteen cells.
            if (hasBlockDevices)
            {
                // The row class holds two names: one with the index, unique to this storage entry,
                // and one shared by every block device row of the section. The index is an int, so
                // encoding leaves it as plain digits.
                WriteNestedStart(writer, "citrixblockdevices" + HttpUtility.HtmlEncode((object)ii) + " citrixblockdevices", 13, "Physical Block Devices");
                WriteHeaderStart(writer);
                WriteHeaderCell(writer, "", false);
                WriteHeaderCell(writer, "Currently Attached", false);
                WriteHeaderCell(writer, "Location", false);
                WriteHeaderCell(writer, "Username ", false);
                WriteHeaderCell(writer, "Type", false);
                WriteHeaderCell(writer, "Version", false);
                WriteHeaderEnd(writer);
                // The nested block device table has an icon column, five labelled columns and the
                // filler, seven cells. Each device row matches with the icon, five values and the
                // row end.
                for (int jj = 0; jj < DsCitrixStorage[ii].CitrixPhysicalBlockDevices.Count; jj++)
                {
                    var blockDevice = DsCitrixStorage[ii].CitrixPhysicalBlockDevices[jj];
                    writer.Write("<tr>");
                    WriteIconCell(writer, "stippel", "CitrixPBD16.png");
                    WriteCell(writer, "lef", YesNo(blockDevice.CurrentlyAttached), false);
                    WriteCell(writer, "lef", blockDevice.Location, false);
                    WriteCell(writer, "lef", blockDevice.Username, false);
                    WriteCell(writer, "lef", blockDevice.Type, false);
                    WriteCell(writer, "cll", blockDevice.Version, true);
                    WriteRowEnd(writer, "lef");
                }
                WriteNestedEnd(writer);
            }

            if (hasDiskImages)
            {
                // Uses the same class pattern as the block devices: a name carrying the index,
                // followed by a shared name.
                WriteNestedStart(writer, "citrixvirtualdiskimages" + HttpUtility.HtmlEncode((object)ii) + " citrixvirtualdiskimages", 13, "Virtual Disk Images");
                // This header is shared with the virtual block device section. Both image loops
                // must therefore write its columns in the same order: the icon, sixteen values and
                // the row end, eighteen cells.
                WriteVirtualDiskImageHeader(writer);
                for (int jj = 0; jj < DsCitrixStorage[ii].CitrixVirtualDiskImages.Count; jj++)
                {
                    var image = DsCitrixStorage[ii].CitrixVirtualDiskImages[jj];
                    writer.Write("<tr>");
                    WriteIconCell(writer, "stippel", "CitrixVDI16.png");
                    WriteCell(writer, "lef", image.Name, false);
                    WriteCell(writer, "lef", image.Description, false);
                    WriteCell(writer, "lef", YesNo(image.AllowCaching), false);
                    WriteCell(writer, "lef", YesNo(image.IsASnapshot), false);
                    WriteCell(writer, "lef", image.Location, false);
                    WriteCell(writer, "lef", YesNo(image.Managed), false);
                    WriteCell(writer, "lef", YesNo(image.MetadataLatest), false);
                    WriteCell(writer, "lef", YesNo(image.Missing), false);
                    WriteCell(writer, "lef", image.OnBoot, false);
                    WriteCell(writer, "cll", image.PhysicalUtilisation, true);
                    WriteCell(writer, "lef", YesNo(image.ReadOnly), false);
                    WriteCell(writer, "lef", YesNo(image.Sharable), false);
                    WriteCell(writer, "lef", YesNo(image.StorageLock), false);
                    WriteCell(writer, "lef", image.Tags, false);
                    WriteCell(writer, "lef", image.Type, false);
                    WriteCell(writer, "lef", General.ConvertSizeToHumanReadableFormat(image.VirtualSize.ToString(), true), true);
                    WriteRowEnd(writer, "lef");
                }
                WriteNestedEnd(writer);
            }
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The virtual block device table has an expander column, an icon column, fifteen labelled
    /// columns and the filler, eighteen cells. Each row matches with the expander cell, icon,
    /// fifteen values and the row end.
    /// </summary>
    private void RenderVirtualBlockDevices(HtmlTextWriter writer)
    {
        // This showAll test looks only at the virtual disk image lists, and a null list counts as
        // empty.
        bool showAll = DsCitrixVirtualBlockDevice.Any(x => x.CitrixVirtualDiskImages != null && x.CitrixVirtualDiskImages.Count > 0);
        WriteExpandableSectionStart(writer, "diskpartition_red.png", "Citrix Virtual Block Devices", "showallcitrixvbd", showAll);
        WriteHeaderStart(writer);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "Bootable", false);
        WriteHeaderCell(writer, "Currently Attached", true);
        WriteHeaderCell(writer, "Device", false);
        WriteHeaderCell(writer, "Empty", false);
        WriteHeaderCell(writer, "Mode", false);
        WriteHeaderCell(writer, "Qos Algorithm Parameters", true);
        WriteHeaderCell(writer, "Qos Algorithm Type", true);
        WriteHeaderCell(writer, "Qos Supported Algorithms", true);
        WriteHeaderCell(writer, "Runtime Properties", true);
        WriteHeaderCell(writer, "Status Code", true);
        WriteHeaderCell(writer, "Status Details", true);
        WriteHeaderCell(writer, "Storage Lock", true);
        WriteHeaderCell(writer, "Type", false);
        WriteHeaderCell(writer, "Unpluggable", false);
        WriteHeaderCell(writer, "Userdevice", false);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < DsCitrixVirtualBlockDevice.Count; ii++)
        {
            bool hasDiskImages = DsCitrixVirtualBlockDevice[ii].CitrixVirtualDiskImages != null && DsCitrixVirtualBlockDevice[ii].CitrixVirtualDiskImages.Count > 0;

            writer.Write("<tr><td class=\"leftop\" style=\"white-space: nowrap\">");
            // The expandpbd image's data-counter is the row index, which also ends the nested
            // row's indexed class. For example, entry 3 pairs with rows classed
            // citrixphysicalblockdevice3.
            if (hasDiskImages)
                WriteExpandImage(writer, "expandpbd", ii);
            writer.Write("</td>");
            WriteIconCell(writer, "stiptop", "CitrixStorage16.png");
            WriteCell(writer, "lef", YesNo(DsCitrixVirtualBlockDevice[ii].Bootable), false);
            WriteCell(writer, "lef", YesNo(DsCitrixVirtualBlockDevice[ii].CurrentlyAttached), false);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].Device, false);
            WriteCell(writer, "lef", YesNo(DsCitrixVirtualBlockDevice[ii].Empty), false);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].Mode, false);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].QosAlgorithmParameters, false);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].QosAlgorithmType, false);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].QosSupportedAlgorithms, false);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].RuntimeProperties, false);
            WriteCell(writer, "cll", DsCitrixVirtualBlockDevice[ii].StatusCode, true);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].StatusDetails, false);
            WriteCell(writer, "lef", YesNo(DsCitrixVirtualBlockDevice[ii].StorageLock), false);
            WriteCell(writer, "lef", DsCitrixVirtualBlockDevice[ii].Type, false);
            WriteCell(writer, "lef", YesNo(DsCitrixVirtualBlockDevice[ii].Unpluggable), false);
            WriteCell(writer, "cll", DsCitrixVirtualBlockDevice[ii].UserDevice, true);
            WriteRowEnd(writer, "lef");

            if (hasDiskImages)
            {
                // Here the shared class comes first and the indexed one second. A colspan of 17
                // plus the leading empty cell spans the parent table's eighteen cells.
                WriteNestedStart(writer, "citrixphysicalblockdevice citrixphysicalblockdevice" + HttpUtility.HtmlEncode((object)ii), 17, "Virtual Disk Images");
                WriteVirtualDiskImageHeader(writer);
                // Each image row writes the same sixteen values as the storage section, in the
                // column order of WriteVirtualDiskImageHeader.
                for (int jj = 0; jj < DsCitrixVirtualBlockDevice[ii].CitrixVirtualDiskImages.Count; jj++)
                {
                    var image = DsCitrixVirtualBlockDevice[ii].CitrixVirtualDiskImages[jj];
                    writer.Write("<tr>");
                    WriteIconCell(writer, "stippel", "CitrixVDI16.png");
                    WriteCell(writer, "lef", image.Name, false);
                    WriteCell(writer, "lef", image.Description, false);
                    WriteCell(writer, "lef", YesNo(image.AllowCaching), false);
                    WriteCell(writer, "lef", YesNo(image.IsASnapshot), false);
                    WriteCell(writer, "lef", image.Location, false);
                    WriteCell(writer, "lef", YesNo(image.Managed), false);
                    WriteCell(writer, "lef", YesNo(image.MetadataLatest), false);
                    WriteCell(writer, "lef", YesNo(image.Missing), false);
                    WriteCell(writer, "lef", image.OnBoot, false);
                    WriteCell(writer, "lef", image.PhysicalUtilisation, false);
                    WriteCell(writer, "lef", YesNo(image.ReadOnly), false);
                    WriteCell(writer, "lef", YesNo(image.Sharable), false);
                    WriteCell(writer, "lef", YesNo(image.StorageLock), false);
                    WriteCell(writer, "lef", image.Tags, false);
                    WriteCell(writer, "lef", image.Type, false);
                    WriteCell(writer, "lef", General.ConvertSizeToHumanReadableFormat(image.VirtualSize.ToString(), true), true);
                    WriteRowEnd(writer, "lef");
                }
                WriteNestedEnd(writer);
            }
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The appliance table has an icon column, three labelled columns and the filler, five cells.
    /// Each row writes the icon, the name link, two values and the row end.
    /// </summary>
    private void RenderAppliances(HtmlTextWriter writer)
    {
        // The title is not encoded, so the &nbsp; entity renders as a leading space. Titles must
        // only ever be literal markup.
        WriteSectionStart(writer, "router16.png", "&nbsp;Citrix Appliances");
        WriteHeaderStart(writer);
        // The icon column header is written directly, with a fixed 16 pixel width.
        writer.Write("<td valign=\"middle\" class=\"tblcell\" width=\"16\"></td>");
        WriteHeaderCell(writer, "Name", false);
        WriteHeaderCell(writer, "Description", false);
        WriteHeaderCell(writer, "Guests", false);
        WriteHeaderEnd(writer);

        for (int ii = 0; ii < CitrixApplicances.Count; ii++)
        {
            writer.Write("<tr>");
            WriteIconCell(writer, "stippel", "switch.gif");
            // Built like the network link, with the appliance id and name. Here the HTML-encoded
            // link text is padded with a space on each side.
            writer.Write("<td class=\"lef\" style=\"white-space: nowrap\"><a href=\"" + General.PathPrefix()
                + "Report/report.aspx?det=Web50citrixguestsinappliance&amp;@applianceid=" + HttpUtility.HtmlEncode((object)CitrixApplicances[ii].ApplianceId)
                + "&amp;title=Citrix%20guests%20in%20appliance:%20" + HttpUtility.UrlEncode(CitrixApplicances[ii].Name) + "\"> "
                + HttpUtility.HtmlEncode(CitrixApplicances[ii].Name) + " </a></td>");
            WriteCell(writer, "lef", CitrixApplicances[ii].Description, false);
            // The Guests value is right-aligned like the other numeric cells.
            WriteCell(writer, "lef", CitrixApplicances[ii].Guests, true);
            WriteRowEnd(writer, "lef");
        }
        WriteSectionEnd(writer);
    }

    /// <summary>
    /// The pool block is one table of summary rows built by AssetPageActions, and each row is added
    /// only when its value counts as present. Strings are skipped when null or empty and numbers
    /// when zero, so a real count of zero is never shown.
    /// </summary>
    private void RenderPool(HtmlTextWriter writer)
    {
        writer.Write("<table width=\"100%\" border=\"0\" cellpadding=\"3\" cellspacing=\"1\" style=\"border-collapse: collapse\">");
        writer.Write(AssetPageActions.MakeSummaryHeaderRow("Citrix", false, 2, "", "", "", ""));
        if (!string.IsNullOrEmpty(DsPool.Description))
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Description", Data = DsPool.Description, Icon = "activedirectory.png" }));
        if (DsPool.CpuCount != 0)
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Cpu count", Data = DsPool.CpuCount.ToString(), Icon = "processor.png" }));
        if (DsPool.SocketCount != 0)
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Socket count", Data = DsPool.SocketCount.ToString(), Icon = "processor.png" }));
        if (!string.IsNullOrEmpty(DsPool.CpuVendor))
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "CPU vendor", Data = DsPool.CpuVendor, Icon = "vendor.png" }));
        // A bool's ToString gives True or False, never an empty string. This test and the matching
        // tests for the other yes/no fields therefore always pass, and those rows are always
        // written with yes or no.
        if (DsPool.LivePatching.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Live patching", Data = DsPool.LivePatching ? "yes" : "no", Icon = "patch.png", IconClass = "dark-invert" }));
        if (DsPool.PolicyNoVendorDevice.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Policy no vendor device", Data = DsPool.PolicyNoVendorDevice ? "yes" : "no", Icon = "document-text.png" }));
        if (DsPool.RedoLog.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Redo log", Data = DsPool.RedoLog ? "yes" : "no", Icon = "layout.png" }));
        if (!string.IsNullOrEmpty(DsPool.Tags))
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Tags", Data = DsPool.Tags, Icon = "bookmark.png" }));
        if (!string.IsNullOrEmpty(DsPool.VSwitchController))
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "VSwitch controller", Data = DsPool.VSwitchController, Icon = "switch16.png" }));
        if (DsPool.HighAvailability.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "High availability", Data = DsPool.HighAvailability ? "yes" : "no", Icon = "databases-relation.png" }));
        if (DsPool.HighAvailabilityAllowOvercommit.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "High availability allow overcommit", Data = DsPool.HighAvailabilityAllowOvercommit ? "yes" : "no", Icon = "database-insert.png" }));
        if (DsPool.HighAvailabilityOvercommitted.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "High availability overcommitted", Data = DsPool.HighAvailabilityOvercommitted ? "yes" : "no", Icon = "database-insert.png" }));
        if (DsPool.HighAvailabilityHostFailuresToTolerate != 0)
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "High availability host failures to tolerate", Data = DsPool.HighAvailabilityHostFailuresToTolerate.ToString(), Icon = "database--exclamation.png" }));
        if (DsPool.HighAvailabilityPlanExistsFor != 0)
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "High availability plan exists for", Data = DsPool.HighAvailabilityPlanExistsFor.ToString(), Icon = "databases-relation.png" }));
        if (!string.IsNullOrEmpty(DsPool.HighAvailabilityClusterStack))
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "High availability cluster stack", Data = DsPool.HighAvailabilityClusterStack, Icon = "databases-relation.png" }));
        if (DsPool.WorkloadBalancing.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Workload balancing", Data = DsPool.WorkloadBalancing ? "yes" : "no", Icon = "balance.png" }));
        if (!string.IsNullOrEmpty(DsPool.WorkloadBalancingUrl))
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Workload balancing url", Data = DsPool.WorkloadBalancingUrl, Icon = "balance.png" }));
        if (!string.IsNullOrEmpty(DsPool.WorkloadBalancingUsername))
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Workload balancing username", Data = DsPool.WorkloadBalancingUsername, Icon = "balance.png" }));
        if (DsPool.WorkloadBalancingVerifyCert.ToString() != "")
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Workload balancing verify cert", Data = DsPool.WorkloadBalancingVerifyCert ? "yes" : "no", Icon = "balance.png" }));
        // Each of the three named storages needs both a non-null object and a non-null Name. An
        // empty Name still produces a row.
        if (DsCitrixDefaultStorage != null && DsCitrixDefaultStorage.Name != null)
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Citrix Default Storage", Data = DsCitrixDefaultStorage.Name, Icon = "CitrixStorage16.png" }));
        if (DsCitrixCrashDumpStorage != null && DsCitrixCrashDumpStorage.Name != null)
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Citrix Crash Dump Storage", Data = DsCitrixCrashDumpStorage.Name, Icon = "CitrixStorage16.png" }));
        if (DsCitrixSuspendImageStorage != null && DsCitrixSuspendImageStorage.Name != null)
            writer.Write(AssetPageActions.MakeSummaryRow(new AssetSummaryRow { Title = "Citrix Suspend Image Storage", Data = DsCitrixSuspendImageStorage.Name, Icon = "CitrixStorage16.png" }));
        writer.Write("</table>");
    }

    private static string YesNo(bool value)
    {
        return value ? "yes" : "no";
    }

    /// <summary>
    /// A null value gives an empty string. Otherwise the value is formatted with the current user's
    /// DateFormat followed by a 24-hour time: a DateFormat of dd-MM-yyyy becomes the pattern
    /// dd-MM-yyyy HH:mm:ss. The user lookup runs on every call.
    /// </summary>
    private static string FormatUpdated(DateTime? value)
    {
        return value.HasValue ? value.Value.ToString(LS.User.Current().DateFormat + " HH:mm:ss") : "";
    }

    /// <summary>
    /// Opens a section: an outer table with a bold icon-and-title row, then a row whose cell opens
    /// the inner table that the caller fills with a thead and rows. WriteSectionEnd closes all
    /// three levels. Icon and title are written unencoded, and every caller passes literals.
    /// </summary>
    private static void WriteSectionStart(HtmlTextWriter writer, string icon, string title)
    {
        writer.Write("<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">");
        writer.Write("<tr><td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap;\"><strong><img src=\"" + General.PathPrefix() + "images/" + icon
            + "\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />" + title + "</strong></td></tr>");
        writer.Write("<tr><td valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">");
    }

    /// <summary>
    /// Builds the same structure as WriteSectionStart, but floats the icon and title left so an
    /// optional Show all link can sit beside them. The link is written only when showAll is true,
    /// with showAllId as its element id and data-expanded="0", so each section needs its own id. It
    /// is also closed by WriteSectionEnd.
    /// </summary>
    private static void WriteExpandableSectionStart(HtmlTextWriter writer, string icon, string title, string showAllId, bool showAll)
    {
        writer.Write("<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">");
        writer.Write("<tr><td width=\"50%\" valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap;\">");
        writer.Write("<img src=\"" + General.PathPrefix() + "images/" + icon + "\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" style=\"float: left; margin-top: 3px;\"/>");
        writer.Write("<strong style=\"float: left; margin-top: 3px; margin-left: 1px;\">" + title + "</strong>");
        if (showAll)
        {
            writer.Write("<a id=\"" + showAllId + "\" data-expanded=\"0\" class=\"showdetails\" style=\"float: left; margin-left: 3px;\">");
            writer.Write("<img src=\"" + General.PathPrefix() + "images/expand.gif\" alt=\"\" width=\"9\" height=\"9\"/>&nbsp; <span>Show all</span></a>");
        }
        writer.Write("</td></tr>");
        writer.Write("<tr><td valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">");
    }

    private static void WriteSectionEnd(HtmlTextWriter writer)
    {
        // Closes the inner table, the cell and row that hold it, and the outer table, then adds a
        // line break before the next section.
        writer.Write("</table></td></tr></table><br />");
    }

    /// <summary>
    /// Opens a hidden child row inside the current section table. It writes an empty cell under the
    /// expander column, then a cell spanning colspan columns that holds a titled table and opens
    /// that table's inner table. rowClass and title are written raw; callers pass literals plus an
    /// int index. Must be closed by WriteNestedEnd.
    /// </summary>
    private static void WriteNestedStart(HtmlTextWriter writer, string rowClass, int colspan, string title)
    {
        writer.Write("<tr class=\"" + rowClass + "\" style=\"display:none;\"><td></td><td colspan=\"" + colspan + "\">");
        writer.Write("<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">");
        writer.Write("<tr><td valign=\"middle\" class=\"compmenu\" style=\"white-space: nowrap;\"><strong>" + title + "</strong></td></tr>");
        writer.Write("<tr><td valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">");
    }

    private static void WriteNestedEnd(HtmlTextWriter writer)
    {
        // Closes the inner table, its holding cell and row, the nested table, and finally the
        // spanning cell and the hidden row.
        writer.Write("</table></td></tr></table></td></tr>");
    }

    /// <summary>
    /// The header is a blank icon column plus sixteen labels; with the filler from WriteHeaderEnd
    /// that makes eighteen cells.
    /// </summary>
    private static void WriteVirtualDiskImageHeader(HtmlTextWriter writer)
    {
        WriteHeaderStart(writer);
        WriteHeaderCell(writer, "", false);
        WriteHeaderCell(writer, "Name", false);
        WriteHeaderCell(writer, "Description", false);
        WriteHeaderCell(writer, "Allow Caching", false);
        WriteHeaderCell(writer, "Is a Snapshot", false);
        WriteHeaderCell(writer, "Location", false);
        WriteHeaderCell(writer, "Managed", false);
        WriteHeaderCell(writer, "Metadata Latest", false);
        WriteHeaderCell(writer, "Missing", false);
        WriteHeaderCell(writer, "OnBoot", false);
        WriteHeaderCell(writer, "Physical Utilisation", false);
        WriteHeaderCell(writer, "Read Only", false);
        WriteHeaderCell(writer, "Sharable", false);
        WriteHeaderCell(writer, "Storage Lock", false);
        WriteHeaderCell(writer, "Tags", false);
        WriteHeaderCell(writer, "Type", false);
        WriteHeaderCell(writer, "Virtual Size", false);
        WriteHeaderEnd(writer);
    }

    private static void WriteHeaderStart(HtmlTextWriter writer)
    {
        // Opens the header row inside a thead; WriteHeaderEnd closes both after the header cells.
        writer.Write("<thead><tr class=\"sml\">");
    }

    /// <summary>
    /// The title is written raw, and every caller passes a literal label or an empty string. noWrap
    /// adds white-space: nowrap so multi-word labels stay on one line.
    /// </summary>
    private static void WriteHeaderCell(HtmlTextWriter writer, string title, bool noWrap)
    {
        writer.Write("<td valign=\"middle\" class=\"tblcell\"" + (noWrap ? " style=\"white-space: nowrap;\"" : "") + ">" + title + "</td>");
    }

    private static void WriteHeaderEnd(HtmlTextWriter writer)
    {
        // Adds a filler cell of width 100% that takes the spare width, so the real columns stay
        // only as wide as their contents. WriteRowEnd adds the matching cell to each row, which
        // gives every row one cell more than its data columns.
        writer.Write("<td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td></tr></thead>");
    }

    /// <summary>
    /// Writes a 20 pixel centred cell holding a 16 by 16 image from images/. The icon and cssClass
    /// values are written raw.
    /// </summary>
    private static void WriteIconCell(HtmlTextWriter writer, string cssClass, string icon)
    {
        writer.Write("<td width=\"20\" align=\"center\" class=\"" + cssClass + "\"><img src=\"" + General.PathPrefix() + "images/" + icon + "\" alt=\"\" width=\"16\" height=\"16\" /></td>");
    }

    /// <summary>
    /// data-expanded starts at 0, and data-counter holds the parent row index that links the image
    /// to its nested rows' class.
    /// </summary>
    private static void WriteExpandImage(HtmlTextWriter writer, string cssClass, int counter)
    {
        writer.Write("<img src=\"" + General.PathPrefix() + "images/expand.gif\" alt=\"\" width=\"9\" height=\"9\" class=\"" + cssClass
            + "\" data-expanded=\"0\" data-counter=\"" + HttpUtility.HtmlEncode((object)counter) + "\"/>");
    }

    /// <summary>
    /// The id is HTML-encoded once and used both in the link's query string and in its rel
    /// attribute. The text is HTML-encoded and preceded by a space inside the anchor, which carries
    /// the popup class.
    /// </summary>
    private static void WriteAssetLinkCell(HtmlTextWriter writer, object assetId, string text)
    {
        string encodedId = HttpUtility.HtmlEncode(assetId);
        writer.Write("<td class=\"lef\" style=\"white-space: nowrap\"><a href=\"" + General.PathPrefix() + "asset.aspx?assetid=" + encodedId
            + "\" class=\"popup\" rel=\"" + encodedId + "\"> " + HttpUtility.HtmlEncode(text) + "</a></td>");
    }

    /// <summary>
    /// The value is HTML-encoded from its text form, so any type can be passed in. alignRight adds
    /// align="right" ahead of the class, and every data cell is kept on one line.
    /// </summary>
    private static void WriteCell(HtmlTextWriter writer, string cssClass, object value, bool alignRight)
    {
        writer.Write("<td");
        if (alignRight)
            writer.Write(" align=\"right\"");
        writer.Write(" class=\"" + cssClass + "\" style=\"white-space: nowrap\">");
        writer.Write(HttpUtility.HtmlEncode(value));
        writer.Write("</td>");
    }

    /// <summary>
    /// Writes the closing filler cell of a row, matching the header filler from WriteHeaderEnd. It
    /// takes the row's own cell class so it is styled like the rest of the row.
    /// </summary>
    private static void WriteRowEnd(HtmlTextWriter writer, string cssClass)
    {
        writer.Write("<td class=\"" + cssClass + "\" style=\"white-space: nowrap\">&nbsp;</td></tr>");
    }
}
