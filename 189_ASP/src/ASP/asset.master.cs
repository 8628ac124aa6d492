/*
 * Builds an asset master page that sits inside ~/main.master and fills its HeadContent and
 * MainContent regions. FrameworkInitialize calls __BuildControlTree, which registers two template
 * builders. When the framework instantiates those templates, each builder creates its placeholder
 * ("assethead" or "assetdetail"), fills it from the content page's templates and installs a custom
 * render method. __RenderContent1 writes versioned script and style links plus an inline jQuery
 * script whose sections depend on the request's "new" and "AssetID" values, the ViewModel asset
 * rows, the user's dark-mode flag and the cached license, and then renders the assethead
 * placeholder. Two helpers turn action DataRows into NavigationLinkControl links.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.CustomControls;
using LS.Enums;

namespace ASP
{
    public partial class asset_master : global::assetmaster
    {
        /// <summary>
        /// Holds the content page's template for the "assethead" placeholder.
        /// __BuildControlassethead assigns it from ContentTemplates, and the public property can
        /// also set it.
        /// </summary>
        private ITemplate __Template_assethead;
        /// <summary>
        /// Holds the content page's template for the "assetdetail" placeholder.
        /// __BuildControlassetdetail fills it in the same way.
        /// </summary>
        private ITemplate __Template_assetdetail;

        /// <summary>
        /// Registers the two placeholder names that content pages may fill. These strings must
        /// match the keys that the build methods look up in ContentTemplates, or the content page's
        /// templates are never found.
        /// </summary>
        [DebuggerNonUserCode]
        public asset_master()
        {
            // Tells the framework which .master file this class represents. The framework uses
            // this path to resolve app-relative paths for the page.
            this.AppRelativeVirtualPath = "~/asset.master";
            ContentPlaceHolders.Add("assethead");
            ContentPlaceHolders.Add("assetdetail");
        }

        /// <summary>
        /// Marks the template as instantiated once inside a MasterPage container. Because of
        /// TemplateInstance.Single, controls declared in it can be reached directly as page
        /// members.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_assethead
        {
            get { return __Template_assethead; }
            set { __Template_assethead = value; }
        }

        /// <summary>
        /// Mirror of Template_assethead for the "assetdetail" placeholder.
        /// </summary>
        [TemplateContainer(typeof(MasterPage))]
        [TemplateInstance(TemplateInstance.Single)]
        public virtual ITemplate Template_assetdetail
        {
            get { return __Template_assetdetail; }
            set { __Template_assetdetail = value; }
        }

        /// <summary>
        /// Creates the "assethead" placeholder, publishes it through the assethead member and binds
        /// it to this master. It then instantiates the content page's template into it when one
        /// exists. With no matching template the placeholder stays empty but is still returned and
        /// added to the tree.
        /// </summary>
        [DebuggerNonUserCode]
        private ContentPlaceHolder __BuildControlassethead()
        {
            ContentPlaceHolder placeHolder;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                placeHolder = (ContentPlaceHolder)HttpRuntime.WebObjectActivator.GetService(typeof(ContentPlaceHolder));
            }
            else
            {
                placeHolder = new ContentPlaceHolder();
            }
            // Stores the placeholder in the assethead member so other code of this class can reach
            // the instance that is actually in the tree.
            assethead = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "assethead";
            // ContentTemplates is null when no content page registered templates. In that case the
            // field keeps whatever the property setter gave it.
            if (ContentTemplates != null)
            {
                // A missing "assethead" key on the non-generic dictionary yields null. That null
                // overwrites any template set earlier through the property.
                __Template_assethead = (ITemplate)ContentTemplates["assethead"];
            }
            if (__Template_assethead != null)
            {
                // Builds the content page's controls for this region as children of the
                // placeholder.
                InstantiateInContentPlaceHolder(placeHolder, __Template_assethead);
            }
            return placeHolder;
        }

        /// <summary>
        /// Template builder for main.master's HeadContent region. It adds the assethead placeholder
        /// as the container's first child and replaces the container's rendering with
        /// __RenderContent1.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlContent1(Control __ctrl)
        {
            ContentPlaceHolder placeHolder = __BuildControlassethead();
            ((IParserAccessor)__ctrl).AddParsedSubObject(placeHolder);
            // Without this delegate the container would render only its children, and the script
            // and style block written by __RenderContent1 would never reach the page.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__RenderContent1));
        }

        /// <summary>
        /// Writes the head markup in order: script and CSS links with a version query, a favicon
        /// named by ViewModel.AssetImage, then one inline script block. Server-side conditions
        /// decide which handlers go into that block. It finishes by rendering the placeholder's
        /// content after the script.
        /// </summary>
        private void __RenderContent1(HtmlTextWriter __w, Control parameterContainer)
        {
            __w.Write("\r\n        <script src=\"");
            // PathPrefix is prepended to every URL written here, so links resolve under the same
            // base path.
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/ConfigTable.js.aspx?");
            // Appending GetWebversion(false) gives each version value a distinct URL, so a changed
            // version makes the browser request the file again.
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n\t    <link href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/");
            __w.Write(ViewModel.AssetImage);
            __w.Write("\" rel=\"icon\" type=\"image/png\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/Navigation.css.aspx?");
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // In dark mode "dark" is appended directly after the version, with no separator. For
            // example, version "x" produces "?xdark", which makes the stylesheet URL differ per
            // mode.
            __w.Write(HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            __w.Write("\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/asset.master.css.aspx?");
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write(HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            __w.Write("\" />\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/JSON2.js?");
            __w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script type=\"text/javascript\">\r\n\r\n            ");
            LS.License license;
            // The QR-code and location handlers are written only when the request has no "new"
            // value. Any value for "new", even an empty one, leaves them out.
            if (this.Request["new"] == null)
            {
                __w.Write("\r\n            $(document).on('click', '#qrcode', function (e) {\r\n                e.preventDefault();\r\n                var tmprow = new Array();\r\n                tmprow.push('");
                // The AssetID request value is HTML-encoded and placed inside a JavaScript string.
                // It becomes the extra row data passed to StandardDialog.
                __w.Write(HttpUtility.HtmlEncode(this.Request["AssetID"]));
                __w.Write("');\r\n                StandardDialog(this.href, \"Generate QR code (JPG)\", function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location.href = '");
                __w.Write(LS.General.PathPrefix());
                // The QR dialog callback expects a JSON array, or an object with Error set.
                // Entries 0–3 map in order to type, color, size and showname in the QRCodes.aspx
                // query.
                __w.Write("QRCodes.aspx?single=1&type=' + dat[0] + '&color=' + dat[1] + '&size=' + dat[2] + '&showname=' + dat[3];\r\n                    }\r\n                }, \"Ok\", tmprow);\r\n            });\r\n            $(document).on('click', '#qrcodepdf', function (e) {\r\n                e.preventDefault();\r\n                var tmprow = new Array();\r\n                tmprow.push('");
                __w.Write(HttpUtility.HtmlEncode(this.Request["AssetID"]));
                __w.Write("');\r\n                StandardDialog(this.href, 'Generate QR code (PDF)', function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location.href = '");
                __w.Write(LS.General.PathPrefix());
                // The PDF variant reads eight array entries, 0–7. They map in order to type,
                // orientation, document, color, papertype, url, textalign and titleposition.
                __w.Write("QRCodes.aspx?type=' + dat[0] + '&orientation=' + dat[1] + '&document=' + dat[2] +\r\n                            '&color=' + dat[3] + '&papertype=' + dat[4] + '&url=' + dat[5] + '&textalign=' + dat[6] + '&titleposition=' + dat[7];\r\n                    }\r\n                }, \"Ok\", tmprow);\r\n            });\r\n\r\n            $(document).on('click', '#addtolocation', function(e) {\r\n                e.preventDefault();\r\n                ");
                // Counts other assets with Assettype 66 to decide what #addtolocation does. The
                // count starts at 0, so a missing assetid or any failure below selects the direct
                // redirect.
                int locationCount = 0;
                try
                {
                    // Request lookups ignore key case, so "assetid" reads the same value as
                    // "AssetID" used elsewhere. The indexer also searches form, cookie and server
                    // variables, not only the query string.
                    if (this.Request["assetid"] != null)
                    {
                        // The current asset is excluded through the @thisid parameter, so it never
                        // counts toward its own choices.
                        string countText = LS.DB.ExecuteScalar("SELECT count(AssetID) FROM tblAssets WHERE Assettype=66 AND AssetID <> @thisid", new IDbDataParameter[] { LS.DB.NewDBParameter("@thisid", this.Request["assetid"]) }).ToString();
                        if (countText != null)
                        {
                            // int.Parse throws on non-numeric text. That exception is caught below
                            // and the count stays 0.
                            locationCount = int.Parse(countText);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // With a count of 0 the click goes straight to Map.aspx with new=1 and the asset
                // id. With any positive count, for example 3, it opens the AssetActions.aspx
                // dialog and then moves to location.aspx for the asset when the dialog succeeds.
                if (locationCount == 0)
                {
                    __w.Write("                window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("Map.aspx?new=1&aid=");
                    // Reads the Assetid column of the first asset row from ViewModel.DsAsset.
                    __w.Write(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["Assetid"]));
                    __w.Write("';\r\n                ");
                }
                else
                {
                    __w.Write("\r\n                StandardDialog('");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                    __w.Write(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["Assetid"]));
                    __w.Write("', 'Add to location', function(data) {\r\n                    var dat = JSON.parse(data);\r\n                    if(dat.Error) {\r\n                        CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    }\r\n                    else {\r\n                        window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("location.aspx?AssetID=");
                    __w.Write(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["Assetid"]));
                    __w.Write("';\r\n                    }\r\n                });\r\n                ");
                }
                // The #removelocation handler asks for confirmation, posts removelocation for the
                // asset and then updates the page in place rather than reloading.
                __w.Write("\r\n            });\r\n\r\n            $(document).on('click', '#removelocation', function(e) {\r\n                e.preventDefault();\r\n                CustomConfirmdialog('Are you sure you want to remove this asset from its location?', function (data) {\r\n                    if (data) {\r\n                        $.post('");
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=removelocation&assetid=' + ");
                __w.Write(ViewModel.DsAsset.Rows[0]["Assetid"]);
                __w.Write(",'', function() {\r\n                            ");
                // On the location page (CurrentPage "asp.location_aspx") the post callback also
                // redirects to asset.aspx for the request's AssetID. The DOM updates after it are
                // still written in both cases.
                if (ViewModel.CurrentPage == "asp.location_aspx")
                {
                    __w.Write("\r\n                            window.location = '");
                    __w.Write(LS.General.PathPrefix());
                    __w.Write("asset.aspx?AssetID=");
                    __w.Write(HttpUtility.HtmlEncode(this.Request["AssetID"]));
                    __w.Write("';\r\n                            ");
                }
                // After removal, the location cell is reset to an "Undefined" link to the report
                // of assets without a location, plus a fresh #addtolocation link carrying the
                // asset's 16px type icon. The .haslocation and .hasnolocation visibility is
                // swapped.
                __w.Write("\r\n                            $('#addtolocation').parent().parent().show();\r\n                            $('#assetlocation').html('<a href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("Report/report.aspx?det=web50nolocation&title=Assets%20without%20a%20location\">Undefined</a>&nbsp;<a id=\"addtolocation\" href=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("AssetActions.aspx?action=addtolocation&assetid=");
                __w.Write(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["Assetid"]));
                __w.Write("&icon=");
                __w.Write(HttpUtility.HtmlEncode(ViewModel.DsAsset.Rows[0]["AssetTypeIcon16"]));
                __w.Write("\"><img class=\"addlocation\" src=\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("images/gpin16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\"/></a>');\r\n                            $('.haslocation').hide();\r\n                            $('.hasnolocation').show();\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            });\r\n            ");
            }
            // Everything from here on is written for every request, including those with "new"
            // set.
            __w.Write("\r\n\r\n            $('html').css({ 'background-color':'var(--surface-page)'});\r\n\r\n            $(window).resize(function () {\r\n                $('#navigationLeft').css('height', parseInt($(window).height()) - parseInt('");
            // The menu height is written as a string that parseInt reads in the browser. The left
            // navigation height is window height minus menu height minus 16, so a 900px window
            // with a 60 menu height gives 824px.
            __w.Write(HttpUtility.HtmlEncode((object)LS.General.GetMenuHeight()));
            // The zoom slider runs from 25 to 200 and is set to 100 on ready. Each wheel event
            // over #mapparent moves it by 2, and #restslider returns it to its start option and
            // resets the map scale to 1.
            __w.Write("') - 16 + 'px');\r\n            });\r\n\r\n            $(document).on('click', '#goback', function(e) {\r\n                e.preventDefault();\r\n                if($(this).attr('href') == '#') parent.history.back();\r\n                else window.location = $(this).attr('href');\r\n            });\r\n\r\n            $(document).ready(function() {\r\n                $(\"#slider-range\").slider({\r\n                    range: \"min\",\r\n                    min: 25,\r\n                    max: 200,\r\n                    start: 100,\r\n                    values: 0,\r\n                    slide: function (event, ui) {\r\n                        doSliderSlide(ui.value);\r\n                    }\r\n                });\r\n                $(\"#slider-range\").slider('value', 100);\r\n                $(window).resize();\r\n            });\r\n\r\n            $(document).on('mousewheel DOMMouseScroll', '#mapparent', function(e) {\r\n                var o = e.originalEvent;\r\n                var delta = o && (o.wheelDelta || (o.detail && -o.detail));\r\n                if (delta > 0) $(\"#slider-range\").slider('value', $(\"#slider-range\").slider('value') + 2);\r\n                else $(\"#slider-range\").slider('value', $(\"#slider-range\").slider('value') - 2);\r\n                doSliderSlide($(\"#slider-range\").slider('value'));\r\n                e.stopPropagation();\r\n                e.preventDefault();\r\n            });\r\n\r\n            $(document).on('click', '#restslider', function(e) {\r\n                e.preventDefault();\r\n                $(\"#slider-range\").slider(\"value\", $(\"#slider-range\").slider(\"option\", \"start\") );\r\n                imgpercent = 100;\r\n                var scale = 'scale(1)';\r\n                $('#map').css({ 'zoom': 1, '-moz-transform': scale, '-webkit-transform': scale});\r\n                $('#map').attr('data-zoom', 1);\r\n                $('#sliderdata').html('100%');\r\n                $(window).resize();\r\n            });\r\n\r\n            $(document).on('click', '#rescanwarranty', function(e) {\r\n                e.preventDefault();\r\n                $.post(this.href, function(data) {\r\n                    if(JSON.parse(data).error) CustomAlert('An error occurred while trying to add this to the warranty scanning queue.', 'Error', 'error');\r\n                    else {\r\n                        CustomAlert('Asset has been added to the warranty scanning queue.', 'Info', 'info');\r\n                    }\r\n                });\r\n            });\r\n            ");
            // The deploy handler reads Rows[0], so it is written only when at least one asset row
            // exists.
            if (ViewModel.DsAsset.Rows.Count != 0)
            {
                __w.Write("\r\n\r\n            $(document).on('click', '.executeNow', function(event) {\r\n                event.preventDefault();\r\n                if(!$(this).is(\".disabledBtn\")) {\r\n                    if (\"");
                // The boolean is written as "True" or "False". The browser lowercases it before
                // comparing with "true", so "True" opens the deploy dialog and anything else shows
                // the share warning.
                __w.Write(LS.CF.DeploymentActions.IsShareFilledIn());
                __w.Write("\".toLowerCase() == \"true\") {\r\n                        StandardDialog(\"");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/ScheduleActions.aspx?action=addConfig&source=asset&AssetID=");
                __w.Write(ViewModel.DsAsset.Rows[0]["Assetid"]);
                __w.Write("\", \"Deploy\", function (data) {\r\n                            var r = $.parseJSON(data);\r\n                            if (r.Error) {\r\n                                $(\".ui-dialog-buttonpane .verror\").remove();\r\n                                $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> \" + r.Emsg + \"</span><br></div>\");\r\n\r\n                                return false;\r\n                            } else {\r\n                                return true;\r\n                            }\r\n                        },undefined, undefined, \"Are you sure you want to deploy this package?\");\r\n                    } else {\r\n                        CustomAlert(\"Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='");
                __w.Write(LS.General.PathPrefix());
                __w.Write("deployment/packageshares.aspx'>here</a> to enter the details.\", \"Warning\", \"warning\");\r\n                    }\r\n                }\r\n            });\r\n\r\n            ");
            }
            __w.Write("\r\n\r\n\r\n\r\n            $(document).on('click', '.rescan', function (event) {\r\n                ");
            // The license comes from the cache on each render. It fixes which .rescan body is
            // written until the page is loaded again.
            license = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
            __w.Write("\r\n\r\n                event.preventDefault();\r\n                ");
            // When scanning is not allowed for ViewModel.LicensedAssets, the click shows a limit
            // message with license.Assets. Otherwise the handler returns askrescan's result for
            // the clicked element.
            if (!license.IsAssetScanningAllowed(ViewModel.LicensedAssets))
            {
                __w.Write("\r\n                CustomAlert(\"<div style='display:block;float:right;'>This installation's licensed asset limit has been reached. Your Fabrikam license is limited to ");
                __w.Write(license.Assets);
                __w.Write(" assets.<br>To resume scanning assets, please upgrade your license.<br>You can request an upgrade via <a href=\\'https://www.fabrikam.example/pricing'>this page</a> or contact our sales team directly via <a href='https://www.fabrikam.example/contact-sales/' target = '_blank' >sales</a><br>We advise you to select ''I want to add assets or helpdesk agents to my license'' in the ''How can we help you today'' section.</div>\", 'Licensed asset limit reached', '');\r\n                ");
            }
            else
            {
                __w.Write("\r\n                return askrescan($(this));\r\n                ");
            }
            // Each of the three menu levels keeps a flag and hides its submenu after 500 ms only
            // if no mouseover set the flag again, so moving between items within half a second
            // keeps the submenu open. #removeDisconnected confirms, posts, then reloads the page.
            __w.Write("\r\n\r\n            });\r\n\r\n            var menuelementm = false;\r\n            $(document).on('mouseover', '.lef2', function(e) {\r\n                $('.lef2 > ul').hide();\r\n                menuelementm = true;\r\n                $(this).find('> ul').show();\r\n            });\r\n            $(document).on('mouseout', '.lef2', function(e) {\r\n                var currmenuelement = $(this).find('> ul');\r\n                menuelementm = false;\r\n                setTimeout(function() { if(!menuelementm) currmenuelement.hide(); }, 500);\r\n            });\r\n\r\n            var menuelementm2 = false;\r\n            $(document).on('mouseover', '.menupopuptbl > li', function(e) {\r\n                $('.menupopuptbl2').hide();\r\n                menuelementm2 = true;\r\n                $(this).find('.menupopuptbl2').show();\r\n            });\r\n            $(document).on('mouseout', '.menupopuptbl > li', function(e) {\r\n                var currmenuelement2 = $(this).find('.menupopuptbl2');\r\n                menuelementm2 = false;\r\n                setTimeout(function() { if(!menuelementm2) {currmenuelement2.hide();} }, 500);\r\n            });\r\n\r\n            var menuelementm3 = false;\r\n            $(document).on('mouseover', '.menupopuptbl2 > li', function (e) {\r\n                $('.menupopuptbl3').hide();\r\n                menuelementm3 = true;\r\n                $(this).find('ul').show();\r\n            });\r\n            $(document).on('mouseout', '.menupopuptbl2 > li', function (e) {\r\n                var currmenuelement3 = $(this).find('.menupopuptbl3');\r\n                menuelementm3 = false;\r\n                setTimeout(function () { if (!menuelementm3) { currmenuelement3.hide(); } }, 500);\r\n            });\r\n\r\n            $(document).on(\"click\", \"#removeDisconnected\", function(e) {\r\n                e.preventDefault();\r\n                CustomConfirmdialog('All assets which were disconnected during last scan will be removed from the switch. <br> Are you sure you want to proceed?', function (data) {\r\n                    if (data) {\r\n                        $.post(\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("AssetActions.aspx?action=removeDisconnected&assetid=");
            // The request's AssetID is HTML-encoded into the post URL for the removeDisconnected
            // action.
            __w.Write(HttpUtility.HtmlEncode(this.Request["AssetID"]));
            __w.Write("\", function() {\r\n                            location.reload();\r\n                        });\r\n                    }\r\n                });\r\n            });\r\n\r\n            ");
            // The .printlocation handler is written only when asset rows exist, because its title
            // is taken from row data.
            if (ViewModel.DsAsset.Rows.Count > 0)
            {
                __w.Write("\r\n            $(document).on('click', '.printlocation', function(e)\r\n            {\r\n                e.preventDefault();\r\n                    ");
                // An asset of type 66 viewed outside the location page titles the window with its
                // own name. Otherwise the first ViewModel.Location row is used when present. With
                // neither, the handler only cancels the default action.
                if (ViewModel.DsAsset.Rows[0]["assettype"].ToString() == "66" && ViewModel.CurrentPage != "asp.location_aspx")
                {
                    __w.Write("\r\n                window.open($(this).attr('href'), 'Location&nbsp;-&nbsp;");
                    // The name is JavaScript-string-encoded first, then spaces become &nbsp;, then
                    // the result is HTML-encoded, in that order.
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(ViewModel.DsAsset.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                    __w.Write("', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\r\n                    ");
                }
                else if (ViewModel.Location.Rows.Count > 0)
                {
                    // Same window.open call as above, titled with the name from the first Location
                    // row instead of the asset row.
                    __w.Write("\r\n                window.open($(this).attr('href'), 'Location&nbsp;-&nbsp;");
                    __w.Write(HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(ViewModel.Location.Rows[0]["AssetName"].ToString()).Replace(" ", "&nbsp;")));
                    __w.Write("', \"toolbar=yes, scrollbars=yes, resizable=yes,height=768,width=1024\");\r\n                    ");
                }
                __w.Write("\r\n            });\r\n            ");
            }
            __w.Write("\r\n\r\n            $(document).on('click', '.bactionlink', function(e) {\r\n                e.preventDefault();\r\n                var element = $(this);\r\n                var confirmMessage = element.attr('data-confirm') === '1' ? ('Do you want to follow this link: \\' ' + element.attr('href') + '\\'?') : '';\r\n                CustomConfirmdialog(confirmMessage, function (data) {\r\n                    if (data) {\r\n                        var link = $.trim(element.attr('href'));\r\n                        if(link.substring(0, 3) === 'www') link = 'http://' + link;\r\n                        window.open(link, '_blank');\r\n                    }\r\n                });\r\n            });\r\n\r\n            $(document).on('click', '.toggleBtn', function () {\r\n                var collapseableRow = $(this).parents('tr').first().next();\r\n                if($(this).attr('data-expanded') === '0') {\r\n                    collapseableRow.show();\r\n                    $(this).attr('data-expanded', '1');\r\n                    $(this).attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');  \r\n                } else {\r\n                    collapseableRow.hide();\r\n                    $(this).attr('data-expanded', '0');\r\n                    $(this).attr('src', '");
            __w.Write(LS.General.PathPrefix());
            // .toggleAllBtn acts on every .collapsableRow in the nearest table. It keeps every
            // .toggleBtn and every .toggleAllBtn in that table in step, with matching images and
            // "Hide all"/"Show all" text.
            __w.Write("images/expand.gif');\r\n                }\r\n            });\r\n\r\n            $(document).on('click', '.toggleAllBtn', function(e) {\r\n                e.preventDefault();\r\n                var collapsableRows = $(this).parents(\"table\").first().find(\".collapsableRow\");\r\n                var toggleButtons = $(this).parents(\"table\").first().find(\".toggleAllBtn\");\r\n\r\n                if($(this).attr('data-expanded') === '0') {\r\n                    collapsableRows.next().show();\r\n                    $(this).attr('data-expanded', '1');\r\n                    $(this).find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');\r\n                    $(this).find('span').html('Hide all');  \r\n\r\n                    $.each(collapsableRows, function() {\r\n                        collapsableRows.find('.toggleBtn').attr('data-expanded', '1');\r\n                        collapsableRows.find('.toggleBtn').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');                       \r\n                    });\r\n\r\n                    $.each(toggleButtons, function () {\r\n                        toggleButtons.attr('data-expanded', '1');\r\n                        toggleButtons.find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/collapse.gif');\r\n                        toggleButtons.find('span').html('Hide all');                         \r\n                    });\r\n                } else {\r\n                    collapsableRows.next().hide();\r\n                    $(this).attr('data-expanded', '0');\r\n                    $(this).find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif');\r\n                    $(this).find('span').html('Show all');\r\n\r\n                    $.each(collapsableRows, function() {\r\n                        collapsableRows.find('.toggleBtn').attr('data-expanded', '0');\r\n                        collapsableRows.find('.toggleBtn').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/expand.gif');\r\n                    });\r\n                    \r\n                    $.each(toggleButtons, function () {\r\n                        toggleButtons.attr('data-expanded', '0');\r\n                        toggleButtons.find('img').attr('src', '");
            __w.Write(LS.General.PathPrefix());
            // The .exportlink handler first asks Export.aspx whether exporting is allowed. It
            // navigates to the clicked element's parent href only when ReturnValues.IsAllowed is
            // true, and shows the returned message otherwise.
            __w.Write("images/expand.gif');\r\n                        toggleButtons.find('span').html('Show all');                         \r\n                    });\r\n                }\r\n            });\r\n\r\n            $(document).on('click', '.exportlink', function (e) {\r\n               e.preventDefault();\r\n\r\n               $.post('");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Export.aspx?action=checkIsAllowed', function (data) {\r\n                   data = JSON.parse(data);\r\n                   if (data.Error) {\r\n                       CustomAlert(data.Emsg, 'Error', 'error');\r\n                   }\r\n                   else {\r\n                       if (!data.ReturnValues.IsAllowed) {\r\n                           CustomAlert(data.ReturnValues.Message, 'Exporting not allowed', 'warning');\r\n                       }\r\n                       else {\r\n                           \r\n                           window.location = e.target.parentElement.href;\r\n                       }\r\n                   }\r\n               });\r\n            });\r\n\r\n            ");
            // Dark mode only: a click on a third-level menu item is forwarded to its link. The
            // link's own click stops propagation so the forwarded click is not handled again by
            // the item.
            if (LS.User.Current().DarkMode)
            {
                __w.Write("\r\n                $(document).on('click', '#main-asset-menu li li li', function () {\r\n                    console.info($(this).find('a').html());\r\n                    $(this).find('a')[0].click();\r\n                });\r\n\r\n                $(document).on('click', '#main-asset-menu li li li a', function (e) {\r\n                    e.stopPropagation();\r\n                });\r\n            ");
            }
            __w.Write("\r\n        </script>\r\n        ");
            // Controls[0] is the assethead placeholder added in __BuildControlContent1. Rendering
            // it here puts the content page's head markup after this script block, and this only
            // works while the placeholder stays the first child.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    ");
        }

        /// <summary>
        /// Same steps as __BuildControlassethead for the "assetdetail" placeholder, its field and
        /// its content template.
        /// </summary>
        [DebuggerNonUserCode]
        private ContentPlaceHolder __BuildControlassetdetail()
        {
            ContentPlaceHolder placeHolder;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                placeHolder = (ContentPlaceHolder)HttpRuntime.WebObjectActivator.GetService(typeof(ContentPlaceHolder));
            }
            else
            {
                placeHolder = new ContentPlaceHolder();
            }
            // Stores the placeholder in the assetdetail member so other code of this class can
            // reach the instance in the tree.
            assetdetail = placeHolder;
            placeHolder.TemplateControl = this;
            placeHolder.ID = "assetdetail";
            // A null ContentTemplates leaves any template set through the property unchanged.
            if (ContentTemplates != null)
            {
                // A missing "assetdetail" key yields null and replaces any earlier template.
                __Template_assetdetail = (ITemplate)ContentTemplates["assetdetail"];
            }
            if (__Template_assetdetail != null)
            {
                InstantiateInContentPlaceHolder(placeHolder, __Template_assetdetail);
            }
            return placeHolder;
        }

        /// <summary>
        /// Template builder for main.master's MainContent region. It adds the assetdetail
        /// placeholder and renders the container through __RenderContent2.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlContent2(Control __ctrl)
        {
            ContentPlaceHolder placeHolder = __BuildControlassetdetail();
            ((IParserAccessor)__ctrl).AddParsedSubObject(placeHolder);
            __ctrl.SetRenderMethodDelegate(new RenderMethod(__RenderContent2));
        }

        /// <summary>
        /// Nests this master inside ~/main.master and disables view state. It maps main.master's
        /// HeadContent and MainContent regions to the two builders, which run later when the
        /// framework instantiates those templates rather than here.
        /// </summary>
        [DebuggerNonUserCode]
        private void __BuildControlTree(asset_master __ctrl)
        {
            __ctrl.MasterPageFile = "~/main.master";
            // With view state off, controls under this master keep no state in the page's view
            // state across postbacks.
            __ctrl.EnableViewState = false;
            // The region names must match the placeholders declared in main.master for this
            // content to appear.
            AddContentTemplate("HeadContent", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent1)));
            AddContentTemplate("MainContent", new CompiledTemplateBuilder(new BuildTemplateMethod(__BuildControlContent2)));
            ((IParserAccessor)__ctrl).AddParsedSubObject(new LiteralControl("\r\n    "));
            ((IParserAccessor)__ctrl).AddParsedSubObject(new LiteralControl("\r\n"));
        }

        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            // The base initialization runs first, then the tree is built, so the template builders
            // are registered before the framework instantiates the content.
            base.FrameworkInitialize();
            __BuildControlTree(this);
        }

        /// <summary>
        /// Compares the given code with the first asset row's OSCode using an ordinal,
        /// case-sensitive comparison. A DBNull column reads as "", so a null osCode still counts as
        /// different, while "" does not.
        /// </summary>
        private bool DiffersFromAssetOSCode(string osCode)
        {
            // For example, "1" against a column value of "1" returns false, and "1" against "01"
            // returns true.
            return !String.Equals(osCode, ViewModel.DsAsset.Rows[0]["OSCode"].ToString());
        }

        /// <summary>
        /// Builds a navigation link from an action row. The icon comes from the "actions" image
        /// set, Description becomes both the text and the title, and the URL comes from
        /// MakeAssetAction using ViewModel.ActionPath and the first asset row. A confirmation value
        /// of true sets data-confirm to "1" for the .bactionlink handler, and ishyperlink true sets
        /// target to _blank. A null column gives HasValue false and therefore an empty attribute.
        /// </summary>
        private NavigationLinkControl CreateActionLink(DataRow action)
        {
            return new NavigationLinkControl
            {
                CssClass = "clicklink",
                Image = action.Field<string>("icon"),
                ImageLocation = "actions",
                Text = action.Field<string>("Description"),
                Link =
                    LS.WS.AssetMaster.MakeAssetAction(action, ViewModel.ActionPath,
                        ViewModel.DsAsset.Rows[0]),
                ExtraAttributes = new Dictionary<string, string>
                {
                    { "data-confirm", action.Field<bool?>("confirmation").HasValue && action.Field<bool>("confirmation") ? "1" : "" },
                    { "target", action.Field<bool?>("ishyperlink").HasValue && action.Field<bool>("ishyperlink") ? "_blank" : string.Empty  },
                    { "title", action.Field<string>("Description") }
                }
            };
        }
        /// <summary>
        /// Builds a link with the same classes, image, text, URL and attributes as
        /// CreateActionLink, taken from the same action columns and the first asset row.
        /// </summary>
        private NavigationLinkControl CreateMenuActionLink(DataRow action)
        {
            return new NavigationLinkControl
            {
                CssClass = "clicklink",
                Image = action.Field<string>("icon"),
                ImageLocation = "actions",
                Text = action.Field<string>("Description"),
                Link =
                    LS.WS.AssetMaster.MakeAssetAction(action, ViewModel.ActionPath,
                        ViewModel.DsAsset.Rows[0]),
                ExtraAttributes = new Dictionary<string, string>
                {
                    { "data-confirm", action.Field<bool?>("confirmation").HasValue && action.Field<bool>("confirmation") ? "1" : "" },
                    { "target", action.Field<bool?>("ishyperlink").HasValue && action.Field<bool>("ishyperlink") ? "_blank" : string.Empty  },
                    { "title", action.Field<string>("Description") }
                }
            };
        }
    }
}
