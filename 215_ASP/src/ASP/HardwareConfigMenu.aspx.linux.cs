/*
 * Renders one asset's horizontal menu of configuration links and picks which menu to show from
 * request flags. Render builds all the HTML in one StringBuilder and writes it once at the end.
 * Two query suffixes carry the asset id and platform flags onto the links. The branches are tested
 * in a fixed order: Windows, Linux, VMware only, AWS instance, then Mac. The Windows, Linux and
 * Mac menus add an SCCM tab when the SCCM lookup finds a record for the asset, and no output is
 * written when no branch matches.
 */
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using LS.Controllers.Sccm;
using LS.DAL;
using LS.Models.Sccm;

namespace ASP
{
    /// <summary>
    /// Page whose whole response comes from the overridden Render, so it keeps no state between
    /// requests and reads everything from the current request.
    /// </summary>
    public class hardwareconfigmenu_aspx : Page
    {
        /// <summary>
        /// Turning view state off fits a page that never renders its control tree and so has
        /// nothing to round-trip through a hidden field.
        /// </summary>
        public hardwareconfigmenu_aspx()
        {
            EnableViewState = false;
        }

        /// <summary>
        /// Replaces default rendering without calling base.Render, so any markup or controls
        /// declared on the page are not emitted. Each Request["x"] lookup searches the query
        /// string, form, cookies and server variables. Each flag test is an exact string match: "1"
        /// passes, while "true", " 1" or a missing value (null) fail.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder htmlOutput = new StringBuilder();
            // Only emptiness is tested later, so any non-empty value, even "0", counts as set.
            string onlySCCM = Request["onlySCCM"];
            // Each value is URL-encoded for the query string. The whole suffix is then
            // HTML-encoded where it is placed in an href attribute. A parameter absent from the
            // request is encoded as null and concatenates as an empty string. For example,
            // assetid=42&win=1 gives "&AssetID=42&win=1&lin=&vm=&showAzure=&showAws=", which is
            // written as "&amp;AssetID=42&amp;win=1...".
            string suffix = "&AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&win=" + HttpUtility.UrlEncode(Request["win"]) + "&lin=" + HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + HttpUtility.UrlEncode(Request["vm"]) + "&showAzure=" + HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + HttpUtility.UrlEncode(Request["showAws"]);
            // Same as suffix with xen inserted after vm. The Linux and VMware-only branches use
            // this suffix, while the Windows and AWS-instance branches use suffix.
            string suffixLinux = "&AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&win=" + HttpUtility.UrlEncode(Request["win"]) + "&lin=" + HttpUtility.UrlEncode(Request["lin"]) + "&vm=" + HttpUtility.UrlEncode(Request["vm"]) + "&xen=" + HttpUtility.UrlEncode(Request["xen"]) + "&showAzure=" + HttpUtility.UrlEncode(Request["showAzure"]) + "&showAws=" + HttpUtility.UrlEncode(Request["showAws"]);
            // The literal "1" is appended whatever value came in, and only the Linux suffix gets
            // it, so Windows, AWS-instance and Mac links never carry onlySCCM.
            if (!string.IsNullOrEmpty(onlySCCM))
            {
                suffixLinux = suffixLinux + "&onlySCCM=1";
            }

            // A new controller and repository are built on every request, and the lookup runs
            // before any branch is chosen.
            var sccmController = new SccmController(new SccmRepository());
            // int.Parse throws when assetid is missing, not an integer or out of Int32 range, so
            // the page fails before writing anything. This happens even for the VMware-only and
            // AWS-instance branches, which never use sccmAsset. A null result only hides the SCCM
            // tab.
            SccmAsset sccmAsset = sccmController.GetSccmInfoByAssetId(int.Parse(Request["assetid"]));

