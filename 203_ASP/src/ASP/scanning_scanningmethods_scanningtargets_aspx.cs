/*
 * Renders the scanning-targets grid for one scan server as a single HTML fragment. The fragment
 * has a script block that restores filter focus and sets the paging labels, a small style block, a
 * table header with sortable columns and filter controls, and one table row per DataRow in
 * ViewModel.Targets. The first construction of the page type records its file dependencies in
 * static fields. FrameworkInitialize then installs the render delegate, attaches those
 * dependencies and turns on request validation, in that order. All output comes from one render
 * method that reads ViewModel, the row columns and the page's Convert helpers, so no child
 * controls or view state take part.
 */
namespace ASP {
    using Microsoft.CSharp;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.EnterpriseServices;
    using System.IO;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.MobileControls.Adapters;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using LS;
    using LS.Enums;
    using Miletra.FeatureToggles;
    
    
    /// <summary>
    /// Request handler for the scanning-targets grid, built on the
    /// Scanning_ScanningMethods_ScanningTargets page type and exposed through IHttpHandler. Its
    /// markup comes entirely from the render delegate installed in __BuildControlTree. The data it
    /// shows comes from members it does not declare itself: ViewModel, LsLicense,
    /// FeatureGatedTargets and the ConvertBoolean, ConvertChecked and ConvertDisabled helpers.
    /// </summary>
    public class scanning_scanningmethods_scanningtargets_aspx : global::Scanning_ScanningMethods_ScanningTargets, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of this page type. The first constructor to find it
        /// false builds the dependency list and then sets it to true. Later constructions see true
        /// and reuse the object already stored in __fileDependencies instead of rebuilding it.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static holder for the object returned by GetWrappedFileDependencies, typed as object
        /// because it is only passed back to AddWrappedFileDependencies. FrameworkInitialize
        /// attaches it to each page instance, tying every request's page to the two files named in
        /// the constructor.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Sets the virtual path each instance reports, then runs the one-time dependency setup
        /// while the static flag is still false. The setup builds a two-entry array naming the
        /// markup file and its code file, wraps it, and stores the result statically. The flag is
        /// set only after that store.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public scanning_scanningmethods_scanningtargets_aspx() {
            // The path is assigned on every instance, outside the static check, so each page
            // object knows its own location and not only the first one created. The same path
            // appears as the first dependency below.
            this.AppRelativeVirtualPath = "~/Scanning/ScanningMethods/ScanningTargets.aspx";
            if ((global::ASP.scanning_scanningmethods_scanningtargets_aspx.__initialized == false)) {
                // The array length of 2 matches the two index assignments that follow. Adding a
                // third dependency means enlarging this size as well; otherwise assigning index 2
                // throws IndexOutOfRangeException.
                string[] dependencies = new string[2];
                dependencies[0] = "~/Scanning/ScanningMethods/ScanningTargets.aspx";
                dependencies[1] = "~/Scanning/ScanningMethods/ScanningTargets.aspx.cs";
                // GetWrappedFileDependencies receives app-relative paths starting with "~/". Its
                // result is kept as an opaque object and is never inspected here, only handed back
                // to AddWrappedFileDependencies in FrameworkInitialize.
                global::ASP.scanning_scanningmethods_scanningtargets_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag flips only after the dependency object has been assigned, so later
                // constructors skip a block whose result is already in place.
                global::ASP.scanning_scanningmethods_scanningtargets_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Sets up the page itself as the whole control tree: view state off, culture initialized,
        /// render delegate attached. No child controls are added, so the delegate alone writes the
        /// response body.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(scanning_scanningmethods_scanningtargets_aspx @__ctrl) {
            // The page keeps no view state of its own. Every request rebuilds the grid from
            // ViewModel and the Targets table, so nothing needs to round-trip between requests.
            @__ctrl.EnableViewState = false;
            // InitializeCulture runs during tree building, well before rendering. Any culture it
            // applies is therefore in effect when the row loop formats the last-scan times.
            this.InitializeCulture();
            // SetRenderMethodDelegate routes the page's rendering to __Render__control1, which
            // writes raw markup to the HtmlTextWriter in one pass, in document order.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes the fragment top to bottom: client script, style rules, two header rows, one tr
        /// per target row, then the closing tags. The script reads ViewModel.Selected, Page, Amount
        /// and the row count to set focus and paging labels. The header reads ViewModel.Enabled,
        /// Type, Target and Description to preselect the filters. The row loop reads only the
        /// DataRow columns and ViewModel.Scanserver. The page size of 100 is hard-coded in three
        /// places in the script section.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // The document-ready handler focuses the filter control whose id is
            // "scanningtargetfilter" followed by ViewModel.Selected. The filter controls in the
            // second header row carry the suffixes 1 to 4, so Selected names which of them regains
            // focus when this fragment loads.
            @__w.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        $('#scanningtargetfilter");
            @__w.Write(ViewModel.Selected);
            @__w.Write("').focus();\r\n        if ($('#scanningtargetfilter");
            @__w.Write(ViewModel.Selected);
            // This guard stops the caret code when Selected names no element on the page. In that
            // case the jQuery set is empty, get(0) is undefined, and both caret branches are
            // skipped without a script error.
            @__w.Write("').get(0) != undefined) {\r\n            if ($('#scanningtargetfilter");
            @__w.Write(ViewModel.Selected);
            @__w.Write("').get(0).setSelectionRange) {\r\n                var len = $('#scanningtargetfilter");
            @__w.Write(ViewModel.Selected);
            // The text length is doubled to give an offset past the end. setSelectionRange clamps
            // any offset larger than the value's length, so the caret lands after the last
            // character. Example: a filter holding "10.0" has length 4, len becomes 8, and
            // setSelectionRange(8, 8) leaves the caret at position 4.
            @__w.Write("').val().length * 2;\r\n                $('#scanningtargetfilter");
            @__w.Write(ViewModel.Selected);
            // Fallback for elements that lack setSelectionRange, which includes the two select
            // filters. The element's current value is read and written straight back without
            // changing it.
            @__w.Write("').get(0).setSelectionRange(len, len);\r\n            } else {\r\n                $('#scanningtargetfilter");
            @__w.Write(ViewModel.Selected);
            @__w.Write("').val($('#scanningtargetfilter");
            @__w.Write(ViewModel.Selected);
            @__w.Write("').val());\r\n            }\r\n        }\r\n\r\n        ");
            // Page is zero-based. The previous-page control loses its notshown class on any page
            // after the first and gains it on page 0, which has nothing before it.
            if (ViewModel.Page > 0) {
                @__w.Write("$('.prevtargetpage').removeClass('notshown'); ");
            } else {
                @__w.Write("$ ('.prevtargetpage').addClass('notshown');");
            }
            // Builds the "first - last of total shown" label with a fixed page size of 100. The
            // next-page test and the pager visibility test below assume the same size, so all
            // three must change together. Example: Page 2 with 37 rows and Amount 237 gives "201 -
            // 237 of 237 shown". An empty result, Page 0 with no rows and Amount 0, gives "1 - 0
            // of 0 shown".
            @__w.Write("\r\n        $('.targetsshown').html('");
            @__w.Write(ViewModel.Page * 100 + 1);
            @__w.Write(" - ");
            // The last shown index adds the actual row count rather than a full page. A short
            // final page therefore reports its true end: Page 1 with 20 rows gives 120, not 200.
            @__w.Write(ViewModel.Page * 100 + ViewModel.Targets.Rows.Count);
            @__w.Write(" of ");
            @__w.Write(ViewModel.Amount);
            @__w.Write(" shown');\r\n        ");
            // More targets exist past this page when Amount exceeds the index of the last row
            // shown. Example: Page 0, 100 rows, Amount 250 gives 250 > 100, so the next control is
            // shown. Page 2, 50 rows, Amount 250 gives 250 > 250, which is false, so it is hidden.
            if (ViewModel.Amount > ViewModel.Page * 100 + ViewModel.Targets.Rows.Count) {
                @__w.Write("$('.nexttargettpage').removeClass('notshown');");
            } else {
                @__w.Write("$('.nexttargettpage').addClass('notshown');");
            }
            // The whole pager line is hidden when everything fits on one page, which means an
            // Amount of 100 or less. An Amount of 101 is the first value that needs a second page,
            // and it shows the pager.
            if (ViewModel.Amount < 101) {
                @__w.Write("\r\n            $('.targetsshown').parent().hide();\r\n        ");
            } else {
                @__w.Write("\r\n            $('.targetsshown').parent().show();      \r\n        ");
            }
            // The Enabled filter becomes a slim select only when it is rendered as a real select.
            // Under MigrateToNetworkDiscovery it is a hidden input, so the plugin call is skipped
            // for it. The type filter is always a select and is always converted, with true
            // instead of false as the first argument and a wider width.
            if (!ViewModel.MigrateToNetworkDiscovery) {
                @__w.Write("\n            $('#scanningtargetfilter1').LSSlimSelect(false, 'width: 100px;');\n        ");
            }
            // Writes the static style rules and the first header row. The .Description rule caps
            // description cells at 500px with an ellipsis. The .gray rule dims the name, target
            // and description of the Office365 and Intune rows. The .deprecationWarningIcon rule
            // positions their warning icon at the right of the enabled cell. Sortable headers
            // carry rel values 1 to 6, and the filter controls reuse rel 1 to 4 for the first four
            // of them.
            @__w.Write("\n        $('#scanningtargetfilter2').LSSlimSelect(true, 'width: 295px;');\r\n    });\r\n    \r\n</script>\r\n\r\n<style type=\"text/css\">\r\n    .Description {\r\n        max-width: 500px;\r\n        overflow: hidden;\r\n        text-overflow: ellipsis;\r\n    }\r\n\r\n    .gray {\r\n        color: #a4a4a4;\r\n    }\r\n\r\n    .deprecationWarningIcon {\r\n        position: absolute;\r\n        right: 0;\r\n    }\r\n</style>\r\n\r\n<table id=\"actaddscanningtarget\" cellspacing=\"0\" cellpadding=\"0\" class=\"configtable\" style=\"*table-layout: fixed;\">\r\n    <thead>\r\n        <tr class=\"targetssortrow\">\r\n            <th>Quick scan</th>\r\n            <th class=\"dummy\"></th>\r\n            <th class=\"dummy\"></th>\r\n            <th ");
            // Under MigrateToNetworkDiscovery the Enabled header is written without the pointer
            // cursor and without rel="1", so it no longer carries the marker shared by the other
            // sortable headers. The label text is written in both modes.
            if (!ViewModel.MigrateToNetworkDiscovery) {
                @__w.Write("style=\"cursor: pointer;\" rel=\"1\"");
            }
            @__w.Write(">Enabled</th>\r\n            <th style=\"cursor: pointer;\" rel=\"2\" colspan=\"2\">Scan type</th>\r\n            <th style=\"cursor: pointer;\" rel=\"3\">Target</th>\r\n            <th width=\"150\" style=\"cursor: pointer;\" rel=\"4\">Description</th>\r\n            <th>Schedule</th>\r\n            <th>Options</th>\r\n            <th style=\"cursor: pointer;\" rel=\"5\">Last scan</th>\r\n            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n            <th style=\"cursor: pointer;\" rel=\"6\">Error</th>  \r\n        </tr>\r\n        <tr>\r\n            <th></th>\r\n            <th class=\"dummy\"></th>\r\n            <th class=\"dummy\"></th>\r\n            <th>\n                ");
            // Enabled filter with three options: -1 for all, 1 for enabled, 0 for disabled. When
            // ViewModel.Enabled is -1, 0 or 1, exactly one option is marked selected. For any
            // other value none is marked, and the browser shows the first option, All.
            if (!ViewModel.MigrateToNetworkDiscovery) {
                @__w.Write("\r\n                    <select id=\"scanningtargetfilter1\" rel=\"1\">\r\n                        <option value=\"-1\" ");
                if (ViewModel.Enabled == -1) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">All</option>\r\n                        <option value=\"1\" ");
                if (ViewModel.Enabled == 1) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Enabled</option>\r\n                        <option value=\"0\" ");
                if (ViewModel.Enabled == 0) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(">Disabled</option>\r\n                    </select>\r\n                ");
            } else {
                @__w.Write("\r\n                    <input type=\"hidden\"id=\"scanningtargetfilter1\" rel=\"1\" value=\"-1\"/>\r\n                ");
            }
            // Type filter. Option -1 means all types. Each other option carries a
            // ScanningTargetType member and is marked selected when ViewModel.Type equals that
            // member's integer value. Every option's icon is a background image whose URL begins
            // with PathPrefix, the same prefix used for the page's other links and images.
            @__w.Write("\r\n            </th>\r\n            <th colspan=\"2\">\r\n                <select id=\"scanningtargetfilter2\" rel=\"2\">\r\n                    <option value=\"-1\" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/blank.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">All</option>\r\n                    <option value=\"");
            // The enum member is cast to int before encoding, so the option value is the member's
            // number. This is the same form that ViewModel.Type is compared against on the next
            // line.
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.AdComputerPath));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.AdComputerPath) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/ou.gif); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Active Directory Computer Path</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.AdDomain));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.AdDomain) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/scanning-ad-domain-16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Active Directory Domain</option>       \r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.EventlogAdPath));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.EventlogAdPath) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/event.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Active Directory Path(Eventlog only)</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.AdUserGroupPath));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.AdUserGroupPath) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/user.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Active Directory User/Group Path</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.AssetType));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.AssetType) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/hub_16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Asset Types</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.AwsRegion));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.AwsRegion) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/aws16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">AWS Regions</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.Azure));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.Azure) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/azure16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Azure</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.ChromeOS));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.ChromeOS) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/ChromeOs16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Chrome OS</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.Intune));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.Intune) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/intune16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Intune</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.IntuneV2));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.IntuneV2) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/intune16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">IntuneV2</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.IpRange));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.IpRange) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/scanning-ip-range-16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">IP Ranges</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.Office365));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.Office365) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/office365_16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Office 365</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.Office365V2));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.Office365V2) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            // The Microsoft 365 label passes through HtmlEncode here and again in the deprecation
            // notice of the Office365 rows, so both places write the same text.
            @__w.Write("images/office365_16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft 365"));
            @__w.Write("</option>\r\n                    ");
            // The Entra ID option exists only while the MS Graph Azure AD scanning toggle is on.
            // With the toggle off, a ViewModel.Type equal to AzureAd matches no option, so none is
            // marked and the list shows All. AzureAd rows are still rendered by the switch below,
            // whatever the toggle says.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) {
                @__w.Write("\r\n                        <option value=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.AzureAd));
                @__w.Write("\" ");
                if (ViewModel.Type == (int) ScanningTargetType.AzureAd) {
                    @__w.Write("selected=\"selected\"");
                }
                @__w.Write(" style=\"background-image: url(");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/azureAd16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Microsoft Entra ID (Azure Active Directory)</option>\r\n                    ");
            }
            @__w.Write("\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.AssetReport));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.AssetReport) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Reports</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.Sccm));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.Sccm) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/sccm16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">SCCM</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.VMwareWorkspaceOneUEM));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.VMwareWorkspaceOneUEM) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/VMwareWorkspaceOneUEM16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">VMware Workspace One UEM (AirWatch)</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.WindowsComputer));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.WindowsComputer) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/cok.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Windows Computers</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.EventlogComputer));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.EventlogComputer) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/event.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Windows Computers (Eventlog only)</option>\r\n                    <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode( (int) ScanningTargetType.Workgroup));
            @__w.Write("\" ");
            if (ViewModel.Type == (int) ScanningTargetType.Workgroup) {
                @__w.Write("selected=\"selected\"");
            }
            @__w.Write(" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/workgroup.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;\">Workgroups</option>\r\n                </select>\r\n            </th>\r\n            <th><input type=\"text\"  id=\"scanningtargetfilter3\" class=\"filtercol\" value=\"");
            // The Target filter echoes the current filter text. It is HTML-encoded, so quotes or
            // angle brackets in the text become entities and stay inside the value attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Target));
            @__w.Write("\" rel=\"3\"/></th>\r\n            <th width=\"150\"><input type=\"text\"  id=\"scanningtargetfilter4\" class=\"filtercol\" value=\"");
            // The Description filter echoes its text the same way. After it come the six empty
            // header cells for schedule, options, last scan, the two icon columns and error, which
            // keeps this row aligned with the first header row.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Description));
            @__w.Write("\" rel=\"4\"/></th>\r\n            <th></th>\r\n            <th></th>\r\n            <th></th>\r\n            <th width=\"16\"></th>\r\n            <th width=\"16\"></th>\r\n            <th></th>  \r\n        </tr>\r\n    </thead>\r\n    <tbody>  \r\n        ");
            // Writes one tr per row of ViewModel.Targets, in the DataTable's order; this method
            // sorts and filters nothing itself. Columns are looked up by name, and DataRow lookup
            // by name falls back to a case-insensitive match. Differently cased spellings used
            // below, such as ScheduleID and ScheduleId or Scantarget and ScanTarget, can therefore
            // reach the same column.
            foreach (DataRow row in ViewModel.Targets.Rows) {
                // The cast unboxes Targettype directly, so the column must hold a boxed value of
                // the enum's underlying integer type; any other boxed type, such as a long, throws
                // InvalidCastException. adUrl starts empty and is filled only for asset-group
                // rows, the only case that reads it.
                ScanningTargetType type = (ScanningTargetType)row["Targettype"]; string adUrl = "";
                if ((ScanningTargetType)row["Targettype"] == ScanningTargetType.AssetGroup) {
                    // A dynamic group links to the dynamicGroup report. A static group links to
                    // the web50getassetgroups report, with "Assets in" added to its title. Spaces
                    // in the group name become '+'. Example: static group 7 named "Lab PCs" gives
                    // report.aspx?det=web50getassetgroups&@assetgroupid=7&title=Assets+in+Lab+PCs.
                    // Dynamic must hold a non-null boolean, because the cast unboxes it directly.
                    adUrl = ((bool)row["Dynamic"]) ? General.PathPrefix() + "Report/report.aspx?det=dynamicGroup&@assetgroupid=" + row["AssetGroupID"] + "&title=" + row["AssetGroup"].ToString().Replace(' ', '+') : General.PathPrefix() + "Report/report.aspx?det=web50getassetgroups&@assetgroupid=" + row["AssetGroupID"] + "&title=Assets+in+" + row["AssetGroup"].ToString().Replace(' ', '+');
                }
                // data-cy is "target-type-" plus the enum member's name in lower case. For
                // example, an IpRange row gets "target-type-iprange" and a WindowsComputer row
                // gets "target-type-windowscomputer".
                @__w.Write("\r\n                <tr data-cy=\"target-type-");
                @__w.Write(type.ToString().ToLower());
                @__w.Write("\" rel=\"");
                // rel holds the text form of the row's Targettype cell, written without further
                // encoding.
                @__w.Write(row["Targettype"].ToString());
                @__w.Write("\" ");
                // Row classes group the types. AssetGroup, AssetType and AssetReport share
                // assetgroups, WindowsComputer gets computerscanning, and AdUserGroupPath gets
                // eventlogscanning. Every other type gets no class, including AdComputerPath, even
                // though it shares WindowsComputer's switch case below.
                if (type == ScanningTargetType.AssetGroup || type == ScanningTargetType.AssetType || type == ScanningTargetType.AssetReport) {
                    @__w.Write("class=\"assetgroups\"");
                } else if (type == ScanningTargetType.WindowsComputer) {
                    @__w.Write("class=\"computerscanning\"");
                } else if (type == ScanningTargetType.AdUserGroupPath) {
                    @__w.Write("class=\"eventlogscanning\"");
                }
                // Rows of gated types get a tinted background when the license lacks feature
                // access. The row is still rendered in full, with all its links. The license check
                // comes first, so FeatureGatedTargets is consulted only when access is missing.
                if (!LsLicense.HasAccessToFeatures() && FeatureGatedTargets.Contains(type)) {
                    @__w.Write("style=\"background-color: #B5CCD6;\"");
                }
                @__w.Write(">\r\n                    ");
                // Each case writes thirteen cells in a fixed order, and the error cell after the
                // switch makes fourteen, matching the fourteen column slots of the header. The
                // order is: quick scan, hidden scan server, hidden key, enabled checkbox, icon,
                // scan-type name, target, description, schedule, options, last scan, edit, delete.
                // The cases differ mainly in which column supplies the row's key. A Targettype
                // with no case here gets only the error cell.
                switch (type) {
                    // AdDomain rows send AsDomainId as the scan-now key. The hidden UniqueInfo
                    // cell and the edit link carry a composite key of domain name, NetBIOS name
                    // and AsDomainId joined by "|||". The schedule column shows a fixed label, and
                    // the options link opens the active-scanning options for the domain.
                    case ScanningTargetType.AdDomain:
                        @__w.Write("\r\n                                <td class=\"lock activescanningnow scannowtd\" width=\"100\">\r\n                                    ");
                        // Quick-scan cell, written the same way in every case. When ConvertBoolean
                        // reads the row's ScanNow value as true, the target is already queued, so
                        // a plain "In scanning queue" label replaces the button and no second
                        // scan-now link is offered.
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                            // The scan-now link points to ScanningServerActions.aspx with
                            // action=scantargetnow, the row's type, the row's key as UniqueInfo
                            // and the scan server name. Servername is URL-encoded because it is a
                            // query value; the type and key are HTML-encoded for the attribute.
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AsDomainId"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            // ConvertDisabled's result is written into the opening a tag right
                            // after the href, so it is emitted as attribute text. It depends only
                            // on the row's Enabled value.
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        // The two cells classed dummy sit under the two dummy header columns. The
                        // first holds the scan server name, identical on every row of the grid,
                        // and the second holds the row's key. Their axis attributes name the
                        // values as ScanServer and UniqueInfo.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        // Each part of the composite key is URL-encoded and then HTML-encoded. A
                        // space in a name becomes '+', and a '|' inside a name becomes %7c, so it
                        // cannot be mistaken for the "|||" separator. Example: domain
                        // "corp.local", NetBIOS name "CORP" and AsDomainId 3 give
                        // "corp.local|||CORP|||3".
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(row["Domainname"].ToString())));
                        @__w.Write("|||");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(row["Netbiosname"].ToString())));
                        @__w.Write("|||");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AsDomainId"]));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled activescanningenabled\" name=\"chkEnabled\" ");
                        // ConvertChecked turns the row's Enabled value into text written inside
                        // the input tag, where it sets the checkbox's initial state. The class
                        // activescanningenabled distinguishes this row type's checkbox from the
                        // others.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ConvertChecked(row["Enabled"].ToString())));
                        @__w.Write("  /></td>\r\n                                <td class=\"lock\" width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        // The icon file name comes from ScanningTargetTypeMethods.GetIcon for the
                        // case's own type and is appended to PathPrefix plus "images/". The
                        // AssetType and AwsRegion cases read the file name from the row's Icon
                        // column instead, and the computer cases pick between two fixed files.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.AdDomain)));
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        // stnm fills the TargetName cell under the Scan type header, HTML-encoded
                        // like the other row text.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Domainname"].ToString()));
                        @__w.Write("-");
                        // data-testid joins the domain and NetBIOS names with '-' exactly as
                        // stored. The visible text upper-cases the NetBIOS name with the invariant
                        // culture. Example: "corp.local" and "corp" give data-testid
                        // "corp.local-corp" but display "corp.local (CORP)".
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Domainname"].ToString()));
                        @__w.Write(" (");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString().ToUpperInvariant()));
                        @__w.Write(")</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        // AdDomain has no schedule link; its schedule column shows the fixed label
                        // "Active scanning". The options column links to ShowOptions.aspx with
                        // type=ActiveScanning.
                        @__w.Write("</td>\r\n                                <td class=\"lock\">Active scanning</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The options query passes the URL-encoded server name, the two names
                        // joined by "|||" as Domain, and AsDomainId. Unlike the hidden cell, the
                        // names here are only HTML-encoded.
                        @__w.Write("Scanning/ScanningMethods/ShowOptions.aspx?type=ActiveScanning&amp;servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("&amp;Domain=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Domainname"].ToString()));
                        @__w.Write("|||");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString()));
                        @__w.Write("&amp;AsDomainId=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AsDomainId"]));
                        @__w.Write("\" class=\"ShowIPOptions showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        // The last-scan span gains the rred class whenever ErrorText is non-empty.
                        // DBNull.ToString() returns an empty string, so a null error counts as no
                        // error. The same test decides whether the trailing error cell gets text.
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show options</a></td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        // A DBNull lastScanned leaves the cell empty. Otherwise the time is
                        // written in the current user's date format, a space, and a 24-hour
                        // "HH:mm" time, so a scan at five past two in the afternoon ends in
                        // "14:05". The cases from WindowsComputer onward use a try/catch around
                        // the same expression instead of this null test.
                        if (row["lastScanned"] != System.DBNull.Value) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["lastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["lastScanned"]).ToString("HH:mm")));
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The edit link calls the actEditScanTarget action with the row's type and
                        // key. For AdDomain the key is the composite of the hidden cell, with the
                        // domain part URL-encoded only and the NetBIOS part URL- and HTML-encoded.
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(row["Domainname"].ToString()));
                        @__w.Write("|||");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.UrlEncode(row["Netbiosname"].ToString())));
                        @__w.Write("|||");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AsDomainId"]));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        // The delete link has href="#" and carries no key of its own; it is marked
                        // only by the actDelScanTarget class and rel. The values that identify the
                        // target in this row are those in the hidden cells and in the edit and
                        // scan-now links.
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                ");
                        break;
                    // Workgroup rows use the workgroup name itself as the key, in the scan-now
                    // link, the hidden cell and the edit link alike. The schedule column shows the
                    // fixed label "Autoscan", and the options column is empty.
                    case ScanningTargetType.Workgroup:
                        @__w.Write("\r\n                                <td class=\"lock workgroupnow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            // The workgroup name goes into the scan-now query HTML-encoded only;
                            // the edit link further down URL-encodes it instead.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Workgroup"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        // The hidden key cell holds the plain workgroup name, with no composite
                        // parts or separators.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Workgroup"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled workgroupscanningenabled\" name=\"chkEnabled\" ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write("  /></td>\r\n                                <td width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.Workgroup)));
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Workgroup"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Workgroup"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        // Workgroup rows have no schedule or options pages. The Autoscan label
                        // fills the schedule column, and an empty cell keeps the options column
                        // aligned.
                        @__w.Write("</td>\r\n                                <td class=\"lock\">Autoscan</td>\r\n                                <td class=\"lock\"></td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        if (row["lastScanned"] != System.DBNull.Value) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["lastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["lastScanned"]).ToString("HH:mm")));
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(row["Workgroup"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    case ScanningTargetType.IpRange:
                        @__w.Write("\r\n                                <td class=\"lock iprangenow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["IprangeID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        // The hidden key is the start and end addresses joined by a bare '-',
                        // while the visible target text joins them with " - ". Code reading the
                        // key must split on the single dash.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipstart"].ToString()));
                        @__w.Write("-");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipend"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled iprangescanningenabled\" name=\"chkEnabled\" ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write("/></td>\r\n                                <td width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.IpRange)));
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipstart"].ToString()));
                        @__w.Write("-");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipend"].ToString()));
                        @__w.Write("\">");
                        // When the row's color column equals this fixed value, the range text is
                        // wrapped in a span classed rred and followed by an info-balloon icon
                        // whose rel text includes the row's scantime value. The same test opens
                        // and closes the span, so the tags stay balanced; the two tests must be
                        // changed together.
                        if (row["color"].ToString() == "#FF0000") {
                            @__w.Write("<span class=\"backgrcolor rred\" style=\"float:left;\">");
                        }
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipstart"].ToString()));
                        @__w.Write(" - ");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipend"].ToString()));
                        if (row["color"].ToString() == "#FF0000") {
                            @__w.Write("</span><img align=\"absmiddle\" class=\"infoImageBalloon\" style=\"cursor: help;float:right;\" src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/unknown16.png\" width=\"10\" height=\"10\" rel=\"EEstimate scanning time is ");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["scantime"]));
                            @__w.Write("\"/> ");
                        }
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        // The schedule and options links both go to pages for the IPrange type,
                        // passing the URL-encoded server name and the row's IprangeID.
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\" ><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=IPrange&amp;servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("&amp;IprangeID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["IprangeID"].ToString()));
                        @__w.Write("\" class=\"ShowIPSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a></td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowOptions.aspx?type=IPrange&amp;servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("&amp;IprangeID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["IprangeID"].ToString()));
                        @__w.Write("\" class=\"ShowIPOptions showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        // This last-scan span never gains rred, unlike the AdDomain, Workgroup and
                        // later cases. An IP range's error shows only in the trailing error cell.
                        // The value is read as LastScanned and guarded by the same DBNull test.
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show options</a></td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan\">");
                        if (row["LastScanned"] != System.DBNull.Value) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipstart"].ToString()));
                        @__w.Write("-");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Ipend"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                    <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // AssetGroup rows use AssetGroupScanID as the key in the scan-now link, the
                    // hidden cell and the edit link. The schedule and options links also pass
                    // AssetGroupID, the group itself. The target cell links to the report address
                    // built into adUrl before the row was opened.
                    case ScanningTargetType.AssetGroup:
                        @__w.Write("\r\n                                <td class=\"lock assetgroupnow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            // AssetGroupScanID is the same value that appears in the hidden cell
                            // and the edit link, so all three actions on this row name the same
                            // scan entry.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("  \r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled assetgroupscanningenabled\" name=\"chkEnabled\" ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write("/></td>\r\n                                <td width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.AssetGroup)));
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroup"].ToString()));
                        // The link id is "groupLink" plus AssetGroupID, so two rows for the same
                        // group produce the same element id.
                        @__w.Write("\"><a class=\"groupLink\" id=\"groupLink");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"].ToString()));
                        @__w.Write("\" href=\"");
                        // adUrl is HTML-encoded here, so its '&' separators are written as &amp;
                        // in the attribute and turned back into '&' by the browser.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(adUrl));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroup"].ToString()));
                        @__w.Write("</a></td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%; \"><span class=\"lock\" ><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The schedule and options links for the three asset-based types all open
                        // the AssetGroup pages with at=1, differing only in the IDs taken from the
                        // row. AssetType and AssetReport rows therefore reuse type=AssetGroup.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;AssetGroupID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"].ToString()));
                        @__w.Write("\" class=\"ShowAssetGroupSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a></span></td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\" ><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;AssetGroupID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"].ToString()));
                        @__w.Write("\" class=\"ShowAssetGroupOptions showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show options</a></span></td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan\">");
                        if (row["LastScanned"] != System.DBNull.Value) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // AssetType rows follow the AssetGroup key scheme: AssetGroupScanID for
                    // scan-now, the hidden cell and edit, plus AssetGroupID for schedule and
                    // options. Their icon and target link are built from the asset type.
                    case ScanningTargetType.AssetType:
                        @__w.Write("\r\n                                <td class=\"lock assettypenow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("</td>  \r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled assettypescanningenabled\" name=\"chkEnabled\" ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        // The icon file name comes from the row's Icon column, so each asset type
                        // can show its own image. An empty Icon value produces a src ending in
                        // "images/".
                        @__w.Write("/></td>\r\n                                <td class=\"assettypeicon\" width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Icon"].ToString()));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"].ToString()));
                        @__w.Write("\"><a class=\"typeLink\" id=\"typeLink");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetType"].ToString()));
                        @__w.Write("\" href=\"");
                        @__w.Write(General.PathPrefix());
                        // The target link opens a report of all assets of this type. The title is
                        // "All", the type name with spaces turned to '+', and "assets";
                        // @devicetype carries the AssetType value. Example: AssetType 12 named
                        // "Network printer" gives title=All+Network+printer+assets&@devicetype=12.
                        @__w.Write("Report/report.aspx?det=Web50getdevicebytype&title=All+");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"].ToString().Replace(' ', '+')));
                        @__w.Write("+assets&@devicetype=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetType"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetTypename"].ToString()));
                        @__w.Write("</a></td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\" ><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;AssetGroupID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"].ToString()));
                        @__w.Write("\" class=\"ShowAssetGroupSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a></span></td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\" ><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;AssetGroupID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"].ToString()));
                        @__w.Write("\" class=\"ShowAssetGroupOptions showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show options</a></span></td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan\">");
                        if (row["LastScanned"] != System.DBNull.Value) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // AssetReport rows use AssetGroupScanID as their key, like the other
                    // asset-based types. Their target is a saved report, linked by its Report
                    // value and its ReportTitle.
                    case ScanningTargetType.AssetReport:
                        @__w.Write("\r\n                                <td class=\"lock assetreportnow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled assetreportscanningenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write("/></td>\r\n                                <td width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.AssetReport)));
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ReportTitle"].ToString()));
                        @__w.Write("\"><a class=\"reportLink\" id=\"reportLink");
                        // The link id is "reportLink" plus the Report value. The same Report value
                        // becomes det in the href, and the title has its spaces turned to '+'.
                        // Example: Report "oldwindows" titled "Old Windows" gives
                        // report.aspx?det=oldwindows&title=Old+Windows.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Report"].ToString()));
                        @__w.Write("\" href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Report/report.aspx?det=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Report"].ToString()));
                        @__w.Write("&title=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ReportTitle"].ToString().Replace(' ', '+')));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ReportTitle"].ToString()));
                        @__w.Write("</a></td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;AssetGroupID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"].ToString()));
                        @__w.Write("\" class=\"ShowAssetGroupSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a></span></td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowOptions.aspx?type=AssetGroup&amp;at=1&amp;AssetGroupScanID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;AssetGroupID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupID"].ToString()));
                        @__w.Write("\" class=\"ShowAssetGroupOptions showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show options</a></span></td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan\">");
                        if (row["LastScanned"] != System.DBNull.Value) {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["AssetGroupScanID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // WindowsComputer and AdComputerPath share one layout, keyed by ScheduleID in
                    // the scan-now link, the hidden cell and the edit link. The row's Scantype
                    // column, not Targettype, picks the variant: the quick-scan class, the
                    // checkbox class and the icon. The schedule link opens the Adsischedule page,
                    // and the options column is blank.
                    case ScanningTargetType.WindowsComputer:
                    case ScanningTargetType.AdComputerPath:
                        // Scantype is compared as text. A numeric 1 in the column matches after
                        // ToString, while DBNull becomes "" and, like any other value, takes the
                        // adcomputerpath branch.
                        if (row["Scantype"].ToString() == "1") {
                            @__w.Write("\r\n                                    <td class=\"lock windowscomputernow scannowtd\" >\r\n                                    ");
                            if (ConvertBoolean(row["ScanNow"].ToString())) {
                                @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                            } else {
                                @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                                @__w.Write(General.PathPrefix());
                                @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                                @__w.Write("&amp;UniqueInfo=");
                                // Both variants send ScheduleID as the scan-now key together with
                                // the row's own Targettype, so the server action gets the type
                                // that actually distinguishes them.
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                                @__w.Write("&amp;Servername=");
                                @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                                @__w.Write("\" ");
                                @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                                @__w.Write("><img src=\"");
                                @__w.Write(General.PathPrefix());
                                @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                            }
                            @__w.Write("\r\n                                        </td>\r\n                                ");
                        } else {
                            @__w.Write("\r\n                                    <td class=\"lock adcomputerpathnow scannowtd\" >  \r\n                                    ");
                            if (ConvertBoolean(row["ScanNow"].ToString())) {
                                @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                            } else {
                                @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                                @__w.Write(General.PathPrefix());
                                @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                                @__w.Write("&amp;UniqueInfo=");
                                @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                                @__w.Write("&amp;Servername=");
                                @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                                @__w.Write("\" ");
                                @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                                @__w.Write("><img src=\"");
                                @__w.Write(General.PathPrefix());
                                @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                            }
                            @__w.Write("\r\n                                    </td>\r\n                                ");
                        }
                        @__w.Write("\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled ");
                        // The same Scantype test picks the checkbox class,
                        // windowscomputerscanningenabled or adcomputerpathscanningenabled, so
                        // within a row the quick-scan cell, checkbox and icon agree on the
                        // variant.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantype"].ToString() == "1" ? "windowscomputerscanningenabled" : "adcomputerpathscanningenabled"));
                        @__w.Write("\" name=\"chkEnabled\" ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        // Scantype "1" shows cok.png and any other value shows ou.gif. These are
                        // the same files the type filter uses for Windows Computers and Active
                        // Directory Computer Path.
                        if (row["Scantype"].ToString() == "1") {
                            @__w.Write("cok.png");
                        } else {
                            @__w.Write("ou.gif");
                        }
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("-");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString()));
                        @__w.Write("\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write(" (");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString().ToUpperInvariant()));
                        @__w.Write(")</td>\r\n                                <td class=\"lock Description\">");
                        // The target text is Scantarget followed by the upper-cased NetBIOS name
                        // in parentheses, with data-testid joining the two raw values by '-'. The
                        // description follows, HTML-encoded.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The schedule link passes ScheduleID under type=Adsischedule with at=1
                        // and reuses the ShowAssetGroupSchedule class that the asset rows use.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=Adsischedule&amp;at=1&amp;ScheduleID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowAssetGroupSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a></span></td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan");
                        // The rred class marks the last-scan time when ErrorText has text, the
                        // same rule AdDomain and Workgroup rows follow.
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        // The try/catch handles a DBNull LastScanned: the cast throws before
                        // anything is written, so the cell stays empty. Any other exception raised
                        // while building the text, for example by the user lookup or the date
                        // format, is also caught and leaves the cell empty.
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span></td>\r\n                                ");
                        if (row["Scantype"].ToString() == "1") {
                            @__w.Write("\r\n                                    <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/edit.png\" /></a></td>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                    <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/edit.png\" /></a></td>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // AdUserGroupPath rows use ScheduleID as the key everywhere. The quick-scan
                    // cell also gets the userscanning class, the target shows Scantarget with the
                    // NetBIOS name upper-cased, the schedule link opens the userschedule page, and
                    // the options column is blank.
                    case ScanningTargetType.AdUserGroupPath:
                        @__w.Write("\r\n                                <td class=\"lock aduserpathnow scannowtd userscanning\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo \" axis=\"UniqueInfo\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled aduserpathscanningenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.AdUserGroupPath)));
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("-");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write(" (");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString().ToUpperInvariant()));
                        @__w.Write(")</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The schedule link uses type=userschedule and passes the ScheduleID cell
                        // object straight to HtmlEncode, without a ToString call.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=userschedule&amp;at=1&amp;ScheduleID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowAssetGroupSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a></span></td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan");
                        // As in the other ScheduleID-keyed cases, rred on the last-scan span
                        // follows ErrorText, and the time is written inside a try/catch that
                        // leaves the cell empty on DBNull.
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // EventlogComputer and EventlogAdPath share one layout keyed by ScheduleID.
                    // Scantype "1" affects only the checkbox class,
                    // eventlogcomputerscanningenabled versus eventlogadpathscanningenabled. The
                    // quick-scan class and the icon are the same for both types.
                    case ScanningTargetType.EventlogComputer:
                    case ScanningTargetType.EventlogAdPath:
                        @__w.Write("\r\n                                <td class=\"lock eventlogadpathnow scannowtd\" >\r\n                                ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                    <span class=\"lastScan\" >In scanning queue</span>\r\n                                ");
                        } else {
                            @__w.Write("\r\n                                    <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled ");
                        // Only this checkbox class depends on Scantype here; a DBNull or any value
                        // other than "1" selects the eventlogadpath class.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantype"].ToString() == "1" ? "eventlogcomputerscanningenabled" : "eventlogadpathscanningenabled"));
                        @__w.Write("\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        // The icon is always EventlogAdPath's, even on EventlogComputer rows,
                        // matching the event.png image that both eventlog options use in the type
                        // filter.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.EventlogAdPath)));
                        @__w.Write("\" width=\"16\" height=\"16\" /></td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("-");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write(" (");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Netbiosname"].ToString().ToUpperInvariant()));
                        @__w.Write(")</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The schedule link opens the EventlogScan page with at=1 and the row's
                        // ScheduleID.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=EventlogScan&amp;at=1&amp;ScheduleID=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowAssetGroupSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a></span></td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\"><span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span></td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // AwsRegion rows use ScheduleID as their key. The checkbox has only the
                    // generic checkenabled class, the icon file name comes from the row's Icon
                    // column, and the options column is blank.
                    case ScanningTargetType.AwsRegion:
                        @__w.Write("\r\n                                <td class=\"lock scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td class=\"awsicon\" width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        // The Icon cell object is passed straight to HtmlEncode, so it is encoded
                        // from the cell's text form; the image src ends with that encoded file
                        // name.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Icon"]));
                        @__w.Write("\" width=\"16\" height=\"16\"/>\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\">\r\n                                    <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The schedule link opens the awsregion schedule page and passes
                        // ScheduleID as scanningregionid, the region's identifier on that page.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=awsregion&amp;at=1&amp;scanningregionid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowAwsSchedule showdetails\">\r\n                                        <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                    </a>\r\n                                </span></td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // Office365V2 rows use ScheduleID as their key, including the scanningtargetid
                    // of the office365V2 schedule page. The checkbox reflects Enabled through
                    // ConvertChecked as usual, and the options column is blank.
                    case ScanningTargetType.Office365V2:
                        @__w.Write("\r\n                                <td class=\"lock office365v2now scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.Office365V2)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\">\r\n                                    <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The schedule link's scanningtargetid is the same ScheduleID used by the
                        // scan-now and edit links, so all three name one target.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=office365V2&amp;at=1&amp;scanningtargetid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowOffice365V2Schedule showdetails\">\r\n                                        <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                    </a>\r\n                                </span></td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // Office365 rows stay listed and keep their scan-now, schedule, edit and
                    // delete links. Their enabled checkbox is always written disabled with no
                    // checked attribute, whatever the row's Enabled value. Their name, target and
                    // description cells are grayed, and a warning icon carries the deprecation
                    // notice. The scan-now button still depends on Enabled through
                    // ConvertDisabled.
                    case ScanningTargetType.Office365:
                        @__w.Write("\r\n                                <td class=\"lock office65now scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\">                                    \r\n                                    <div class=\"display-flex position-relative\">\r\n                                        <input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\" disabled />\r\n                                        <img alt=\"\" src=\"");
                        @__w.Write(General.PathPrefix());
                        // The warning icon's rel attribute carries the notice text, including
                        // markup tags, as a single attribute value; the infoImageBalloon class
                        // marks it as a balloon icon like the IP-range estimate icon.
                        @__w.Write("images/warning-orange16.png\" width=\"14\" height=\"14\" class=\"deprecationWarningIcon infoImageBalloon\" rel=\"1The Office 365 credential authentication method has changed.\r\n                                        All Office 365 scanning targets <strong>will no longer be available from July 2021</strong>. We highly recommend that you create new <strong>");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode("Microsoft 365"));
                        @__w.Write("</strong> scanning targets using the <strong>Microsoft Cloud Service</strong> credentials instead.\"/>\r\n                                    </div>\r\n                                </td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.Office365)));
                        // The gray class on the name, target and description cells uses the .gray
                        // rule from the style block. The schedule, last-scan and action cells keep
                        // their normal color.
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock gray\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets gray\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description gray\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\">\r\n                                    <a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=office365&amp;at=1&amp;scanningtargetid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowOffice365Schedule showdetails\">\r\n                                        <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                    </a>\r\n                                </span></td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // Azure rows use ScheduleID as the key for scan-now, the hidden cell and the
                    // edit link, while the schedule and options links pass the row's TargetId. The
                    // target text reads the ScanTarget column.
                    case ScanningTargetType.Azure:
                        @__w.Write("\r\n                                <td class=\"lock azurenow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.Azure)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        // ScanTarget, spelled with a capital T, reaches the Scantarget column
                        // through DataRow's case-insensitive name lookup when no column with the
                        // exact spelling exists.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\">\r\n                                    <span class=\"lock\">\r\n                                        <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The schedule link opens the azure schedule page with at=1 and TargetId,
                        // not ScheduleID, as targetId.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=azure&amp;at=1&amp;targetId=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"]));
                        @__w.Write("\" class=\"ShowAzureSchedule showdetails\">\r\n                                            <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                        </a>\r\n                                    </span>\r\n                                </td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The options link opens the azure options page with the row's TargetId
                        // cell written directly into the query, and it sends no server name.
                        @__w.Write("Scanning/ScanningMethods/ShowOptions.aspx?type=azure&amp;targetId=");
                        @__w.Write(row["TargetId"]);
                        @__w.Write("\" class=\"ShowIPOptions showdetails\"><img width=\"9\" height=\"9\" src=\"../../images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show options</a></td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // AzureAd rows use ScheduleID as the key everywhere, including the
                    // scanningtargetid of the schedule link, and the options cell is empty. They
                    // are rendered whether or not the type filter offers the Entra ID option.
                    case ScanningTargetType.AzureAd:
                        @__w.Write("\r\n                                <td class=\"lock azureadnow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                        <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.AzureAd)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\">\r\n                                    <span class=\"lock\">\r\n                                        <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The azureAd schedule page gets the ScheduleID through scanningtargetid,
                        // the same parameter name the Office365 and IntuneV2 schedule links use.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=azureAd&amp;at=1&amp;scanningtargetid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowAzureAdSchedule showdetails\">\r\n                                            <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        // The options cell is written empty but keeps the full-height style of the
                        // cells around it, so the row stays aligned under the Options header.
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                        </a>\r\n                                    </span>\r\n                                </td>\r\n                                <td class=\"lock\" style=\"height:100%;\"></td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // Intune rows are treated like Office365 rows: the checkbox is disabled and
                    // unchecked, a warning icon is shown, the cells are grayed, and " v1" is
                    // appended to the scan-type name. Their hidden cell, schedule link and edit
                    // link carry TargetId, while the scan-now link sends ScheduleID.
                    case ScanningTargetType.Intune:
                        @__w.Write("\r\n                                <td class=\"lock intunenow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        // The hidden key is TargetId, while the scan-now link in the same row uses
                        // ScheduleID, so code reading the hidden cell gets a different value than
                        // the quick-scan request sends.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\">\r\n                                    <div class=\"display-flex position-relative\">\r\n                                        <input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  disabled />\r\n                                        <img alt=\"\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/warning-orange16.png\" width=\"14\" height=\"14\" class=\"deprecationWarningIcon infoImageBalloon\" rel=\"1The Intune credential authentication method has changed.\r\n                                        All Intune scanning targets <strong>will no longer be available from July 2021</strong>. We highly recommend that you create new <strong>Intune</strong> scanning targets using the <strong>Microsoft Cloud Service</strong> credentials instead.\"/>\r\n                                    </div>\r\n                                </td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.Intune)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock gray\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        // The " v1" suffix is added after the encoded stnm text, so an Intune row
                        // named "Intune" shows "Intune v1", setting it apart from IntuneV2 rows,
                        // which show stnm unchanged.
                        @__w.Write(" v1</td>\r\n                                <td class=\"lock Targets gray\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description gray\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\">\r\n                                    <span class=\"lock\">\r\n                                        <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The Intune schedule link passes TargetId as targetId, matching the key
                        // in the hidden cell and the edit link.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=intune&amp;at=1&amp;targetId=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"]));
                        @__w.Write("\" class=\"ShowIntuneSchedule showdetails\">\r\n                                            <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                        </a>\r\n                                    </span>\r\n                                </td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // IntuneV2 rows use ScheduleID as their key everywhere. It is passed as
                    // scanningtargetid to the schedule page and, together with the URL-encoded
                    // server name, as targetId to the options page.
                    case ScanningTargetType.IntuneV2:
                        @__w.Write("\r\n                                <td class=\"lock intunev2now scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.IntuneV2)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Scantarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\">\r\n                                    <a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=intunev2&amp;at=1&amp;scanningtargetid=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"]));
                        @__w.Write("\" class=\"ShowIntuneV2Schedule showdetails\">\r\n                                        <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                    </a>\r\n                                </span></td>\r\n                                <td class=\"lock\" style=\"height:100%;\"><span class=\"lock\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The options link reuses the ShowAssetGroupOptions class. Its targetId is
                        // the ScheduleID cell written directly into the query.
                        @__w.Write("Scanning/ScanningMethods/ShowOptions.aspx?type=intunev2&amp;servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("&amp;targetId=");
                        @__w.Write(row["ScheduleID"]);
                        @__w.Write("\" class=\"ShowAssetGroupOptions showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show options</a></span></td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // ChromeOS rows put TargetId in the hidden cell, the schedule link and the
                    // edit link, while the scan-now link sends ScheduleID. The options column is
                    // blank.
                    case ScanningTargetType.ChromeOS:
                        @__w.Write("\r\n                                <td class=\"lock scannowtd chromeosnow\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        // The hidden key for ChromeOS is TargetId, the same value used by the edit
                        // and schedule links further along the row.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.ChromeOS)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\">\r\n                                    <span class=\"lock\">\r\n                                        <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The chromeos schedule page receives the TargetId cell under targetId
                        // with at=1.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=chromeos&amp;at=1&amp;targetId=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"]));
                        @__w.Write("\" class=\"ShowChromeOsSchedule showdetails\">\r\n                                            <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                        </a>\r\n                                    </span>\r\n                                </td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // VMwareWorkspaceOneUEM rows follow the ChromeOS key pattern: TargetId for the
                    // hidden cell, schedule link and edit link, and ScheduleID for scan-now. The
                    // options column is blank.
                    case ScanningTargetType.VMwareWorkspaceOneUEM:
                        @__w.Write("\r\n                                <td class=\"lock scannowtd vmwareworkspaceoneuemnow\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                            @__w.Write("&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        // The hidden key for this type is TargetId, matching the edit link's
                        // UniqueInfo.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.VMwareWorkspaceOneUEM)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\">\r\n                                    <span class=\"lock\">\r\n                                        <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The vmwareworkspaceoneuem schedule page receives the TargetId under
                        // targetId, with its own ShowVMwareWorkspaceOneUEMSchedule class on the
                        // link.
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=vmwareworkspaceoneuem&amp;at=1&amp;targetId=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"]));
                        @__w.Write("\" class=\"ShowVMwareWorkspaceOneUEMSchedule showdetails\">\r\n                                            <img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule\r\n                                        </a>\r\n                                    </span>\r\n                                </td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Targettype"]));
                        @__w.Write("&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["TargetId"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                    // Sccm rows write a fixed type number into the scan-now and edit queries
                    // instead of the row's Targettype. Everything else is keyed by the schedule
                    // id, read under both the ScheduleID and ScheduleId spellings.
                    case ScanningTargetType.Sccm:
                        @__w.Write("\r\n                                <td class=\"lock sccmnow scannowtd\" >\r\n                                    ");
                        if (ConvertBoolean(row["ScanNow"].ToString())) {
                            @__w.Write("\r\n                                        <span class=\"lastScan\" >In scanning queue</span>\r\n                                    ");
                        } else {
                            @__w.Write("\r\n                                            <a class=\"btn scannow scanbtn\" href=\"");
                            @__w.Write(General.PathPrefix());
                            // The type value here is part of the literal string, so changing the
                            // enum value for this target type would not change these links.
                            @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=scantargetnow&amp;type=18&amp;UniqueInfo=");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                            @__w.Write("&amp;Servername=");
                            @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                            @__w.Write("\" ");
                            @__w.Write(ConvertDisabled(row["Enabled"].ToString()));
                            @__w.Write("><img src=\"");
                            @__w.Write(General.PathPrefix());
                            @__w.Write("images/scannow.png\" width=\"10\" height=\"10\" />Scan now</a>\r\n                                    ");
                        }
                        @__w.Write("\r\n                                </td>\r\n                                <td class=\"dummy\" axis=\"ScanServer\" >");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Scanserver));
                        @__w.Write("</td>\r\n                                <td class=\"dummy uniInfo\" axis=\"UniqueInfo\">");
                        // ScheduleId with a lower-case d is resolved by DataRow's case-insensitive
                        // column lookup, so it reads the same value as the ScheduleID used in the
                        // scan-now and edit links.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleId"].ToString()));
                        @__w.Write("</td>\r\n                                <td style=\"text-align: center\"><input title=\"Enabled\" type=\"checkbox\" class=\"checkenabled\" name=\"chkEnabled\"  ");
                        @__w.Write(ConvertChecked(row["Enabled"].ToString()));
                        @__w.Write(" /></td>\r\n                                <td width=\"16\">\r\n                                    <img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(ScanningTargetTypeMethods.GetIcon(ScanningTargetType.Sccm)));
                        @__w.Write("\" width=\"16\" height=\"16\" />\r\n                                </td>\r\n                                <td class=\"lock\" axis=\"TargetName\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["stnm"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Targets\" data-testid=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScanTarget"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock Description\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["Description"].ToString()));
                        @__w.Write("</td>\r\n                                <td class=\"lock\" style=\"height:100%;\">\r\n                                    <span class=\"lock\">\r\n                                        <a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Scanning/ScanningMethods/ShowSchedule.aspx?type=sccm&amp;at=1&amp;targetId=");
                        // The sccm schedule page receives the ScheduleId cell as targetId with
                        // at=1.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleId"]));
                        @__w.Write("\" class=\"ShowSccmSchedule showdetails\"><img width=\"9\" height=\"9\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/expand.gif\" style=\"padding-top:1px\"/>&nbsp;Show schedule</a>\r\n                                    </span>\r\n                                </td>\r\n                                <td class=\"lock\">&nbsp;</td>\r\n                                <td class=\"lock lastscanned\">\r\n                                    <span class=\"lastScan");
                        if (row["ErrorText"].ToString() != "") {
                            @__w.Write(" rred");
                        }
                        @__w.Write("\">");
                        try {
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)row["LastScanned"]).ToString(LS.User.Current().DateFormat) + " " + ((DateTime)row["LastScanned"]).ToString("HH:mm")));
                        } catch {
                        }
                        @__w.Write("</span>\r\n                                </td>\r\n                                <td style=\"text-align: center;\" class=\"editlinkrenew\"><a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The edit link uses the same fixed type number as the scan-now link and
                        // ScheduleID as UniqueInfo, with the server name URL-encoded.
                        @__w.Write("Scanning/ScanningMethods/ScanningServerActions.aspx?action=actEditScanTarget&amp;type=18&UniqueInfo=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ScheduleID"].ToString()));
                        @__w.Write("&amp;Servername=");
                        @__w.Write(System.Web.HttpUtility.UrlEncode(ViewModel.Scanserver));
                        @__w.Write("\" class=\"actEditScanTarget\" class=\"table-action-editlink AddForm\" data-testid=\"button-edit-scan-target\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/edit.png\" /></a></td>\r\n                                <td style=\"text-align: center;\"><a class=\"actDelScanTarget\" href=\"#\" rel=\"actDelScanTarget\" data-testid=\"button-delete-scanning-target\" class=\"table-action-deletelink\"><img src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/delete16.png\" /></a></td>\r\n                            ");
                        break;
                }
                // The error cell closes every row, including rows whose type matched no case. It
                // is always classed rred. When ErrorText is non-empty it holds the HTML-encoded
                // text plus a trailing space; otherwise it is empty, so each row ends with one
                // cell under the Error header.
                @__w.Write("\r\n                    <td class=\"lock errortext rred\" style=\"padding: 0;\">");
                if (row["ErrorText"].ToString() != "") {
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(row["ErrorText"].ToString()));
                    @__w.Write(" ");
                }
                @__w.Write("</td>\r\n                </tr>\r\n        ");
            }
            // Closes the body and the table. No pager markup is written in this fragment; the
            // script at the top only toggles elements carrying the pager classes.
            @__w.Write("\r\n    </tbody>\r\n</table>\n");
        }
        
        /// <summary>
        /// Runs base initialization, then builds the control tree, attaches the static file
        /// dependencies, and finally calls ValidateInput.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Each request's page instance receives the dependency object stored statically by the
            // first constructor, so the dependencies are attached per request but built only on
            // first construction.
            this.AddWrappedFileDependencies(global::ASP.scanning_scanningmethods_scanningtargets_aspx.__fileDependencies);
            // ValidateInput makes the request's Form, QueryString and Cookies collections check
            // their values when they are read, throwing HttpRequestValidationException for input
            // that looks like markup. It does not validate anything on its own at this point.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed number for this page type; the value is used as it stands.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1460409178;
        }
        
        /// <summary>
        /// Passes the request to the base page's ProcessRequest, which runs the page lifecycle,
        /// including FrameworkInitialize and, at render time, the delegate that writes the grid.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
