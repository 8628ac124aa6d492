/*
 * Produces the browser fragment for picking assets to add to a group. When the request carries
 * action=addassets and is not a postback, the render delegate writes a script, styles, a form with
 * a hidden addingassets field, and an empty paged table. The browser fills the table by POSTing
 * action=getassets to the AssetGroupsJson.aspx path. The constructor stores file dependencies once
 * in static fields, and FrameworkInitialize builds the control tree and registers that delegate,
 * which then produces all of this page's markup, including the form through Controls[0]. In the
 * browser, the ids of checked rows are gathered into the hidden field, and the visible header is a
 * clone that forwards its events to the hidden original.
 */
#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    /// configuration_assetgroups_assetgroupsjson_aspx 的类
    /// </summary>
    /// <remarks>
    /// 自动生成的类。
    /// </remarks>
    public class configuration_assetgroups_assetgroupsjson_aspx : global::configuration_Assetgroups_AssetgroupsJson, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call so the dependency list in __fileDependencies is built
        /// once and then shared by every later instance of this page type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list made in the constructor and handed to
        /// AddWrappedFileDependencies in FrameworkInitialize on every request.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// 控件“addingassets”的 BuildControl 方法。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlInputHidden @__BuildControladdingassets() {
            
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlInputHidden)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlInputHidden)));
            }
            else {
                // The control is created directly with new, so the form always gets a fresh hidden
                // input instance per page object.
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlInputHidden();
            }
            // Stores the control in the addingassets member so the page can reach the same
            // instance it places inside the form.
            this.addingassets = @__ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "hidden");
            // ID and Name are both addingassets: the client script finds the field with
            // input#addingassets, and Name sets the key the value is posted under.
            @__ctrl.ID = "addingassets";
            @__ctrl.Name = "addingassets";
            
            return @__ctrl;
        }
        
        /// <summary>
        /// 控件“__control2”的 BuildControl 方法。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2() {
            
            // Builds the one form of the page, which wraps only the hidden field between two
            // whitespace literals.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = (global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm)));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            
            global::System.Web.UI.HtmlControls.HtmlForm @__parser = ((global::System.Web.UI.HtmlControls.HtmlForm)(@__ctrl));
            
            // The hidden input is built and attached here, so __BuildControladdingassets runs once
            // per form and the member is set before the form is returned.
            global::System.Web.UI.HtmlControls.HtmlInputHidden @__ctrl1 = this.@__BuildControladdingassets();
            ((global::System.Web.UI.IParserAccessor)(@__parser)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// configuration_assetgroups_assetgroupsjson_aspx 的 BuildControlTree 方法。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(configuration_assetgroups_assetgroupsjson_aspx @__ctrl) {
            // UTF-8 response encoding, no view state and no event validation are set before
            // anything else is added to the tree, so they cover the whole page.
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Culture is set up before child controls are built, so any culture-dependent work in
            // them sees the request culture.
            this.InitializeCulture();
            // The form becomes the page's first child; the render method depends on this order
            // because it renders Controls[0] to emit the form.
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControl__control2();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            // With this delegate set, the page's children are not rendered on their own. Output
            // comes only from __Render__control1, so the form appears only where that method
            // renders it.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// configuration_assetgroups_assetgroupsjson_aspx 的 RenderControl 方法。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        private void @__Render__control1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            
            #line 4 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
    // These three lines keep browsers and proxies from reusing the fragment. Expires of -1 marks
    // it already expired, so every open of the dialog fetches fresh markup and a fresh script
    // nonce.
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    // Read once per render and used by the three style blocks below to choose dark or light header
    // backgrounds.
    bool isDarkMode = LS.User.Current().DarkMode;

            
            #line default
            #line hidden
            
            #line 11 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
 // Request["action"] looks across query string, form, cookies and server variables. Any other
 // action, and any postback, skips the block, and the response body from this method stays empty.
 if (Request["action"] == "addassets" && !IsPostBack)
 {

            
            #line default
            #line hidden
            // The script tag carries a nonce so it can run under a Content-Security-Policy that
            // lists the same nonce value.
            __w.Write("\r\n\r\n<script nonce=\"");
            
            #line 14 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            // HtmlEncode keeps the nonce from breaking out of the double-quoted attribute it is
            // written into.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            
            #line default
            #line hidden
            // The ready handler loads the first page and wires the filters, paging, sorting and
            // select-all. Each binding is removed with off before on, so loading this fragment
            // into the dialog more than once does not stack duplicate handlers. After any checkbox
            // change, the ids of visible checked rows are joined with commas into
            // input#addingassets. For example, rows 12 and 40 give "12,40". With none checked,
            // substring(0, -1) yields an empty string. Filter typing is debounced by 500 ms, and
            // every filter, page-size or sort change resets the page to 1 before refetching. In
            // the sort selector, the first two columns (checkbox and icon) are excluded.
            __w.Write("\" type=\"text/javascript\">\r\n    var scrollleft = 0;\r\n    var headerlengths = [20,16,50,60,175,250,95,95,95,50];\r\n    $(document).ready(function () {\r\n\r\n        getassetsnotingroup();\r\n        //check -> add to form\r\n        $(document).off(\"change\", \"input.chkadd, #assetsnotingroup input#selectAllInGroup\");\r\n        $(document).on(\"change\", \"input.chkadd, #assetsnotingroup input#selectAllInGroup\", function (parameters) {\r\n            var arr = \"\";\r\n            $(\"#assetsnotingroup tbody tr:visible input.chkadd:checked\").each(function (index, obj) {\r\n                arr += ($(obj).closest(\"tr\")[0].id + \",\");\r\n            });\r\n            arr = arr.substring(0, arr.length - 1);\r\n            $(\"input#addingassets\").val(arr);\r\n        });\r\n        //checkall\r\n        $(document).off(\"change\", \"#assetsnotingroup input#selectAllInGroup\");\r\n        $(document).on(\"change\",\"#assetsnotingroup input#selectAllInGroup\" ,function (event) {\r\n            if (this.checked) {\r\n                $(\"#assetsnotingroup tbody tr\").addClass('selectedrow');\r\n                $(\"#assetsnotingroup tbody tr:visible input.chkadd\").prop(\"checked\", true);\r\n            } \r\n            else {\r\n                $(\"#assetsnotingroup tbody tr\").removeClass('selectedrow');\r\n                $(\"#assetsnotingroup tbody tr:visible input.chkadd\").prop(\"checked\", false);\r\n            }\r\n\r\n            var arr = \"\";\r\n            $(\"#assetsnotingroup tbody tr:visible input.chkadd:checked\").each(function (index, obj) {\r\n                arr += ($(obj).closest(\"tr\")[0].id + \",\");\r\n            });\r\n            arr = arr.substring(0, arr.length - 1);\r\n            $(\"input#addingassets\").val(arr);\r\n        });\r\n        //filter keyup\r\n        //search\r\n        $(document).off(\"keyup\", \"#assetsnotingroup thead input.filtercol\");\r\n        $(document).on(\"keyup\", \"#assetsnotingroup thead input.filtercol\",function (event) {\r\n            clearTimeout(window.timeout);\r\n            window.timeout = setTimeout(function () {\r\n                $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\"); //reset page\r\n                getassetsnotingroup();\r\n            }, 500);\r\n\r\n        });\r\n        //assettype select\r\n        $(document).off(\"change\",\"#assetsnotingroup thead select.filtercol\");\r\n        $(document).on(\"change\",\"#assetsnotingroup thead select.filtercol\", function (event) {\r\n                $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\"); //reset page\r\n                getassetsnotingroup();\r\n        });\r\n        $(\"#pagesizenot\").off(\"change\");\r\n        $(\"#pagesizenot\").on(\"change\", function (event) {\r\n                $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\"); //reset page\r\n                getassetsnotingroup();\r\n        });\r\n            //paging\r\n        $(\"#nextpnot\").off(\"click\");\r\n            $(\"#nextpnot\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                if ($(this).hasClass(\"disabled\")) return;\r\n                $(\"#prevpnot\").removeClass(\"disabled\");\r\n                var p = parseInt($(\"#assetsnotingrouptitle #curpagenot\").text());\r\n                $(\"#assetsnotingrouptitle #curpagenot\").text(++p);\r\n                getassetsnotingroup();\r\n        });\r\n        $(\"#prevpnot\").off(\"click\");\r\n        $(\"#prevpnot\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                var p = parseInt($(\"#assetsnotingrouptitle #curpagenot\").text());\r\n                if (p == 1) return;\r\n                $(\"#assetsnotingrouptitle #curpagenot\").text(--p);\r\n                if (p == 1) $(\"#prevpnot\").addClass(\"disabled\");\r\n                getassetsnotingroup();\r\n        });    \r\n        \r\n                    //orderby\r\n            $(document).off(\"click\",\"#assetsnotingroup thead tr:nth-child(1) th:not(:first-child,:nth-child(2))\");\r\n            $(document).on(\"click\",\"#assetsnotingroup thead tr:nth-child(1) th:not(:first-child,:nth-child(2))\" ,function (event) {\r\n                var th = $(this);\r\n                if (th.hasClass(\"sorting_desc\")) {\r\n                    $(\"#assetsnotingroup th\").removeClass(\"sorting_desc\");\r\n                    $(\"#assetsnotingroup th\").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_asc\");\r\n                } else {\r\n                    $(\"#assetsnotingroup th\").removeClass(\"sorting_desc\");\r\n                    $(\"#assetsnotingroup th\").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_desc\");\r\n                }\r\n                $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\"); //reset page\r\n                getassetsnotingroup();\r\n\r\n            });\r\n\r\n        CreateFixedheadnot();\r\n\r\n    });\r\n\r\n        function getassetsnotingroup() {\r\n            scrollleft = $('#DialogLoader').scrollLeft();\r\n            var top = parseInt($(\"#pagesizenot\").val());\r\n            var p = parseInt($(\"#curpagenot\").text());\r\n\r\n            let getAssetsParameters = {};\r\n            getAssetsParameters['action'] = 'getassets';\r\n            getAssetsParameters['to'] = '");
            
            #line 106 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            // int.Parse lets only an integer reach the quoted script string. A missing or
            // non-numeric "to" value throws here, so the fragment is not finished for that
            // request.
            __w.Write(System.Web.HttpUtility.HtmlEncode(int.Parse(Request["to"])));
            
            #line default
            #line hidden
            // Each filter control in the original header, in document order, becomes s0, s1, and
            // so on. The eight filters give s0 to s7, with the asset type select as s2. sea notes
            // whether any filter is non-empty. orderby is the index of the th marked sorting_asc.
            // If none is marked, index() returns -1, the sorting_desc column is used and dir=desc
            // is added. Initially the Asset column is marked, so orderby is 2 and ascending.
            __w.Write("';\r\n            getAssetsParameters['top'] = top;\r\n            getAssetsParameters['page'] = p;\r\n\r\n            var sea = false;\r\n\r\n            //add search\r\n            $(\"#assetsnotingroup thead .filtercol\").each(function (key, obj) {\r\n                getAssetsParameters['s' + key] = obj.value;\r\n                if(obj.value != \"\") sea = true;\r\n            \r\n            });\r\n             //add orderby\r\n            var orderby = $(\"#assetsnotingroup thead th.sorting_asc\").index();\r\n            if (orderby == -1) {\r\n                orderby = $(\"#assetsnotingroup thead th.sorting_desc\").index();\r\n                getAssetsParameters['dir'] = 'desc';\r\n            }\r\n            getAssetsParameters['orderby'] = orderby;\r\n\r\n            $.ajaxSetup(({ cache: false }));\r\n\r\n            $.ajax({\r\n                url: '");
            
            #line 128 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            // The AJAX URL is built from the path prefix so the request goes to the same
            // application path that served the fragment.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // An empty result with no filter set means nothing is left to add. The dialog body is
            // replaced by a message, and the title bar and total label are removed. With a filter
            // set, an empty result just clears the table. Every cell value is HTML-encoded before
            // concatenation. row[0] becomes the tr id that the checkbox handlers collect, and
            // row[1] is used as an image file name.
            __w.Write("configuration/AssetGroups/AssetGroupsJson.aspx',\r\n                type: \"POST\",\r\n                data: getAssetsParameters,\r\n                dataType: \"json\",\r\n                success: function (data) {\r\n                    if (data.AddedRows.length == 0 && !sea) {\r\n                        $(\"#DialogLoader\").html(\"<form></form><div style=\'height: 40px; padding-top: 10px; font-weight: bold;\'>All assets are already added to this group!</div>\");\r\n                        $(\"#dialogbef\").remove();\r\n                        $(\"#assetsnotingroup_total\").remove();\r\n                    }\r\n\r\n                    function htmlenc(v) {\r\n                        return String(v).replace(/&/g, \"&amp;\").replace(/</g, \"&lt;\").replace(/>/g, \"&gt;\").replace(/\"/g, \"&quot;\").replace(/'/g, \"&#39;\");\r\n                    }\r\n\r\n                    var buffer = \"\";\r\n                    $.each(data.AddedRows, function (key, row) {\r\n                        for (var i = 0; i < row.length; i++) row[i] = htmlenc(row[i]);\r\n                        buffer += \"<tr id=\'\" + row[0] + \"\'><td><input type=\'checkbox\' class=\'chkadd\' ></td><td><img src=\'");
            
            #line 136 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Cells row[2] to row[9] fill the eight data columns. Totals are worked out from
            // data.Emsg as the full count. For example, page 2, size 100 and 150 assets give pInt
            // 101 and top 200, which is clamped to 150, so the label reads "(101-150/150)". Next
            // is disabled because top equals the count, and the page total is ceil(150/100) = 2.
            // The fixed header clones thead into its own table and hides the original. Clicks,
            // filter text, the type select and select-all on the clone are copied to the original
            // and re-triggered there. Horizontal scrolling shifts the clone by 13 minus
            // scrollLeft. adjustheadernot widens narrow columns to the widths in headerlengths,
            // stores wider ones, then sizes the clone's cells to the first body row.
            __w.Write("images/\" + row[1] + \"\' width=\'16\' height=\'16\' alt=\'\' /></td><td>\" + row[2] + \"</td><td>\" + row[3] + \"</td><td>\" + row[4] + \"</td><td>\" + row[5] + \"</td><td>\" + row[6] + \"</td><td>\" + row[7] + \"</td><td>\" + row[8] + \"</td><td>\" + row[9] + \"</td></tr>\";\r\n                    });\r\n                    $(\"#assetsnotingroup tbody tr\").remove();\r\n                    $(\"#assetsnotingroup tbody\").append(buffer);\r\n\r\n                    //calc totals\r\n                    var nrassets = parseInt(data.Emsg);\r\n                    var pInt = ((parseInt(p) - 1) * top) + 1;\r\n                    top *= parseInt(p);\r\n                    if (nrassets < top) top = nrassets;\r\n                    $(\"#assetsnotingroup_total\").text(\"(\" + pInt + \"-\" + top + \"/\" + nrassets + \")\");\r\n\r\n                    //disable next page\r\n                    if (top == nrassets) $(\"#nextpnot\").addClass(\"disabled\");\r\n                    else $(\"#nextpnot\").removeClass(\"disabled\");\r\n\r\n                    $(\'#curpagenottotal\').text(Math.ceil(nrassets / parseInt($(\'#pagesizenot\').val())));\r\n\r\n                    adjustheadernot();\r\n                    $(\'#DialogLoader\').scrollLeft(scrollleft).css(\'max-height\', parseInt($(window).height()) - 200 + \'px\');\r\n                }\r\n            });\r\n        }\r\n    \r\n          function CreateFixedheadnot() {\r\n            var head = $(\"#assetsnotingroup thead\").clone();\r\n            var table = \"<table id=\'assetsnotingroupfixedhead\' style=\'table-layout: fixed;\' ></table>\";\r\n            table = $(table).append(head);\r\n\r\n            $(\"#ui-dialog-title-DialogLoader\").after($(\"#assetsnotingroup_total\"));\r\n              \r\n\r\n            $(\"#DialogLoader\").before(\"<div id=\'dialogbef\' style=\'float:left;width:100%;float:left;background-color: white; border-bottom: 1px solid #B6B6B6;\' />\");\r\n            $(\"#dialogbef\").append($(\"#assetsnotingrouptitle\"));\r\n            $(\"#dialogbef\").append(table);\r\n           \r\n\r\n            //reroute clicks and vals\r\n\r\n              $(document).off(\"click\",\"#assetsnotingroupfixedhead thead tr:first th\");\r\n            $(document).on(\"click\",\"#assetsnotingroupfixedhead thead tr:first th\",function (event) {\r\n                var index = $(this).index()+1;\r\n                $(\"#assetsnotingroup thead tr:first th:nth-child(\" + index + \")\").trigger(\"click\");\r\n                //sorting icon\r\n                var th = $(this);\r\n                if (th.hasClass(\"sorting_desc\")) {\r\n                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_desc\");\r\n                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_asc\");\r\n                } else {\r\n                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_desc\");\r\n                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_asc\");\r\n                    th.addClass(\"sorting_desc\");\r\n                }\r\n            });\r\n\r\n\r\n            //search\r\n              $(document).off(\"keyup\",\"#assetsnotingroupfixedhead thead input.filtercol\");\r\n            $(document).on(\"keyup\", \"#assetsnotingroupfixedhead thead input.filtercol\",function (event) {\r\n\r\n                //copy val\r\n                $(\"#assetsnotingroup thead tr:nth-child(2) th:nth-child(\" + ($(this).parent().index()+1) + \") input.filtercol\").val(this.value);\r\n\r\n                //trigger\r\n                $(\"#assetsnotingroup thead input.filtercol\").trigger(\"keyup\");\r\n            });\r\n              $(document).off(\"change\",\"#assetsnotingroupfixedhead thead select.filtercol\");\r\n            $(document).on(\"change\",\"#assetsnotingroupfixedhead thead select.filtercol\", function (event) {\r\n                //copy val\r\n                $(\"#assetsnotingroup thead select.filtercol\").val(this.value);\r\n                //trigger\r\n                $(\"#assetsnotingroup thead select.filtercol\").trigger(\"change\");\r\n            });\r\n            //chackall\r\n              $(document).off(\"change\",\"#assetsnotingroupfixedhead thead input#selectAllInGroup\");\r\n            $(document).on(\"change\",\"#assetsnotingroupfixedhead thead input#selectAllInGroup\" ,function (event) {\r\n\r\n                if ($(this).prop(\"checked\")) $(\"#assetsnotingroup thead input#selectAllInGroup\").prop(\"checked\", true);\r\n                else $(\"#assetsnotingroup thead input#selectAllInGroup\").prop(\"checked\", false);\r\n                $(\"#assetsnotingroup thead input#selectAllInGroup\").trigger(\"change\");\r\n\r\n            });\r\n            \r\n\r\n\r\n            $(\"#assetsnotingroup thead\").hide();\r\n\r\n\r\n            //Scroll -> also scroll head ...\r\n              $(\"#DialogLoader\").scroll(function() {\r\n                    //if left/right\r\n                    $(\'#assetsnotingroupfixedhead\').css({ \'margin-left\': 13 - $(this).scrollLeft() });\r\n              });\r\n        }\r\n        function adjustheadernot() { \r\n            \r\n            $(\'#assetsnotingroup tr:first-child td\').each(function () {\r\n               if($(this).width() < headerlengths[$(this).index()]) $(\'#assetsnotingroup tr td:nth-child(\' + ($(this).index() + 1) + \')\').css({ \'min-width\': headerlengths[$(this).index()] + \'px\', \'width\': \'expression(this.width < \' + headerlengths[$(this).index()] + \'?\' + headerlengths[$(this).index()] + \': true)\' });\r\n                else headerlengths[$(this).index()] = $(this).width();\r\n            });\r\n            \r\n            $(\"#assetsnotingroupfixedhead thead tr:first th\").each(function (key, obj) {\r\n                var w = $(\"#assetsnotingroup tbody tr:first td:nth-child(\" + (key+1) + \")\").width();\r\n                $(this).css(\"width\", w + \"px\");\r\n            });\r\n\r\n            $(\"#assetsnotingroupfixedhead\").width($(\"#assetsnotingroup\").width());\r\n\r\n\r\n           // if($(\"#DialogLoader\").width()< $(\"#assetsnotingroupfixedhead\").width())\r\n           // $(\"#DialogLoader\").width($(\"#assetsnotingroupfixedhead\").width());\r\n       }\r\n        \r\n        $(document).on(\'change, click\', \'.chkadd\', function () {\r\n            if ($(this).prop(\'checked\')) $(this).parent().parent().addClass(\'selectedrow\');\r\n            else $(this).parent().parent().removeClass(\'selectedrow\');\r\n        });\r\n\r\n        $(document).on(\'click\', \'#assetsnotingroup tbody tr td:nth-child(2)\', function () {\r\n            $(this).parent().find(\'input\').trigger(\'click\');\r\n        });\r\n\r\n</script>\r\n<style type=\"text/css\">\r\n    #dialogbef {\r\n        overflow: hidden;\r\n    }\r\n    #assetsnotingroupfixedhead th\r\n    {\r\n        overflow: hidden;\r\n    }\r\n    #assetsnotingroupfixedhead {\r\n        ");
            
            #line 323 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
          // Dark mode gives the fixed header a gradient and neutral borders. Otherwise it uses a
          // header image from the prefixed images path.
          if(isDarkMode)
            {

            
            #line default
            #line hidden
            __w.Write("\r\n            background: linear-gradient(to bottom, var(--global-dark-20) 0%,var(--global-dark-0) 100%);\r\n            border-bottom: solid 1px var(--global-neutral-80);\r\n            border-top: solid 1px var(--global-neutral-80);\r\n        ");
            
            #line 328 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            }
            else
            {

            
            #line default
            #line hidden
            __w.Write("\r\n            background-image: url(");
            
            #line 332 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/header.png);\r\n            border-bottom: solid 1px var(--global-white-80);\r\n            border-top: solid 1px var(--global-white-80);\r\n        ");
            
            #line 335 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            }

            
            #line default
            #line hidden
            __w.Write("\r\n        color: var(--text-muted);\r\n        cursor: pointer;\r\n        margin-left: 1em;\r\n        text-align: left;\r\n    } \r\n    #dialogbef {\r\n         ");
            
            #line 346 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
          // Chooses the background of the dialogbef bar that holds the title and the cloned
          // header.
          if (isDarkMode) {

            
            #line default
            #line hidden
            __w.Write("\r\n            background: linear-gradient(to bottom, var(--global-dark-20) 0%,var(--global-dark-0) 100%);\r\n        ");
            
            #line 349 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            } else {

            
            #line default
            #line hidden
            __w.Write("\r\n            background: url(\"");
            
            #line 351 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/table_header_gradient_1.png\") repeat scroll 0 0 transparent;\r\n        ");
            
            #line 352 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            }

            
            #line default
            #line hidden
            __w.Write("\r\n    }\r\n    \r\n    #assetsnotingrouptitle {\r\n        color: var(--text-heading);\r\n        ");
            
            #line 357 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
          // Chooses the title bar's borders and background. The layout rules that follow are the
          // same in both modes.
          if (isDarkMode) {

            
            #line default
            #line hidden
            __w.Write("\r\n            border-bottom: 1px solid var(--global-dark-30);\r\n            border-right: 1px solid var(--global-dark-30);\r\n            border-left: 1px solid var(--global-dark-30);\r\n            background: linear-gradient(to left, var(--global-dark-30) 0%, var(--global-dark-20) 100%);\r\n        ");
            
            #line 362 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            } else {

            
            #line default
            #line hidden
            __w.Write("\r\n            background-image: url(\"");
            
            #line 364 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/topbar.png\");\r\n            background-repeat: repeat-x;\r\n            border-bottom: 1px solid #B6B6B6;\r\n            border-right: 1px solid #B6B6B6;\r\n            border-left: 1px solid #B6B6B6;\r\n        ");
            
            #line 368 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            }

            
            #line default
            #line hidden
            __w.Write("\r\n        font-weight: bold; \r\n        text-align: left;\r\n        white-space: nowrap;\r\n        float: left;\r\n        height: 37px;\r\n        width: 100%;\r\n    }\r\n    #assetsnotingrouptitle div {\r\n        float: right;   \r\n        \r\n    }\r\n    \r\n.ui-widget-content a \r\n{\r\ncolor: #0084B4;\r\n    text-decoration: none;\r\n   \r\n}\r\n    \r\n#assetsnotingroup td {\r\n    white-space: nowrap;\r\n}\r\n    #assetsnotingroup tr td:nth-child(3) { min-width: 50px;} /* CHROME no text fix */\r\n    #assetsnotingroup tr td:nth-child(4) { min-width: 50px;}\r\n    #assetsnotingroup tr td:nth-child(5) { min-width: 50px;}\r\n    #assetsnotingroup tr td:nth-child(6) { min-width: 250px;}\r\n    #assetsnotingroup {\r\n    empty-cells: show;\r\n    width: 100%;\r\n}\r\n#assetsnotingrouppopup {\r\n    height: 900px;\r\n    width: 900px;\r\n}\r\n#assetsnotingroup_total {\r\n    float: left;\r\n    margin-left: 5px;\r\n}\r\n.btn img \r\n{\r\n    float: none;   \r\n}\r\n</style>\r\n\r\n");
            // Controls[0] is the form added in __BuildControlTree. It is rendered here, between
            // the styles and the popup markup, because the render delegate suppresses normal child
            // rendering.
            parameterContainer.Controls[0].RenderControl(__w);
            // Page size defaults to 100, the first option, and the current page starts at 1 with
            // Previous disabled. The script parses these elements on every fetch.
            __w.Write("\r\n\r\n<div id=\"assetsnotingrouppopup\">\r\n         <div id=\"assetsnotingrouptitle\" style=\"width: 100%; height: 22px; float:left; padding-top: 5px;\">\r\n            <span id=\"assetsnotingroup_total\">(1-100/494)</span>\r\n            <div>\r\n                <span>Display: </span>\r\n                <select id=\"pagesizenot\" style=\"margin-right: 5px;\"><option value=\"100\">100</option><option value=\"500\">500</option><option value=\"1000\">1000</option><option value=\"5000\">5000</option></select>\r\n            </div>\r\n            <div style=\"text-align: center; float:left; margin-left:30%; margin-top: -3px; padding-top: 0px;\">\r\n                <a class=\"disabled prevbtn\" id=\"prevpnot\" href=\"#\" style=\"margin-top: 0px;\"><img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"");
            
            #line 619 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("css\\images\\back_enabled.png\">&nbsp;Previous</a>\r\n                <span> - </span>\r\n                <span style=\"margin-left: 5px; margin-right: 5px;\" id=\"curpagenot\">1</span>\r\n                <span> - </span>\r\n                <a id=\"nextpnot\" class=\"nextbtn\" href=\"#\" style=\"margin-top: 0px;\">Next&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"");
            
            #line 622 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Ten columns in each header row match the ten headerlengths entries and the ten cells
            // built per row. The first header row takes the sort clicks, and the second holds
            // select-all and the filters.
            __w.Write("css\\images\\forward_enabled.png\"></a>\r\n            </div>\r\n           \r\n        </div>\r\n\r\n         <table id=\"assetsnotingroup\" style=\"float: left; \" >\r\n            <thead>\r\n                <tr>\r\n                    <th></th>\r\n                    <th></th>\r\n                    <th class=\"sorting_asc\">Asset</th>\r\n                    <th>Domain</th>\r\n                    <th>AssetType</th>\r\n                    <th>OU</th>\r\n                    <th>Ipaddress</th>\r\n                    <th>Model</th>\r\n                    <th>Manufacturer</th>\r\n                    <th>OS</th>\r\n                </tr> \r\n                <tr>\r\n                    <th><input type=\"checkbox\" class=\"headerCheckbox\" id=\"selectAllInGroup\"></th>\r\n                    <th></th>\r\n                    <th><input type=\"text\" class=\"filtercol\"></th>\r\n                    <th><input type=\"text\" class=\"filtercol\"></th>\r\n                    <th><select class=\"filtercol\">\r\n                        <option value=\"\">All</option>\r\n                        ");
            
            #line 644 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
// One option per asset type row. Value and label are the same encoded type name, and the
// empty-valued All option sends an empty s2.
foreach (System.Data.DataRow rw in Assettypes.Rows){

            
            #line default
            #line hidden
            __w.Write("\r\n                        <option value=\"");
            
            #line 646 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(rw["AssetTypename"]));
            
            #line default
            #line hidden
            __w.Write("\">");
            
            #line 646 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(rw["AssetTypename"]));
            
            #line default
            #line hidden
            __w.Write("</option>\r\n                        ");
            
            #line 647 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
}

            
            #line default
            #line hidden
            // The remaining five text filters, for OU, Ipaddress, Model, Manufacturer and OS,
            // become s3 to s7 by their position.
            __w.Write("\r\n                        </select>\r\n                    </th>\r\n                    <th><input type=\"text\" class=\"filtercol\"></th>\r\n                    <th><input type=\"text\" class=\"filtercol\"></th>\r\n                    <th><input type=\"text\" class=\"filtercol\"></th>\r\n                    <th><input type=\"text\" class=\"filtercol\"></th>\r\n                    <th><input type=\"text\" class=\"filtercol\"></th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n\r\n            </tbody>\r\n         </table>\r\n\r\n</div>\r\n");
            
            #line 659 "..\..\configuration\Assetgroups\AssetgroupsJson.aspx"
 }

            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// 调用初始化页框架中定义的初始化步骤。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Order matters here. The base setup runs first, then the tree is built and the render
            // delegate set, then the dependencies from the constructor are attached. Input
            // validation is switched on last, so later reads of request collections are checked.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// configuration_assetgroups_assetgroupsjson_aspx 的类；构造函数。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public configuration_assetgroups_assetgroupsjson_aspx() {
            // Both the markup file and its code file are listed, so a change to either counts as a
            // dependency change for this page.
            string[] @__dependencies = new string[] {
                    "~/configuration/Assetgroups/AssetgroupsJson.aspx",
                    "~/configuration/Assetgroups/AssetgroupsJson.aspx.cs"};
            base.AppRelativeVirtualPath = "~/configuration/Assetgroups/AssetgroupsJson.aspx";
            // Only the first instance fills the static dependency list. Later instances skip this
            // step and reuse the stored value.
            if ((global::ASP.configuration_assetgroups_assetgroupsjson_aspx.@__initialized == false)) {
                global::ASP.configuration_assetgroups_assetgroupsjson_aspx.@__fileDependencies = this.GetWrappedFileDependencies(@__dependencies);
                global::ASP.configuration_assetgroups_assetgroupsjson_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// configuration_assetgroups_assetgroupsjson_aspx 的 GetTypeHashCode 方法。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // Returns the same fixed integer on every call, so all instances of this page type
            // report one value.
            return -425411504;
        }
        
        /// <summary>
        /// configuration_assetgroups_assetgroupsjson_aspx 的 ProcessRequest 方法。
        /// </summary>
        /// <remarks>
        /// 自动生成的方法。
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            // Hands the whole request to the base page pipeline, which runs FrameworkInitialize
            // and rendering through the delegate set above.
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
