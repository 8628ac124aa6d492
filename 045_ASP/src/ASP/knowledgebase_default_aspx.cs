/*
 * Renders the helpdesk knowledgebase page: a head block of scripts, styles and page-wide jQuery
 * handlers, and a body that shows search results, one category's article list, a single article
 * with its attachments, or a grid of all categories. FrameworkInitialize builds the control tree
 * for each request. It sets the helpdesk master page and registers two content templates, whose
 * containers render through __RenderContent1 and __RenderContent2. Both render methods choose
 * their branch from the query keys srch, catid and kbid, and read article and category data from
 * the Knowledgebase base type. The client script posts to KnowledgebasePageActions.aspx to add,
 * edit, delete, search and count, then reloads this page or navigates back to it.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;

    /// <summary>
    /// Page handler for ~/Knowledgebase/Default.aspx. The render methods read kbData, kbcategories,
    /// kben, files and maxkbarticles, which are members of the Knowledgebase base type, so those
    /// must be filled before rendering starts.
    /// </summary>
    public class knowledgebase_default_aspx : global::Knowledgebase, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// Static, so it is shared by every instance of this page in the application domain. Once
        /// it is true, later constructors skip building the dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// The wrapped list of the page, master and code files. The first constructor builds it,
        /// and FrameworkInitialize attaches it to each instance as file dependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public knowledgebase_default_aspx() {
            // App-relative path of this page; the same path is the first entry of the dependency
            // list below.
            this.AppRelativeVirtualPath = "~/Knowledgebase/Default.aspx";
            // Only the first constructed instance builds the list; every later instance reuses the
            // stored value.
            if ((global::ASP.knowledgebase_default_aspx.__initialized == false)) {
                string[] dependencies;
                // Six entries: the page, both master pages and the three code files. Adding
                // another master or code file means adding an entry here and raising the array
                // size to match.
                dependencies = new string[6];
                dependencies[0] = "~/Knowledgebase/Default.aspx";
                dependencies[1] = "~/helpdesk/helpdesk.master";
                dependencies[2] = "~/helpdesk/helpdesk.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/Knowledgebase/Default.aspx.cs";
                // GetWrappedFileDependencies turns the paths into the stored object once, so each
                // request only attaches it and does not convert the paths again.
                global::ASP.knowledgebase_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.knowledgebase_default_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Builds the helpdeskhead content. Instead of holding child controls, the container
        /// renders by calling __RenderContent1 each time it renders.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        /// <summary>
        /// Writes the head section in order: style and script links, title, inline style, then one
        /// inline script. The body of that script's $(document).ready is assembled from server-side
        /// branches on the query string, so each request only receives the client code its view
        /// needs.
        /// </summary>
        private void @__RenderContent1(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The version value is appended as a query string, so the script and stylesheet URLs
            // change whenever it changes and browsers fetch the new files instead of cached ones.
            @__w.Write("js/lightbox.js?");
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\"></script>\r\n    <link href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/lightbox.css?");
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" rel=\"stylesheet\" />\r\n    <title>\r\n        ");
            // Title prefix: kbid wins over catid. With kbid the first kbData entry supplies the
            // name. With catid the category is looked up by int.Parse of the raw value, which
            // throws on text that is not a whole number. With neither key the title holds only the
            // Knowledgebase text.
            if (Request["kbid"] != null)
            { 
                // A kbid request expects kbData to hold the article, since First() throws on an
                // empty collection. The name and the dash separator are encoded together.
                @__w.Write(HttpUtility.HtmlEncode(kbData.Values.First().GetNameTranslation() + " - "));
                @__w.Write("\r\n        ");
            }
            else if (Request["catid"] != null)
            { 
                @__w.Write(HttpUtility.HtmlEncode(LS.Controllers.Helpdesk.KBCategoryController.GetCachedKbCategory(int.Parse(Request["catid"])).GetNameTranslation() + " - "));
                @__w.Write("\r\n        ");
            }
            @__w.Write(LS.Tr.Do("Knowledgebase"));
            @__w.Write("\r\n    </title>\r\n    <link rel=\"shortcut icon\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/cards-stack.png\" type=\"image/png\" />\r\n    <link href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/Knowledgebase.css.aspx?");
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // Appends the word dark to the stylesheet query when the current user has dark mode
            // on. For example, a version value of 12 gives ?12dark, so the dark and light sheets
            // are cached as different URLs.
            @__w.Write(HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            @__w.Write("\" rel=\"stylesheet\" type=\"text/css\"/>\r\n    <style type=\"text/css\">\r\n        #hdMenuLeft \r\n        {\r\n            top: ");
            // Fixed elements are offset below the top menu, and users with ITEM_SEARCH get smaller
            // offsets. With a menu height of 50, the left menu sits at 92px with that role and
            // 119px without. The fast actions bar sits at 55 or 80, and the content margin is 81
            // or 106. The gaps between the two variants are therefore 27, 25 and 25 pixels.
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.ITEM_SEARCH) ? 42 : 69)));
            @__w.Write("px;       \r\n        }\r\n   \r\n        #MainContent_hdmenubar \r\n        {\r\n            top: ");
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            @__w.Write("px;\r\n        }\r\n\r\n        #fastactionsbar \r\n        {\r\n            top: ");
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.ITEM_SEARCH) ? 5 : 30)));
            @__w.Write("px;\r\n        }\r\n\r\n        #hdcontent \r\n        {\r\n            margin-top: ");
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight() + (LS.User.Current().IsInRole(LS.Enums.Permission.ITEM_SEARCH) ? 31 : 56)));
            @__w.Write("px;\r\n        }\r\n        \r\n        .kbPostB, .kbPost \r\n        {\r\n            ");
            // The border colour is applied only when catid is given and is a key of kbcategories;
            // an unknown id leaves the rule empty. The raw value is parsed twice, once for this
            // check and once for the lookup below.
            if (Request["catid"] != null && kbcategories.ContainsKey(int.Parse(Request["catid"].ToString())))
            { 
                @__w.Write("\r\n                /* Inside a style element, so the value is judged as a colour rather than encoded:\r\n                   encoding stops a tag but not \"red; } body { ... }\". Keep the colour check here. */\r\n                border: groove 1px ");
                @__w.Write(HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(kbcategories[int.Parse(Request["catid"].ToString())].Color)));
                @__w.Write(";\r\n            ");
            }
            @__w.Write("\r\n        }\r\n        \r\n        #kbcontainer \r\n        {\r\n            float: left;\r\n            margin-bottom: 10px;\r\n        }\r\n        \r\n        #kbmessage {\r\n            overflow: auto;\r\n        }\r\n    </style>\r\n\r\n    <script nonce=\"");
            // Under a Content-Security-Policy that requires a nonce, the browser runs this inline
            // script only if this attribute matches the policy's value. The value is HtmlEncoded
            // into the attribute.
            @__w.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            @__w.Write("\" type=\"text/javascript\">\r\n        var kbsearchpr = new Object();\r\n        var kbsearchclose = new Object();\r\n        var kbsearchbusy = false;\r\n\r\n        $(document).ready(function () {\r\n            ");
            // For users with SETTINGS, a tickart value opens the add-article dialog on load and
            // passes the value as tick to the addknowledgebytick action. If the left category
            // table has fewer than two rows, an error is shown instead. On success,
            // AddedRows[0][1] of the JSON reply is used as the new article id to navigate to.
            if (Request["tickart"] != null && LS.User.Current().IsInRole(LS.Enums.Permission.SETTINGS)) { 
                @__w.Write("\r\n            if($('#kbcategoriesleft tr').length < 2) CustomAlert('");
                @__w.Write(LS.Tr.Do("There are no categories yet", LS.Tr.TranslationEncoding.HtmlEscapes));
                // Replacing _focusTabbable with an empty function stops the jQuery UI dialog from
                // moving focus to its first tabbable element when it opens. The add and edit
                // dialogs below do the same.
                @__w.Write("!', 'Error', 'error');\r\n            else {\r\n                $.ui.dialog.prototype._focusTabbable = function(){};\r\n                StandardDialog('");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledgebytick&tick=");
                // The raw tickart value is HtmlEncoded into the dialog URL. The dialog result is
                // parsed as JSON with Error, Emsg and AddedRows fields, the same shape every
                // dialog callback on this page expects.
                @__w.Write(HttpUtility.HtmlEncode(Request["tickart"]));
                @__w.Write("', '");
                @__w.Write(LS.Tr.Do("Add article", LS.Tr.TranslationEncoding.HtmlEscapes));
                @__w.Write("', function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if (dat.Error == false) {\r\n                        refreshKBAmounts();\r\n                        window.location = '");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Knowledgebase/Default.aspx?kbid=' + dat.AddedRows[0][1];\r\n                    }\r\n                    else {\r\n                        CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                        return false;\r\n                    }\r\n                });\r\n            }\r\n            ");
            } 
            @__w.Write("\r\n\r\n            setTimeout(function() { $(window).trigger('resize'); }, 100);\r\n            \r\n            ");
            // new=1 clicks the add button on load unless the hash is added. The add handler sets
            // that hash before opening its dialog, so reloading the page after the dialog was
            // opened does not open it again.
            if (Request["new"] != null && Request["new"] == "1") { 
                @__w.Write("\r\n            if (window.location.hash != \"added\" && window.location.hash != \"#added\") {\r\n                $('#addknowledge').trigger('click');\r\n            }\r\n            ");
            } 
            // Every category tile gets the height of the tallest one, with 82 pixels as the floor.
            // The string '82' is coerced to a number in the comparison.
            @__w.Write("\r\n            \r\n            var height = '82';\r\n            $('.kbCategoriesItem').each(function() {\r\n                if($(this).height() > height) height = $(this).height();\r\n            });\r\n            $('.kbCategoriesItem').css('height', height + 'px');\r\n            \r\n            ");
            // Title order: a search needs both srch in the query and kbsrch in the session, then
            // comes a catid other than 0, then kbid, then the all categories title. catid=0
            // therefore falls through to the kbid or default branch, and only the default branch
            // marks row 0 active.
            if (Request["srch"] != null && Session["kbsrch"] != null) { 
                @__w.Write("\r\n            $('#kbtitle').html(htmlEncode('");
                @__w.Write(LS.Tr.Do("Search", LS.Tr.TranslationEncoding.HtmlEscapes));
                @__w.Write("') + ': <span style=\"font-weight: normal;\">");
                // The session text is URL-decoded, then HTML-decoded, undoing the two encodings
                // doSearch applies to the search it posts, and is then HTML-encoded once for the
                // title. For example, %26amp%3B decodes to &amp;, then to &, and is written back
                // as &amp;.
                @__w.Write(HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(HttpUtility.UrlDecode(Session["kbsrch"].ToString()))));
                @__w.Write("</span>');\r\n            ");
            }
            else if (Request["catid"] != null && Request["catid"] != "0")
            {
                @__w.Write("\r\n            $('#kbtitle').html('<a href = \"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Knowledgebase/Default.aspx\" style=\"font-weight: normal;\">' +\r\n                '<div style=\"float: left;margin-right: 3px;\">' + htmlEncode('");
                @__w.Write(LS.Tr.Do("All categories", LS.Tr.TranslationEncoding.HtmlEscapes));
                @__w.Write("') + '</div>' +\r\n                '<div style=\"margin-right: 5px; float: left; margin-top: -1px;\"> &#187;</div></a>' +\r\n                '<div style =\"margin-left: 5px; float: left;\">");
                // The category name comes from the cached category for the parsed catid and is
                // HtmlEncoded. The same raw catid, encoded, selects the left-table row to mark
                // active.
                @__w.Write(HttpUtility.HtmlEncode(LS.Controllers.Helpdesk.KBCategoryController.GetCachedKbCategory(int.Parse(Request["catid"])).GetNameTranslation()));
                @__w.Write("</div>');\r\n            $('#kbcategoriesleft tr[data-catid=\"");
                @__w.Write(HttpUtility.HtmlEncode(Request["catid"]));
                @__w.Write("\"]').attr('class', 'active');\r\n            ");
            }
            else if (Request["kbid"] != null)
            {
                @__w.Write("\r\n            $('#kbtitle').html('<a href = \"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Knowledgebase/Default.aspx\" style=\"font-weight: normal;\">' + \r\n                '<div style=\"float: left;margin-right: 3px;\">' + htmlEncode('");
                @__w.Write(LS.Tr.Do("All categories", LS.Tr.TranslationEncoding.HtmlEscapes));
                @__w.Write("') + '</div>' +\r\n                '<div style=\"margin-right: 5px;  float: left; margin-top: -1px;\"> &#187;</div></a>' +\r\n                '<a href = \"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Knowledgebase/Default.aspx?catid=");
                // With kbid, the breadcrumb takes the category id and name from the first kbData
                // entry and links back to that category's list.
                @__w.Write(HttpUtility.HtmlEncode(kbData.First().Value.Category.KBCatergoryID));
                @__w.Write("\" style=\"font-weight: normal; float: left;\">' +\r\n                '<div style=\"float: left;margin-right: 3px;\">");
                @__w.Write(HttpUtility.HtmlEncode(kbData.First().Value.Category.GetNameTranslation()));
                @__w.Write("</div></a>');\r\n            ");
            }
            else
            {
                // With no filter, the title is plain text and the row with catid 0 is marked
                // active. The row click handler maps that row to the bare page.
                @__w.Write("\r\n            $('#kbtitle').text('");
                @__w.Write(LS.Tr.Do("All categories", LS.Tr.TranslationEncoding.HtmlEscapes));
                @__w.Write("');\r\n            $('#kbcategoriesleft tr[data-catid=\"0\"]').attr('class', 'active');\r\n            ");
            }

            // Edit and delete buttons are written for users with CONFIG_KNOWLEDGEBASE, or for
            // agents with SETTINGS whose session kbcategories map holds true for the article's
            // category. The map lookup runs only after both role checks pass, and it throws if the
            // category id is not a key of the map.
            if(Request["kbid"] != null) {
                if(LS.User.Current().IsInRole(LS.Enums.Permission.CONFIG_KNOWLEDGEBASE) || (
                    LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.SETTINGS) && ((Dictionary<int, bool>)Session["kbcategories"])[kbData.First().Value.Category.KBCatergoryID]
                )
            )       { 
                    // The edit button carries the kbid as data-id, and its click handler reads it
                    // back to build the editkbarticle URL; the language and delete buttons work
                    // the same way.
                    @__w.Write("\r\n                var kbeditlinks = '<a data-id=\"");
                    @__w.Write(HttpUtility.HtmlEncode(Request["kbid"]));
                    @__w.Write("\" class=\"btn\" style=\"font-weight: normal; margin-left: 30px; margin-top: -4px;\" href=\"#\" id=\"editkbarticle\" data-testid=\"button-editkbarticle\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/edit.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;' + htmlEncode('");
                    @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Edit", LS.Tr.TranslationEncoding.HtmlEscapes)));
                    @__w.Write("') + '</a>';\r\n                ");
                    // The other languages button is added only when the cached languages map holds
                    // more than one entry; with one language there is nothing else to edit.
                    if (((Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.LANGUAGES)).Count > 1) { 
                        @__w.Write("\r\n                    kbeditlinks += '<a data-id=\"");
                        @__w.Write(HttpUtility.HtmlEncode(Request["kbid"]));
                        @__w.Write("\" class=\"btn\" style=\"font-weight: normal; margin-left: 15px; margin-top: -4px;\" href=\"#\" id=\"editkblang\"><img src=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("images/translate.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;' + htmlEncode('");
                        @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Other languages", LS.Tr.TranslationEncoding.HtmlEscapes)));
                        @__w.Write("') + '</a>';\r\n                ");
                    } 
                    // The delete button is appended after the optional edit links, and the result
                    // replaces the breadcrumb title set earlier in the same ready handler. This
                    // branch must therefore stay after the title branches.
                    @__w.Write("\r\n                $('#kbtitle').html(kbeditlinks + '<a data-id=\"");
                    @__w.Write(HttpUtility.HtmlEncode(Request["kbid"]));
                    @__w.Write("\" class=\"btn\" style=\"font-weight: normal; margin-left: 15px; margin-top: -4px;\" href=\"#\" id=\"delkbarticle\" data-testid=\"button-deletekbarticle\"><img src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/delete16.png\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;' + htmlEncode('");
                    @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Delete", LS.Tr.TranslationEncoding.HtmlEscapes)));
                    @__w.Write("') + '</a>');\r\n            ");
                }
            }
            
            // Links inside the article body are given target _blank so they open in a new tab.
            if(Request["kbid"] != null) {
                @__w.Write("\r\n                $('#kbmess a').each(function () {\r\n                    $(this).attr('target', '_blank');\r\n                });\r\n            ");
            }
            
            @__w.Write("\r\n\r\n            $(window).resize(function () {\r\n                ");
            // On every resize while an article is shown, the message box is sized to the space
            // left in the window. attachmentsHeight adds one div height per change of top offset,
            // that is per wrapped row, so five 20px attachments on two rows add 40. With a 900px
            // window, a 30px header and that 40, the box height is 900 - 30 - 40 - 235 = 595px.
            if(Request["kbid"] != null) { 
                @__w.Write("\r\n                    var attachmentsHeight = 0;\r\n                    var curtop = 0;\r\n                    $('#ticketfiles > div').each(function () {\r\n                        if ($(this).offset().top != curtop) {\r\n                            attachmentsHeight += parseInt($(this).height());\r\n                            curtop = $(this).offset().top;\r\n                        }\r\n                    });\r\n                    $('#kbmessage').css('width', (parseInt($(window).width()) - parseInt($('#hdMenuLeft').width()) - 75) + 'px');\r\n                    $('#kbmessage').css('height', (parseInt($(window).height()) - parseInt($('#kbheader').height()) - attachmentsHeight - 235) + 'px');\r\n                    $('#hdcontent').css('overflow', 'hidden');\r\n                ");
            } 
            // The left category list fills the window below the menu, less 130px. The menu height
            // is written into a string and parsed back on the client.
            @__w.Write("\r\n                $('#kbcategoriesleftlist').css('height', parseInt($(window).height()) - parseInt('");
            @__w.Write(HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            @__w.Write("') - 130 + 'px');\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '#kbcategoriesleft tr', function () {\r\n            window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // Clicking a left-table row navigates to its category, and row 0 goes to the
            // unfiltered page. doSearch rejects fewer than three characters with a fading error.
            // Otherwise it escapes the text as HTML and then URI-encodes it, posts it to
            // setkbsearch, and on success loads the page with srch=1, whose title branch reads
            // kbsrch from the session.
            @__w.Write("Knowledgebase/Default.aspx' + ($(this).data('catid') != '0' ? ('?catid=' + $(this).data('catid')) : '');\r\n        });\r\n\r\n        $(document).on('click', '#kbsearchbtnleft', function (e) {\r\n            e.preventDefault();\r\n            doSearch();\r\n        });\r\n\r\n        $(document).on('keypress', '#kbsearchleft', function(e) {\r\n            if (e.which == 13) {\r\n                e.preventDefault();\r\n                doSearch();\r\n            }\r\n        });\r\n        \r\n        function doSearch() {\r\n            if($('#kbsearchleft').val().length < 3) {\r\n                $('#kbsearcherr').text('");
            @__w.Write(LS.Tr.Do("Too short", LS.Tr.TranslationEncoding.HtmlEscapes));
            @__w.Write("!');\r\n                $('#kbsearcherr').css('visibility', '');\r\n                $('#kbsearcherr').fadeOut(5000, function () {$('#kbsearcherr').css('display', ''); $('#kbsearcherr').css('visibility', 'hidden');});\r\n            }\r\n            else {\r\n                $.post('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch', \r\n                {\r\n                    search: encodeURIComponent($('<div/>').text($('#kbsearchleft').val()).html())\r\n                }).done( function(msg) { \r\n                    window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // The add handler checks the same two-row minimum as the tickart path and sets the
            // hash to added before opening the dialog, which is what the new=1 check reads. After
            // a successful add it refreshes the category counts and opens the new article.
            @__w.Write("Knowledgebase/Default.aspx?srch=1';\r\n                }).fail( function(xhr, textStatus, errorThrown) {\r\n                    CustomAlert(xhr.responseText, 'Error', 'error');\r\n                });\r\n            }\r\n        }\r\n\r\n        $(document).on('click', '#addknowledge', function(e) {\r\n            e.preventDefault();\r\n            if($('#kbcategoriesleft tr').length < 2) CustomAlert('");
            @__w.Write(LS.Tr.Do("There are no categories yet", LS.Tr.TranslationEncoding.HtmlEscapes));
            @__w.Write("!', 'Error', 'error');\r\n            else {\r\n                $.ui.dialog.prototype._focusTabbable = function () { };\r\n                window.location.hash = \"added\";\r\n                StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=addknowledge&catid=");
            // Category for a new article: the catid query value, else the current article's
            // category when kbid is given, else empty. The value is URL-encoded for the query
            // string and then escaped for the single-quoted JavaScript string. With neither key,
            // the dialog URL ends in catid= with nothing after it.
            @__w.Write(HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["catid"] ?? (Request["kbid"] != null ? kbData.First().Value.Category.KBCatergoryID.ToString() : ""))));
            @__w.Write("', '");
            @__w.Write(LS.Tr.Do("Add article", LS.Tr.TranslationEncoding.HtmlEscapes));
            @__w.Write("', function (data) {\r\n                    var dat = JSON.parse(data);\r\n                    if (dat.Error == false) {\r\n                        refreshKBAmounts();\r\n                        window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // Each document-level click binding for the language, delete and edit buttons is
            // removed before it is added. If this script runs again, no second handler stacks up
            // to open two dialogs.
            @__w.Write("Knowledgebase/Default.aspx?kbid=' + dat.AddedRows[0][1];\r\n                    }\r\n                    else {\r\n                        CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                        return false;\r\n                    }\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).off('click', '#editkblang');\r\n        $(document).on('click', '#editkblang', function(e) {\r\n            e.preventDefault();\r\n            StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=editkblang&id=' + $(this).attr('data-id'), '");
            @__w.Write(LS.Tr.Do("Alter language data", LS.Tr.TranslationEncoding.HtmlEscapes));
            @__w.Write("', function (data) {\r\n                var dat = JSON.parse(data);\r\n                if (dat.Error == false) {\r\n                    location.reload();\r\n                }\r\n                else {\r\n                    CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                    return false;\r\n                }\r\n            });\r\n        });\r\n        \r\n        function refreshKBAmounts() {\r\n            $.get('");
            @__w.Write(LS.General.PathPrefix());
            // refreshKBAmounts matches each AddedRows entry to a left-table row by its first
            // field. It rewrites that row's second span as the second field followed by the third
            // in brackets. The delete handler asks for confirmation, posts delkbarticle with the
            // button's data-id, and returns to the knowledgebase root on success.
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=getkbcatamounts', function(data) {\r\n                data = JSON.parse(data);\r\n                if(!data.Error) {\r\n                    data = data.AddedRows;\r\n                    $('#kbcategoriesleft tr').each(function() {\r\n                        for (var i = 0; i < data.length; i++) {\r\n                            if ($(this).attr('data-catid') == data[i][0]) $(this).find('div span:nth-child(2)').html(data[i][1] + ' &nbsp;(' + data[i][2] + ')');\r\n                        }\r\n                    });\r\n                }\r\n            });\r\n        }\r\n        \r\n        $(document).off('click', '#delkbarticle');\r\n        $(document).on('click', '#delkbarticle', function(e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            CustomConfirmdialog(htmlEncode('");
            @__w.Write(LS.Tr.Do("Are you sure you want to delete this article", LS.Tr.TranslationEncoding.HtmlEscapes));
            @__w.Write("?'), function (data) {\r\n                if (data) {\r\n                    $.post('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=delkbarticle&kbid=' + element.attr('data-id'), function (dat) {\r\n                        dat = JSON.parse(dat);\r\n                        if (dat.Error == false) {\r\n                            window.location = '");
            @__w.Write(LS.General.PathPrefix());
            // After a successful edit, the category counts are refreshed and the page reloads to
            // show the changed article.
            @__w.Write("Knowledgebase/';\r\n                        }\r\n                        else CustomAlert(dat.Emsg, 'Error', 'error');\r\n                    });\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n        \r\n        $(document).off('click', '#editkbarticle');\r\n        $(document).on('click', '#editkbarticle', function(e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            $.ui.dialog.prototype._focusTabbable = function(){};\r\n            StandardDialog('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=editkbarticle&kbid=' + element.attr('data-id'), '");
            @__w.Write(LS.Tr.Do("Edit knowledgebase article", LS.Tr.TranslationEncoding.HtmlEscapes));
            // The hover preview decides by the last three characters of the link text once its
            // icon is removed, so only names ending in jpg, png, gif or bmp qualify. The popup
            // goes 100px left of the link when placing it 110px to the right would pass the
            // window's right edge; otherwise it sits 5px right of the link.
            @__w.Write("', function (data) {\r\n                var dat = JSON.parse(data);\r\n                if (dat.Error == false) {\r\n                    refreshKBAmounts();\r\n                    location.reload();\r\n                }\r\n                else {\r\n                    CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                    return false;\r\n                }\r\n            });\r\n        });\r\n\r\n        $(document).on('click', '.kbPostB, .kbPost', function() {\r\n            var href = $(this).find('a').attr('href');\r\n            window.location = href;\r\n        });\r\n        \r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        }\r\n    \r\n        $(document).on('mouseover', '#ticketfiles a', function() {\r\n            var imgtxt = $(this).clone();\r\n            imgtxt.find('img').remove();\r\n            imgtxt = imgtxt.html().substring(imgtxt.html().length - 3).toLowerCase();\r\n            if(imgtxt == 'jpg' || imgtxt == 'png' || imgtxt == 'gif' || imgtxt == 'bmp') {\r\n                var left = ($(this).position().left + 110 - $(window).scrollLeft()) > $(window).width() ? ($(this).position().left - 100) : ($(this).position().left + $(this).width() - $(window).scrollLeft() + 5);\r\n                ");
            // The kbattachmentstop setting from the first row of the application's hdsetup table
            // chooses the anchoring. With attachments above the message, the popup's top is set
            // 20px below the link. Otherwise its bottom edge is set so it opens above the link.
            // The table must hold at least one row.
            if ((bool)((DataTable)Application["hdsetup"]).Rows[0]["kbattachmentstop"]) { 
                @__w.Write("\r\n                    $('#attachmentdisplay').css({ 'top': $(this).position().top - $(window).scrollTop() + 20 + 'px', 'left': left + 'px' });\r\n                ");
            } else { 
                @__w.Write("\r\n                    $('#attachmentdisplay').css({ 'bottom': $(window).height() - $(this).position().top + $(window).scrollTop()  + 'px', 'left': left + 'px' });\r\n                ");
            } 
            // Once the image loads, it replaces the spinner and the popup is moved left or up if
            // it would overflow the window; a load error shows a message in its place.
            @__w.Write("\r\n                \r\n                $('#attachmentdisplay').show();\r\n                var attachimg = $('<img style=\"max-width: 100px; max-height: 100px; *width: 100px;\" alt=\"\" src=\"' + $(this).attr('href') + '\"/>');\r\n            \r\n                attachimg.on('load', function () {\r\n                    $('#attachmentdisplay').html(attachimg);\r\n                    if ((parseInt($('#attachmentdisplay').css('left')) + $('#attachmentdisplay').width()) > $(window).width()) $('#attachmentdisplay').css('left', parseInt($('#attachmentdisplay').css('left')) - $('#attachmentdisplay').width() - 5 - element.width() + 'px');\r\n                    if ((parseInt($('#attachmentdisplay').css('top')) + $('#attachmentdisplay').height()) > $(window).height()) $('#attachmentdisplay').css('top', parseInt($('#attachmentdisplay').css('top')) - $('#attachmentdisplay').height() - 20 + 'px');\r\n                })\r\n                    .on('error', function () {\r\n                        $('#attachmentdisplay').html('<span class=\"rred\">' + htmlEncode('");
            @__w.Write(LS.Tr.Do("Image cannot be displayed", LS.Tr.TranslationEncoding.HtmlEscapes));
            @__w.Write("') + '.</span>');\r\n                });\r\n            }\r\n        });\r\n\r\n        $(document).on('mouseout', '#ticketfiles a', function() {\r\n            $('#attachmentdisplay').hide();\r\n            $('#attachmentdisplay').html('<img alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Mouseout hides the popup and restores the spinner for the next hover. A click on an
            // attachment fetches it first: txt, csv, config and sql files, judged by the text
            // after the last dot, are shown escaped with line breaks in a preview, and any other
            // type is opened by navigation. Typing more than two characters starts a 700ms timer,
            // and every key clears both pending timers.
            @__w.Write("img/spinner.gif\" width=\"32\" height=\"32\"/>');\r\n        });\r\n    \r\n        $(document).on('click', '#ticketfiles a, .attach a', function(e) {\r\n            e.preventDefault();\r\n            var element = $(this);\r\n            var imgtxt = element.clone();\r\n            imgtxt.find('img').remove();\r\n            imgtxt = imgtxt.html().substring(imgtxt.html().lastIndexOf('.') + 1).toLowerCase();\r\n            ShowLoading();\r\n            $.get(element.attr('href'), function(data)\r\n            {\r\n                if(imgtxt == 'txt' || imgtxt == 'csv' || imgtxt == \"config\"  || imgtxt == \"sql\") {\r\n                    PreviewAlert($('<div/>').text(data).html().replace(/\\n/g,'<br />'));\r\n                }\r\n                else window.location = element.attr('href');\r\n                HideLoading();\r\n            }).fail(function() { CustomAlert('File not found.', 'Error', 'error'); HideLoading();});\r\n        });\r\n        \r\n        $(document).on('click', '#kbcontent a', function (e) {\r\n            e.stopPropagation(); \r\n        });\r\n\r\n        $(document).on('keyup', '#kbsearchleft', function() {\r\n            clearTimeout(kbsearchpr);\r\n            clearTimeout(kbsearchclose);\r\n            if($('#kbsearchleft').val().length > 2) kbsearchpr = setTimeout(KBSearchPreview, 700);\r\n            else $('#kbsearchpreviewleft').hide();\r\n        });\r\n\r\n        $(document).on('click', '#kbsearchleft', function() {\r\n            clearTimeout(kbsearchclose);\r\n            if($('#kbsearchpreviewleft table').attr('data-amount') > 0) {\r\n                $('#kbsearchpreviewleft').show();\r\n                kbsearchclose = setTimeout(KBSearchClose, 5000);\r\n            }\r\n        });\r\n\r\n        function KBSearchPreview() {\r\n            if(false && !kbsearchbusy) {\r\n                kbsearchbusy = true;\r\n                $.post('");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=kbsearchpreview', {search: $('#kbsearchleft').val()}, function(data) {\r\n                    data = JSON.parse(data);\r\n                    if(false, !data.Error) {\r\n                        var slist = '<table cellpadding=\"3\" cellspacing=\"1\" data-amount=\"' + data.AddedRows.length + '\"><tbody>';\r\n                        for(var i = 0; i < data.AddedRows.length; i++) {\r\n                            slist += '<tr data-kbid=\"' + data.AddedRows[i][0] + '\"><td><a href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("Knowledgebase/Default.aspx?kbid=' + data.AddedRows[i][0] + '\" title=\"' + $('<div/>').html(data.AddedRows[i][1]).text() + '\">' + data.AddedRows[i][1] + '</a></td></tr>';\r\n                        }\r\n                        $('#kbsearchpreviewleft').html(slist + '</tbody></table>').show().find('span').css({'background':'none', 'font-weight':'bold'});\r\n                        kbsearchclose = setTimeout(KBSearchClose, 5000);\r\n                    }\r\n                    else $('#kbsearchpreviewleft').hide();\r\n\r\n                    kbsearchbusy = false;\r\n                });\r\n            }\r\n        }\r\n\r\n        function KBSearchClose() {\r\n            if($('#kbsearchpreviewleft').css('z-index') != '5') $('#kbsearchpreviewleft').hide();\r\n            else kbsearchclose = setTimeout(KBSearchClose, 5000);\r\n        }\r\n\r\n        $(document).on('click', function (e) {\r\n            if (e.target.id != 'kbsearchleft') {\r\n                $('#kbsearchpreviewleft').hide();\r\n            }\r\n        });\r\n    </script>\r\n");
        }
        
        /// <summary>
        /// Builds the helpdeskcontent content in the same way; its container renders by calling
        /// __RenderContent2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderContent2));
        }
        
        /// <summary>
        /// Writes the body: the loading overlay first, then one of four views chosen by query key
        /// in the order srch, catid, kbid, none. Unlike the title script, any catid including 0
        /// selects the category list here, and srch wins without the session check the title uses.
        /// </summary>
        private void @__RenderContent2(global::System.Web.UI.HtmlTextWriter @__w, global::System.Web.UI.Control parameterContainer) {
            // Two fixed layers, an overlay at z-index 1001 and a message box at 1009 above it,
            // stay hidden until ShowLoading shows both while an attachment is fetched.
            @__w.Write("\r\n<div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>\r\n<div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img class='loadingGif' style='float:left;margin-right:5px;' src='");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif' width=\"24\" height=\"24\"/><div style='float:left;'>Processing ...</div></div>\r\n\r\n\r\n        <div id=\"kbcontent\" style=\"margin: 25px;\">\r\n            ");
            if (Request["srch"] != null) {
                // An empty search still writes the empty table after the message.
                if (kbData.Values.Count == 0){
                    @__w.Write("\r\n                    <p>");
                    @__w.Write(LS.Tr.Do("No articles matched your search"));
                    @__w.Write(".</p>\r\n                ");
                }
                @__w.Write("\r\n                <table style=\"margin-top: 10px;\">\r\n                      ");
                // Each result row links to its article by id, and the whole row is clickable
                // through the kbPost click handler, which follows the row's first link.
                foreach(LS.Models.Helpdesk.KBArticle kb in kbData.Values) {
                    @__w.Write("\r\n                        <tr class=\"kbPost\" style=\"width: 95%;\">\r\n                            <td>\r\n                                <a href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("Knowledgebase/Default.aspx?kbid=");
                    @__w.Write(kb.KBArticleID);
                    @__w.Write("\" class=\"kblink\">");
                    // A highlight that is empty or equals six dots counts as no match, and then
                    // the plain name is HtmlEncoded; otherwise the highlighted text goes through
                    // EncodeHighlighted.
                    @__w.Write(kb.HighlightName == "" || kb.HighlightName == "......" ? HttpUtility.HtmlEncode(kb.Name) : LS.Utility.OutputEncoder.EncodeHighlighted(kb.HighlightName));
                    @__w.Write("</a>\r\n                                <p>");
                    // Without a message highlight, the raw message is cut to its first 100
                    // characters plus ..., so a 250-character message shows 103 characters, and
                    // the cut text is passed to SanitizeHtml. A message of 100 characters or fewer
                    // is kept whole.
                    @__w.Write(kb.Highlight == "" || kb.Highlight == "......" ? LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(kb.Message.Length > 100 ? kb.Message.Substring(0, 100) + "..." : kb.Message) : LS.Utility.OutputEncoder.EncodeHighlighted(kb.Highlight));
                    @__w.Write("</p>\r\n                            </td>\r\n                        </tr>\r\n                    ");
                }
                @__w.Write("\r\n                </table>\r\n            ");
            } else if (Request["catid"] != null) {
                // An empty category shows a fixed notice instead of a table.
                if (kbData.Values.Count == 0) {
                    @__w.Write("\r\n                    <p>No articles for this category yet.</p>\r\n                ");
                } else {
                    @__w.Write("\r\n                    <table style=\"margin-top: 10px;\">\r\n                        ");

                    // The default order is the enumeration order of kbData. A kbsort value of 1
                    // sorts by translated name, 2 by Added with the newest first, and 3 by Altered
                    // with the newest first and ties broken by Added. Any other value keeps the
                    // default.
                    IEnumerable<KeyValuePair<int, LS.Models.Helpdesk.KBArticle>> kbArticles = kbData.Select(kba => kba) ;
                    switch ((int)kben["kbsort"])
                    {
                        case 1:
                            kbArticles = kbData.OrderBy(kba => kba.Value.GetNameTranslation());
                            break;
                        case 2:
                            kbArticles = kbData.OrderByDescending(kba => kba.Value.Added);
                            break;
                        case 3:
                            kbArticles = kbData.OrderByDescending(kba => kba.Value.Altered).ThenByDescending(kba => kba.Value.Added);
                            break;
                    }

                    foreach(KeyValuePair<int, LS.Models.Helpdesk.KBArticle> kba in kbArticles) {
                        @__w.Write("\r\n                                <tr class=\"kbPostB\">\r\n                                    <td style=\"width: 310px;\">\r\n                                        <a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Knowledgebase/Default.aspx?kbid=");
                        @__w.Write(HttpUtility.HtmlEncode(kba.Value.KBArticleID));
                        @__w.Write("\" style=\"float: left; width: 310px; margin-top: -2px; overflow: hidden; text-overflow: ellipsis; word-wrap: normal;\" class=\"kblink\" title=\"");
                        // The translated name is passed through SanitizeHtml for both the title
                        // attribute and the visible label.
                        @__w.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(kba.Value.GetNameTranslation()));
                        @__w.Write("\"><strong style=\"white-space: nowrap;\">");
                        @__w.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(kba.Value.GetNameTranslation()));
                        @__w.Write("</strong></a>\r\n                                        <p>");
                        // Dates use the current user's own DateFormat string.
                        @__w.Write(kba.Value.Added.ToString(LS.User.Current().DateFormat));
                        @__w.Write("</p>\r\n                                    </td>\r\n                                </tr>\r\n                            ");
                    }
                    @__w.Write("\r\n                    </table>\r\n                ");
                }
            } else if (Request["kbid"] != null) { 
                @__w.Write("\r\n                <div id=\"kbcontainer\">\r\n                    <h1 style=\"font-weight: bold; font-size: 20px; margin-top: 0px;\" id=\"kbheader\" data-testid=\"text-kbheader\">");
                // The single-article view reads the first kbData entry. The header's id kbheader
                // names the element whose height the resize handler subtracts.
                @__w.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(kbData.First().Value.GetNameTranslation()));
                @__w.Write("</h1>\r\n                    ");
                // The attachment list is written either above or below the message, depending on
                // kbattachmentstop. Both variants skip the whole block when no row has a dontshow
                // value other than 1, so a list of hidden files only writes no empty box, and
                // their loops skip the same rows.
                if ((bool)((DataTable)Application["hdsetup"]).Rows[0]["kbattachmentstop"]) {
                    if (files.AsEnumerable().Where(x => x["dontshow"].ToString() != "1").ToList().Count > 0) 
                    { 
                        @__w.Write("\r\n                        <br class=\"clear\"/>\r\n                        <div style=\"width: 100%; max-width: 950px;\">\r\n                            <div id=\"contfiles\" style=\"padding-right: 2%; width: 850px; padding-bottom: 10px; margin-left: 10px;\">\r\n                                <div id=\"ticketfiles\" style=\"width: 90%; margin-top: 5px;\">\r\n                                    ");
                        foreach(DataRow dr in files.Rows) {
                            if (dr["dontshow"].ToString() != "1") { 
                                @__w.Write("\r\n                                        <div style=\"height: 20px; margin-right: 20px;\">\r\n                                                <a href=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&amp;fileuid=");
                                // The file uid and the article id are URL-encoded into the
                                // getattachment link, which the click handler fetches before it
                                // decides to preview the file or navigate to it.
                                @__w.Write(HttpUtility.UrlEncode(dr["uid"].ToString()));
                                @__w.Write("&kbid=");
                                @__w.Write(HttpUtility.UrlEncode(Request["kbid"]));
                                @__w.Write("\" ");
                                // Files whose icon is picture.png are marked with rel=lightbox,
                                // the attribute the lightbox script linked in the head uses to
                                // find images.
                                if (LS.General.GetIcon(dr["filename"].ToString()) == "picture.png") { 
                                    @__w.Write("rel=\"lightbox\"");
                                }
                                @__w.Write(">\r\n                                            <img align=\"absbottom\" src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("images/");
                                @__w.Write(HttpUtility.HtmlEncode(LS.General.GetIcon(dr["filename"].ToString())));
                                @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" />\r\n                                            ");
                                @__w.Write(HttpUtility.HtmlEncode(dr["filename"].ToString()));
                                @__w.Write("</a>\r\n                                        </div>\r\n                                    ");
                            }
                        }
                        @__w.Write("\r\n                                </div> \r\n                                <hr class=\"datasplitter\"/>\r\n                            </div>\r\n                        </div>\r\n                    ");
                    }
                }
                // The article body is the translated message passed through SanitizeHtml and
                // written inside kbmess, whose links the ready handler sets to open in new tabs.
                @__w.Write("\r\n                    <div id=\"kbmessage\" data-testid=\"text-kbmessage\" style=\"padding: 15px 15px 0px 15px;\">\r\n                        <div id=\"kbmess\" data-testid=\"text-kbmess\">\r\n                            ");
                @__w.Write(LS.Extensions.HtmlSanitizer.HtmlSanitizer.SanitizeHtml(kbData.First().Value.GetMessageTranslation()));
                @__w.Write("\r\n                        </div>\r\n                    </div>\r\n                    ");
                // Same list as above, written when kbattachmentstop is false. Here the separator
                // rule comes before the list; in the upper variant it comes after.
                if (!(bool)((DataTable)Application["hdsetup"]).Rows[0]["kbattachmentstop"]) {
                    if (files.AsEnumerable().Where(x => x["dontshow"].ToString() != "1").ToList().Count > 0) 
                    { 
                        @__w.Write("\r\n                        <br class=\"clear\"/>\r\n                        <div style=\"width: 100%; max-width: 950px;\">\r\n                            <div id=\"contfiles\" style=\"padding-right: 2%; width: 850px; padding-bottom: 10px; margin-left: 10px;\">\r\n                                <hr class=\"datasplitter\"/>\r\n                                <div id=\"ticketfiles\" style=\"width: 90%; margin-top: 5px;\">\r\n                                    ");
                        foreach(DataRow dr in files.Rows) {
                            if (dr["dontshow"].ToString() != "1") { 
                                @__w.Write("\r\n                                        <div style=\"height: 20px; margin-right: 20px;\">\r\n                                                <a href=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&amp;fileuid=");
                                @__w.Write(HttpUtility.UrlEncode(dr["uid"].ToString()));
                                @__w.Write("&kbid=");
                                @__w.Write(HttpUtility.UrlEncode(Request["kbid"]));
                                @__w.Write("\" ");
                                if (LS.General.GetIcon(dr["filename"].ToString()) == "picture.png") { 
                                    @__w.Write("rel=\"lightbox\"");
                                }
                                @__w.Write(">\r\n                                            <img align=\"absbottom\" src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("images/");
                                @__w.Write(HttpUtility.HtmlEncode(LS.General.GetIcon(dr["filename"].ToString())));
                                @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" />\r\n                                            ");
                                @__w.Write(HttpUtility.HtmlEncode(dr["filename"].ToString()));
                                @__w.Write("</a>\r\n                                        </div>\r\n                                    ");
                            }
                        }
                        @__w.Write("\r\n                                </div> \r\n                            </div>\r\n                        </div>\r\n                    ");
                    }
                }
                // Hidden fixed popup used by the hover preview. Its spinner shows until the
                // hovered image loads, and mouseout puts the spinner back.
                @__w.Write("\r\n                    <div id=\"attachmentdisplay\" style=\"position: fixed; display: none; border: solid 1px grey; padding: 1px; background-color: white; box-shadow: 3px 3px 6px #BBBBBB;\">\r\n                        <img alt=\"\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("img/spinner.gif\" width=\"32\" height=\"32\"/>\r\n                    </div>\r\n                </div>\r\n            ");
            } else { 
                @__w.Write("\r\n                <table id=\"kbDefaultTable\" width=\"100%\">\r\n                    <tr><td>\r\n                        <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                          <tr>\r\n                            <td align=\"left\" valign=\"top\">\r\n                                <div id=\"kbCategoriesWrapper\">\r\n                                    \r\n                                    ");
                // With no categories, a notice is written and the loop below writes nothing.
                if (kbcategories.Count == 0) { 
                    @__w.Write("\r\n                                        <div>\r\n                                            <b>There are currently no knowledgebase articles available.</b>\r\n                                        </div>\r\n                                    ");
                } 

                // One tile per category, in the enumeration order of kbcategories. Each has a
                // coloured header linking to the category with its article count, then up to
                // maxkbarticles article links.
                foreach(var category in kbcategories.Values) {
                    @__w.Write("\r\n                                        <div class=\"kbCategoriesItem\" style=\"border: solid 1px ");
                    // The colour is passed through SafeCssColor and HtmlEncoded each time it is
                    // written into a style value.
                    @__w.Write(HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(category.Color)));
                    @__w.Write(";\">\r\n                                            ");
                    // Gradient shades are mixed from the category colour by moving each channel
                    // part of the way toward 255. For #336699 (51, 102, 153), the top stop is
                    // 91.8, 132.6, 183.6, truncated to #5B84B7. The shadow uses 0.3 for every
                    // channel and gives #7093B7. FromHtml parses the unfiltered Color text.
                    System.Drawing.Color col = System.Drawing.ColorTranslator.FromHtml(category.Color);
                    float[] colors = new float[] {
                        (255 - col.R) * 0.2f + col.R,  //.8
                        (255 - col.G) * 0.2f + col.G,  //.8
                        (255 - col.B) * 0.3f + col.B, //.7
                        (255 - col.R) * -0.1f + col.R,
                        (255 - col.G) * -0.1f + col.G,
                        (255 - col.B) * -0.1f + col.B,
                        (255 - col.R) * 0.3f + col.R,  //.7
                        (255 - col.G) * 0.3f + col.G,  //.7
                        (255 - col.B) * 0.3f + col.B, //.7
                    };
                    @__w.Write("\r\n                                            <h3 class=\"kbCategoriesTitle\" style=\"background-color: ");
                    @__w.Write(HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(category.Color)));
                    @__w.Write("; background:linear-gradient(to bottom, ");
                    // X2 writes each truncated channel as two upper-case hex digits. The channels
                    // stay within 0 to 255 because each mixes toward 255 by a fraction below one.
                    @__w.Write(string.Format("#{0:X2}{1:X2}{2:X2}", (int)(colors[0]), (int)(colors[1]), (int)(colors[2]))); 
                    @__w.Write(" 5%, ");
                    @__w.Write(HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeCssColor(category.Color)));
                    @__w.Write(" 100%); text-shadow:0px 1px 0px ");
                    @__w.Write(string.Format("#{0:X2}{1:X2}{2:X2}", (int)(colors[6]), (int)(colors[7]), (int)(colors[8]))); 
                    @__w.Write("; padding: 5px;\">\r\n                                                <a href=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("Knowledgebase/Default.aspx?catid=");
                    @__w.Write(HttpUtility.HtmlEncode(category.KBCatergoryID));
                    @__w.Write("\" class=\"catlink\">\r\n                                                    <span>");
                    @__w.Write(HttpUtility.HtmlEncode(category.GetNameTranslation()));
                    @__w.Write("</span>\r\n                                                    <span class=\"kbCategoryAmount\">(");
                    @__w.Write(HttpUtility.HtmlEncode(category.ArticleCount));
                    @__w.Write(")</span>\r\n                                                    <span>&#187;</span>\r\n                                                </a>\r\n                                            </h3>\r\n                                            ");
                    // The tile's articles come from GetClonedCachedArticles filtered by category
                    // id; the call is made once per tile.
                    Dictionary<int, LS.Models.Helpdesk.KBArticle> categoryArticles = LS.Controllers.Helpdesk.KBArticleController.GetClonedCachedArticles().AsEnumerable().Where(row => row.Value.Category.KBCatergoryID == category.KBCatergoryID).ToDictionary(row => row.Key, row => row.Value); 
                    @__w.Write("\r\n                                            <table>\r\n                                                ");

                    // Same kbsort ordering as the category view.
                    IEnumerable<KeyValuePair<int, LS.Models.Helpdesk.KBArticle>> kbArticles = categoryArticles.Select(kba => kba) ;
                    switch ((int)kben["kbsort"])
                    {
                        case 1:
                            kbArticles = categoryArticles.OrderBy(kba => kba.Value.GetNameTranslation());
                            break;
                        case 2:
                            kbArticles = categoryArticles.OrderByDescending(kba => kba.Value.Added);
                            break;
                        case 3:
                            kbArticles = categoryArticles.OrderByDescending(kba => kba.Value.Altered).ThenByDescending(kba => kba.Value.Added);
                            break;
                    }

                    // Each tile shows at most maxkbarticles articles. With a limit of 5 and 8
                    // articles, five rows are written and the More link appears; with exactly 5
                    // articles, all five show and there is no link.
                    foreach(var kbArticle in kbArticles.Take(maxkbarticles)) {
                        @__w.Write("\r\n                                                    <tr class=\"kbPost\">\r\n                                                        <td><a href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Knowledgebase/Default.aspx?kbid=");
                        @__w.Write(kbArticle.Value.KBArticleID);
                        @__w.Write("\" class=\"kblink\">");
                        @__w.Write(HttpUtility.HtmlEncode(kbArticle.Value.GetNameTranslation()));
                        @__w.Write("</a></td>\r\n                                                    </tr>\r\n                                                ");
                    }
                    @__w.Write("\r\n                                              \r\n                                            </table>\r\n                                            ");
                    // The More link appears only when the category holds more articles than the
                    // limit, and it points to the full category view.
                    if (categoryArticles.Values.Count > maxkbarticles) { 
                        @__w.Write("\r\n                                                <a style=\"font-size: 11px; float: right; margin-bottom: -4px; margin-right: 5px;\" href=\"");
                        @__w.Write(LS.General.PathPrefix());
                        @__w.Write("Knowledgebase/Default.aspx?catid=");
                        @__w.Write(category.KBCatergoryID);
                        @__w.Write("\">");
                        @__w.Write(LS.Tr.Do("More"));
                        @__w.Write("...</a>\r\n                                            ");
                    } 
                    @__w.Write("\r\n                                        </div>\r\n                                    ");
                } 
                @__w.Write("\r\n                                </div>\r\n                            </td>\r\n                          </tr>\r\n                        </table>\r\n                    </td></tr>\r\n                </table>\r\n            ");
            }
            @__w.Write("\r\n        </div>\r\n");
        }
        
        /// <summary>
        /// Sets page properties before the content templates are added: the helpdesk master, UTF-8
        /// responses, no view state and no event validation. The two template names must match
        /// content placeholders of that master page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.knowledgebase_default_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/helpdesk/helpdesk.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // InitializeCulture runs before any content is built, so a culture set there applies
            // to all rendering.
            this.InitializeCulture();
            // helpdeskhead receives the links, title, style and script, and helpdeskcontent
            // receives the body. Each builder calls its build method when the template is
            // instantiated.
            this.AddContentTemplate("helpdeskhead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            this.AddContentTemplate("helpdeskcontent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = @__ctrl;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
        }
        
        /// <summary>
        /// Order matters: the base call first, then the control tree with master and templates,
        /// then the shared file dependencies. ValidateInput comes last and makes later reads of the
        /// request collections subject to request validation, including the Request lookups in both
        /// render methods.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Attaches the list built by the first constructor; it is shared across instances, not
            // rebuilt per request.
            this.AddWrappedFileDependencies(global::ASP.knowledgebase_default_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed constant instead of computing a hash.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1826079738;
        }
        
        /// <summary>
        /// Hands the request to the base Page, which runs the page lifecycle, including
        /// FrameworkInitialize and rendering.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
