/*
 * Renders the asset detail page inside its master page and fills two content areas: one with
 * versioned script and style includes plus the page script, the other with the asset summary
 * markup. Both render methods read the master page's view model, mainly the first row of its asset
 * table, and branch on that row's type and column values. The summary markup leaves empty rows and
 * divs whose ids the page script fills after load, with one ajax request per panel. The script
 * counts finished or skipped panels against a total to decide when to remove the loading
 * indicator, so the server-side branches in both methods must stay in step. Edit-only features are
 * emitted only for users with the edit permission, and assets with type code 66 get a
 * picture-and-map view instead of the summary tables.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using LS.Extensions;
    
    
    /// <summary>
    /// asset_aspx
    /// </summary>
    public class asset_aspx : global::asset, System.Web.IHttpHandler {
        
        #pragma warning disable 0414
        
        /// <summary>
        /// Static flag shared by every instance of the page. The first constructor call sets it
        /// after building the dependency list, and later constructors test it to skip that work.
        /// Nothing in this class ever sets it back to false, so the list is built at most once per
        /// loaded copy of the type, apart from concurrent first constructions.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list built in the constructor. FrameworkInitialize hands
        /// this object to AddWrappedFileDependencies on every instance, so it has to be assigned
        /// before the first FrameworkInitialize runs. Construction always comes before
        /// initialization, so the constructor's first run guarantees that order.
        /// </summary>
        private static object @__fileDependencies;
        
        #pragma warning restore 0414
        
        /// <summary>
        /// Sets the page's app-relative path on every instance. On the first construction only, it
        /// turns the six page, master-page and code-behind paths into the shared dependency object.
        /// Later instances skip that block and reuse the static value, so the per-request cost of
        /// building the array and calling the framework wrapper is paid once.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_aspx() {
            string[] dependencies;
            // Set per instance, before FrameworkInitialize runs. The page framework needs this
            // path to resolve relative references such as the master page file "~/asset.master"
            // and the "~/" paths written by the render methods.
            this.AppRelativeVirtualPath = "~/asset.aspx";
            if ((global::ASP.asset_aspx.@__initialized == false)) {
                // The six entries are this page, both master pages with their code-behind files,
                // and the page's own code-behind. Registering them as dependencies ties the built
                // page to those files, so editing any of them causes a rebuild. A new master page
                // or include used by the markup would need its path added here, with the array
                // length changed to match.
                dependencies = new string[6];
                dependencies[0] = "~/asset.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/asset.aspx.cs";
                // GetWrappedFileDependencies packages the virtual paths into the form that
                // AddWrappedFileDependencies accepts. The packaged result is kept statically and
                // attached to each instance in FrameworkInitialize, which is why it is computed
                // once rather than per request.
                global::ASP.asset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Set last, after the dependency object has been stored, so a constructor that
                // sees true finds the field already assigned in ordinary sequential execution.
                global::ASP.asset_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the "assethead" content area. It adds no child controls. Instead it hands the
        /// container a render delegate, so everything in that area comes from __RenderContent1 at
        /// render time, after the master page and view model have been prepared.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            #line 1 "~/asset.aspx"
            
            #line default
            #line hidden
            // With a render delegate the container writes no children of its own. Its output is
            // whatever __RenderContent1 writes to the response writer when the container renders,
            // and the method reads Master, the request and the feature toggles on each call.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        /// <summary>
        /// Writes the head content: four versioned includes, a style rule, and the page script that
        /// lazily loads the summary panels and handles map, port and storage interactions. The
        /// server-side ifs below decide which panel loads appear in the script. Each branch either
        /// loads a panel or removes its placeholder and counts it as done. This keeps the script's
        /// call count equal to summaryLoads and its element ids matched to the markup written by
        /// __RenderContent2.
        /// </summary>
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Static markup goes out as literal strings between the server-computed pieces.
            // Opening and closing quotes and tags are split across neighbouring Write calls, so
            // moving or removing one call breaks the surrounding tag.
            @__w.Write("\r\n    <script src=\"");
            
            #line 7 "~/asset.aspx"
                   // PathPrefix is prepended to every script, style, image and panel URL in this
                   // method, so the links resolve from the application root whatever the request
                   // path. It is written without encoding.
                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/jquery.smooth-scroll.min.js?");
            
            #line 7 "~/asset.aspx"
                                                                     // The HTML-encoded web version becomes the query
                                                                     // string of each include. When the version changes
                                                                     // the URL changes, and browsers fetch the new file
                                                                     // instead of reusing a cached copy. The same pattern
                                                                     // repeats for the other three includes below.
                                                                     @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            
            #line 8 "~/asset.aspx"
                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/lightbox.js?");
            
            #line 8 "~/asset.aspx"
                                                    @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\"  type=\"text/javascript\"></script>\r\n    <link href=\"");
            
            #line 9 "~/asset.aspx"
           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("css/lightbox.css?");
            
            #line 9 "~/asset.aspx"
                                                @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            @__w.Write("\" rel=\"stylesheet\" />\r\n    <script src=\"");
            
            #line 10 "~/asset.aspx"
                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("js/sorttable.js?");
            
            #line 10 "~/asset.aspx"
                                                   @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            
            #line default
            #line hidden
            // The style rule fixes the first column of the summary rows inside generalAssetData at
            // 120px. The script then declares the page-level state used further down:
            // mapscrolling, keypressed and locationfill as flags, and summaryLoads with
            // summaryLoaded as the panel counters.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <style type=\"text/css\">\r\n        #generalAssetData .assets" +
                    "ummaryrow > td:first-child {\r\n            width: 120px;\r\n        }\r\n    </style" +
                    ">\r\n    <script type=\"text/javascript\">\r\n        var mapscrolling = false;\r\n     " +
                    "   var keypressed = false;\r\n        var locationfill = false;\r\n        var summar" +
                    "yLoads = ");
            
            #line 32 "~/asset.aspx"
                                 // summaryLoads has to equal the number of hideSummaryDataLoading
                                 // calls the emitted script can make. Counting through
                                 // LazyLoading, each simpleLoadIn call ends in exactly one call,
                                 // and each branch that skips a panel makes one direct call
                                 // instead. That gives 29 slots. The medical-protocols toggle adds
                                 // one more panel load, making 30. Adding or removing a panel
                                 // means changing both numbers here together.
                                 @__w.Write(Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled ? 30 : 29);
            
            #line default
            #line hidden
            // The ready handler makes userRelationsTable sortable and ignores any error. It copies
            // the widths of the first five cells of that table's second row onto
            // relationsNewHeader, both now and on every resize, adds an inset-shadow span to
            // mapparent, triggers one resize, then calls LazyLoading. LazyLoading turns off ajax
            // caching and issues one simpleLoadIn per panel. The indirect-scan callback inserts
            // the returned rows before AssetSummaryLocationHeader. The OT and IT callbacks move
            // the body rows of their temp tables after their anchor rows, then delete the temp
            // tables and anchors.
            @__w.Write(";\r\n        var summaryLoaded = 0;\r\n        function showerrors()\r\n        {\r\n\t   " +
                    "     $(\'#errorbox\').css(\"visibility\", \"visible\");\r\n\t        $(\'#errorbox\').cs" +
                    "s(\"height\", \"auto\");\r\n        }\r\n     \r\n         $(document).ready(function (" +
                    ") {\r\n\r\n            try { sorttable.makeSortable($(\"#userRelationsTable\")[0]); }" +
                    " catch(e) {}\r\n\r\n            for(var i = 1; i < 6; i++) {\r\n                $(\'#re" +
                    "lationsNewHeader td:nth-child(\' + i + \')\').css(\'width\', $(\'#userRelationsTable tr" +
                    ":nth-child(2) td:nth-child(\' + i + \')\').width() + \'px\');\r\n            }\r\n       " +
                    "  \r\n            $(window).resize(function() {\r\n                for(var i = 1; i" +
                    " < 6; i++) {\r\n                    $(\'#relationsNewHeader td:nth-child(\' + i + \')\'" +
                    ").css(\'width\', $(\'#userRelationsTable tr:nth-child(2) td:nth-child(\' + i + \')\').wi" +
                    "dth() + \'px\');\r\n                }\r\n            });\r\n         \r\n            $" +
                    "(\'#mapparent\').append(\'<span id=\"mapshadow\" style=\"position: absolute; top: 0px; " +
                    "left: 0px; box-shadow: inset 0px 0px 3px 1px #555555; pointer-events: none;\"></span" +
                    ">\');\r\n\r\n            $(window).trigger(\'resize\');\r\n\r\n            LazyLoading(" +
                    ");\r\n        });\r\n\r\n        function LazyLoading() {\r\n            $.ajaxSetup((" +
                    "{ cache: false }));\r\n\r\n            simpleLoadIn(\'keyboardLayouts\', \'Asset/Summar" +
                    "y/KeyboardLayouts.aspx\', true);\r\n            simpleLoadIn(\'adGroupsSummary\', \'Asse" +
                    "t/Summary/AdGroups.aspx\', true);\r\n            simpleLoadIn(\'indirectScansData\', \'" +
                    "Asset/Summary/IndirectScans.aspx\', false, \'\', function () {\r\n                if" +
                    " ($(\'#indirectScansData td\').length >= 0) {\r\n                    $(\'#AssetSummaryLo" +
                    "cationHeader\').before($(\'#indirectScansData\').html());\r\n                }\r\n      " +
                    "          $(\'#indirectScansData\').remove();\r\n            });\r\n\r\n            sim" +
                    "pleLoadIn(\'diskspaceTr\', \'Asset/Summary/Diskspace.aspx\', true);\r\n            simpl" +
                    "eLoadIn(\'groupAndPicturSummary\', \'Asset/Summary/GroupAndPicture.aspx\', false);\r\n  " +
                    "          simpleLoadIn(\'activeDirectorySummary\', \'Asset/Summary/ActiveDirectory.aspx" +
                    "\', true);\r\n            simpleLoadIn(\'otSummary\', \'Asset/Summary/Ot.aspx\', false, \'\'" +
                    ", function () {\r\n                $(\'#otScanInfoTr\').after($(\'#otScanInfoTemp tbody\'" +
                    ").html());\r\n                $(\'#otScanInfoTemp\').remove();\r\n                if ($" +
                    "(\'#otSummary td\').length === 0) $(\'#otSummary\').remove();\r\n                $(\'#otSc" +
                    "anInfoTr\').remove();\r\n            });\r\n            ");
            
            #line 82 "~/asset.aspx"
            // Emitted only when the medical-protocols toggle is on. The same toggle guards the
            // iomtSummary div and the iomtScanInfoTr row in __RenderContent2, and adds one to
            // summaryLoads. All three therefore stay in step: the load has an element to fill, and
            // its completion is counted in the total.
            if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled) {
            
            #line default
            #line hidden
            // Follows the OT and IT pattern. The body rows of the loaded temp table are inserted
            // after iomtScanInfoTr, then the temp table and the anchor row are removed. The panel
            // div itself is removed when the response held no table cells.
            @__w.Write("\r\n            simpleLoadIn(\'iomtSummary\', \'Asset/Summary/Iomt.aspx\', false, \'\', fun" +
                        "ction () {\r\n                $(\'#iomtScanInfoTr\').after($(\'#iomtScanInfoTemp tb" +
                        "ody\').html());\r\n                $(\'#iomtScanInfoTemp\').remove();\r\n          " +
                        "      if ($(\'#iomtSummary td\').length === 0) $(\'#iomtSummary\').remove();\r\n     " +
                        "           $(\'#iomtScanInfoTr\').remove();\r\n            });\r\n            ");
            
            #line 88 "~/asset.aspx"
 } 
            
            #line default
            #line hidden
            // The IT panel loads for every asset, whatever the toggles. Its anchor row
            // itScanInfoTr is always written in the scan summary section, so the callback always
            // finds a place to insert rows.
            @__w.Write("\r\n            simpleLoadIn(\'itSummary\', \'Asset/Summary/It.aspx\', false, \'\', functio" +
                    "n () {\r\n                $(\'#itScanInfoTr\').after($(\'#itScanInfoTemp tbody\').html" +
                    "());\r\n                $(\'#itScanInfoTemp\').remove();\r\n                if ($(\'#itSu" +
                    "mmary td\').length === 0) $(\'#itSummary\').remove();\r\n                $(\'#itScanInfoTr" +
                    "\').remove();\r\n            });\r\n\r\n            ");
            
            #line 95 "~/asset.aspx"
             // The antivirus and event-log panels share one test: the Assettype column read as the
             // string "-1", and a non-empty OS column. The dashboard panel further down adds a
             // third flag. Both branches account for one summaryLoads slot, through either the
             // load's completion or the direct hideSummaryDataLoading call.
             if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"].ToString() == "-1" && !string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString())) { 
            
            #line default
            #line hidden
            // The antivirus load passes deleteIfEmpty false, so an empty response leaves the
            // antivirusesTr row in the table. It is not removed the way the skip branch removes
            // it.
            @__w.Write("\r\n                simpleLoadIn(\'antivirusesTr\', \'Asset/Summary/Antiviruses.aspx\', fal" +
                    "se)\r\n            ");
            
            #line 97 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            // A skipped panel still counts. Removing the row keeps an empty tr out of the general
            // data table, and the direct call advances summaryLoaded by one, just as a finished
            // load would.
            @__w.Write("\r\n                $(\'#antivirusesTr\').remove();\r\n                hideSummaryData" +
                    "Loading();\r\n            ");
            
            #line 100 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 100 "~/asset.aspx"
             // Casts the assettype column straight to int, so it has to hold an integer here. Type
             // code 16 loads the printer panel. Every other type counts its slot at once. This
             // comparison is numeric, unlike the string "-1" tests above, which work on the text
             // form of the same column.
             if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 16) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'printerSummary\', \'Asset/Summary/Printer.aspx\', true" +
                    ");\r\n            ");
            
            #line 102 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            // Only the counter is advanced here. No printerSummary element is removed, so that div
            // stays in the markup, empty.
            @__w.Write("\r\n                hideSummaryDataLoading();\r\n            ");
            
            #line 104 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 104 "~/asset.aspx"
             // Type code 208 loads the extended display panel into the extendedDisplayDataTd cell.
             // Its callback moves the temp table's rows after extendedDisplayDataTr, removes the
             // temp table, and removes the cell when no td arrived. Other types only count the
             // slot and leave the cell empty.
             if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 208) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'extendedDisplayDataTd\', \'Asset/Summary/ExtendedDisp" +
                    "lay.aspx\', false, \'\', function () {\r\n                    $(\'#extendedDisplayDataTr" +
                    "\').after($(\'#extendedDisplayTemp tbody\').html());\r\n                    $(\'#extend" +
                    "edDisplayTemp\').remove();\r\n                    if ($(\'#extendedDisplayDataTd td\').l" +
                    "ength === 0) $(\'#extendedDisplayDataTd\').remove();\r\n                    $(\'#extended" +
                    "DisplayDataTr\').remove();\r\n                });\r\n            ");
            
            #line 109 "~/asset.aspx"
            } else
            { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                hideSummaryDataLoading();\r\n            ");
            
            #line 111 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            // These three loads run for every asset. The first two callbacks remove their data
            // container when no cells arrived. Otherwise they copy the temp element's markup into
            // the matching summary div in the left column, then remove the temp element. The
            // interfaces load uses deleteIfEmpty true and has no callback.
            @__w.Write(@"

            simpleLoadIn('vmwareSummaryData', 'Asset/Summary/VmwareSummaryData.aspx', false, '', function () {
                if ($('#vmwareSummaryData td').length === 0) $('#vmwareSummaryData').remove();
                else {
                    $('#vmwareSummary').html($('#vmwareSummaryTemp').html());
                    $('#vmwareSummaryTemp').remove();
                }
            });

            simpleLoadIn('citrixSummaryData', 'Asset/Summary/CitrixSummaryData.aspx', false, '', function () {
                if ($('#citrixSummaryData td').length === 0) $('#citrixSummaryData').remove();
                else {
                    $('#citrixSummary').html($('#citrixSummaryTemp').html());
                    $('#citrixSummaryTemp').remove();
                }
            });

            simpleLoadIn('interfacesData', 'Asset/Summary/Interfaces.aspx', true);

            ");
            
            #line 133 "~/asset.aspx"
             // Type code 84: when cells arrived, the callback moves the device status row so that
             // it sits directly after AssetStateSummaryRow, the Id given to the State row in the
             // lifecycle table. Renaming either id stops the move without any error. Other types
             // remove the panel and count the slot.
             if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 84) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'chromeosSummary\', \'Asset/Summary/ChromeOsSummaryData." +
                    "aspx\', false, \'\', function () {\r\n                    if ($(\'#chromeosSummary td\').l" +
                    "ength === 0) $(\'#chromeosSummary\').remove();\r\n                    else {\r\n         " +
                    "               $(\'#AssetStateSummaryRow\').after($(\'#ChromeOsDeviceStatusSummaryRow" +
                    "\'));\r\n                    }\r\n                });\r\n            ");
            
            #line 140 "~/asset.aspx"
            } else
            { 
            
            #line default
            #line hidden
            // Both the removal and the counter call are needed. The div would otherwise stay empty
            // in the left column, and the missing count would keep the spinner up.
            @__w.Write("\r\n                $(\'#chromeosSummary\').remove();\r\n                hideSummaryData" +
                    "Loading();\r\n            ");
            
            #line 143 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            // Five unconditional loads. The last one passes "&passed=" followed by 1 or 0 as its
            // params string, and simpleLoadIn appends params after the AssetID and type
            // parameters. The scan-issues panel is fetched from Asset/ScanIssues.aspx, outside the
            // Summary folder, unlike its neighbours.
            @__w.Write("\r\n\r\n            simpleLoadIn(\'hypervGuestsData\', \'Asset/Summary/HyperVguests.aspx\'" +
                    ", true);\r\n            simpleLoadIn(\'assetRelationsSummary\', \'Asset/Summary/ShowRe" +
                    "lations.aspx\', false);\r\n            simpleLoadIn(\'warrantySummaryData\', \'Asset/Sum" +
                    "mary/WarrantySummaryData.aspx\', true);\r\n            simpleLoadIn(\'scanIssuesSummar" +
                    "y\', \'Asset/ScanIssues.aspx\', false);\r\n            simpleLoadIn(\'sshVolumesData\', " +
                    "\'Asset/Summary/SshVolumes.aspx\', true, \'&passed=");
            
            #line 152 "~/asset.aspx"
                                                                                                                                                            // CanGetSshVolumes picks the flag. For example, when
                                                                                                                                                            // it is true the request ends in "&type=…&passed=1".
                                                                                                                                                            @__w.Write(HttpUtility.HtmlEncode((object)(CanGetSshVolumes ? 1 : 0)));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n\r\n            ");
            
            #line 154 "~/asset.aspx"
             // Only type code 13 loads the partitions panel. Any other type removes
             // macPartitionsData and counts the slot.
             if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 13) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'macPartitionsData\', \'Asset/Summary/MacPartitions.as" +
                    "px\', true);\r\n            ");
            
            #line 156 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            // macPartitionsData is one of the divs written after the summary tables, so removing
            // it here drops it from that list below the tables.
            @__w.Write("\r\n                $(\'#macPartitionsData\').remove();\r\n                hideSummar" +
                    "yDataLoading();\r\n            ");
            
            #line 159 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 159 "~/asset.aspx"
             // IndirectDataUrl decides whether a type-specific panel loads. Both it and
             // ParamsForIndirectDataUrl are written into single-quoted script strings as they are,
             // with no encoding step here, so a quote inside either value would end the string.
             if (!string.IsNullOrEmpty(IndirectDataUrl)) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'typeSpecificSummaryData\', \'");
            
            #line 161 "~/asset.aspx"
                                                                 @__w.Write(IndirectDataUrl);
            
            #line default
            #line hidden
            @__w.Write("\', true, \'");
            
            #line 161 "~/asset.aspx"
                                                                                      // The params string is appended after the AssetID
                                                                                      // and type parameters, so it must begin with "&" to
                                                                                      // form a separate query parameter, as the other
                                                                                      // callers' params do.
                                                                                      @__w.Write(ParamsForIndirectDataUrl);
            
            #line default
            #line hidden
            @__w.Write("\');\r\n            ");
            
            #line 162 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            // Without an indirect URL, the typeSpecificSummaryData div is removed and the slot
            // counted.
            @__w.Write("\r\n                $(\'#typeSpecificSummaryData\').remove();\r\n                hide" +
                    "SummaryDataLoading();\r\n            ");
            
            #line 165 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 165 "~/asset.aspx"
             // Same rule as the antivirus test, written with != "" instead of IsNullOrEmpty.
             // ToString on DBNull gives an empty string, so a null OS fails both forms alike.
             if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"].ToString() == "-1" && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString() != "") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'EventlogData\', \'Asset/Summary/EventlogEntries.aspx\'" +
                    ", false);\r\n            ");
            
            #line 167 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            // When skipped, the EventlogData div is removed and one slot counted.
            @__w.Write("\r\n                $(\'#EventlogData\').remove();\r\n                hideSummaryDataLoa" +
                    "ding();\r\n            ");
            
            #line 170 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 170 "~/asset.aspx"
             // Needs both the sync-OT toggle and type code 296. The module id is read and
             // HTML-encoded only when the condition holds, so the OtModuleId column is touched
             // only for those assets.
             if (Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled && (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 296) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'otSummaryData\', \'Asset/Ot/BusConfigs.aspx\', true, \'&" +
                    "moduleId=");
            
            #line 172 "~/asset.aspx"
                                                                                                                 @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OtModuleId"]));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n            ");
            
            #line 173 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            // Without the toggle or the type, the otSummaryData div is removed and the slot
            // counted. This is a different element from the otSummary div that the unconditional
            // OT load fills.
            @__w.Write("\r\n                $(\'#otSummaryData\').remove();\r\n                hideSummaryDataLoadin" +
                    "g();\r\n            ");
            
            #line 176 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 176 "~/asset.aspx"
             // Adds the AssetDashboard flag to the "-1" and non-empty OS test used by the
             // antivirus and event-log panels. All three conditions must hold for the compliance
             // panel to load.
             if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"].ToString() == "-1" && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString() != "" && AssetDashboard) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'dashboardComplianceData\', \'Asset/Summary/AssetInDash" +
                    "board.aspx\', true);\r\n            ");
            
            #line 178 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                $(\'#dashboardComplianceData\').remove();\r\n                hideS" +
                    "ummaryDataLoading();\r\n            ");
            
            #line 181 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            
            #line 181 "~/asset.aspx"
             // Any of type codes 76, 77 or 78 loads this panel. With no cells, its callback
             // removes both awsSummary and awsLocationData. With cells, it moves the location rows
             // after awsLocationDataTr and drops the temp table and the anchor row. The skip
             // branch removes the same two elements, so neither is left empty in either case.
             if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 77 || (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 78 || (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] == 76) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                simpleLoadIn(\'awsSummary\', \'Asset/Summary/Aws.aspx\', false, \'\', " +
                    "function () {\r\n                    if ($(\'#awsSummary td\').length === 0) {\r\n        " +
                    "                $(\'#awsSummary\').remove();\r\n                        $(\'#awsLocationD" +
                    "ata\').remove();\r\n                    }\r\n                    else {\r\n                    " +
                    "    $(\'#awsLocationDataTr\').after($(\'#awsLocationDataTemp tbody\').html());\r\n       " +
                    "                 $(\'#awsLocationDataTemp\').remove();\r\n                        $(\'#aws" +
                    "LocationDataTr\').remove();\r\n                    }\r\n                });\r\n           " +
                    " ");
            
            #line 195 "~/asset.aspx"
            } else { 
            
            #line default
            #line hidden
            // Both panel elements are removed before the slot is counted.
            @__w.Write("\r\n                $(\'#awsSummary\').remove();\r\n                $(\'#awsLocationData\'" +
                    ").remove();\r\n                hideSummaryDataLoading();\r\n            ");
            
            #line 199 "~/asset.aspx"
            } 
            
            #line default
            #line hidden
            // The last three loads run for every asset. Each passes one id column from the asset
            // row, HTML-encoded, as an extra parameter. Each uses deleteIfEmpty true, so an empty
            // reply removes its div, and each accounts for one slot.
            @__w.Write("\r\n\r\n            simpleLoadIn(\'azureSummary\', \'Asset/Summary/Azure.aspx\', true, \'&v" +
                    "mid=");
            
            #line 201 "~/asset.aspx"
                                                                                                                     @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["azureVmID"]));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n            simpleLoadIn(\'intuneSummary\', \'Asset/Summary/Intune.aspx\', true" +
                    ", \'&deviceid=");
            
            #line 202 "~/asset.aspx"
                                                                                                                        // The device id comes from the IntuneDeviceId
                                                                                                                        // column. A DBNull value encodes to an empty string,
                                                                                                                        // giving "&deviceid=" with nothing after it.
                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["IntuneDeviceId"]));
            
            #line default
            #line hidden
            @__w.Write("\');\r\n            simpleLoadIn(\'vmwareWorkspaceOneUemSummary\', \'Asset/Summary/VMw" +
                    "areWorkspaceOneUem.aspx\', true, \'&deviceid=");
            
            #line 203 "~/asset.aspx"
                                                                                                                                          @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchDeviceId"]));
            
            #line default
            #line hidden
            // simpleLoadIn(summaryId, url, deleteIfEmpty, params, callback) is the single loader.
            // It replaces the element's content with the page fetched from url. When the request
            // completes, its handler runs the optional callback, removes the element if
            // deleteIfEmpty is set and no td arrived, then calls hideSummaryDataLoading. jQuery's
            // load calls this handler once whether the request succeeds or fails, so each call
            // fills exactly one slot.
            @__w.Write("\');\r\n        }\r\n\r\n        function simpleLoadIn(summaryId, url, deleteIfEmpty," +
                    " params, callback) {\r\n            $(\'#\' + summaryId).load(\'");
            
            #line 206 "~/asset.aspx"
                                                 // The panel URL is rooted with PathPrefix, then
                                                 // "?AssetID=", so every url argument must be a path
                                                 // with no query string of its own.
                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("\' + url + \'?AssetID=");
            
            #line 206 "~/asset.aspx"
                                                                                            // The request's AssetID is URL-encoded for the query
                                                                                            // string, then JavaScript-string-encoded because it
                                                                                            // sits inside a single-quoted script literal. For
                                                                                            // example, "12&x" becomes "12%26x", and a quote
                                                                                            // character is escaped so it cannot end the literal.
                                                                                            @__w.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["AssetID"])));
            
            #line default
            #line hidden
            @__w.Write("&type=");
            
            #line 206 "~/asset.aspx"
                                                                                                                      // Every panel request also carries the row's
                                                                                                                      // assettype, HTML-encoded, as the type parameter, so
                                                                                                                      // each panel page receives both the asset id and its
                                                                                                                      // type.
                                                                                                                      @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"]));
            
            #line default
            #line hidden
            // hideSummaryDataLoading removes the spinner only when summaryLoaded equals
            // summaryLoads exactly. Fewer calls leave it in place, and more remove it before the
            // last panel finishes. The :Contains selector matches case-insensitively, so
            // 'td:Contains("abc")' matches a cell whose text is "xABCy". The showallnames handler
            // switches every map pin between compact mode (18px wide, names and delete buttons
            // hidden) and full mode (setAllPins), swapping the eye icon to match.
            @__w.Write(@"' + (params === undefined ? '' : params), function () {
                if (typeof callback === 'function') callback();
                if (deleteIfEmpty && $('#' + summaryId + ' td').length === 0) $('#' + summaryId).remove();
                hideSummaryDataLoading();
            });
        }

        function hideSummaryDataLoading() {
            summaryLoaded++;
            if (summaryLoads === summaryLoaded) {
                $('#summaryDataLoading').remove();
            }
        }
        
        //IE contains fix
        jQuery.expr[':'].Contains = function (a, i, m) {
            return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
        };

        var shownames = true;
        // code for location
        $(document).on('click', '#showallnames', function (e) {
            e.preventDefault();
            if(shownames) {
                $('#map .draggable span, #map .draggable div').addClass('hiddenpin');
                $('#map .draggable').css('width', '18px');
                $('#map .draggable .delmapasset').hide();
                $(this).find('td:first-child img').attr('src', '");
            
            #line 232 "~/asset.aspx"
                                                             // Icon shown after names are hidden; the else branch
                                                             // below restores the red eye icon.
                                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/eye.png\');\r\n                shownames = false;\r\n            }\r\n       " +
                    "     else {\r\n                $(\'#map .draggable span, #map .draggable div\').rem" +
                    "oveClass(\'hiddenpin\');\r\n                $(\'#map .draggable .delmapasset\').show();\r" +
                    "\n                setAllPins();\r\n                $(this).find(\'td:first-child img\'" +
                    ").attr(\'src\', \'");
            
            #line 238 "~/asset.aspx"
                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Clicking a pin's image toggles only that pin. Whether its span has hiddenpin is the
            // current state. Expanding shows its name and delete button, then calls setSinglePin
            // so the pin box fits the name again.
            @__w.Write("images/eye-red.png\');\r\n                shownames = true;\r\n            }\r\n      " +
                    "  });\r\n\r\n        $(document).on(\'click\', \'#map .draggable .dragimg\', function () " +
                    "{\r\n            if (!$(this).parent().find(\'span\').hasClass(\'hiddenpin\')) {\r\n   " +
                    "             $(this).parent().find(\'span, div\').addClass(\'hiddenpin\');\r\n           " +
                    "     $(this).parent().css(\'width\', \'18px\');\r\n                $(this).parent().fi" +
                    "nd(\'.delmapasset\').hide();\r\n            }\r\n            else {\r\n                $(" +
                    "this).parent().find(\'span, div\').removeClass(\'hiddenpin\');\r\n                $(this" +
                    ").parent().find(\'.delmapasset\').show();\r\n                setSinglePin($(this).pare" +
                    "nt());\r\n            }\r\n        });\r\n        \r\n        ");
            
            #line 255 "~/asset.aspx"
         // The port-rename handlers are emitted only for users with the Edit permission. For
         // others the port names still render, but clicking them does nothing.
         if (LS.User.Current().IsInRole(LS.Enums.Permission.Edit)) { 
            
            #line default
            #line hidden
            // Clicking a port name swaps it for a text box holding the old value in data-original,
            // unless a box is already open. Keypress returns false for key 13, so Enter is
            // cancelled there and never submits, while the keyup handler does the save. Losing
            // focus removes the hint label and writes data-original back, so an abandoned edit
            // leaves the old name.
            @__w.Write(@"
            $(document).on('click', '#switchinterfaces .portname', function(e) {
                if($('#portedittext').length == 0) {
                    var val = $(this).html();
                    $(this).html('<input onKeyPress=""return disableEnterKey(event)"" value=""' + val + '"" data-original=""' + val + '"" id=""portedittext"" type=""text"" style=""width: 80px;""/>');
                    $(this).append('<label id=""yellowlabel"" class=""tooltip"" style=""position: absolute; margin-left: -136px; margin-top: 20px; padding: 3px; border: dashed 1px grey;"">Press \'Enter\' to save</label>');
                    $('#portedittext').select();
                }
            });
            
            function disableEnterKey(e)
            {
                var key;      
                if(window.event) key = window.event.keyCode; //IE
                else key = e.which; //firefox      
                return (key != 13);
            }
        
            $(document).on('focusout', '#portedittext', function () {
                $('#yellowlabel').remove();
                $(this).parent().html($(this).data('original'));
            });

            $(document).on('keyup', '#portedittext', function(e) {
                if (e.which == 13) {
                    e.preventDefault();
                    var ports = new Object();
                    ports[$(this).parent().data('ifindex')] = $(this).val();
                    ifindex = $(this).data('ifindex');
                    $.post('");
            
            #line 289 "~/asset.aspx"
                       // The rename goes to AssetActions.aspx with action editportname, rooted
                       // with PathPrefix like every other URL in this method.
                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=editportname&assetid=");
            
            #line 289 "~/asset.aspx"
                                                                                                 // The asset id in the rename URL is the AssetID
                                                                                                 // column of the asset row, HTML-encoded, not the
                                                                                                 // request's AssetID.
                                                                                                 @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssetID"]));
            
            #line default
            #line hidden
            // The posted field "ports" is a JSON object mapping the cell's ifindex to the new
            // name. The reply is parsed as JSON. On Error, Emsg goes to CustomAlert. On success,
            // AddedRows[0][0] becomes the port name in every interface row whose second cell
            // matches the edited row's second cell, and then in the edited cell. Returning false
            // ends the keyup handling there.
            @__w.Write(@"', { ""ports"": JSON.stringify(ports) }, function(data) {
                        var dat = JSON.parse(data);
                        if (dat.Error) {
                            CustomAlert(dat.Emsg, ""Error"", ""error"");
                        }
                        else {
                            var portname = $('#portedittext').parent().parent().find('td:nth-child(2)').html();
                            $('#switchinterfaces tbody tr').each(function() {
                                if($(this).find('td:nth-child(2)').html() == portname) $(this).find('.portname').html(dat.AddedRows[0][0]);
                            });
                            
                            $('#portedittext').parent().html(dat.AddedRows[0][0]);
                        }
                    });
                    return false;
                }
            });
        ");
            
            #line 307 "~/asset.aspx"
         } 
            
            #line default
            #line hidden
            // mousedown on a map arrow sets mapscrolling and starts scrollMap with that arrow's id
            // after 50ms. setSinglePin gives a pin with a hidden span a width of 18. Otherwise it
            // sizes the pin from the span and last-logon link widths plus 20 and fixes its height.
            // The per-row storage toggles show or hide the block-device and disk-image rows of
            // their counter within the same tbody, flip data-expanded between "0" and "1", and
            // swap the expand and collapse images.
            @__w.Write("\r\n\r\n        $(document).on(\'mousedown\', \'#maparrows span img\', function() {\r\n     " +
                    "       mapscrolling = true;\r\n            var scrollid = $(this).attr(\'id\');\r\n     " +
                    "       setTimeout(function() { scrollMap(scrollid, 1); }, 50);\r\n        });\r\n\r\n  " +
                    "  function setSinglePin(thiselement)\r\n    {\r\n        var width = thiselement.find" +
                    "(\'span\').css(\'display\') == \'none\' ? 18 : thiselement.find(\'span\').width() + 2" +
                    "0;\r\n        var width2 = thiselement.find(\'span\').css(\'display\') == \'none\' ? 18 : th" +
                    "iselement.find(\'div.lastlogon a\').width() + 20;\r\n        if(thiselement.find(\'span" +
                    "\').css(\'display\') != \'none\') {\r\n            thiselement.find(\'div.locrelation a\').ea" +
                    "ch(function () {\r\n                if(thiselement.width() + 20 > width2) width2 = thi" +
                    "selement.width() + 20;\r\n            });\r\n        }\r\n        thiselement.css(\'width" +
                    "\', width2 > width ? width2 : width + \'px\');\r\n        thiselement.css(\'height\', thi" +
                    "selement.height() + \'px\');\r\n    }\r\n\r\n    $(document).on(\'click\', \'.expandcitrixst" +
                    "orage\', function() {\r\n        var counter = $(this).attr(\'data-counter\');\r\n        i" +
                    "f($(this).attr(\'data-expanded\') === \'0\') {\r\n            $(this).closest(\'tbody\').fi" +
                    "nd(\'.citrixblockdevices\' + counter).show();\r\n            $(this).closest(\'tbody\').fin" +
                    "d(\'.citrixvirtualdiskimages\' + counter).show();\r\n            $(this).attr(\'data-expa" +
                    "nded\', \'1\');\r\n            $(this).attr(\'src\', \'");
            
            #line 341 "~/asset.aspx"
                                                      // Icon swapped to collapse when rows are shown and
                                                      // to expand when hidden. PathPrefix roots each
                                                      // image, as everywhere else.
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\');  \r\n        } else {\r\n            $(this).closest(\'tbody" +
                    "\').find(\'.citrixblockdevices\' + counter).hide();\r\n            $(this).closest(\'tb" +
                    "ody\').find(\'.citrixvirtualdiskimages\' + counter).hide();\r\n            $(this).attr(" +
                    "\'data-expanded\', \'0\');\r\n            $(this).attr(\'src\', \'");
            
            #line 345 "~/asset.aspx"
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The "show all" link toggles every storage row of both kinds at once. It then sets
            // each per-row toggle's data-expanded and image to the same state, so a later per-row
            // click starts from the state the link produced.
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\', \'#showa" +
                    "llcitrixstoragedata\', function(e) {\r\n        e.preventDefault();\r\n        if($(thi" +
                    "s).attr(\'data-expanded\') === \'0\') {\r\n            $(\'.citrixblockdevices\').show();\r" +
                    "\n            $(\'.citrixvirtualdiskimages\').show();\r\n            $(this).attr(\'data" +
                    "-expanded\', \'1\');\r\n            $(this).find(\'img\').attr(\'src\', \'");
            
            #line 350 "~/asset.aspx"
                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The link text switches to "Hide all" while everything is expanded and back to "Show
            // all" in the else branch.
            @__w.Write("images/collapse.gif\');\r\n            $(this).find(\'span\').html(\'Hide all\');  \r\n" +
                    "            $(\'.expandcitrixstorage\').attr(\'data-expanded\', \'1\');\r\n            $(\'." +
                    "expandcitrixstorage\').attr(\'src\', \'");
            
            #line 352 "~/asset.aspx"
                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\');\r\n        } else {\r\n            $(\'.citrixblockdevices\')." +
                    "hide();\r\n            $(\'.citrixvirtualdiskimages\').hide();\r\n            $(this)" +
                    ".attr(\'data-expanded\', \'0\');\r\n            $(this).find(\'img\').attr(\'src\', \'");
            
            #line 355 "~/asset.aspx"
                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/expand.gif\');\r\n            $(this).find(\'span\').html(\'Show all\');\r\n  " +
                    "          $(\'.expandcitrixstorage\').attr(\'data-expanded\', \'0\');\r\n            $(\'." +
                    "expandcitrixstorage\').attr(\'src\', \'");
            
            #line 357 "~/asset.aspx"
                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\', \'.ex" +
                    "pandpbd\', function() {\r\n        var counter = $(this).attr(\'data-counter\');\r\n      " +
                    "  if($(this).attr(\'data-expanded\') === \'0\') {\r\n            $(this).closest(\'tbody" +
                    "\').find(\'.citrixphysicalblockdevice\' + counter).show();\r\n            $(this).attr(" +
                    "\'data-expanded\', \'1\');\r\n            $(this).attr(\'src\', \'");
            
            #line 365 "~/asset.aspx"
                                                      // Same per-row pattern for the physical block device
                                                      // rows, keyed by the expandpbd class and the row's
                                                      // data-counter.
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\');  \r\n        } else {\r\n            $(this).closest(\'tb" +
                    "ody\').find(\'.citrixphysicalblockdevice\' + counter).hide();\r\n            $(this).attr" +
                    "(\'data-expanded\', \'0\');\r\n            $(this).attr(\'src\', \'");
            
            #line 367 "~/asset.aspx"
                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The all-rows toggle for the physical block device rows mirrors the storage one,
            // updating every expandpbd image and data-expanded value to match.
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n\r\n    $(document).on(\'click\', \'#sho" +
                    "wallcitrixvbd\', function(e) {\r\n        e.preventDefault();\r\n        if($(this).attr" +
                    "(\'data-expanded\') === \'0\') {\r\n            $(\'.citrixphysicalblockdevice\').show();\r\n" +
                    "            $(this).attr(\'data-expanded\', \'1\');\r\n            $(this).find(\'img\'" +
                    ").attr(\'src\', \'");
            
            #line 372 "~/asset.aspx"
                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\');\r\n            $(this).find(\'span\').html(\'Hide all\');  " +
                    "\r\n            $(\'.expandpbd\').attr(\'data-expanded\', \'1\');\r\n            $(\'.expand" +
                    "pbd\').attr(\'src\', \'");
            
            #line 374 "~/asset.aspx"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/collapse.gif\');\r\n        } else {\r\n            $(\'.citrixphysicalblockd" +
                    "evice\').hide();\r\n            $(this).attr(\'data-expanded\', \'0\');\r\n            $(" +
                    "this).find(\'img\').attr(\'src\', \'");
            
            #line 377 "~/asset.aspx"
                                                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/expand.gif\');\r\n            $(this).find(\'span\').html(\'Show all\');\r\n    " +
                    "        $(\'.expandpbd\').attr(\'data-expanded\', \'0\');\r\n            $(\'.expandpbd\')" +
                    ".attr(\'src\', \'");
            
            #line 379 "~/asset.aspx"
                                                  @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Closes the page script. Everything it references must exist in the markup from
            // __RenderContent2 or in the loaded panel pages.
            @__w.Write("images/expand.gif\');\r\n        }\r\n    });\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Builds the "assetdetail" content area. Like the head builder, it adds no children and
        /// only attaches __RenderContent2 as the render delegate.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            
            #line 385 "~/asset.aspx"
            
            #line default
            #line hidden
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        /// <summary>
        /// Writes the asset detail area. An empty asset table gives a not-found message, and type
        /// code 66 gets the description, picture and location pins. Every other type gets three
        /// columns: general data, then lifecycle, scan, location and maintenance, then custom
        /// fields. The panel divs the head script fills come after these. Ids written here are that
        /// script's targets, so renaming one means changing both places.
        /// </summary>
        private void @__RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            
            #line 385 "~/asset.aspx"
     // Checked before any Rows[0] access in this method, so the later branches can index the first
     // row without a bounds check.
     if (((global::assetmaster)Master).ViewModel.DsAsset.Rows.Count == 0) { 
            
            #line default
            #line hidden
            // The not-found message is the whole output of this branch. Apart from the two
            // trailing divs written for every branch, no summary markup or panel placeholders
            // follow.
            @__w.Write("\r\n        <div style=\"padding:80px\">\r\n            <span class=\"rred\">This asset d" +
                    "oes not exist or is deleted.</span>\r\n        </div>\r\n    ");
            
            #line 389 "~/asset.aspx"
     } else if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"] != 66) { 
            
            #line default
            #line hidden
            // The left column holds the general data table. Its id, generalAssetData, is the one
            // the head style rule targets to fix the first column at 120px.
            @__w.Write("\r\n        <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n            <" +
                    "tr>\r\n              <td align=\"left\" valign=\"top\" style=\"padding: 0\" id=\"gene" +
                    "ralAssetData\">\r\n                <div>\r\n                  <table width=\"100%\" b" +
                    "order=\"0\" cellpadding=\"3\" cellspacing=\"1\" style=\"border-collapse: collapse\">" +
                    "\r\n                    ");
            
            #line 398 "~/asset.aspx"
               // Section headers come from MakeSummaryHeaderRow and data rows from MakeSummaryRow.
               // This call uses the positional header overload with a column span of 2, and the
               // location header later uses the object form so it can carry an Id.
               @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("Asset information", false, 2, "", "", "", ""));
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 399 "~/asset.aspx"
                // The asset type row links to the all-assets-of-this-type report. The type name
                // goes into the title and the type code into the @devicetype filter, both
                // HTML-encoded rather than URL-encoded. The icon is the row's AssettypeIcon16
                // value.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Asset type",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettypename"].ToString(),
                                Url = LS.General.PathPrefix() +
                                    "Report/report.aspx?det=Web50getdevicebytype&title=All%20" +
                                    Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettypename"].ToString()) +
                                    "%20assets&@devicetype=" +
                                    Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"].ToString()),
                                Icon = Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssettypeIcon16"].ToString())
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 411 "~/asset.aspx"
                     // The host type row appears only when HostTypeID is not DBNull. The id is
                     // cast to the HostType enum, and GetDescription supplies both the shown text
                     // and the report title, so a value outside the enum still casts but yields
                     // whatever GetDescription returns for it.
                     if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeID"] != DBNull.Value) { 
            
            #line default
            #line hidden
            
            #line 412 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Host type",
                                            Data = ((LS.Enums.HostType)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeID"]).GetDescription().ToString(),
                                            Url = LS.General.PathPrefix() +
                                                "Report/report.aspx?det=web50HostType&title=All%20" +
                                                Server.HtmlEncode(((LS.Enums.HostType)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeID"]).GetDescription()) +
                                                "%20assets&@HostType=" +
                                                Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeID"].ToString()),
                                            Icon = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeIcon"].ToString(),
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 424 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 425 "~/asset.aspx"
                     // The last-user row has three outcomes. With a username, the domain decides
                     // between a plain icon and name (no domain) and a thumbnail with a popup
                     // link. With no username but a display name, it shows a thumbnail keyed by
                     // the display name with plain text. With neither, no row is written.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["username"].ToString())) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td width=\"90\" a" +
                    "lign=\"right\" valign=\"middle\"><strong>Last user:</strong>&nbsp;</td>\r\n                 " +
                    "           <td align=\"left\">\r\n                                ");
            
            #line 429 "~/asset.aspx"
                            if (string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["userdomain"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 430 "~/asset.aspx"
                               // Without a domain, the icon is the Mac image when Assettype casts
                               // to AssetType.Mac and the generic user image otherwise. The name
                               // that follows is encoded plain text with no link.
                               @__w.Write(new LS.CustomControls.LsIconControl((LS.Enums.AssetType)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] == LS.Enums.AssetType.Mac ? "MAC16.png" : "user.png"));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        ");
            
            #line 431 "~/asset.aspx"
                                   @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["username"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    ");
            
            #line 432 "~/asset.aspx"
                            } else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        <img src=\"Thumbnail.aspx?user=");
            
            #line 433 "~/asset.aspx"
                                                             // The thumbnail request names the user and domain
                                                             // separately, both URL-encoded, and fixes the size
                                                             // at 16 to match the 16×16 image element.
                                                             @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Username"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;domain=");
            
            #line 433 "~/asset.aspx"
                                                                                                            @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Userdomain"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;size=16");
            
            #line 433 "~/asset.aspx"
                                                                                                                                                         // GetUserImageVersion's result is appended directly
                                                                                                                                                         // after "size=16", with no separator written here.
                                                                                                                                                         // The display-name and device-management thumbnails
                                                                                                                                                         // below use the same call shape with their own name
                                                                                                                                                         // values.
                                                                                                                                                         @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(String.Empty, ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Userdomain"].ToString(), ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Username"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" width=" +
                    "\"16\" height=\"16\"/>\r\n                                        ");
            
            #line 434 "~/asset.aspx"
                                         // The domain ".." with the username "Unauthenticated" is
                                         // shown as the plain text "Built-in Admin" with no link.
                                         // Any other pair gets a popup link to user.aspx whose rel
                                         // is "u||domain||username", each part URL-encoded.
                                         if (!(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["userdomain"].ToString() == ".." && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Username"].ToString() == "Unauthenticated")) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                <a href=\"");
            
            #line 435 "~/asset.aspx"
                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("user.aspx?username=");
            
            #line 435 "~/asset.aspx"
                                                                                            @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Username"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;userdomain=");
            
            #line 435 "~/asset.aspx"
                                                                                                                               @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["userdomain"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"popup\" rel=\"u||");
            
            #line 435 "~/asset.aspx"
                                                                                                                                                                             @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["userdomain"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("||");
            
            #line 435 "~/asset.aspx"
                                                                                                                                                                                                                                      @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Username"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                                                ");
            
            #line 436 "~/asset.aspx"
                                                 if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Displayname"].ToString() != "") { 
            
            #line default
            #line hidden
            
            #line 437 "~/asset.aspx"
                                               @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Displayname"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                ");
            
            #line 438 "~/asset.aspx"
                                                } else { 
            
            #line default
            #line hidden
            
            #line 439 "~/asset.aspx"
                                               @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Userdomain"]));
            
            #line default
            #line hidden
            @__w.Write("\\");
            
            #line 439 "~/asset.aspx"
                                                                                                       @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Username"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                ");
            
            #line 440 "~/asset.aspx"
                                                } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                </a>\r\n                         " +
                    "               ");
            
            #line 442 "~/asset.aspx"
                                        } else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                            <span>Built-in Admin</span>\r\n       " +
                    "                                 ");
            
            #line 444 "~/asset.aspx"
                                        } 
            
            #line default
            #line hidden
            
            #line 445 "~/asset.aspx"
                            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n             " +
                    "       ");
            
            #line 448 "~/asset.aspx"
                    } else if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Displayname"].ToString())) { 
            
            #line default
            #line hidden
            // Reached only when the username is empty. The thumbnail is requested by display name
            // alone, and GetUserImageVersion gets empty strings for the first two arguments and
            // the display name as the third.
            @__w.Write("\r\n                        <tr>\r\n                            <td width=\"90\" a" +
                    "lign=\"right\" valign=\"middle\"><strong>Last user:</strong>&nbsp;</td>\r\n                 " +
                    "           <td align=\"left\">\r\n                                <img src=\"Thumbnai" +
                    "l.aspx?user=");
            
            #line 451 "~/asset.aspx"
                                                                 @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Displayname"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;size=16");
            
            #line 451 "~/asset.aspx"
                                                                                                                           @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(String.Empty, string.Empty, ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Displayname"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" w" +
                    "idth=\"16\" height=\"16\"/>\r\n                                ");
            
            #line 452 "~/asset.aspx"
                                @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Displayname"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n     " +
                    "               ");
            
            #line 455 "~/asset.aspx"
                    } 
            
            #line default
            #line hidden
            
            #line 457 "~/asset.aspx"
                     // The user row from the device-management source is considered only when
                     // HostTypeID, passed through FixDbNull, equals HostType.VMware. Assets with
                     // another or no host type skip the whole block.
                     if (LS.Utils.FixDbNull<int>(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeID"]) == (int)LS.Enums.HostType.VMware) { 
            
            #line default
            #line hidden
            
            #line 458 "~/asset.aspx"
                          if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserDisplayname"].ToString())
                         || !string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserdomain"].ToString()) && !string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUsername"].ToString())) { 
                    
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td width=\"90\" a" +
                    "lign=\"right\" valign=\"middle\"><strong>User:</strong>&nbsp;</td>\r\n                         " +
                    "   <td align=\"left\">\r\n                                ");
            
            #line 462 "~/asset.aspx"
                            // The thumbnail and popup link need both domain and username. With
                            // only a display name, the else branch writes it as encoded plain
                            // text.
                            if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserdomain"].ToString()) && !string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUsername"].ToString())) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <img src=\"Thumbnail.aspx?user=");
            
            #line 463 "~/asset.aspx"
                                                                     @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUsername"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;domain=");
            
            #line 463 "~/asset.aspx"
                                                                                                                       @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserdomain"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;size=16");
            
            #line 463 "~/asset.aspx"
                                                                                                                                                                          @__w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(String.Empty, ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserdomain"].ToString(), ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUsername"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" border=\"0\" class=\"avatar\" style=\"border: 0px;\" align=\"absbottom\" width" +
                    "=\"16\" height=\"16\"/>\r\n                                    <a href=\"");
            
            #line 464 "~/asset.aspx"
                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("user.aspx?username=");
            
            #line 464 "~/asset.aspx"
                                                                                            @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUsername"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("&amp;userdomain=");
            
            #line 464 "~/asset.aspx"
                                                                                                                               @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserdomain"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"popup\" rel=\"u||");
            
            #line 464 "~/asset.aspx"
                                                                                                                                                                             @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserdomain"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("||");
            
            #line 464 "~/asset.aspx"
                                                                                                                                                                                                                                              @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUsername"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" style=\"color: var(--text-link);\">\r\n                                    ");
            
            #line 465 "~/asset.aspx"
                                     if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserDisplayname"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 466 "~/asset.aspx"
                                   @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserDisplayname"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    ");
            
            #line 467 "~/asset.aspx"
                                    } else { 
            
            #line default
            #line hidden
            
            #line 468 "~/asset.aspx"
                                   @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserdomain"]));
            
            #line default
            #line hidden
            @__w.Write("\\");
            
            #line 468 "~/asset.aspx"
                                                                                            @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUsername"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    ");
            
            #line 469 "~/asset.aspx"
                                    } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </a>\r\n                                ");
            
            #line 471 "~/asset.aspx"
                            } else { 
            
            #line default
            #line hidden
            
            #line 472 "~/asset.aspx"
                               // Reached when the display name is set but domain or username is
                               // missing, so the display name is the only value shown.
                               @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserDisplayname"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                ");
            
            #line 473 "~/asset.aspx"
                            } 
            
            #line default
            #line hidden
            
            #line 474 "~/asset.aspx"
                             // Both timestamps are cast directly to DateTime, so both columns must
                             // hold dates whenever this row renders. When the device record
                             // changed after the user record, an info icon with a help balloon
                             // says the user may be out of date.
                             if ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchDeviceLastChanged"] > (DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AirWatchUserLastChanged"]) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    &nbsp;<img align=\"absmiddle\" class=\"infoIma" +
                    "geBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 475 "~/asset.aspx"
                                                                                                                                           @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1User info may not be up-to-date" +
                    " after a Rescan of VMware Workspace One UEM (AirWatch) devices. Scan your entire " +
                    "VMware Workspace One UEM (AirWatch) environment under Scanning Targets for up-to" +
                    "-date user information.\"/>\r\n                                ");
            
            #line 476 "~/asset.aspx"
                            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n             " +
                    "       ");
            
            #line 479 "~/asset.aspx"
                    } 
            
            #line default
            #line hidden
            
            #line 479 "~/asset.aspx"
                } 
            
            #line default
            #line hidden
            
            #line 480 "~/asset.aspx"
                     // The FQDN row appears only when the column is non-empty. The DNS name row
                     // below is always passed to MakeSummaryRow, even when its value is empty.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["fqdn"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 481 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "FQDN",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["fqdn"].ToString(),
                                            Icon = "comp.gif"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 489 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 490 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "DNS name",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["dnsname"].ToString(),
                                Icon = "DNS1_16.png"
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n\r\n                       ");
            
            #line 500 "~/asset.aspx"
                     // OSRelease, the PC/OS/OScode chain and SystemVersion can each add an "OS"
                     // row. The OSRelease and SystemVersion rows are separate ifs, and the chain's
                     // PC case does not check OSRelease, so a PC with both OS and OSRelease set
                     // gets two OS rows. The chain itself adds at most one.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSRelease"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 501 "~/asset.aspx"
                    // The pattern @"\\." matches a backslash followed by any one character, and
                    // each such pair is dropped. For example, "a\bc" becomes "ac". The icon is the
                    // asset type's 16px icon.
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "OS",
                                            Data = Regex.Replace(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSRelease"].ToString(), @"\\.", ""),
                                            Icon = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssettypeIcon16"].ToString()
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 509 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 510 "~/asset.aspx"
                     // The OS row for PCs shows the build icon, a link to the OS report (title
                     // from the cleaned OS name, filter from the raw OS value), then optional "(64
                     // bit)" and service pack suffixes.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString()) && (LS.Enums.AssetType)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] == LS.Enums.AssetType.PC) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td align=\"right\" " +
                    "valign=\"top\"><strong>OS:</strong>&nbsp;</td>\r\n                            <td align=" +
                    "\"left\"><img src=\"");
            
            #line 512 "~/asset.aspx"
                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 512 "~/asset.aspx"
                                                                      // WinBuildIcon is written into the image path as it
                                                                      // is, without encoding.
                                                                      @__w.Write(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["WinBuildIcon"]);
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n                        " +
                    "    <a href=\"");
            
            #line 513 "~/asset.aspx"
                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=web50getOSbyDescription&amp;title=Operating system : ");
            
            #line 513 "~/asset.aspx"
                                                                                                                                     // The report title uses the RemoveJunk-cleaned name,
                                                                                                                                     // and the @OS filter uses the raw OS column, both
                                                                                                                                     // URL-encoded. Title and filter can therefore
                                                                                                                                     // differ.
                                                                                                                                     @__w.Write(Server.UrlEncode(LS.General.RemoveJunk(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString())));
            
            #line default
            #line hidden
            @__w.Write("&amp;@OS=");
            
            #line 513 "~/asset.aspx"
                                                                                                                                                                                                    @__w.Write(Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                                ");
            
            #line 514 "~/asset.aspx"
                           // The displayed name is RemoveJunk output with the vendor word removed
                           // in exactly two casings, all-lowercase and capitalised. Any other
                           // casing stays, and the result is HTML-encoded.
                           @__w.Write(Server.HtmlEncode(LS.Strings.Replace(LS.Strings.Replace(LS.General.RemoveJunk(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString()), "microsoft", ""), "Microsoft", "")));
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </a>\r\n                            ");
            
            #line 516 "~/asset.aspx"
                             // Compares the first three characters of systemtype, lowercased, with
                             // "x64". "X64-based PC" matches and "x86-based PC" does not. An empty
                             // value yields an empty prefix, so no suffix is written.
                             if (LS.Strings.LCase(LS.Strings.Left(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["systemtype"].ToString(), 3)) == "x64") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    &nbsp;(64 bit)\r\n                            ");
            
            #line 518 "~/asset.aspx"
                             } 
            
            #line default
            #line hidden
            
            #line 519 "~/asset.aspx"
                             // The service pack suffix is shown unless SP is "0" or empty. For
                             // example, SP "2" writes "SP2". The value is written without
                             // encoding.
                             if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SP"].ToString() != "0" && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SP"].ToString() != "") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    &nbsp;SP");
            
            #line 520 "~/asset.aspx"
                                             @__w.Write(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SP"].ToString());
            
            #line default
            #line hidden
            @__w.Write("\r\n                            ");
            
            #line 521 "~/asset.aspx"
                             } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n              " +
                    "      ");
            
            #line 524 "~/asset.aspx"
                    } else if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString())
                        && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSRelease"].ToString() == ""
                        && (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] != (int)LS.Enums.AssetType.ChromeOSDevice) { 
            
            #line default
            #line hidden
            
            #line 527 "~/asset.aspx"
                    // Used when OS is set but OSRelease is empty and the type is not
                    // ChromeOSDevice. The same backslash-pair removal applies. The icon is os.png
                    // when the lowercased OS contains "windows" and osLinux.png otherwise.
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "OS",
                                            Data = Regex.Replace(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString(), @"\\.", ""),
                                            Icon = LS.Strings.LCase(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OS"].ToString()).Contains("windows") ? "os.png" : "osLinux.png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 535 "~/asset.aspx"
                    } else if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OScode"].ToString())
                        && String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SystemVersion"].ToString()) 
                        && String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeId"].ToString())
                        && String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSRelease"].ToString())
                        && (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] != (int)LS.Enums.AssetType.ChromeOSDevice) { 
            
            #line default
            #line hidden
            
            #line 540 "~/asset.aspx"
                                // The lowercased OScode picks the icon. "android" is tested first,
                                // then "ios", and anything else gets package. "Android 13" gives
                                // android16 and "iOS 17" gives ios16.
                                var OScode = LS.Strings.LCase(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OScode"].ToString());
                        var iconName = OScode.Contains("android") ? "android16" : OScode.Contains("ios") ? "ios16" : "package";
                        
            
            #line default
            #line hidden
            
            #line 543 "~/asset.aspx"
                    // This third case needs OScode set, SystemVersion, HostTypeId and OSRelease
                    // all empty, and a type other than ChromeOSDevice. It shows OScode as it is.
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "OS",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OScode"].ToString(),
                                            Icon = iconName + ".png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 550 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 552 "~/asset.aspx"
                     // A SystemVersion value always adds its own OS row, whatever the earlier
                     // chain produced, with the same backslash-pair removal and the type icon.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SystemVersion"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 553 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "OS",
                                            Data = Regex.Replace(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SystemVersion"].ToString(), @"\\.", ""),
                                            Icon = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssettypeIcon16"].ToString()
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 561 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 562 "~/asset.aspx"
                     // The Build and Version rows from Build, OSName and Version need a Sortorder
                     // that is present, not 99, and above 17, so 18 qualifies while 17 and 99 do
                     // not. The int casts run only after the emptiness check, through
                     // short-circuit evaluation. Otherwise, when HostTypeId is empty and the type
                     // is not ChromeOSDevice, BuildNumber and Version are shown with the
                     // OScode-based icon.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Sortorder"].ToString()) && (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Sortorder"] != 99 && (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Sortorder"] > 17) { 
            
            #line default
            #line hidden
            
            #line 563 "~/asset.aspx"
                         // The Build row needs both Build and OSName. Only the Version row below
                         // can appear without them.
                         if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Build"].ToString()) && !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSName"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 564 "~/asset.aspx"
                    // The link title, for example "X computers with build 19045", and both filters
                    // are URL-encoded pieces joined with "&amp;" separators. The icon is the
                    // WinBuildIcon column.
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                            new LS.Models.Assets.AssetSummaryRow
                                            {
                                                Title = "Build",
                                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Build"].ToString(),
                                                Url = LS.General.PathPrefix() +
                                                    "Report/report.aspx?det=Web50GetOSBuild&amp;title=" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSname"].ToString()) +
                                                    "%20computers%20with%20build%20" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Build"].ToString()) +
                                                    "&amp;@OS=" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSName"].ToString()) +
                                                    "&amp;@build=" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Build"].ToString()),
                                                Icon = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["WinBuildIcon"].ToString()
                                            })
                                        );
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 578 "~/asset.aspx"
                         } 
            
            #line default
            #line hidden
            
            #line 579 "~/asset.aspx"
                         // The Version row needs only Version. Its report title and @OS filter
                         // still use OSname and OSName, so an empty OS name gives a title starting
                         // with the encoded spaces.
                         if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Version"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 580 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                            new LS.Models.Assets.AssetSummaryRow
                                            {
                                                Title = "Version",
                                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Version"].ToString(),
                                                Url = LS.General.PathPrefix() +
                                                    "Report/report.aspx?det=Web50GetOSVersion&amp;title=" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSname"].ToString()) +
                                                    "%20computers%20with%20OS%20version%20" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Version"].ToString()) +
                                                    "&amp;@OS=" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OSName"].ToString()) +
                                                    "&amp;@version=" +
                                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Version"].ToString()),
                                                Icon = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["WinBuildIcon"].ToString()
                                            })
                                        );
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 593 "~/asset.aspx"
                         } 
            
            #line default
            #line hidden
            
            #line 594 "~/asset.aspx"
                     } else if (String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HostTypeId"].ToString())
                        && (int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] != (int)LS.Enums.AssetType.ChromeOSDevice) { 
            
            #line default
            #line hidden
            
            #line 596 "~/asset.aspx"
                                // Same icon choice as the earlier OScode case, computed again
                                // because that one's variables are scoped to its own branch.
                                var OScode = LS.Strings.LCase(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OScode"].ToString());
                        var iconName = OScode.Contains("android") ? "android16" : OScode.Contains("ios") ? "ios16" : "package";
                        
            
            #line default
            #line hidden
            
            #line 599 "~/asset.aspx"
                    // In this branch the Build and Version rows are always passed to
                    // MakeSummaryRow, even when BuildNumber or Version is empty.
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Build",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["BuildNumber"].ToString(),
                                            Icon = iconName + ".png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 606 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Version",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Version"].ToString(),
                                            Icon = iconName + ".png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 613 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 614 "~/asset.aspx"
                // The Domain, Manufacturer and Model rows are always passed to MakeSummaryRow,
                // even when their Data is empty. Their report links URL-encode the value for both
                // the filter and the title.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Domain",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Domain"].ToString(),
                                Url = LS.General.PathPrefix() +
                                "Report/report.aspx?det=Web50getdomain&amp;@domain=" +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Domain"].ToString()) +
                                "&amp;title=Computers in " +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Domain"].ToString()),
                                Icon = "scanning-ad-domain-16.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 626 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Manufacturer",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Manufacturer"].ToString(),
                                Url = LS.General.PathPrefix() +
                                "Report/report.aspx?det=web50getbymanufacturer&title=Assets%20from%20" +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Manufacturer"].ToString()) +
                                "&@manufacturer=" +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Manufacturer"].ToString()),
                                Icon = "vendor.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    ");
            
            #line 638 "~/asset.aspx"
                // The model report link is an empty string when Manufacturer is empty, so the
                // model then shows without a link.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Model",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Model"].ToString(),
                                Url = String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Manufacturer"].ToString()) ? "" :
                                LS.General.PathPrefix() +
                                "Report/report.aspx?det=web50findbymodel&amp;title=Model%20" +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Model"].ToString()) +
                                "&amp;@model=" +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Model"].ToString()),
                                Icon = "modeloverview.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 652 "~/asset.aspx"
                     // Memory is shown unless the column is empty or "0".
                     // ConvertSizeToHumanReadableFormat formats the raw value, and MemoryName is
                     // appended after a space.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Memory"].ToString()) && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Memory"].ToString() != "0") { 
            
            #line default
            #line hidden
            
            #line 653 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Memory",
                                            Data = LS.General.ConvertSizeToHumanReadableFormat(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Memory"].ToString(), false) + " " + MemoryName,
                                            Icon = "memory.png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 661 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 662 "~/asset.aspx"
                     // For types other than 74, the processor row puts the count in front when
                     // Processors parses above 1. Processors "2" with "Acme(R) Chip(TM) X" gives
                     // "2x Acme Chip X". Type 74 gets the cleaned name with no count here and a
                     // separate cores row further down.
                     if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] != 74 && !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processor type"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 663 "~/asset.aspx"
                            var processors = 0;
                        // TryParse leaves processors at 0 when the text is not an integer, so "",
                        // "abc" or "1" all give no prefix.
                        int.TryParse(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processors"].ToString(), out processors);
                        // The prefix reuses the column's original text, not the parsed number.
                        // "(R)" and "(TM)" are removed only in exactly that casing.
                        var cpuname = (processors > 1 ? ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processors"]?.ToString() + "x " : string.Empty) + LS.Strings.Replace(LS.Strings.Replace(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processor type"].ToString(), "(R)", ""), "(TM)", "");
                        
            
            #line default
            #line hidden
            
            #line 666 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Processor",
                                            Data = cpuname,
                                            Icon = "processor.png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 674 "~/asset.aspx"
                     } else if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] == 74 && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processor type"].ToString() != "") { 
            
            #line default
            #line hidden
            
            #line 675 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Processor",
                                            Data = LS.Strings.Replace(LS.Strings.Replace(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processor type"].ToString(), "(R)", ""), "(TM)", ""),
                                            Icon = "processor.png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 683 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 684 "~/asset.aspx"
                     // The motherboard row uses only the first DsMotherboard row, written as
                     // "Manufacturer Product".
                     if (DsMotherboard.Rows.Count > 0) { 
            
            #line default
            #line hidden
            
            #line 685 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Motherboard",
                                            Data = DsMotherboard.Rows[0]["Manufacturer"].ToString() + " " + DsMotherboard.Rows[0]["Product"].ToString(),
                                            Icon = "baseboard.png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 693 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 694 "~/asset.aspx"
                     if (DsGraphics.Rows.Count > 0) { 
            
            #line default
            #line hidden
            
            #line 695 "~/asset.aspx"
                    // One line per graphics adapter: its caption, a space, then FormatMemoryVideo
                    // of MaxRam. A null MaxRam becomes an empty string through the nullable's
                    // ToString before formatting.
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Graphics",
                                            RowData = DsGraphics.AsEnumerable().Select(x => x.Field<string>("caption") + " " + LS.General.FormatMemoryVideo(x.Field<decimal?>("MaxRam").ToString()) ).ToArray(),
                                            Icon = "video.png"
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 702 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 703 "~/asset.aspx"
                // The audio and optical rows always go through MakeSummaryRow, even when their
                // tables are empty, with one line per row. Optical lines read "drive caption".
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Audio",
                                RowData = DsSound.AsEnumerable().Select(x => x.Field<string>("caption")).ToArray(),
                                Icon = "sound.png"
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 710 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Optical",
                                RowData = DsOptical.AsEnumerable().Select(x => x.Field<string>("drive") + " " + x.Field<string>("caption")).ToArray(),
                                Icon = "cdrom.png"
                            })
                        );

            
            #line default
            #line hidden
            // antivirusesTr is the empty row the antivirus panel loads into. The head script
            // removes it when that panel is skipped.
            @__w.Write("\r\n\r\n                    <tr id=\"antivirusesTr\"></tr>\r\n\r\n                    ");
            
            #line 718 "~/asset.aspx"
                     // The network row appears only when DsWindowsNetwork has rows. Each shown
                     // adapter writes its own block inside a single cell.
                     if (((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows.Count > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                        <td width=\"90\" align" +
                    "=\"right\" valign=\"top\"><strong>Network:</strong>&nbsp;</td>\r\n                        " +
                    "<td align=\"left\">\r\n                            ");
            
            #line 721 "~/asset.aspx"
                             for (int i = 0; i < ((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows.Count; i++) { 
            
            #line default
            #line hidden
            
            #line 722 "~/asset.aspx"
                                  // Decides whether row i is shown. Rows 0 and 1 always are. A
                                  // later row is shown when LastSeen is empty, or when its
                                  // description or ipaddress differs from row i - 1. So a row 2
                                  // matching row 1 in both and having a LastSeen value is skipped.
                                  // Because i <= 1 short-circuits, Rows[i - 1] is never read at i
                                  // = 0.
                                  if (i <= 1 || ((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["LastSeen"].ToString() == ""
                                    || ((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["description"].ToString() != ((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i - 1]["description"].ToString()
                                    || ((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["ipaddress"].ToString() != ((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i - 1]["ipaddress"].ToString()) { 
                    
            #line default
            #line hidden
            @__w.Write("\r\n                                <img align=\"absbottom\" alt=\"\" src=\"");
            
            #line 725 "~/asset.aspx"
                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/network.png\" height=\"16\" width=\"16\" />\r\n                               " +
                    " <span style=\"white-space: pre; max-width: 180px; overflow: hidden;text-overflow" +
                    ": \'...\';\" title=\"");
            
            #line 726 "~/asset.aspx"
                                                                                                                                 // The description appears both as the span's title
                                                                                                                                 // and as its text, so the full name is still
                                                                                                                                 // available on hover when the span clips it.
                                                                                                                                 @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["description"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 726 "~/asset.aspx"
                                                                                                                                                                                          @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["description"]));
            
            #line default
            #line hidden
            @__w.Write("</span>&nbsp;\r\n                                ");
            
            #line 727 "~/asset.aspx"
                                 // The MAC is appended as " - mac" when present and written
                                 // without encoding.
                                 @__w.Write(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["macaddress"].ToString() != "" ? " - " + ((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["macaddress"]?.ToString() : "");
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <br />\r\n                                <span st" +
                    "yle=\"margin-left:18px; max-width: 450px; display: inline-block; word-wrap: break" +
                    "-word;\">");
            
            #line 729 "~/asset.aspx"
                                                                                                                                                                      // FirstIPAddress reduces the ipaddress column, and
                                                                                                                                                                      // its result is HTML-encoded.
                                                                                                                                                                      @__w.Write(Server.HtmlEncode(LS.General.FirstIPAddress(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["ipaddress"].ToString())));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n                                ");
            
            #line 730 "~/asset.aspx"
                                 // When switchassetid is set, a popup link to the switch asset
                                 // follows, then the port. The port is shown as "port Portname"
                                 // when IfDescription is empty and Portname set, and otherwise as
                                 // "ifIndex | IfDescription" plus "(ifName - ifAlias)" when ifName
                                 // is set.
                                 if (((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["switchassetid"].ToString() != "") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <img src=\"");
            
            #line 731 "~/asset.aspx"
                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/switch16.png\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n              " +
                    "                  <a class=\"popup\" rel=\"");
            
            #line 732 "~/asset.aspx"
                                                 @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["switchassetid"]));
            
            #line default
            #line hidden
            @__w.Write("\" href=\"");
            
            #line 732 "~/asset.aspx"
                                                                                                                      @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?assetid=");
            
            #line 732 "~/asset.aspx"
                                                                                                                                                 @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["switchassetid"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 732 "~/asset.aspx"
                                                                                                                                                                                                                                   @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["switchassetname"]));
            
            #line default
            #line hidden
            @__w.Write("</a> \r\n                                <img src=\"");
            
            #line 733 "~/asset.aspx"
                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/ethernet-connected.png\" height=\"12\" align=\"textbottom\" />\r\n                " +
                    "                ");
            
            #line 734 "~/asset.aspx"
                                 if (string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["IfDescription"].ToString())
                                    && !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["Portname"].ToString())) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    port ");
            
            #line 736 "~/asset.aspx"
                                     @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["Portname"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                ");
            
            #line 737 "~/asset.aspx"
                                 } else { 
            
            #line default
            #line hidden
            
            #line 738 "~/asset.aspx"
                                @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["ifIndex"]));
            
            #line default
            #line hidden
            @__w.Write(" | ");
            
            #line 738 "~/asset.aspx"
                                                                                               @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["IfDescription"]));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    ");
            
            #line 739 "~/asset.aspx"
                                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["ifName"].ToString())) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        (");
            
            #line 740 "~/asset.aspx"
                                     @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["ifName"]));
            
            #line default
            #line hidden
            @__w.Write(" ");
            
            #line 740 "~/asset.aspx"
                                                                                        // The alias and its " - " separator are written only
                                                                                        // when ifAlias is non-empty, so ifName alone reads
                                                                                        // "(ifName )".
                                                                                        if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["ifAlias"].ToString())) { 
            
            #line default
            #line hidden
            @__w.Write(" - ");
            
            #line 740 "~/asset.aspx"
                                    @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["ifAlias"]));
                                                                                                                                                                   }
            
            #line default
            #line hidden
            @__w.Write(")\r\n                                    ");
            
            #line 741 "~/asset.aspx"
                                     } 
            
            #line default
            #line hidden
            
            #line 742 "~/asset.aspx"
                                 } 
            
            #line default
            #line hidden
            
            #line 743 "~/asset.aspx"
                                } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <br/>\r\n                                ");
            
            #line 745 "~/asset.aspx"
                                 // LastSeen is shown under the adapter only when non-empty. DBNull
                                 // gives an empty string, so the DateTime cast below runs only for
                                 // real values.
                                 if (((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["LastSeen"].ToString() != "") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <span style=\"margin-left: 18px;\">");
            
            #line 746 "~/asset.aspx"
                                                                // Formatted with the current user's date-time
                                                                // format.
                                                                @__w.Write(((DateTime)((global::assetmaster)Master).ViewModel.DsWindowsNetwork.Rows[i]["LastSeen"]).ToString(LS.User.Current().DateTimeFormat));
            
            #line default
            #line hidden
            @__w.Write("</span>\r\n                                    <br />\r\n                                ");
            
            #line 748 "~/asset.aspx"
                                 } 
            
            #line default
            #line hidden
            
            #line 750 "~/asset.aspx"
                              // Tel is incremented once for each adapter actually written. Rows
                              // skipped by the test above do not count.
                              Tel++; 
            
            #line default
            #line hidden
            
            #line 751 "~/asset.aspx"
                             } 
                            } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                        </tr>\r\n              " +
                    "      ");
            
            #line 754 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            // diskspaceTr is where the disk space panel loads. With deleteIfEmpty true, the row is
            // removed when the response has no cells.
            @__w.Write("\r\n                    <tr id=\"diskspaceTr\"></tr>\r\n                    ");
            
            #line 756 "~/asset.aspx"
                // The SKU, hardware, software, firmware and device version rows are always passed
                // to MakeSummaryRow, even with empty Data.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "SKU",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SystemSKU"].ToString(),
                                Icon = "modeloverview.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 763 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Hardware version",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["HardwareVersion"].ToString(),
                                Icon = "version.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 770 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Software version",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SoftwareVersion"].ToString(),
                                Icon = "version.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 777 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Firmware version",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["FirmwareVersion"].ToString(),
                                Icon = "version.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 784 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Device version",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["DeviceVersion"].ToString(),
                                Icon = "version.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n\t\t\t\t\t\r\n\t\t\t\t\t");
            
            #line 791 "~/asset.aspx"
                     // The cores row is for type 74 with a non-empty Processors value. "1" reads
                     // "1 core" and "8" reads "8 cores".
                     if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] == 74 && !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processors"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 792 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Number of cores",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processors"].ToString() == "1" ? "1 core" : ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Processors"].ToString() + " cores",
                                            Icon = "processor.png",
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 800 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 801 "~/asset.aspx"
                     // The HTTP title and HTTPS server rows appear only when model or manufacturer
                     // is missing. The title row also needs httptitle to differ from model and a
                     // type other than "18".
                     if (string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["model"].ToString())
                        || string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["manufacturer"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 803 "~/asset.aspx"
                         if ((((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["httptitle"].ToString() != ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["model"].ToString()) && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"].ToString() != "18") { 
            
            #line default
            #line hidden
            
            #line 804 "~/asset.aspx"
                        // The stored title is HTML-decoded before it is passed on, so entities
                        // such as "&amp;" show as the characters they stand for.
                        @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Http title",
                                            Data = Server.HtmlDecode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["httptitle"].ToString()),
                                            Icon = "web.png"
                                        })
                                    );
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 811 "~/asset.aspx"
                         }  
            
            #line default
            #line hidden
            
            #line 812 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 813 "~/asset.aspx"
                     if (string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["model"].ToString())
                        || string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["manufacturer"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 815 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Https server",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["httpsserver"].ToString(),
                                            Icon = "webserver16.png",
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 822 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 823 "~/asset.aspx"
                // The OID, FTP, SMTP and SSH server rows always go through MakeSummaryRow with the
                // raw column values.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "OID",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["snmpoid"].ToString(),
                                Icon = "SNMP16.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 830 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "FTP",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["ftpheader"].ToString(),
                                Icon = "FTP2_16.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 837 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "SMTP",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["smtpheader"].ToString(),
                                Icon = "mailserver1_16.png",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 844 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "SSH server",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["sshserver"].ToString(),
                                Icon = "SSH16.png",
                            })
                        );

            
            #line default
            #line hidden
            // keyboardLayouts is the empty row the keyboard layout panel loads into. With
            // deleteIfEmpty true, it is removed when the response has no cells.
            @__w.Write("\r\n\r\n                    <tr id=\"keyboardLayouts\"></tr>\r\n\r\n                    " +
                    "  ");
            
            #line 851 "~/asset.aspx"
                       // The null and count checks guard First(), which throws on an empty list.
                       // Only the first entry's Name is shown here. The host list later walks all
                       // entries.
                       if (((global::assetmaster)Master).ViewModel.HyperVGuests != null && ((global::assetmaster)Master).ViewModel.HyperVGuests.Count > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                          <tr>\r\n                              <td align=\"righ" +
                    "t\" valign=\"top\" style=\"white-space: nowrap;\"><strong>&nbsp;Hyper-V guest name:" +
                    "</strong>&nbsp;</td>\r\n                              <td align=\"left\">\r\n                " +
                    "                  <img src=\"");
            
            #line 854 "~/asset.aspx"
                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/hypervguest_16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" " +
                    "/> \r\n                                  ");
            
            #line 855 "~/asset.aspx"
                               @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.HyperVGuests.First().Name));
            
            #line default
            #line hidden
            @__w.Write("   \r\n                              </td>\r\n                          </tr>\r\n   " +
                    "                   ");
            
            #line 858 "~/asset.aspx"
                      } 
            
            #line default
            #line hidden
            
            #line 860 "~/asset.aspx"
                     if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Comments"].ToString() != "") { 
            
            #line default
            #line hidden
            
            #line 861 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Comments",
                                            Data = LS.General.FixMessage(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Comments"].ToString())),
                                            Icon = "pencil.png",
                                            DoNotEncodeData = true
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 871 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 872 "~/asset.aspx"
                     // One UPS table row is written for each DsUps column whose value in the first
                     // row is non-empty, labelled with the column caption. The caption then picks
                     // the formatting.
                     if (DsUps.Rows.Count > 0) { 
                        foreach (DataColumn item in DsUps.Columns) {
                            // Empty values, including DBNull, which gives an empty string, produce
                            // no row at all.
                            if (DsUps.Rows[0][item].ToString() != "") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <tr>\r\n                                    <td " +
                    "align=\"right\" valign=\"top\" ><b>");
            
            #line 876 "~/asset.aspx"
                                                                @__w.Write(Server.HtmlEncode(item.Caption + ":"));
            
            #line default
            #line hidden
            @__w.Write("</b></td>\r\n                                    <td align=\"left\" style=\"white-sp" +
                    "ace: wrap; max-width:300px; word-break: break-all;\">\r\n                          " +
                    "              ");
            
            #line 878 "~/asset.aspx"
                                         if (item.Caption.ToString() == "BatteryStatus") { 
                                                string status = "Unknown";
                                                string color = "grey";
                                                // BatteryStatus "2", "3" and "4" map to green
                                                // Normal, orange Low and red Depleted. Any other
                                                // value shows grey Unknown.
                                                switch (DsUps.Rows[0][item].ToString()) 
                                                {
                                                    case "2":
                                                        color = "green";
                                                        status = "Normal";
                                                        break;
                                                    case "3":
                                                        color = "orange";
                                                        status = "Low";
                                                        break;
                                                    case "4":
                                                        color = "red";
                                                        status = "Depleted";
                                                        break;
                                                }

            
            #line default
            #line hidden
            @__w.Write("<span style=\"color: ");
            
            #line 895 "~/asset.aspx"
                                                                   @__w.Write(Server.HtmlEncode(color));
            
            #line default
            #line hidden
            @__w.Write(";\">");
            
            #line 895 "~/asset.aspx"
                                                                                        @__w.Write(Server.HtmlEncode(status));
            
            #line default
            #line hidden
            @__w.Write("</span>");
            
            #line 896 "~/asset.aspx"
                                                } else if (item.Caption == "LastChanged") { 
            
            #line default
            #line hidden
            
            #line 897 "~/asset.aspx"
                                       // LastChanged is cast to DateTime and formatted with the
                                       // user's date format plus " HH:mm:ss".
                                       @__w.Write(Server.HtmlEncode(((DateTime)DsUps.Rows[0][item])
                                        .ToString(LS.User.Current().DateFormat + " HH:mm:ss")));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        ");
            
            #line 898 "~/asset.aspx"
                                                } else if (item.Caption == "EstimatedChargeRemaining") { 
                                                    // Double.Parse throws on text that is not a number.
                                                    // Empty values never reach it because of the check
                                                    // above.
                                                    var charge = Double.Parse(DsUps.Rows[0][item].ToString());
                                                
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                                            <table border=\"0\" cellspacin" +
                    "g=\"0\" cellpadding=\"0\">\r\n                                                    <tr" +
                    ">\r\n                                                      <td>\r\n                    " +
                    "                                      <table width=\"140\" border=\"0\" cellspacing" +
                    "=\"0\" cellpadding=\"0\">\r\n                                                         " +
                    "   <tr>\r\n                                                                  <td styl" +
                    "e=\"border-top:solid 1px #b2b2b2;border-bottom:solid 1px #8c8c8c;border-left:solid" +
                    " 1px #b2b2b2;border-right:solid 1px #b2b2b2; height: 9px; line-height: 0; font-siz" +
                    "e: 0;\">\r\n                                                                    <img src" +
                    "=\"");
            
            #line 911 "~/asset.aspx"
                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 911 "~/asset.aspx"
                                                                                          // Below 25 gives red, below 55 gives orange, and
                                                                                          // anything else green. So 20 is red, 40 is orange
                                                                                          // and 80 is green.
                                                                                          @__w.Write(Server.HtmlEncode(charge < 25 ? "diskred" : charge < 55 ? "diskorange" : "diskgreen"));
            
            #line default
            #line hidden
            @__w.Write(".png\" width=\"");
            
            #line 911 "~/asset.aspx"
                                                                                                                                                                                                         // The bar sits in a 140px table, so 1.4px per
                                                                                                                                                                                                         // percent fills it exactly at 100. A charge of 37
                                                                                                                                                                                                         // gives Math.Round(51.8, 0) = 52px, and values above
                                                                                                                                                                                                         // 100 produce a bar wider than the table.
                                                                                                                                                                                                         @__w.Write(Math.Round(charge * 1.4, 0));
            
            #line default
            #line hidden
            @__w.Write("\" height=\"9\" title=\"");
            
            #line 911 "~/asset.aspx"
                                                                                                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode((object)charge));
            
            #line default
            #line hidden
            @__w.Write(" %\"/>\r\n                                                                  </td>\r\n " +
                    "                                                               </tr>\r\n             " +
                    "                                             </table>\r\n                              " +
                    "                        </td>\r\n                                                     " +
                    " <td><span class=\"sml\">&nbsp;");
            
            #line 917 "~/asset.aspx"
                                                                                      // The text beside the bar is rounded to one decimal,
                                                                                      // so 37.26 shows as "37.3 %".
                                                                                      @__w.Write(Math.Round(charge, 1));
            
            #line default
            #line hidden
            @__w.Write(" %</span></td>\r\n                                                    </tr>\r\n     " +
                    "                                       </table>\r\n                                    " +
                    "    ");
            
            #line 920 "~/asset.aspx"
                                                } else { 
                                                    // Other columns get a unit by caption: minutes,
                                                    // volts, degrees Celsius, seconds or amps. Any other
                                                    // caption shows the bare value, so BatteryVoltage
                                                    // "13.6" shows "13.6 V".
                                                    string extension = "";
                                                    switch (item.Caption) { 
                                                        case "EstimatedMinutesRemaining":
                                                            extension = $" min";
                                                            break;
                                                        case "BatteryVoltage":
                                                            extension = $" V";
                                                            break;
                                                        case "BatteryTemperature":
                                                            // The interpolation inserts the character U+00B0, so
                                                            // the suffix reads " °C".
                                                            extension = $" {'\u00B0'}C";
                                                            break;
                                                        case "SecondsOnBattery":
                                                            extension = $" s";
                                                            break;
                                                        case "BatteryCurrent":
                                                            extension = $" Amp";
                                                            break;
                                                    }
                                                
            
            #line default
            #line hidden
            
            #line 941 "~/asset.aspx"
                                       // The value and its unit are HTML-encoded together.
                                       @__w.Write(Server.HtmlEncode(DsUps.Rows[0][item]?.ToString() + extension));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        ");
            
            #line 942 "~/asset.aspx"
                                 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </td>\r\n                                " +
                    "</tr>\r\n                            ");
            
            #line 945 "~/asset.aspx"
                             } 
            
            #line default
            #line hidden
            
            #line 946 "~/asset.aspx"
                        } 
                    } 
            
            #line default
            #line hidden
            // Closes the general data table after the extendedDisplayDataTr anchor. Then come the
            // panel divs in the left column. iomtSummary is written only under the same toggle
            // that adds its load.
            @__w.Write("\r\n                    <tr id=\"extendedDisplayDataTr\"></tr>\r\n                  " +
                    "</table>\r\n                </div>\r\n                <div id=\"otSummary\"></div>\r\n" +
                    "                ");
            
            #line 952 "~/asset.aspx"
                 if(Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled) { 
            
            #line default
            #line hidden
            @__w.Write("<div id=\"iomtSummary\"></div>");
            
            #line 952 "~/asset.aspx"
                                                                                                                           } 
            
            #line default
            #line hidden
            // The extended display panel loads into the extendedDisplayDataTd cell, a column of
            // its own between the general data and the lifecycle column.
            @__w.Write("\r\n                <div id=\"itSummary\"></div>\r\n                <div id=\"printerSu" +
                    "mmary\"></div>\r\n                <div id=\"activeDirectorySummary\"></div>\r\n        " +
                    "        <div id=\"intuneSummary\"></div>\r\n                <div id=\"vmwareWorkspaceOn" +
                    "eUemSummary\"></div>\r\n                <div id=\"awsSummary\"></div>\r\n                " +
                    "<div id=\"azureSummary\"></div>\r\n                <div id=\"vmwareSummary\"></div>\r\n   " +
                    "             <div id=\"citrixSummary\"></div>\r\n                <div id=\"chromeosSumma" +
                    "ry\"></div>\r\n              </td>\r\n              <td align=\"center\" valign=\"top" +
                    "\" class=\"stipleft\" style=\"padding: 0px;\" id=\"extendedDisplayDataTd\"></td>\r\n    " +
                    "          <td align=\"center\" valign=\"top\" class=\"stipleft\" style=\"padding-left" +
                    ": 10px;\">\r\n                <table width=\"100%\" border=\"0\" cellpadding=\"3\" cell" +
                    "spacing=\"2\" >\r\n                    ");
            
            #line 972 "~/asset.aspx"
               @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("Lifecycle information", false, 2, "", "", "", ""));
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    ");
            
            #line 974 "~/asset.aspx"
                // Id AssetStateSummaryRow is referenced by the head script, which moves the device
                // status row to sit after it.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Id = "AssetStateSummaryRow",
                                Title = "State",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["statename"].ToString(),
                                Url = LS.General.PathPrefix() +
                                "Report/report.aspx?det=Web50getdevicebystate&title=All%20" +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["statename"].ToString()) +
                                "%20assets&@state=" +
                                Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["state"].ToString()),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    ");
            
            #line 985 "~/asset.aspx"
                     // The serial row appears when the serial is set and its first seven
                     // characters differ from the checked prefix. The link is empty for
                     // LightweightDisplay or when DsAssetVendor has no rows. Otherwise fixlink
                     // builds it from the vendor's assetlink, serial, model and SKU, opening in a
                     // new window. Serials with that prefix take the else-if and show without a
                     // link, and an empty serial gets no row.
                     if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString()) && LS.Strings.Left(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString(), 7) != "VMware-") { 
            
            #line default
            #line hidden
            
            #line 986 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Serial",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString(),
                                            Url = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"].ToString() == ((int)LS.Enums.AssetType.LightweightDisplay).ToString() || ((global::assetmaster)Master).ViewModel.DsAssetVendor.Rows.Count == 0 ? string.Empty :
                                                LS.General.fixlink(((global::assetmaster)Master).ViewModel.DsAssetVendor.Rows[0]["assetlink"].ToString(), ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString(), ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Model"].ToString(), ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["SystemSKU"].ToString()),
                                            BlankLink = true
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 994 "~/asset.aspx"
                         // The express-code row appears when the lowercased manufacturer contains
                         // the checked substring. GetDellExpressCode derives it from the serial.
                         if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Manufacturer"].ToString().ToLowerInvariant().IndexOf("dell") != -1) { 
            
            #line default
            #line hidden
            
            #line 995 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                            new LS.Models.Assets.AssetSummaryRow
                                            {
                                                Title = "Express code",
                                                Data = LS.General.GetDellExpressCode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString())
                                            })
                                        );
                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 1001 "~/asset.aspx"
                         } 
            
            #line default
            #line hidden
            
            #line 1002 "~/asset.aspx"
                     } else if (LS.Strings.Left(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString(), 7) == "VMware-") { 
            
            #line default
            #line hidden
            
            #line 1003 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Serial",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString()
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1010 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1012 "~/asset.aspx"
                // Purchased and Warranty show "unknown" when the column is empty, DBNull included,
                // and otherwise the date in the user's date format.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Purchased",
                                Data = !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Purchasedate"].ToString()) ?
                                ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Purchasedate"]).ToString(LS.User.Current().DateFormat) : "unknown"
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1021 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Warranty",
                                Data = !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Warrantydate"].ToString()) ?
                                ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Warrantydate"]).ToString(LS.User.Current().DateFormat) : "unknown"
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write(" \r\n                    ");
            
            #line 1030 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Country code",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["WarrantyCountryCode"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write(" \r\n\r\n                    ");
            
            #line 1036 "~/asset.aspx"
               // Starts the scan summary section. Its OT, IoMT and IT anchor rows are written here
               // so that the head script's callbacks can insert scan info after them.
               @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("Scan summary", false, 2, "", "", "", ""));
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1037 "~/asset.aspx"
                     // The scan status row appears only when scanserver is set. It holds the
                     // scanstatus div and the scanimage image with rel "0".
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["scanserver"].ToString())) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td align=\"right" +
                    "\" valign=\"top\"><strong>Scan status:</strong>&nbsp;</td>\r\n                         " +
                    "   <td align=\"left\"><div id=\"scanstatus\" style=\"height:16px; white-space: nowrap" +
                    ";\"><img src=\"");
            
            #line 1039 "~/asset.aspx"
                                                                                                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/idle.png\" alt=\"\" width=\"16\" height=\"11\" id=\"scanimage\" rel=\"0\" /></di" +
                    "v></td>\r\n                        </tr>\r\n                    ");
            
            #line 1040 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1042 "~/asset.aspx"
                     // The scan server row is hidden only when all three hold: the type is
                     // OTHardware, ScannedBy is 0, and the sync toggle is on. FixDbNull is applied
                     // to both columns before comparing.
                     if (
						LS.Utils.FixDbNull<int>(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettype"]) != (int)LS.Enums.AssetType.OTHardware || 
						LS.Utils.FixDbNull<int>(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["ScannedBy"]) != 0 || 
						!Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled
					) { 
            
            #line default
            #line hidden
            
            #line 1046 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Scan server",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["scanserver"].ToString(),
                                            Url = LS.General.PathPrefix() +
                                                "Report/report.aspx?det=web50serverassets&title=Assets%20linked%20to%20Scanserver%20" +
                                                Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["scanserver"].ToString()) +
                                                "&@scanserver=" +
                                                Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["scanserver"].ToString()),
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1057 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr id=\"otScanInfoTr\"></tr>\r\n                    ");
            
            #line 1059 "~/asset.aspx"
                     if(Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled) { 
            
            #line default
            #line hidden
            // iomtScanInfoTr is written only under the medical-protocols toggle, matching the head
            // script's IoMT load that inserts rows after it.
            @__w.Write("<tr id=\"iomtScanInfoTr\"></tr>");
            
            #line 1059 "~/asset.aspx"
                                                                                                                                             } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr id=\"itScanInfoTr\"></tr>\r\n                    ");
            
            #line 1061 "~/asset.aspx"
                // "Created at" shows "Never" when First seen is empty. Otherwise it shows date and
                // time in the user's date format plus " HH:mm:ss".
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Created at",
                                Data = !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["First seen"].ToString()) ?
                                ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["First seen"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss") :
                                "Never",
                                Info = "This value represents the first time Miletra or a user manually added this asset to the assets list. It does not require a successful scan."
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1072 "~/asset.aspx"
                     // The last successful scan row is shown only when the view model's
                     // ShouldShowLastseen is true.
                     if (((global::assetmaster)Master).ViewModel.ShouldShowLastseen) { 
            
            #line default
            #line hidden
            
            #line 1073 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Last successful scan",
                                Data = !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Lastseen"].ToString()) ?
                                ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Lastseen"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss") :
                                "Never",
                                Info = "This value represents the last time Miletra was able to successfully scan this asset directly."
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1084 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1086 "~/asset.aspx"
                // The warning text is set when ErrorCount is above 0 and is empty otherwise.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                new LS.Models.Assets.AssetSummaryRow
                {
                    Title = "Last scan attempt",
                    Data = !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Lasttried"].ToString()) ?
                    ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Lasttried"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss") :
                    "Never",
                    Info = "This value represents the last time Miletra tried to scan this asset directly.",
                    Warning = ((global::assetmaster)Master).ViewModel.ErrorCount > 0 ? "Scan issue found, please check the \"Scan Issues\" tab for the details." : string.Empty
                })
            );

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    ");
            
            #line 1098 "~/asset.aspx"
                     // The OT, IoMT and IT sensor rows each check Columns.Contains first. A
                     // DsAsset without that column skips the row instead of throwing on the
                     // indexer, and the OT row also needs the sync toggle.
                     if (Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled && ((global::assetmaster)Master).ViewModel.DsAsset.Columns.Contains("OtLastScan") && !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OtLastScan"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1099 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Last sensor scan (OT)",
                                            Data = ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OtLastScan"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"),
                                            Info = "This value represents the last time a sensor picked up this asset."
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1106 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1107 "~/asset.aspx"
                     if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMedicalProtocolsEnabled && 
                         ((global::assetmaster)Master).ViewModel.DsAsset.Columns.Contains("IomtLastScan") && 
                         //IoMT only sensors don't have OT included but this column is in dsAsset and can be empty or NULL.
                         !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["IomtLastScan"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1110 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Last sensor scan (IoMT)",
                                            Data = ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["IomtLastScan"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"),
                                            Info = "This value represents the last time a sensor picked up this asset."
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1117 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1118 "~/asset.aspx"
                     if (((global::assetmaster)Master).ViewModel.DsAsset.Columns.Contains("ItLastScan") && !String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["ItLastScan"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1119 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Last sensor scan (IT)",
                                            Data = ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["ItLastScan"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"),
                                            Info = "This value represents the last time a sensor picked up this asset."
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1126 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1127 "~/asset.aspx"
                     // The radar scan row is for types other than PC with a non-empty
                     // LastAssetRadarScan.
                     if ((int)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"] != (int)LS.Enums.AssetType.PC && !string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastAssetRadarScan"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1128 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Last Asset Radar scan",
                                            Data = ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastAssetRadarScan"]).ToString(LS.User.Current().DateFormat + " HH:mm:ss"),
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1134 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1136 "~/asset.aspx"
                // The location header carries Id AssetSummaryLocationHeader, which the
                // indirect-scan callback uses as the point to insert its rows before.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow(
                            new LS.Models.Assets.AssetSummaryHeaderRow
                            {
                                Id = "AssetSummaryLocationHeader",
                                Title = "Location",
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    ");
            
            #line 1144 "~/asset.aspx"
                     // The IP location row appears only when iplocation is set. Its value is
                     // URL-encoded for both the report filter and the title.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["iplocation"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1145 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "IP location",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["iplocation"].ToString(),
                                Url = LS.General.PathPrefix() +
                                    "Report/report.aspx?det=web50get1IPlocation&amp;@iplocation=" +
                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["iplocation"].ToString()) +
                                    "&amp;title=IP%20Location%20" +
                                    Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["iplocation"].ToString()),
                                })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1155 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    <tr>\r\n                        <td width=\"90\" " +
                    "align=\"right\" valign=\"top\" style=\"white-space: nowrap;\"><strong>Asset locatio" +
                    "n:</strong>&nbsp;</td>\r\n                        <td align=\"left\" id=\"assetlocation\"" +
                    " align=\"left\">\r\n                        ");
            
            #line 1158 "~/asset.aspx"
                         // With a location, the cell shows a popup link to the location asset with
                         // rid set to RelationID, plus a remove link with id removelocation for
                         // Edit users. Without one, it shows a link to the report of assets with
                         // no location and an addtolocation link.
                         if (((global::assetmaster)Master).ViewModel.Location.Rows.Count > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <img alt=\"\" width=\"16\" height=\"16\"src=" +
                    "\"");
            
            #line 1159 "~/asset.aspx"
                                            @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/map16.png\" align=\"absbottom\"/>\r\n                                <a class" +
                    "=\"popup\" rel=\"");
            
            #line 1160 "~/asset.aspx"
                                                             @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.Location.Rows[0]["AssetID"]));
            
            #line default
            #line hidden
            @__w.Write("\" href=\"");
            
            #line 1160 "~/asset.aspx"
                                                                                                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?AssetID=");
            
            #line 1160 "~/asset.aspx"
                                                                                                                                                @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.Location.Rows[0]["AssetID"]));
            
            #line default
            #line hidden
            @__w.Write("&rid=");
            
            #line 1160 "~/asset.aspx"
                                                                                                                                                                                         @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.Location.Rows[0]["RelationID"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 1160 "~/asset.aspx"
                                                                                                                                                                                                                                     @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.Location.Rows[0]["AssetName"]));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                                ");
            
            #line 1161 "~/asset.aspx"
                                 if (LS.User.Current().IsInRole(LS.Enums.Permission.Edit)) { 
            
            #line default
            #line hidden
            @__w.Write("<a style=\"float: right;\" href=\"#\" id=\"removelocation\" title=\"remove from locat" +
                    "ion\"><img alt=\"\" src=\"");
            
            #line 1161 "~/asset.aspx"
                                                                                                                                                                                                                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/delete.png\" align=\"absbottom\"/></a>");
            
            #line 1161 "~/asset.aspx"
                                                                                                                                                                                                                                                                                                         } 
            
            #line default
            #line hidden
            
            #line 1162 "~/asset.aspx"
                         } else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <a href=\"");
            
            #line 1163 "~/asset.aspx"
                                     @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The add link carries the asset id and the 16px type icon name as query values, both
            // HTML-encoded.
            @__w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\">Unde" +
                    "fined</a>\r\n                                &nbsp;\r\n                                <" +
                    "a title=\"Add to location\" id=\"addtolocation\" href=\"");
            
            #line 1165 "~/asset.aspx"
                                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("AssetActions.aspx?action=addtolocation&assetid=");
            
            #line 1165 "~/asset.aspx"
                                                                                                                                @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assetid"]));
            
            #line default
            #line hidden
            @__w.Write("&icon=");
            
            #line 1165 "~/asset.aspx"
                                                                                                                                                                               @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssetTypeIcon16"]));
            
            #line default
            #line hidden
            @__w.Write("\"><img class=\"addlocation\" src=\"");
            
            #line 1165 "~/asset.aspx"
                                                                                                                                                                                                                                                                @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/gpin16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\"/>" +
                    "</a>\r\n                            ");
            
            #line 1166 "~/asset.aspx"
                         } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        </td>\r\n                    </tr>\r\n\r\n                    " +
                    "");
            
            #line 1170 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Location",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Location"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1176 "~/asset.aspx"
                     // The contact link is "mailto:" plus the encoded value only when
                     // RegexValidation.Email accepts it. Otherwise the contact is plain text.
                     if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Contact"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1177 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Contact",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Contact"].ToString(),
                                            Url = !LS.RegexValidation.Email(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Contact"].ToString()) ? string.Empty : "mailto:" + Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Contact"].ToString()),
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1184 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1185 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Branch office",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Branchoffice"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1191 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Barcode",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["BarCode"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("           \r\n                    ");
            
            #line 1197 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Building",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Building"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1203 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Order",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["OrderNumber"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("             \r\n                    ");
            
            #line 1209 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Department",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Department"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1215 "~/asset.aspx"
                     // Walks every row of DsAsset, not just the first, and writes at most one
                     // vCenter row. That row is the first one with a vcentername whose
                     // ManagementServerIp equals its vCenterIpAddress, after which the loop
                     // breaks.
                     foreach (DataRow row in ((global::assetmaster)Master).ViewModel.DsAsset.Rows) { 
            
            #line default
            #line hidden
            
            #line 1216 "~/asset.aspx"
                          if (row["vcentername"].ToString() != "" && row["ManagementServerIp"].ToString() == row["vCenterIpAddress"].ToString())  { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                <tr>\r\n                                    <td " +
                    "width=\"90\" align=\"right\" valign=\"top\"><strong>VCenter:</strong>&nbsp;</td>\r" +
                    "\n                                    <td align=\"left\" >\r\n                        " +
                    "                <img src=\"");
            
            #line 1219 "~/asset.aspx"
                                                   @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/vcenter16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r" +
                    "\n                                        <a href=\"");
            
            #line 1220 "~/asset.aspx"
                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?AssetID=");
            
            #line 1220 "~/asset.aspx"
                                                                                                @__w.Write(Server.UrlEncode(row["vcenterassetid"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"popup\" rel=\"");
            
            #line 1220 "~/asset.aspx"
                                                                                                                                                                           @__w.Write(HttpUtility.HtmlEncode(row["vcenterassetid"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 1220 "~/asset.aspx"
                                                                                                                                                                                                                        @__w.Write(HttpUtility.HtmlEncode(row["vcentername"]));
            
            #line default
            #line hidden
            @__w.Write("</a>                             \r\n                                    </td>\r" +
                    "\n                                </tr>\r\n                                ");
            
            #line 1222 "~/asset.aspx"
                                  break; 
            
            #line default
            #line hidden
            
            #line 1223 "~/asset.aspx"
                          } 
            
            #line default
            #line hidden
            
            #line 1224 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1226 "~/asset.aspx"
                // The ESXi row is always passed to MakeSummaryRow. It is a popup link to
                // esxihostassetid, URL-encoded in the href and raw in Rel.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "ESXi server",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["esxihostname"].ToString(),
                                Icon = "vmware16.png",
                                Class = "popup",
                                Url = LS.General.PathPrefix() + "asset.aspx?AssetID=" + Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["esxihostassetid"].ToString()),
                                Rel = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["esxihostassetid"].ToString(),
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    ");
            
            #line 1239 "~/asset.aspx"
                     if (((global::assetmaster)Master).ViewModel.HyperVGuests != null && ((global::assetmaster)Master).ViewModel.HyperVGuests.Count > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                        <tr>\r\n                            <td width=\"90\" " +
                    "align=\"right\" valign=\"top\"><strong>Hyper-V host");
            
            #line 1241 "~/asset.aspx"
                                                                   // The label gets "s" when the list has more than one
                                                                   // entry, so two entries give a plural label.
                                                                   @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.HyperVGuests.Count > 1 ? "s" : ""));
            
            #line default
            #line hidden
            @__w.Write(":</strong>&nbsp;</td>\r\n                            <td align=\"left\">\r\n          " +
                    "                      ");
            
            #line 1242 "~/asset.aspx"
                                 for(int i = 0; i < ((global::assetmaster)Master).ViewModel.HyperVGuests.Count; i++) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <div style=\"margin-bottom: 2px;\">\r\n  " +
                    "                                      <img src=\"");
            
            #line 1244 "~/asset.aspx"
                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/Windows16.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" /> \r\n " +
                    "                                       <a href=\"");
            
            #line 1245 "~/asset.aspx"
                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?AssetID=");
            
            #line 1245 "~/asset.aspx"
                                                                                                @__w.Write(((global::assetmaster)Master).ViewModel.HyperVGuests[i].AssetId);
            
            #line default
            #line hidden
            @__w.Write("\" class=\"popup\" rel=\"");
            
            #line 1245 "~/asset.aspx"
                                                                                                                                                                      @__w.Write(HttpUtility.HtmlEncode((object)((global::assetmaster)Master).ViewModel.HyperVGuests[i].AssetId));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 1245 "~/asset.aspx"
                                                                                                                                                                                                                                                   @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.HyperVGuests[i].HostName));
            
            #line default
            #line hidden
            @__w.Write("</a>    \r\n                                        ");
            
            #line 1246 "~/asset.aspx"
                                         // ",</br>" follows every entry except the last, so with
                                         // three entries, entries 0 and 1 get it.
                                         @__w.Write(i < ((global::assetmaster)Master).ViewModel.HyperVGuests.Count - 1 ? ",</br>" : "");
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    </div>\r\n                               " +
                    " ");
            
            #line 1247 "~/asset.aspx"
                                 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </td>\r\n                        </tr>\r\n             " +
                    "       ");
            
            #line 1250 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1252 "~/asset.aspx"
                     // The vPro row needs VproEnabled and a non-DBNull "IP Address". The version
                     // and URL come from the view model, and the link opens in a new window.
                     if (((global::assetmaster)Master).ViewModel.VproEnabled && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["IP Address"] != DBNull.Value) { 
            
            #line default
            #line hidden
            
            #line 1253 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "vPro AMT",
                                            Data = ((global::assetmaster)Master).ViewModel.VproVersion,
                                            Url = ((global::assetmaster)Master).ViewModel.VproUrl,
                                            BlankLink = true
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1261 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1262 "~/asset.aspx"
                // The pool row is always passed to MakeSummaryRow, with a popup link to
                // xenpoolassetid.
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                            new LS.Models.Assets.AssetSummaryRow
                            {
                                Title = "Pool",
                                Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["xenpool"].ToString(),
                                Icon = "XenServer_Pool16.png",
                                Class = "popup",
                                Rel = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["xenpoolassetid"].ToString(),
                                Url = LS.General.PathPrefix() + "asset.aspx?AssetID=" + Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["xenpoolassetid"].ToString())
                            })
                        );

            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1274 "~/asset.aspx"
                     // The host row needs both hostAssetIdFromCurrentGuest and
                     // hostNameFromCurrentGuest to be non-empty.
                     if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["hostAssetIdFromCurrentGuest"].ToString() != "" && ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["hostNameFromCurrentGuest"].ToString() != "") { 
            
            #line default
            #line hidden
            
            #line 1275 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "XenServer",
                                            Data = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["hostNameFromCurrentGuest"].ToString(),
                                            Icon = "XenServer_Host16.png",
                                            Class = "popup",
                                            Rel = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["hostAssetIdFromCurrentGuest"].ToString(),
                                            Url = LS.General.PathPrefix() + "asset.aspx?AssetID=" + Server.UrlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["hostAssetIdFromCurrentGuest"].ToString())
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                    ");
            
            #line 1287 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            
            #line 1288 "~/asset.aspx"
                     // The management-server row appears when SccmAsset is set. The server name is
                     // a popup link when SccmServerAssetId is above 0 and plain text otherwise. A
                     // final link opens the client data page for SccmAsset.AssetId.
                     if (((global::assetmaster)Master).ViewModel.SccmAsset != null) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                    <tr>\r\n                        <td width=\"84\" align=\"" +
                    "right\" valign=\"top\"><strong>SCCM Server:</strong>&nbsp;</td>\r\n                     " +
                    "   <td align=\"left\">\r\n                            <table>\r\n                         " +
                    "       <tr>\r\n                                    <td>\r\n                               " +
                    "         <img src=\"");
            
            #line 1294 "~/asset.aspx"
                                             @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 1294 "~/asset.aspx"
                                                                      @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.SccmServerIcon));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"12\" height=\"12\" hspace=\"1\" align=\"absbottom\" />\r\n           " +
                    "                         </td>\r\n                                    <td>\r\n        " +
                    "                                ");
            
            #line 1297 "~/asset.aspx"
                                     if (((global::assetmaster)Master).ViewModel.SccmServerAssetId > 0) { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                            <a href=\"");
            
            #line 1298 "~/asset.aspx"
                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("asset.aspx?AssetID=");
            
            #line 1298 "~/asset.aspx"
                                                                                                    @__w.Write(HttpUtility.HtmlEncode((object)((global::assetmaster)Master).ViewModel.SccmServerAssetId));
            
            #line default
            #line hidden
            @__w.Write("\" class=\"popup\" rel=\"");
            
            #line 1298 "~/asset.aspx"
                                                                                                                                                              @__w.Write(HttpUtility.HtmlEncode((object)((global::assetmaster)Master).ViewModel.SccmServerAssetId));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 1298 "~/asset.aspx"
                                                                                                                                                                                                           @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.SccmServerName));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                                        ");
            
            #line 1299 "~/asset.aspx"
                                     } else { 
            
            #line default
            #line hidden
            
            #line 1300 "~/asset.aspx"
                                @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.SccmServerName));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        ");
            
            #line 1301 "~/asset.aspx"
                                     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                        &nbsp;\r\n                              " +
                    "      </td>\r\n                                    <td>\r\n                           " +
                    "             <a href=\"");
            
            #line 1304 "~/asset.aspx"
                                                 @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Asset/SCCM/SccmConfig.aspx?AssetID=");
            
            #line 1304 "~/asset.aspx"
                                                                                                        @__w.Write(HttpUtility.HtmlEncode((object)((global::assetmaster)Master).ViewModel.SccmAsset.AssetId));
            
            #line default
            #line hidden
            @__w.Write("&amp;maindet=sccm&amp;subdet=generalSccmInfo&amp;Title=SCCM : General Info&win" +
                    "=1\">View client data</a>\r\n                                    </td>\r\n              " +
                    "                  </tr>\r\n                            </table>\r\n                  " +
                    "      </td>\r\n                    </tr>  \r\n                  ");
            
            #line 1308 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                    <tr id=\"awsLocationDataTr\"></tr>\r\n\r\n                  " +
                    "  ");
            
            #line 1312 "~/asset.aspx"
                     // The maintenance header appears when any of the three dates is set. Each row
                     // then has its own non-empty check before its DateTime cast.
                     if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastPatched"].ToString()) ||
                        !string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastFullbackup"].ToString()) ||
                        !string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastFullimage"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1314 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("Maintenance information", false, 2, "", "", "", ""));
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                        ");
            
            #line 1316 "~/asset.aspx"
                         if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastPatched"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1317 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Last patched",
                                            Data = ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastPatched"]).ToString(LS.User.Current().DateFormat),
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 1323 "~/asset.aspx"
                         } 
            
            #line default
            #line hidden
            
            #line 1324 "~/asset.aspx"
                         if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastFullbackup"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1325 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Last backup",
                                            Data = ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastFullbackup"]).ToString(LS.User.Current().DateFormat),
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 1331 "~/asset.aspx"
                         } 
            
            #line default
            #line hidden
            
            #line 1332 "~/asset.aspx"
                         if (!string.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastFullimage"].ToString())) { 
            
            #line default
            #line hidden
            
            #line 1333 "~/asset.aspx"
                    @__w.Write(LS.WS.AssetPageActions.MakeSummaryRow(
                                        new LS.Models.Assets.AssetSummaryRow
                                        {
                                            Title = "Last image",
                                            Data = ((DateTime)((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["LastFullimage"]).ToString(LS.User.Current().DateFormat),
                                        })
                                    );
                        
            
            #line default
            #line hidden
            @__w.Write("\r\n                        ");
            
            #line 1339 "~/asset.aspx"
                         } 
            
            #line default
            #line hidden
            
            #line 1340 "~/asset.aspx"
                     } 
            
            #line default
            #line hidden
            @__w.Write("\r\n              </table></td>\r\n              <td align=\"center\" valign=\"top" +
                    "\" class=\"stipleft\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacin" +
                    "g=\"2\" >\r\n\r\n                ");
            
            #line 1345 "~/asset.aspx"
                
                    // The first pass over custom1 to custom20 only decides whether to write the
                    // header. It stops at the first non-empty field.
                    var customfieldsexist = false;
                    for (int i = 1; i < 21; i++) { 
                        if (!String.IsNullOrEmpty(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["custom" + i.ToString()].ToString())) {
                            customfieldsexist = true;
                            break;
                        }
                    }
                
            
            #line default
            #line hidden
            
            #line 1353 "~/asset.aspx"
                 if (customfieldsexist) { 
            
            #line default
            #line hidden
            
            #line 1354 "~/asset.aspx"
                @__w.Write(LS.WS.AssetPageActions.MakeSummaryHeaderRow("Custom fields", false, 2, "", "", "", ""));
            
            #line default
            #line hidden
            @__w.Write("\r\n                ");
            
            #line 1355 "~/asset.aspx"
                 } 
            
            #line default
            #line hidden
            
            #line 1356 "~/asset.aspx"
                
                    // The second pass renders each non-empty field. DsCustomNames row i - 1 holds
                    // the type, display name and info for field i, so that table needs at least 20
                    // rows.
                    for (int i = 1; i < 21; i++) {
                        string type = ((global::assetmaster)Master).ViewModel.DsCustomNames.Rows[i - 1]["Type"].ToString();
                        if (((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["custom" + i.ToString()].ToString() != "") {
                            var cfDate = "";
                            // Values of the DateUs type are test-parsed. If parsing fails, cfDate
                            // becomes "err" and the whole row is skipped, so no partial row is
                            // written. Other types are not checked in advance.
                            if (type == ((int)LS.Enums.CustomColumnTypes.DateUs).ToString()) {
                                try {
                                    cfDate = DateTime.Parse(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()).ToString(LS.User.Current().DateFormat);
                                } catch {
                                    cfDate = "err"; //Don't print any error, unexpected.
                                }
                            }
                            if (cfDate != "err") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            <tr>\r\n                              <td width=\"" +
                    "84\" align=\"right\" valign=\"top\">\r\n                                    ");
            
            #line 1368 "~/asset.aspx"
                               string customfielddn = ((global::assetmaster)Master).ViewModel.DsCustomNames.Rows[i - 1]["Displayname"].ToString();
                                
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <strong style=\"white-space: nowrap;\">");
            
            #line 1370 "~/asset.aspx"
                                                                    // An empty display name falls back to a two-digit
                                                                    // label, so field 3 is "Custom03" and field 12 is
                                                                    // "Custom12".
                                                                    @__w.Write(Server.HtmlEncode(customfielddn == "" ? "Custom" + (i > 9 ? "" : "0") + i.ToString() : customfielddn));
            
            #line default
            #line hidden
            @__w.Write(":</strong>\r\n                              </td>\r\n                              <t" +
                    "d align=\"left\" style=\"white-space: normal; max-width: 320px; word-break: break-" +
                    "all;\">\r\n                                  ");
            
            #line 1372 "~/asset.aspx"
                                 switch (type) { 
                                        // Type "3" and the default both print the encoded value.
                                        // "2" parses and reformats the value as a date in the
                                        // user's format, "6" renders a link, and "7" is passed
                                        // through SetCurrencySymbol without encoding.
                                        case "3": 
            
            #line default
            #line hidden
            
            #line 1373 "~/asset.aspx"
                                       @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                            ");
            
            #line 1374 "~/asset.aspx"
                                            break;

                                        // DateTime.Parse here has no try block, so a value that
                                        // does not parse under type "2" throws while the page
                                        // renders.
                                        case "2": 
            
            #line default
            #line hidden
            
            #line 1377 "~/asset.aspx"
                                       @__w.Write(Server.HtmlEncode(DateTime.Parse(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()).ToString(LS.User.Current().DateFormat)));
            
            #line default
            #line hidden
            @__w.Write("\r\n\r\n                                             ");
            
            #line 1378 "~/asset.aspx"
                                             break;
                                        case "6": 
                                            string url = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString();
                                            string acfHrefLower = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString().ToLower();
                                            if (acfHrefLower.Contains("://") || LS.Utility.Constants.UrlProtocols.Any(s => acfHrefLower.StartsWith(s)))  { 
                                            
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                    <a target=\"_blank\" href" +
                    "=\"");
            
            #line 1382 "~/asset.aspx"
                                                     @__w.Write(Server.HtmlEncode(url));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                                                        ");
            
            #line 1383 "~/asset.aspx"
                                                   @__w.Write(Server.HtmlEncode(url));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                                                    ");
            
            #line 1384 "~/asset.aspx"
                                                  // This break leaves the switch from inside the if.
                                                  // The else path reaches the break after the if, so
                                                  // both paths end the case.
                                                  break;
                                               } else { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                                    <a target=\"_blank\" href" +
                    "=\"");
            
            #line 1386 "~/asset.aspx"
                                                     @__w.Write(Server.HtmlEncode("http://" + url));
            
            #line default
            #line hidden
            @__w.Write("\">\r\n                                                                ");
            
            #line 1387 "~/asset.aspx"
                                                  @__w.Write(Server.HtmlEncode(url));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                                                    ");
            
            #line 1388 "~/asset.aspx"
                                                }
                                            break;

                                        case "7":
                                            
            
            #line default
            #line hidden
            
            #line 1392 "~/asset.aspx"
                                       @__w.Write(LS.Utils.SetCurrencySymbol(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\r\n                                            ");
            
            #line 1393 "~/asset.aspx"
                                            break;
                                        default: 
            
            #line default
            #line hidden
            
            #line 1394 "~/asset.aspx"
                                       @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
            
            #line default
            #line hidden
            @__w.Write(" \r\n                                            ");
            
            #line 1395 "~/asset.aspx"
                                            break;
                                 } 
            
            #line default
            #line hidden
            @__w.Write(" \r\n                              </td>\r\n                              ");
            
            #line 1397 "~/asset.aspx"
                                 // Non-empty info text adds a third cell with a help icon. The
                                 // encoded text follows the "1" prefix in rel, the same form the
                                 // device-management warning icon uses.
                                 if(((global::assetmaster)Master).ViewModel.DsCustomNames.Rows[i - 1]["Info"].ToString() != "") { 
            
            #line default
            #line hidden
            @__w.Write("\r\n                                    <td>\r\n                                   " +
                    "     <span><img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
            
            #line 1399 "~/asset.aspx"
                                                                                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");
            
            #line 1399 "~/asset.aspx"
                                                                                                                                                                          @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsCustomNames.Rows[i - 1]["Info"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\"/></span>\r\n                                    </td>\r\n                            " +
                    "    ");
            
            #line 1400 "~/asset.aspx"
                                 } 
            
            #line default
            #line hidden
            @__w.Write("\r\n                            </tr>\r\n                        ");
            
            #line 1402 "~/asset.aspx"
                            }
                        }
                    }
                
            
            #line default
            #line hidden
            // Closes the three columns and writes summaryDataLoading, the spinner that
            // hideSummaryDataLoading removes once the count is reached. The divs after it are the
            // panels shown below the tables.
            @__w.Write("\r\n               <tr><td colspan=\"2\"></td></tr> \r\n              </table></td>\r\n    " +
                    "        </tr>\r\n          </table>\r\n        <div id=\"summaryDataLoading\"><img cl" +
                    "ass=\"loadingGif\" src=\"");
            
            #line 1410 "~/asset.aspx"
                                       @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/loading.gif\" alt=\"\" width=\"24\" height=\"24\"/></div>\r\n        <div id=\"ot" +
                    "SummaryData\"></div>\r\n        <div id=\"scanIssuesSummary\"></div>\r\n        <div id=" +
                    "\"adGroupsSummary\"></div>\r\n        <div id=\"groupAndPicturSummary\"></div>\r\n       " +
                    " <div id=\"dashboardComplianceData\"></div>\r\n        <div id=\"interfacesData\"></div>" +
                    "\r\n        <div id=\"warrantySummaryData\"></div> \r\n        <div id=\"assetRelationsSum" +
                    "mary\"></div>  \r\n        <div id=\"macPartitionsData\"></div>\r\n        <div id=\"sshV" +
                    "olumesData\"></div>\r\n        <div id=\"hypervGuestsData\"></div>\r\n        <div id=\"cit" +
                    "rixSummaryData\"></div>\r\n        <div id=\"vmwareSummaryData\"></div>\r\n        <div id" +
                    "=\"typeSpecificSummaryData\"></div>\r\n        <div id=\"EventlogData\"></div>\r\n\r\n    ");
            
            #line 1424 "~/asset.aspx"
     } else { 
            
            #line default
            #line hidden
            // The type-66 view shows the type link, the description, and Lastseen through
            // ToString, not formatted with the user's date format, followed by the map.
            @__w.Write("\r\n        <div id=\"assetdata\">\r\n            <table>\r\n                <tr>\r\n      " +
                    "              <td align=\"right\" valign=\"top\"><b>Asset type:</b></td>\r\n              " +
                    "      <td align=\"left\">\r\n                        <img src=\"");
            
            #line 1429 "~/asset.aspx"
                                        @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/");
            
            #line 1429 "~/asset.aspx"
                                                                  @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssettypeIcon16"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n                     " +
                    "   <a href=\"");
            
            #line 1430 "~/asset.aspx"
                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("Report/report.aspx?det=Web50getdevicebytype&title=All%20");
            
            #line 1430 "~/asset.aspx"
                                                                                                                                   @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettypename"]));
            
            #line default
            #line hidden
            @__w.Write("%20assets&@devicetype=");
            
            #line 1430 "~/asset.aspx"
                                                                                                                                                                                              @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Assettype"]));
            
            #line default
            #line hidden
            @__w.Write("\">");
            
            #line 1430 "~/asset.aspx"
                                                                                                                                                                                                                                         @__w.Write(HttpUtility.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["assettypename"]));
            
            #line default
            #line hidden
            @__w.Write("</a>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n  " +
                    "                  <td align=\"right\" valign=\"top\"><b>Description:</b></td>\r\n            " +
                    "        <td align=\"left\" style=\"white-space: wrap; max-width:300px;\">");
            
            #line 1434 "~/asset.aspx"
                                                                                       @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Description"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n                <tr>\r\n                    <td " +
                    "align=\"right\" valign=\"top\"><b>Last changed:</b></td>\r\n                    <td " +
                    "align=\"left\">");
            
            #line 1437 "~/asset.aspx"
                                @__w.Write(Server.HtmlEncode(((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["Lastseen"].ToString()));
            
            #line default
            #line hidden
            @__w.Write("</td>\r\n                </tr>\r\n            </table>\r\n        </div>\r\n\r\n      " +
                    "  <div id=\"map\" style=\"width: 100%; height: 100%; transform-origin: 0 0 0; -webkit" +
                    "-transform-origin: 0 0; position: relative;\" data-zoom=\"1\">\r\n            <img style" +
                    "=\"background-color: var(--surface-page);\" id=\"headimg\" src=\"\r\n                " +
                    "");
            
            #line 1449 "~/asset.aspx"
                 // AssetId defaults to an empty string, and the try swallows any exception from
                 // reading the column.
                 string AssetId = ""; 
                try {
                    AssetId = ((global::assetmaster)Master).ViewModel.DsAsset.Rows[0]["AssetID"].ToString();
                } catch (Exception) {}
				// The picture is the asset's jpg under assetpictures when that file exists on
				// disk. Otherwise the generic floor map image is used.
				if (File.Exists(Server.MapPath("~/ ") + "assetpictures/" + AssetId + ".jpg")) { 
            
            #line default
            #line hidden
            
            #line 1451 "~/asset.aspx"
                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("assetpictures/");
            
            #line 1451 "~/asset.aspx"
                                                                      @__w.Write(AssetId);
            
            #line default
            #line hidden
            @__w.Write(".jpg?ddd=");
            
            #line 1451 "~/asset.aspx"
                                                                                  // A random number from 0 to 9999 is appended as ddd,
                                                                                  // so the image URL usually changes between requests
                                                                                  // and a replaced picture is fetched again.
                                                                                  @__w.Write(HttpUtility.HtmlEncode((object)new Random().Next(0, 10000)));
            
            #line default
            #line hidden
            
            #line 1451 "~/asset.aspx"
                                                                                                  } else { 
            
            #line default
            #line hidden
            
            #line 1452 "~/asset.aspx"
                                         @__w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            @__w.Write("images/floormap.png");
            
            #line 1452 "~/asset.aspx"
                                                                         }
                
            
            #line default
            #line hidden
            @__w.Write("\r\n            \"/>\r\n                \r\n        </div>\r\n        ");
            
            #line 1456 "~/asset.aspx"
       // Server.Execute runs the pins page and writes its output into this response at this point,
       // after the map div. It passes the request's AssetID through in the query string.
       Server.Execute(LS.General.PathPrefix() + "Asset/Location/LocationPins.aspx?AssetID=" + Request["AssetID"]); 
            
            #line default
            #line hidden
            
            #line 1457 "~/asset.aspx"
     } 
            
            #line default
            #line hidden
            // Written for every branch, including the not-found and map views. The indirect-scan
            // load targets indirectScansData, and its callback removes the div after copying its
            // contents.
            @__w.Write("\r\n      \r\n<div id=\"hiddendiv\"></div>\r\n<div id=\"indirectScansData\"></div>\r\n");
        }
        
        /// <summary>
        /// Applies the page settings, runs culture setup, then registers the two content templates
        /// under the names the master page defines.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.asset_aspx @__ctrl) {
            
            #line 3 "~/asset.aspx"
 
    // Empty title, asset.master as the master page, and UTF-8 responses. View state and event
    // validation are off, so postbacks carry no view state and event arguments are not validated.
    @__ctrl.Title = "";
    @__ctrl.MasterPageFile = "~/asset.master";
    @__ctrl.ResponseEncoding = "utf-8";
    @__ctrl.EnableViewState = false;
    @__ctrl.EnableEventValidation = false;

    
            
            #line default
            #line hidden
            
            #line 11 "~/asset.aspx"
             // Runs while the control tree is built, before either render method, so culture
             // settings made there are in effect when the page formats dates and numbers.
             this.InitializeCulture(); 
            
            #line default
            #line hidden
            // "assethead" and "assetdetail" must match content placeholder ids in the master page.
            // Each builder runs when the master instantiates its template and attaches the
            // matching render delegate.
            @__ctrl.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent1));
            @__ctrl.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent2));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// The order is base setup, then the control tree (which sets the master page), then file
        /// dependencies, then input validation. ValidateInput makes later reads of the form, query
        /// string and cookies, such as Request["AssetID"], check for dangerous markup and throw
        /// when it is found.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the static dependency list built by the first constructor to this instance.
            this.AddWrappedFileDependencies(global::ASP.asset_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant, the same for every instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1003925377;
        }
        
        /// <summary>
        /// Passes the request straight to the base page pipeline. This is the IHttpHandler entry
        /// point, so all page processing starts here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