            // The Windows menu is chosen when win=1, or when lin=0 and fromhardwarepage=1. Because
            // every later branch is an else-if, win=1 wins even if lin=1 is also sent. For
            // example, win=0&lin=0&vm=1&fromhardwarepage=1 still lands here, not in the
            // VMware-only branch.
            if (Request["win"] == "1" || (Request["lin"] == "0" && Request["fromhardwarepage"] == "1"))
            {
                #region windows
                //Windows Asset menu
                htmlOutput.Append(@"
<table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"" class=""compmenu"">
    <tr>
        <td>
            <table border=""0"" cellpadding=""1"" cellspacing=""0"">
                <tr>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/os.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=windows&amp;cfgname=OS&amp;subdet=OS&amp;long=1&amp;Title=Windows : Operating system" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("windows") + @""">Windows</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/hardware.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=SystemProduct&amp;long=1&amp;title=Hardware : System product" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("hardware") + @""">Hardware</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/devices.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=devices&amp;cfgname=Pointing&amp;subdet=Pointing&amp;long=1&amp;Title=Devices : Mouse" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("devices") + @""">Devices</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/extra.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=scanned&amp;cfgname=Files&amp;subdet=File&amp;long=1&amp;Title=Extra : Scanned files" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("scanned") + @""">Scanned info</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/display.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Desktopmonitor&amp;long=1&amp;title=Monitor" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("display") + @""">Display</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/networkclient.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=network&amp;cfgname=Network&amp;subdet=NetworkDetail&amp;Title=Network" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("network") + @""">Network</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/diskpartition.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=disk&amp;cfgname=HARDDISK&amp;subdet=Drives&amp;Title=Configuration : Harddisk" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("disk") + @""">Disk</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/users.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=userinfo&amp;subdet=logoninfo&amp;Title=User info : Last logon" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("userinfo") + @""">User info</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/ie.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardware.aspx?maindet=ie&amp;cfgname=IEACTIVEX&amp;subdet=activex&amp;Title=Internet explorer : Active-X" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("ie") + @""">Internet Explorer</a></td>
                    ");
                // The SCCM tab links to a different page but keeps the same suffix, so the asset
                // id and flags carry over.
                if (sccmAsset != null)
                {
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/sccm16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/SCCM/SccmConfig.aspx?maindet=sccm&amp;subdet=generalSccmInfo&amp;Title=SCCM : General Info" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("sccm") + @""">SCCM</a></td>
                    ");
                }

                // At most one virtual or cloud tab is added, and VMware takes precedence over
                // Azure, then AWS. For example, vm=1&showAws=1 shows only VMware Guest.
                if (Request["vm"] == "1")
                {
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/vmwareguest16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom""/>
                        <a href=""" + General.PathPrefix() + "configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("Vmwareguest") + @""">VMware Guest</a></td>
                    ");
                }
                else if (Request["showAzure"] == "1")
                {
                    // The Azure tab is reached only when vm is not exactly "1".
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/azure.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/Azure/Network.aspx?maindet=azure&amp;cfgname=azure&amp;subdet=azurenetwork&amp;Title=Azure Network" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("azure") + @""">Azure</a></td>
                    ");
                }
                else if (Request["showAws"] == "1")
                {
                    // The AWS tab is reached only when neither vm nor showAzure is exactly "1".
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/aws_instance16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("AWSInstance") + @""">AWS Instance</a></td>
                    ");
                }
                // Closes the row and both tables opened at the top of this branch. Each branch
                // appends its own closing block, so each one writes a complete table.
                htmlOutput.Append(@"
                </tr>
            </table>
        </td>
    </tr>
</table>
");
                #endregion
            }
            else if (Request["lin"] == "1" || (Request["win"] == "0" && Request["fromhardwarepage"] == "1"))
            {
                #region linux
                // The Linux menu is reached only when the Windows condition failed, either with
                // lin=1 or with win=0 and fromhardwarepage=1. For example,
                // win=0&fromhardwarepage=1 with no lin selects Linux.
                htmlOutput.Append(@"
<table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"" class=""compmenu"">
    <tr>
        <td>
            <table border=""0"" cellpadding=""1"" cellspacing=""0"">
                <tr>
                    ");
                // When onlySCCM is set, every standard Linux tab is skipped, leaving only the SCCM
                // and virtual or cloud tabs. If none of those apply, the table is still written
                // with an empty row.
                if (string.IsNullOrEmpty(onlySCCM))
                {
                    htmlOutput.Append(@"
                    <td valign=""middle""><span class=""small"">
                        <img src=""" + General.PathPrefix() + @"images/systemproduct.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" /></span>
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=System&amp;subdet=System&amp;long=1" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("System") + @""">System</a></td>
                    ");
                    // XenServer is inserted right after System only when xen is exactly "1". Its
                    // position follows from the order of the Append calls.
                    if (Request["xen"] == "1")
                    {
                        htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/XENserver1_16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=xenserver&amp;cfgname=Host&amp;subdet=Host&amp;long=1" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("xenserver") + @""">XenServer</a></td>
                    ");
                    }
                    // The Hardware tab for Linux points at hardwarelinux.aspx with the Linux
                    // processor configuration, unlike the Windows Hardware tab.
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/hardware.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=hardware&amp;cfgname=LinuxProcessor&amp;subdet=PhysicalProcessor&amp;long=1" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("hardware") + @""">Hardware</a>");
                    // The remaining Linux tabs are one literal, so their on-screen order (Display,
                    // Network, Disk, User Info, Scanned info) is the order inside this string.
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/display.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=display&amp;cfgname=VIDEOCONTROLLER&amp;subdet=Video&amp;long=1" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("display") + @""">Display</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/networkclient.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=network&amp;cfgname=Network&amp;subdet=Network" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("network") + @""">Network</a></td>
                   <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/physicalharddisks.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=disk&amp;cfgname=physicalharddisks&amp;subdet=physicalharddisks" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("disk") + @""">Disk</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/users.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=linuxUserInfo&amp;cfgname=LinuxUsersAndGroups&amp;subdet=LinuxUserLogons" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("linuxUserInfo") + @""">User Info</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/extra.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwarelinux.aspx?maindet=scannedinfo&amp;cfgname=LinuxFiles&amp;subdet=FileInfo&amp;long=1&amp;Title=Extra : Scanned files" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("scannedinfo") + @""">Scanned info</a></td>
                    ");
                }
                // Here the SCCM link uses suffixLinux, so xen and any onlySCCM=1 travel to the
                // SCCM page, unlike the Windows SCCM link.
                if (sccmAsset != null)
                {
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/sccm16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/SCCM/SccmConfig.aspx?maindet=sccm&amp;subdet=generalSccmInfo&amp;Title=SCCM : General Info" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("sccm") + @""">SCCM</a></td>
                    ");
                }

                // Same VMware, Azure, AWS precedence as the Windows menu, but these links carry
                // suffixLinux.
                if (Request["vm"] == "1")
                {
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/vmwareguest16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom""/>
                        <a href=""" + General.PathPrefix() + "configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("Vmwareguest") + @""">VMware Guest</a></td>
                    ");
                }
                else if (Request["showAzure"] == "1")
                {
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/azure.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/Azure/Network.aspx?maindet=azure&amp;cfgname=azure&amp;subdet=azurenetwork&amp;Title=Azure Network" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("azure") + @""">Azure</a></td>
                    ");
                }
                else if (Request["showAws"] == "1")
                {
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/aws_instance16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("AWSInstance") + @""">AWS Instance</a></td>
                    ");
                }

                // Closes the Linux row and tables. It runs whether or not any tab was appended
                // above.
                htmlOutput.Append(@"
                </tr>
            </table>
        </td>
    </tr>
</table>
");
                #endregion
            }
            else if (Request["lin"] == "0" && Request["win"] == "0" && Request["vm"] == "1")
            {
                #region vmware
                // The VMware-only menu needs win and lin both exactly "0" and vm=1. With
                // fromhardwarepage=1 that combination is already taken by the Windows branch, so
                // it shows only without that flag. It has a single tab and no SCCM tab, even when
                // a record exists.
                htmlOutput.Append(@"
<table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"" class=""compmenu"">
    <tr>
        <td>
            <table border=""0"" cellpadding=""1"" cellspacing=""0"">
                <tr>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/vmwareguest16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom""/><a href=""" + General.PathPrefix() + "configvmwareguest.aspx?maindet=Vmwareguest&amp;subdet=Vmwareguest&amp;long=1" + HttpUtility.HtmlEncode(suffixLinux) + @""" class=""" + General.getSubclass("Vmwareguest") + @""">VMware Guest</a></td>
                </tr>
            </table>
        </td>
    </tr>
</table>
");
                #endregion
            }
            else if (Request["maindet"] == "awsinstance")
            {
                #region awsinstance
                // The AWS-instance menu is keyed on maindet rather than a platform flag and is
                // reached only when none of the earlier conditions matched. It uses suffix, not
                // suffixLinux.
                htmlOutput.Append(@"
<table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"" class=""compmenu"">
    <tr>
        <td>
            <table border=""0"" cellpadding=""1"" cellspacing=""0"">
                <tr>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/aws_instance16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/Aws/awsconfig.aspx?maindet=awsinstance&amp;cfgname=aws&amp;subdet=AWSInstance&amp;icon=aws&Title=Instance&long=1" + HttpUtility.HtmlEncode(suffix) + @""" class=""" + General.getSubclass("AWSInstance") + @""">AWS Instance</a>
                    </td>
                </tr>
            </table>
        </td>
    </tr>
</table>
");
                #endregion
            }
            else if (Request["mac"] == "1")
            {
                #region mac
                // The Mac links build their query inline with only AssetID URL-encoded, so win,
                // lin, vm, xen and the cloud flags are not passed along. The attribute quotes here
                // come from escaped quotes in regular strings rather than doubled quotes in
                // verbatim strings.
                htmlOutput.Append(@"
<table width=""100%"" border=""0"" cellpadding=""0"" cellspacing=""0"" class=""compmenu"">
    <tr>
        <td>
            <table border=""0"" cellpadding=""1"" cellspacing=""0"">
                <tr>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/macos.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwaremac.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&amp;maindet=applemac&amp;cfgname=OS&amp;subdet=MacOS&amp;long=1&amp;Title=Apple Mac : OS\" class=\"" + General.getSubclass("applemac") + @""">Apple Mac</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/hardware.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwaremac.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&amp;maindet=hardware&amp;cfgname=COMPSYSPROD&amp;subdet=System&amp;long=1&amp;title=Hardware : System hardware\" class=\"" + General.getSubclass("hardware") + @""">Hardware</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/devices.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwaremac.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&amp;maindet=devices&amp;cfgname=Modem&amp;subdet=Modem&amp;long=1&amp;Title=Devices : Modem\" class=\"" + General.getSubclass("devices") + @""">Devices</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/display.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwaremac.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&amp;maindet=display&amp;cfgname=DESKTOPMON&amp;subdet=Display&amp;long=1&amp;title=Display\" class=\"" + General.getSubclass("Display") + @""">Display</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/networkclient.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwaremac.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&amp;maindet=networkinfo&amp;cfgname=Network&amp;subdet=Network&amp;Title=Network\" class=\"" + General.getSubclass("NetworkInfo") + @""">Network</a></td>
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/diskpartition.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "hardwaremac.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&amp;maindet=disk&amp;cfgname=DISKPARTITION&amp;subdet=Diskpartition&amp;Title=Disk : Partitions\" class=\"" + General.getSubclass("Diskpartition") + @""">Disk</a></td>
                    ");
                // The Mac SCCM link adds mac=1 in place of a platform suffix, the only flag this
                // branch sends on.
                if (sccmAsset != null)
                {
                    htmlOutput.Append(@"
                    <td valign=""middle"">
                        <img src=""" + General.PathPrefix() + @"images/sccm16.png"" width=""16"" height=""16"" hspace=""2"" align=""absbottom"" />
                        <a href=""" + General.PathPrefix() + "Asset/SCCM/SccmConfig.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&amp;maindet=sccm&amp;subdet=generalSccmInfo&amp;mac=1&amp;Title=SCCM : General Info\" class=\"" + General.getSubclass("sccm") + @""">SCCM</a></td>
                    ");
                }
                // Closes the Mac row and tables.
                htmlOutput.Append(@"
                </tr>
            </table>
        </td>
    </tr>
</table>
");
                #endregion
            }
            // Writes the only output the page produces. When no branch matched, the builder is
            // empty and nothing is written.
            writer.Write(htmlOutput.ToString());
        }
    }
}
