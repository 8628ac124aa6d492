#pragma warning disable 1591

using LS;
using LS.Controllers;
using LS.Controllers.vCenter;
using LS.Models;
using LS.Models.Assets.Hardware;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
///hardware 的 ASP.NET 应用程序强类型页面。
///</summary>
public class hardware : LS.NoViewStatePage {
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    ///Master 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    public new ASP.asset_master Master {
        get {
            return ((ASP.asset_master)(base.Master));
        }
    }

    public HardwarePageSettings PageSettings { get; set; }
    public string MainDet { get; set; }
    public string SubDet { get; set; }

    /// <summary>
    ///Page_Load 方法。
    ///</summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        MainDet = Request["maindet"] ?? "";
        SubDet = Request["subdet"] ?? "";
        // Matching lowercases both sides with the invariant culture, so "CPU" and "cpu" pick the
        // same entry. MainDet and SubDet are never null here because missing query values become
        // an empty string.
        HardwareSettings item = GetHardwareWindowsSettings().Find(x => x.MainDet.ToLowerInvariant() == MainDet.ToLowerInvariant());
        // PageSettings stays null when no main entry matches, and also when the main entry has no
        // matching SubDet, so the markup must handle a null PageSettings.
        if (item != null)
        {
            PageSettings = item.SubDetSettings.Find(x => x.SubDet.ToLowerInvariant() == SubDet.ToLowerInvariant());
        }
    }

    /// <summary>
    /// Returns a new empty list on every call, so the lookup in Page_Load finds nothing and
    /// PageSettings is left null.
    /// </summary>
    private List<HardwareSettings> GetHardwareWindowsSettings() {
        List<HardwareSettings> hardwareSettings = new List<HardwareSettings>();
        return hardwareSettings;
    }

    /// <summary>
    /// To keep the formatting of the lines consistent, pass -1 if there are no other lines
    /// </summary>
    public string ExtraKeyboardLayout(string identifier, int rowCount)
    {
        // When the identifier gives no layout, the method returns an empty string and rowCount is
        // not advanced.
        KeyboardLayout keyboardLayout = keyboardLayoutController.GetKeyboardLayout(identifier);
        StringBuilder stringBuilder = new StringBuilder();
        if (keyboardLayout != null)
        {
            // encode is false because the value already holds link markup. The display name is
            // encoded by hand, and the file name is placed in the href as it is.
            stringBuilder.AppendLine(LongRowFull("Layout name", HttpUtility.HtmlEncode(keyboardLayout.DisplayName) + $"<a href=\"https://kbdlayout.info/{keyboardLayout.FileName}\" target=\"_blank\"><img src=\"{General.PathPrefix()}images/link.gif\" alt=\"link\" width=\"26\" height=\"12\"/></a>", rowCount, false));
            // The count goes up after the first row so that the variant row takes the opposite
            // stripe. For example, rowCount 4 gives "ne" to the name row and a plain variant row.
            rowCount++;
            // If Variant is null or empty, LongRowFull returns an empty string, yet AppendLine
            // still writes a line break.
            stringBuilder.AppendLine(LongRowFull("Layout variant", keyboardLayout.Variant, rowCount));
        }
        return stringBuilder.ToString();
    }

    private const string LongRowPreface = "<td align=\"right\" valign=\"top\" class=\"stippel\" width=\"24\" style=\"white-space: nowrap\">&nbsp;&nbsp;&nbsp;</td>";
    /// <summary>
    /// This string starts with a closing td tag before its own cell opens, so the row markup
    /// depends on this exact text.
    /// </summary>
    private const string LongRowFiller = "</td><td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>";

    private string LongRowHeader(string name) {
        return "<td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\"><b>" + System.Web.HttpUtility.HtmlEncode(name) + ":&nbsp;</b></td>";
    }

    private string LongRowData(string data, bool encode = true) {
        return "<td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">" + (encode ? System.Web.HttpUtility.HtmlEncode(data) : data) + "</td>";
    }
    
    /// <summary>
    /// Returns no row at all for null or empty data, so a caller that counts rows must not assume a
    /// row was written.
    /// </summary>
    private string LongRowFull(string title, string data, int rowCount, bool encode = true)
    {
        if (string.IsNullOrEmpty(data))
        {
            return string.Empty;
        }
        // Each row has four cells: preface, header, data and filler. The filler cell takes width
        // 100%, which pushes the other cells to the left.
        return "<tr class=\"" + (rowCount % 2 == 0 ? "ne" : string.Empty) + "\">" + LongRowPreface + LongRowHeader(title) + LongRowData(data, encode) + LongRowFiller + "</tr>";
    }

    /// <summary>
    /// Keys are decimal strings, not numbers, so a lookup must use the bus type code as text, for
    /// example "17", and a code outside 0 to 17 finds no entry.
    /// </summary>
    public readonly Dictionary<string, string> BusTypes = new Dictionary<string, string>
    {
        {"0", "The bus type is unknown."},
        {"1", "SCSI"},
        {"2", "ATAPI"},
        {"3", "ATA"},
        {"4", "IEEE 1394"},
        {"5", "SSA"},
        {"6", "Fibre Channel"},
        {"7", "USB"},
        {"8", "RAID"},
        {"9", "iSCSI"},
        {"10", "Serial Attached SCSI (SAS)"},
        {"11", "Serial ATA (SATA)"},
        {"12", "Secure Digital (SD)"},
        {"13", "Multimedia Card (MMC)"},
        {"14", "This value is reserved for system use (Virtual)"},
        {"15", "File-Backed Virtual"},
        {"16", "Storage spaces"},
        {"17", "NVMe"},
    };

    /// <summary>
    /// One static instance is shared by every request to this page type.
    /// </summary>
    public static readonly KeyboardLayoutController keyboardLayoutController = new KeyboardLayoutController();
}
