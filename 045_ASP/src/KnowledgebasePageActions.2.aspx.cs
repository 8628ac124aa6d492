/*
 * Renders the knowledge-base popup fragments and the knowledge-base navigation menu, choosing one
 * by the request's action value on a first, non-postback request. FrameworkInitialize builds four
 * hand-rendered HtmlForms and adds them to the page's controls in a fixed order. Render writes the
 * styles and nonce-tagged scripts for the requested action, then renders the matching form by its
 * index in Controls, so that order and the indexes must stay in step. Each form delegate reads
 * request values, session category rights and cached languages, categories and articles, and
 * writes its own HTML. The client scripts then wire the editor, attachments and hidden fields to
 * that HTML.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Collections.Generic;
using LS;
using LS.Models;
using LS.Models.Helpdesk;
using LS.CustomControls.NavBar;
using LS.Controllers;
using LS.Controllers.Helpdesk;

public partial class Knowledgebase_KnowledgebasePageActions // (its base, LS.NoViewStatePage, and Page_Load are in KnowledgebasePageActions.aspx.cs)
{
    /// <summary>
    /// The four popup forms, one per action. Render reaches them through Controls[0] to
    /// Controls[3], not through these fields, so the fields matter only for how they are built.
    /// </summary>
    protected HtmlForm addkbfrm;
    protected HtmlForm addkbfrm2;
    protected HtmlForm altertextlanguagesfrm;
    protected HtmlForm addkbtickfrm;

    /// <summary>
    /// Each form gets a render delegate, so its contents come from the matching Render...Form
    /// method and not from child controls. They are added in the order addkbfrm, addkbfrm2,
    /// altertextlanguagesfrm, addkbtickfrm, which gives Controls indexes 0 to 3. Render depends on
    /// exactly this order. Inserting or reordering a form here changes which popup each action
    /// renders. Every form posts as multipart/form-data because each can carry file uploads or
    /// encoded text.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;

        addkbfrm = new HtmlForm { ID = "addkbfrm", Method = "post" };
        addkbfrm.Attributes["class"] = "frmConfigPopup";
        addkbfrm.Enctype = "multipart/form-data";
        addkbfrm.Attributes["style"] = "max-width: 1000px;";
        addkbfrm.SetRenderMethodDelegate(RenderAddKnowledgeForm);
        Controls.Add(addkbfrm);

        addkbfrm2 = new HtmlForm { ID = "addkbfrm2", Method = "post" };
        addkbfrm2.Attributes["class"] = "frmConfigPopup";
        addkbfrm2.Enctype = "multipart/form-data";
        addkbfrm2.SetRenderMethodDelegate(RenderEditKbForm);
        Controls.Add(addkbfrm2);

        altertextlanguagesfrm = new HtmlForm { ID = "altertextlanguagesfrm", Method = "post" };
        altertextlanguagesfrm.Enctype = "multipart/form-data";
        altertextlanguagesfrm.Attributes["class"] = "frmConfigPopup";
        altertextlanguagesfrm.SetRenderMethodDelegate(RenderEditKbLanguageForm);
        Controls.Add(altertextlanguagesfrm);

        addkbtickfrm = new HtmlForm { ID = "addkbtickfrm", Method = "post" };
        addkbtickfrm.Attributes["class"] = "frmConfigPopup";
        addkbtickfrm.Enctype = "multipart/form-data";
        addkbtickfrm.SetRenderMethodDelegate(RenderAddKbTickForm);
        Controls.Add(addkbtickfrm);

        // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
    }

    /// <summary>
    /// Acts as a dispatcher on Request["action"], and every branch requires !IsPostBack. Each
    /// branch writes its styles and script, renders one form and returns. The base Render is never
    /// called. As a result, a postback, a missing action or an unknown action writes nothing here
    /// except for the kbmenuli branch. That branch writes its menu and also falls through to the
    /// end.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // Output is buffered and marked no-cache with an already-expired date. A popup or menu
        // fetched again therefore reflects current data instead of a cached copy.
        Response.BufferOutput = true;
        Response.CacheControl = "no-cache";
        Response.Expires = -1;

        #region Actions

        // Add-article popup. The script sizes the editor to the window height minus 230, capped at
        // 500. For example, an 800 px window gives 570, capped to 500, and a 600 px window gives
        // 370.
        if (Request["action"] == "addknowledge" && !IsPostBack)
        {
            #region DesignAddknowledge
            // The hiddeinputs rule hides the raw file inputs inside #kbfiles once the script below
            // adds that class. The ButtonBrowseOverlap link is then the visible way to pick files.
            // The z-index rules keep the editor popups above the dialog title bar.
            writer.Write(@"
    <style type=""text/css"">
        .cleditorPopup 
        {
            z-index: 101;
        }
        #addkbfrm .MultiFile-title 
        {
            float: left;
            height: 16px;
        }
        #addkbfrm .MultiFile-remove 
        {
            color: #0084B4;
            float: left;
            margin-top: 6px;
        }
        #addkbfrm .MultiFile-remove:hover
        {
            color: #FF6600;
        }
        #kbfiles_wrap_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 10px; 
        }

        .MultiFile-label a
        {
            margin-top: 4px;
        }
        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
            #addkbfrm .MultiFile-label {
                margin-top: 30px; 
            }
        }
        .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }

        .ui-dialog-titlebar
        {
            z-index: 90
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script nonce=""");
            // The nonce is HTML-encoded into the script tag's attribute so that the inline script
            // matches the page's Content-Security-Policy nonce. Every branch below repeats this
            // step for its own script.
            writer.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // Each click handler is removed with off before it is bound with on. Without that,
            // every time the popup loads into the same document, another delegated handler would
            // stack and fire once more per click. The browse handler forwards the click to file
            // inputs inside the MultiFile wrapper, choosing them by id and by inline style.
            writer.Write(@""" type=""text/javascript"">
        $(document).ready(function () {
            var editorHeight = parseInt($(window).height()) - 230;
            if (editorHeight > 500) editorHeight = 500;
            if ($(""#text"").length != 0) createCLeditor('text', 'kbfiles_wrap_list', 'inlineattachments', 890, editorHeight);
            $('#kbfiles').MultiFile();

            $("".infoIcon"").tooltip();

            $('#dropzonetext').css('z-index', '1');
        });

        $(document).off('click', '#ButtonBrowseOverlap');
        $(document).on('click', '#ButtonBrowseOverlap', function (e) {
            e.preventDefault();
            $(this).parent().find('.MultiFile-wrap input').each(function () {
                if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
            });
        });
        $('#kbfiles').addClass('hiddeinputs');
    </script>
    ");
            #endregion
            // Controls[0] is addkbfrm because FrameworkInitialize added it first. Rendering it
            // runs RenderAddKnowledgeForm.
            Controls[0].RenderControl(writer);
            writer.Write("\r\n");
            return;
        }

        // Edit-article popup. The script parses the textarea's HTML and walks #currentfiles items.
        // It moves into #alreadyUploaded only those files whose span name does not appear as a
        // src="cid:" reference for this article in the text, so files used as inline images are
        // not offered as attachments.
        if (Request["action"] == "editkbarticle" && !IsPostBack)
        {
            #region DesignEditArticle
            writer.Write(@"
    <style type=""text/css"">
        #addkbfrm2 .MultiFile-title 
        {
            float: left;
            height: 16px;
        }
        #addkbfrm2 .MultiFile-remove 
        {
            color: #0084B4;
            float: left;
            margin-top: 8px;
        }
        .cleditorPopup 
        {
            z-index: 101;
        }
        .MultiFile-title 
        {
            float: left;
        }
        #addkbfrm2 .MultiFile-remove, #addkbfrm2 .ExistingFile a
        {
            color: #0084B4;
        }
        #addkbfrm2 .MultiFile-remove:hover, #addkbfrm2 .ExistingFile a:hover
        {
            color: #FF6600;
        }
        #kbfiles_wrap_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 10px; 
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
            #addkbfrm2 .MultiFile-label {
                margin-top: 30px; 
            }
        }

        .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script nonce=""");
            writer.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            writer.Write(@""" type=""text/javascript"">
        $(document).ready(function () {

            var areatext = $('<div/>', { html: $('#text').text() });
            $('#currentfiles li').each(function () {
                if (areatext.html().indexOf('src=""cid:");
            // The kbid is written into the middle of a JavaScript string literal, so the cid
            // prefix searched for is the article id followed by an underscore. For kbid 42 and a
            // span holding logo.png, the script looks for src="cid:42_logo.png.
            writer.Write(HttpUtility.HtmlEncode(Request["kbid"]));
            writer.Write(@"_' + $(this).find('span').html()) == -1) $('#alreadyUploaded').append($(this).find('div'));
            });

            $('#text').text(areatext.html());

            if ($(""#text"").length != 0) createCLeditor('text', 'kbfiles_wrap_list', 'inlineattachments', 890, parseInt($(window).height()) - 420);

            $('#kbfiles').MultiFile();

            $("".infoIcon"").tooltip();

            $('#dropzonetext').css('z-index', '1');
        });

        $(document).on('click', '.ExistingFile a', function (e) {
            e.preventDefault();
            $('#filestodelete').val($('#filestodelete').val() + '|||' + $(this).parent().attr('data-contentid'));
            $(this).parent().remove();
        });

        $(document).off('click', '#ButtonBrowseOverlap');
        $(document).on('click', '#ButtonBrowseOverlap', function (e) {
            e.preventDefault();
            $(this).parent().find('.MultiFile-wrap input').each(function () {
                if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
            });
        });
        $('#kbfiles').addClass('hiddeinputs');
    </script>
    ");
            #endregion
            // Controls[1] is addkbfrm2, rendered by RenderEditKbForm.
            Controls[1].RenderControl(writer);
            writer.Write("\r\n");
            return;
        }

        // Translation popup. For every textarea, its HTML is parsed and any img src beginning with
        // cid: is rewritten to kbfiles/ plus the rest of the value. This lets the editor display
        // the stored images. For example, cid:abc becomes kbfiles/abc.
        if (!IsPostBack && Request["action"] == "editkblang")
        {
            #region Editkbdesign
            writer.Write(@"
    <script nonce=""");
            writer.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            writer.Write(@""" type=""text/javascript"">
        $(document).ready(function () {
            $('.difflangtables textarea').each(function () {
                var areatext = $('<div/>', { html: $(this).text() });
                areatext.find('img').each(function () {
                    if ($(this).attr('src') != undefined && $(this).attr('src').length >= 4 &&  $(this).attr('src').substring(0, 4) == 'cid:') $(this).attr('src', 'kbfiles/' + $(this).attr('src').substring(4));
                });
                $(this).text(areatext.html());
            });
            ");
            // For each enabled language except key 1, the script copies the matching row of table
            // #item1 into any empty title input or empty textarea of that language's table.
            // Language 1 is the fallback source. The copying matches rows by index, so it relies
            // on every language table having the same row layout, which RenderEditKbLanguageForm
            // produces from one template.
            foreach (var lang in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(LS.Enums.CacheItem.Language)).Where(x => x.Value.Enabled))//getitem language enabled cache
            {
                if (lang.Key != 1)
                {
                    writer.Write(@"
                    $('#item");
                    writer.Write(lang.Key);
                    writer.Write(@" tr').each(function() {
                        var index = $(this).index();
                        if ($(this).find('input').length != 0) {
                            if ($(this).find('input').val() == '') {
                                $(this).find('input').val($('#item1 tr:nth-child(' + (index + 1) + ') input').val());
                            }
                        }
                        else if ($(this).find('textarea').length != 0) {
                            if ($(this).find('textarea').html() == '') {
                                $(this).find('textarea').text($('#item1 tr:nth-child(' + (index + 1) + ') textarea').text());
                            }
                        }
                    });
                ");
                }
            }
            // SetEditor first tears down any existing cleditor instance by moving its textarea
            // back out and removing the wrapper. Only then does it attach a new editor to
            // #lang{nr}x, so one editor exists at a time. The editor height is the window height
            // minus 280, capped at 500. The overlaid dropzone is 5 px shorter than that height.
            // Dropped image files are inserted inline as data read by DragUpload. The language
            // select's option values must equal the language keys used in the textarea ids.
            writer.Write(@"
            SetEditor(1);
        });

        function SetEditor(nr) {
            $('#altertextlanguagesfrm .difflangtables').hide();
            if ($('#altertextlanguagesfrm .cleditorMain').length != 0) {
                var editor = $('#altertextlanguagesfrm .cleditorMain').find('textarea.text').cleditor()[0];
                editor.$area.insertBefore(editor.$main);
                editor.$area.removeData(""cleditor"");
                editor.$main.remove();
            }
            var editorHeight = parseInt($(window).height()) - 280;
            if (editorHeight > 500) editorHeight = 500;
            $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor(cleditorOptions(890, editorHeight));
            $('#altertextlanguagesfrm .cleditorMain').css('position', 'relative').append('<div id=""dropzone"" style=""position: absolute; left: 0px; top: 25px; width: 875px; height: ' + (editorHeight - 5) + 'px; z-index: 3;""></div>');
            $('#altertextlanguagesfrm .cleditorMain iframe').css({ 'z-index': '2', 'position': 'absolute' });
            $('#altertextlanguagesfrm .cleditorMain').attr('id', 'dropeditor');
            $(document).off('click', '#altertextlanguagesfrm #dropzone');
            $(document).on('click', '#altertextlanguagesfrm #dropzone', function (e) {
                $('#lang' + nr + 'x').cleditor()[0].focus();
                $(this).css('z-index', '1');
            });
            $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].blurred(function () { $('#altertextlanguagesfrm #dropzone').css('z-index', '3'); });
            DragUpload('dropeditor', function (e, file) {
                if (file.type.indexOf('image') > -1) {
                    $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].execCommand('inserthtml', '<span><img style=""max-width: 950px;"" src=""' + this.result + '"" alt=""' + file.name + '""/></span>');
                    $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].updateFrame();
                    $('#altertextlanguagesfrm #lang' + nr + 'x').cleditor()[0].focus();
                }
            });
            $('#altertextlanguagesfrm #dropeditor textarea').css({ 'position': 'absolute', 'z-index': '2' });
            $('#altertextlanguagesfrm #dropeditor').resizable({ handles: 's', resize: function () { $('#altertextlanguagesfrm #dropeditor iframe, #altertextlanguagesfrm #dropeditor #dropzone, #altertextlanguagesfrm #dropeditor textarea').css('height', $('#altertextlanguagesfrm #dropeditor').height() - 27 + 'px'); } });

            $('#item' + nr).show();
        }

        $(document).off('change', '#languages');
        $(document).on('change', '#languages', function () {
            SetEditor($(this).val());
        });
    </script>

    ");
            #endregion
            // Controls[2] is altertextlanguagesfrm, rendered by RenderEditKbLanguageForm.
            Controls[2].RenderControl(writer);
            writer.Write(" \r\n");
            return;
        }

        // Popup that creates an article from a ticket. The editor height is the window height
        // minus 300, capped at 420. Every #currentfiles item is moved into #alreadyUploaded
        // without any filtering, because RenderAddKbTickForm already left out the inline images.
        if (Request["action"] == "addknowledgebytick" && !IsPostBack)
        {
            #region Designaddkbtick
            writer.Write(@"
    <style type=""text/css"">
        .cleditorPopup 
        {
            z-index: 101;
        }
        #addkbtickfrm .MultiFile-remove, #addkbfrm2 .ExistingFile a
        {
            color: #0084B4;
        }
        #addkbtickfrm .MultiFile-remove:hover, #addkbfrm2 .ExistingFile a:hover
        {
            color: #FF6600;
        }
        #kbfiles_wrap_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 10px;
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }

        @media screen and (-webkit-min-device-pixel-ratio:0)
        { 
           #addkbtickfrm .MultiFile-label {
                margin-top: 30px; 
            }
        }
        .MultiFile-label span {
            padding: 4px 5px 5px 4px;
        }
        #kbfiles.hiddeinputs input {
            display: none;
        }
    </style>
    <script nonce=""");
            writer.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // Here the browse link clicks the element just before #kbfiles_list instead of
            // scanning the wrapper. The delete handler appends '|||' and the item's data-name,
            // which holds the file id, to #filestodelete. That field already starts with the ids
            // of the inline images.
            writer.Write(@""" type=""text/javascript"">
        $(document).ready(function () {
            var editorHeight = parseInt($(window).height()) - 300;
            if (editorHeight > 420) editorHeight = 420;
            if ($(""#text"").length != 0) createCLeditor('text', 'kbfiles_wrap_list', 'inlineattachments', 890, editorHeight);

            $('#kbfiles').MultiFile();

            $('#currentfiles li').each(function () {
                $('#alreadyUploaded').append($(this).find('div'));
            });
            $("".infoIcon"").tooltip();

            $('#dropzonetext').css('z-index', '1');
        });

        $(document).off('click', '#ButtonBrowseOverlap');
        $(document).on('click', '#ButtonBrowseOverlap', function (e) {
            e.preventDefault();
            $('#kbfiles_list').prev().trigger('click');
        });
        $('#kbfiles').addClass('hiddeinputs');

        $(document).on('click', '.ExistingFile a', function (e) {
            e.preventDefault();
            $('#filestodelete').val($('#filestodelete').val() + '|||' + $(this).parent().attr('data-name'));
            $(this).parent().remove();
        });
    </script>
    ");
            #endregion
            // Controls[3] is addkbtickfrm, rendered by RenderAddKbTickForm.
            Controls[3].RenderControl(writer);
            writer.Write("\r\n");
            return;
        }

        // Builds the knowledge-base entry of the navigation bar from the first row of the cached
        // helpdesk setup table, the user's roles and Session["kbcategories"]. That session entry
        // is a map from category id to a bool, and its count and values decide several of the
        // frames below.
        if (Request["action"] == "kbmenuli" && !IsPostBack)
        {//this action generates a submenu
            #region Kbmenuli
            var hdRow = ((DataTable)Application["hdsetup"]).Rows[0];
            // The knowledge base is open to this user when it is enabled and is either not limited
            // to agents or the user is an agent. For example, with kbenabled true and kbagentonly
            // true, a non-agent gets false.
            var kbAgentAccess = (bool)hdRow["kbenabled"] && (!(bool)hdRow["kbagentonly"] || LS.User.Current().IsAgent());
            writer.Write(@"

<script nonce=""");
            writer.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            writer.Write(@""" type=""text/javascript"">
    $(document).ready(function() {
        ");
            // The menu item is hidden only when the user has neither access nor the EditKB
            // permission. An editor therefore still sees it when the knowledge base is disabled.
            if (!kbAgentAccess && !LS.User.Current().IsInRole(LS.Enums.Permission.EditKB))
            {
                writer.Write(@"
            $('#kbmenuli').hide();
        ");
            }
            else
            {
                writer.Write(@"
            $('#kbmenuli').show();
        ");
            }
            writer.Write(@"
});
</script>
    ");
            // Users with access link to the knowledge base itself. Users without it, who can only
            // reach this point through EditKB, link to the KnowledgebaseOptions folder.
            writer.Write(new NavBarLinkControl("knowledgebase-sm.png", LS.Tr.Do("Knowledgebase"), (LS.General.PathPrefix() + "Knowledgebase/" + (kbAgentAccess ? "" : "KnowledgebaseOptions/"))));
            writer.Write("\r\n    ");
            // The menu box is written when the user has access and at least one category entry in
            // the session, or holds EditKB. The && on kbAgentAccess means the session map is only
            // read when access is true.
            if ((kbAgentAccess && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0) || LS.User.Current().IsInRole(LS.Enums.Permission.EditKB))
            {
                // The cached category object is locked while categories are cloned and enumerated.
                // This serialises the work with other code that locks the same object, including
                // the three forms below.
                lock (CacheController.GetFromCache(LS.Enums.CacheItem.KBCategories))//lock category cache
                {
                    writer.Write(new NavBarMenuBoxControl()
                    {
                        MinimumListHeight = 270,
                        Frames = new List<NavBarFrameControl>
                        {
                            new NavBarFrameControl() {
                                // For British English the translated caption is used as it is. For
                                // any other language it is lower-cased and then only the first
                                // letter is upper-cased, so that only the first word is
                                // capitalised. The same rule applies to every caption built this
                                // way.
                                Text = LS.User.Current().Lang == LS.Enums.Language.en_uk ? Tr.Do("Knowledgebase Search") : LS.Strings.UCaseFirst(Tr.Do("Knowledgebase Search").ToLowerInvariant()),
                                SearchId = "kbsearchinmenu",
                                SearchLabelId = "kbsearchinmenuerr",
                                SpecialRequirements = kbAgentAccess && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0
                            },
                            new NavBarFrameControl() {
                                Text = Tr.Do("Knowledgebase"),
                                SpecialRequirements = kbAgentAccess && (LS.User.Current().IsInRole(LS.Enums.Permission.EditKB) || (((Dictionary<int, bool>)Session["kbcategories"]).Count > 0 || (LS.User.Current().IsAgent() && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0 && ((Dictionary<int, bool>)Session["kbcategories"]).ContainsValue(true)))),
                                Links = new List<NavBarFrameLinkControl>
                                {
                                    new NavBarFrameLinkControl()
                                    {
                                        // The New Article requirement below groups as EditKB OR
                                        // (agent AND access AND at least one category AND any
                                        // category marked true AND ManageCategories). This is
                                        // because && binds tighter than ||, so EditKB alone is
                                        // enough.
                                        Text = Tr.Do("Knowledgebase"),
                                        Link = LS.General.PathPrefix() + "Knowledgebase/Default.aspx",
                                        Image = "cards-stack.png",
                                        SpecialRequirements = (kbAgentAccess && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0) || LS.User.Current().IsInRole(LS.Enums.Permission.EditKB)
                                    },
                                    new NavBarFrameLinkControl()
                                    {
                                        Text = LS.User.Current().Lang == LS.Enums.Language.en_uk ? Tr.Do("New Article") : LS.Strings.UCaseFirst(Tr.Do("New Article").ToLowerInvariant()),
                                        Link = LS.General.PathPrefix() + "Knowledgebase/Default.aspx?new=1",
                                        Image = "card--plus.png",
                                        SpecialRequirements = LS.User.Current().IsInRole(LS.Enums.Permission.EditKB) || ((LS.User.Current().IsAgent() && kbAgentAccess) && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0 && ((Dictionary<int, bool>)Session["kbcategories"]).ContainsValue(true)) && LS.User.Current().IsInRole(LS.Enums.Permission.ManageCategories)
                                    }
                                }
                            },
                            new NavBarFrameControl()
                            {
                                Text = LS.User.Current().Lang == LS.Enums.Language.en_uk ? Tr.Do("Article Categories") : LS.Strings.UCaseFirst(Tr.Do("Article Categories").ToLowerInvariant()),
                                FlyoutId = "kbCategoriesMenu",
                                AmountOfRowsInReport = LS.Controllers.Helpdesk.KBCategoryController.GetClonedCachedKbCategories().Count,
                                SpecialRequirements = kbAgentAccess && ((Dictionary<int, bool>)Session["kbcategories"]).Count > 0
                            },
                            //Config menu
                            new NavBarFrameControl() {
                                Text = LS.User.Current().Lang == LS.Enums.Language.en_uk ? Tr.Do("Knowledgebase Configuration") : LS.Strings.UCaseFirst(Tr.Do("Knowledgebase Configuration").ToLowerInvariant()),
                                Permission = LS.Enums.Permission.EditKB,
                                Links = new List<NavBarFrameLinkControl>
                                {
                                    new NavBarFrameLinkControl()
                                    {
                                        // This configuration frame is gated by Permission EditKB
                                        // instead of by SpecialRequirements, and its two links
                                        // carry no conditions of their own.
                                        Text = LS.User.Current().Lang == LS.Enums.Language.en_uk ? Tr.Do("Knowledgebase Options") : LS.Strings.UCaseFirst(Tr.Do("Knowledgebase Options").ToLowerInvariant()),
                                        Link = LS.General.PathPrefix() + "Knowledgebase/KnowledgebaseOptions",
                                        Image = "cards--pencil.png"
                                    },
                                    new NavBarFrameLinkControl()
                                    {
                                        Text = LS.User.Current().Lang == LS.Enums.Language.en_uk ? Tr.Do("Import Articles") : LS.Strings.UCaseFirst(Tr.Do("Import Articles").ToLowerInvariant()),
                                        Link = LS.General.PathPrefix() + "Knowledgebase/KnowledgebaseOptions/ImportKnowledgebase.aspx",
                                        Image = "card-import.png"
                                    }
                                }
                            }
                        },
                        FlyoutLists = new Dictionary<string, List<NavBarFrameLinkControl>>
                        {
                            //knowledgebase categories menu
                            {"kbCategoriesMenu",KBCategoryController.GetClonedCachedKbCategories().Values.Select(category => {
                                    //category doesn't belong to user's group
                                    if (!category.UserAccess) {

                                        //and user isn't an agent, or user group isn't allowed to see articles in category
                                        if (!LS.User.Current().IsAgent() || !((Dictionary<int, bool>)Session["kbcategories"]).ContainsKey(category.KBCatergoryID)) {
                                            // A category that does not carry UserAccess is kept
                                            // only for an agent whose session map contains its id,
                                            // whatever the bool value. Any other such category
                                            // yields null in place of a link, and that null stays
                                            // in the flyout list.
                                            return null;
                                        }
                                    }

                                    //return the NavBarFrameLinkControl
                                    return new NavBarFrameLinkControl() {
                                        Text = category.GetNameTranslation(),
                                        Link = LS.General.PathPrefix() + "Knowledgebase/Default.aspx?catid=" + category.KBCatergoryID,
                                        Image = "cards-bind.png",
                                        AmountOfRowsInReport = category.ArticleCount
                                    };
                                }).ToList()}
                        }
                    });
                    // The menu box is written while the category lock is still held.
                    writer.Write("\r\n        ");
                }//end lock
            }
            #endregion
        }//end if actions
        #endregion
    }

    #region AddKnowledgeForm
    /// <summary>
    /// Writes the add-article form body. The category select lists only those cloned cached
    /// categories whose id is in Session["kbcategories"] and is mapped to true. For example, with
    /// the map {3:true, 7:false}, category 3 is listed, while 7 and any id absent from the map are
    /// left out.
    /// </summary>
    private void RenderAddKnowledgeForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"
        <table id=""addarticletbl"">
            <tr>
                <td><label for=""category"">");
        writer.Write(LS.Tr.Do("Category", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                <td>
                    <select id=""category"" data-testid=""select-category"" name=""category"">
                        ");
        lock (CacheController.GetFromCache(LS.Enums.CacheItem.KBCategories))//lock category cache
        {
            foreach (var kvp in KBCategoryController.GetClonedCachedKbCategories())
            {
                if (((Dictionary<int, bool>)Session["kbcategories"]).ContainsKey(kvp.Value.KBCatergoryID) && ((Dictionary<int, bool>)Session["kbcategories"])[kvp.Value.KBCatergoryID])
                {
                    writer.Write(@"
                                    <option ");
                    // Request["catid"] preselects a category by string comparison with the id's
                    // ToString. A catid of "3" selects category 3, and no match leaves the
                    // browser's default first option.
                    if (Request["catid"] != null) { if (Request["catid"] == kvp.Value.KBCatergoryID.ToString()) writer.Write("selected=\"selected\""); }
                    writer.Write(" value=\"");
                    writer.Write(HttpUtility.HtmlEncode(kvp.Value.KBCatergoryID));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(kvp.Value.GetNameTranslation()));
                    writer.Write(@"</option>
                            ");
                }
            }
        }//end lock
        writer.Write(@"
                    </select>
                </td>
            </tr>
            <tr>
                <td><label for=""title"">");
        writer.Write(LS.Tr.Do("Title", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                <td><input name=""title"" id=""title"" data-testid=""input-title"" type=""text"" class=""required"" style=""width: 892px;""/></td>
            </tr>
            <tr>
                <td valign=""top""><label for=""text"">");
        writer.Write(LS.Tr.Do("Text", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                <td><textarea id=""text"" data-testid=""input-text"" name=""text"" cols=""110"" rows=""10"" data-encode=""1""></textarea></td>
            </tr>
            <tr>
                <td valign=""top""><label for=""kbfiles"" style=""padding-top: 6px; "">");
        writer.Write(LS.Tr.Do("Files", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td><a id=""ButtonBrowseOverlap"" title=""");
        writer.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.Html));
        writer.Write(@"."" class=""btn infoIcon"" style=""margin-left: 0px; z-index: 2;""><img alt="""" src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/icon-paperclip.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;");
        writer.Write(LS.Tr.Do("Add attachment", LS.Tr.TranslationEncoding.Html));
        writer.Write(@"</a>
                    <input type=""file"" name=""kbfiles"" id=""kbfiles"" style=""width: 120px; ""/>
                </td>
            </tr>
        </table>
        ");
        // The CSRF markup sits inside the form, so the token is posted with the article.
        writer.Write(LS.General.GetCsrfHtml());
        // textEncoded and inlineattachments are filled on the client. The editor script is given
        // the inlineattachments id, and the counter starts at "0".
        writer.Write(@"
        <input type=""hidden"" id=""textEncoded"" name=""textEncoded""/>
        <input type=""hidden"" id=""inlineattachments"" name=""inlineattachments"" value=""0""/>
    ");
    }
    #endregion

    #region EditKbForm
    /// <summary>
    /// Writes the edit-article form for Request["kbid"]. int.Parse throws when kbid is missing or
    /// not numeric, so callers must always send it. The article comes from the article cache. Its
    /// name and message are shown in the current user's language, which is also the only language
    /// name displayed.
    /// </summary>
    private void RenderEditKbForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"
        <table id=""addarticletbl"">
            ");
        var kbitem = KBArticleController.GetCachedArticle(int.Parse(Request["kbid"]));
        writer.Write(@"
                <tr>
                    <td><label>");
        writer.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Language", LS.Tr.TranslationEncoding.Html)));
        writer.Write(@":</label></td>
                    <td>");
        // The current user's language key must exist in the cached language dictionary. A missing
        // key makes the indexer throw.
        writer.Write(HttpUtility.HtmlEncode(((Dictionary<int, LanguageModel>)CacheController.GetFromCache(LS.Enums.CacheItem.Language))[(int)LS.User.Current().Lang].Name));
        writer.Write(@"</td>
                </tr>
                <tr>
                    <td><label for=""title"">");
        writer.Write(LS.Tr.Do("Title", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td><input name=""name"" id=""name"" type=""text"" class=""required"" value=""");
        writer.Write(HttpUtility.HtmlEncode(kbitem.GetNameTranslation()));
        writer.Write(@""" style=""width: 892px;""/></td>
                </tr>
                ");

        // The Created row appears only when the creator can be found as a cached Client.
        if (ClientController.GetCachedClient(kbitem.CreatedBy) is Client client)
        {
            writer.Write(@"
                    <tr>
                        <td><label>");
            writer.Write(LS.Tr.Do("Created", LS.Tr.TranslationEncoding.Html));
            writer.Write(@":</label></td>
                        <td>
                            ");
            writer.Write(HttpUtility.HtmlEncode(client.Name == "" ? "" : client.Name));
            writer.Write("&nbsp;(");
            writer.Write(kbitem.Added.ToString(LS.User.Current().DateTimeFormat));
            writer.Write(@")
                        </td>
                    </tr>
                ");
        }

        // The Last changed row appears only when Altered differs from Added and is not the value
        // Utils.FixDbNull returns for null. It also needs the editor to be a cached Client.
        if (kbitem.Added.CompareTo(kbitem.Altered) != 0 && kbitem.Altered != Utils.FixDbNull<DateTime>(null))
        {
            if (ClientController.GetCachedClient(kbitem.AlteredBy) is Client client2)
            {
                writer.Write(@"
                        <tr>
                            <td><label>");
                writer.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Last changed", LS.Tr.TranslationEncoding.Html)));
                writer.Write(@":</label></td>
                            <td>
                                ");
                writer.Write(HttpUtility.HtmlEncode(client2.Name == "" ? "" : client2.Name));
                writer.Write("&nbsp;(");
                writer.Write(kbitem.Altered.ToString(LS.User.Current().DateTimeFormat));
                writer.Write(@")
                            </td>
                        </tr>  
                    ");
            }
        }
        writer.Write(@"
                <tr>
                    <td valign=""top""><label for=""text"">");
        writer.Write(LS.Tr.Do("Text", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td><textarea id=""text"" data-testid=""input-text"" name=""text"" cols=""110"" rows=""10"" data-encode=""1"">");
        // The message is HTML-encoded into the textarea. The client script reads it back as text
        // and decodes it before looking for cid references.
        writer.Write(HttpUtility.HtmlEncode(kbitem.GetMessageTranslation()));
        writer.Write(@"</textarea></td>
                </tr>
                <tr>
                    <td><label for=""category"">");
        writer.Write(LS.Tr.Do("Category", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td>
                        <select id=""category"" data-testid=""select-category"" name=""category"">
                            ");
        // Same category filter as the add form, with the article's current category preselected by
        // id.
        lock (CacheController.GetFromCache(LS.Enums.CacheItem.KBCategories))//lock category cache
        {
            foreach (var kvp in KBCategoryController.GetClonedCachedKbCategories())
            {
                if (((Dictionary<int, bool>)Session["kbcategories"]).ContainsKey(kvp.Value.KBCatergoryID) && ((Dictionary<int, bool>)Session["kbcategories"])[kvp.Value.KBCatergoryID])
                {
                    writer.Write(@"
                                        <option value=""");
                    writer.Write(HttpUtility.HtmlEncode(kvp.Value.KBCatergoryID));
                    writer.Write("\" ");
                    if (kvp.Value.KBCatergoryID == kbitem.Category.KBCatergoryID) writer.Write("selected=\"selected\"");
                    writer.Write(">");
                    writer.Write(HttpUtility.HtmlEncode(kvp.Value.GetNameTranslation()));
                    writer.Write(@"</option>
                                ");
                }
            }
        }//end lock
        writer.Write(@"
                        </select>
                    </td>
                </tr>
                <tr>
                    <td valign=""top""><label for=""kbfiles"">");
        writer.Write(LS.Tr.Do("Files", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                        <td><a id=""ButtonBrowseOverlap"" title=""");
        writer.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.Html));
        writer.Write(@"."" class=""btn infoIcon"" style=""margin-left: 0px; z-index: 2;""><img alt="""" src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/icon-paperclip.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;");
        writer.Write(LS.Tr.Do("Add attachment", LS.Tr.TranslationEncoding.Html));
        writer.Write(@"</a>
                        <input type=""file"" class=""multi"" name=""kbfiles"" id=""kbfiles"" style=""margin-left:5px; width:123px;""/>
                    </td>
                </tr>
            </table>
        <table style=""margin-top: 5px;"">
            <tbody>
                <tr>
                    <td valign=""top""><label >");
        writer.Write(LS.Tr.Do("Previously uploaded", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td>&nbsp;</td>
                </tr>
                <tr>
                    <td valign=""top""  id=""alreadyUploaded"">&nbsp;</td>
                    <td>&nbsp;</td>
                </tr>
            </tbody>
        </table>
        ");
        writer.Write(LS.General.GetCsrfHtml());
        writer.Write(@"

        ");

        // Loads each attachment row of this article joined to its file record, using the same kbid
        // parse as above.
        var knowledgebaseAttachments = DB.ExecuteDataset(@"SELECT htblknowledgebaseattachments.filename, htblknowledgebaseattachments.contentid, htblfiles.uid FROM htblknowledgebaseattachments INNER JOIN htblfiles ON htblknowledgebaseattachments.fileid = htblfiles.fileid WHERE htblknowledgebaseattachments.kbid = @kbid", DB.NewDBParameter("@kbid", int.Parse(Request["kbid"])));
        // The added show column is DBNull in every row until it is set. Its ToString is then
        // empty, so a row is hidden only where the loop below writes "0".
        knowledgebaseAttachments.Columns.Add("show", typeof(string));

        foreach (DataRow dr in knowledgebaseAttachments.Rows)
        {
            // Rows with an empty contentid are never hidden. For any other row, a contentid found
            // in the main message, or failing that in any translation, marks it as an inline image
            // with "0". For example, contentid abc found only in one translation is hidden, and
            // found nowhere it is listed.
            if (dr["contentid"].ToString() != "")
            {
                if (kbitem.Message.Contains(dr["contentid"].ToString()))
                {
                    dr["show"] = "0";
                }
                else
                {
                    foreach (var message in kbitem.MessageTranslations.Values)
                    {
                        if (message.Contains(dr["contentid"].ToString()))
                        {
                            dr["show"] = "0";
                            break;
                        }
                    }
                }
            }
        }

        // The hidden #currentfiles list is written only when at least one attachment remains
        // visible. With none, the client script finds no items to move into #alreadyUploaded.
        if ((from x in knowledgebaseAttachments.AsEnumerable() where x["show"].ToString() != "0" select x).ToList().Count > 0)
        {
            writer.Write(@"
            <ul id=""currentfiles"" style=""display: none;"">
                ");
            foreach (DataRow dr in knowledgebaseAttachments.Rows)
            {
                if (dr["show"].ToString() == "0")
                {
                    continue;
                }
                writer.Write(@"
                    <li>
                        <div class=""MultiFile-label ExistingFile"" data-contentid=""");
                // data-contentid is what the client delete handler appends to filestodelete after
                // '|||'. Removing two files gives a value such as |||a|||b.
                writer.Write(HttpUtility.HtmlEncode(dr["contentid"]));
                writer.Write(@""">
                            <a href=""#"">x</a>
                            <span class=""MultiFile-title"" title=""File selected: ");
                writer.Write(HttpUtility.HtmlEncode(dr["filename"]));
                writer.Write(@""">&nbsp;<img width=""16"" height=""16"" src=""");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/");
                writer.Write(LS.General.GetIcon(dr["filename"].ToString()));
                writer.Write(@""" alt=""""/><b>");
                writer.Write(HttpUtility.HtmlEncode(dr["filename"]));
                writer.Write(@"</b></span>
                        </div>
                    </li>  
                ");
            }
            writer.Write(@"
            </ul>
        ");
        }
        // The hidden field named catid carries the kbid value from the request. filestodelete
        // starts empty and is filled only by the client script.
        writer.Write(@"
        <input type=""hidden"" id=""textEncoded"" name=""textEncoded"" value=""""/>
        <input type=""hidden"" id=""catid"" name=""catid"" value=""");
        writer.Write(HttpUtility.HtmlEncode(Request["kbid"]));
        writer.Write(@"""/>
        <input type=""hidden"" id=""filestodelete"" name=""filestodelete"" value=""""/>
        <input type=""hidden"" id=""inlineattachments"" name=""inlineattachments"" value=""0""/>
    ");
    }
    #endregion

    #region Editkbform
    /// <summary>
    /// Writes the translation form for Request["id"], which must parse as an integer. A language
    /// select lists every enabled cached language. Then one hidden table per enabled language, with
    /// the id item{key}, holds the title and text for that language. The script in Render shows one
    /// table at a time and fills empty fields from language 1.
    /// </summary>
    private void RenderEditKbLanguageForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n        ");
        var altdt = KBArticleController.GetCachedArticle(int.Parse(Request["id"]));//get kb with specific id
        writer.Write(@" 
        <table style=""margin-bottom: 7px; border-bottom: solid 2px #ccc;"">
            <tr>
                <td><label>");
        writer.Write(LS.Tr.Do("Language", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                <td>
                     <select id=""languages"">
                        ");
        foreach (var lang in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(LS.Enums.CacheItem.Language)).Where(x => x.Value.Enabled))//getitem language enabled cache
        {
            writer.Write(@"
                            <option value=""");
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(lang.Value.Name));
            writer.Write(@"</option>
                        ");
        }
        writer.Write(@"
                    </select>
                </td>
            </tr>
        </table>
        ");

        // The language dictionary is fetched and filtered a second time. The tables therefore
        // follow the same enabled languages, in the same order, as the select above.
        foreach (var lang in ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(LS.Enums.CacheItem.Language)).Where(x => x.Value.Enabled))//getitem language enabled cache
        {
            writer.Write(@"
            <table cellpadding=""1"" cellspacing=""1"" id=""item");
            writer.Write(lang.Key);
            writer.Write(@""" style=""display: none;"" class=""difflangtables"">
                <tr>
                    <td valign=""top""><label for=""lang");
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write("\">");
            writer.Write(LS.Tr.Do("Title", LS.Tr.TranslationEncoding.Html));
            writer.Write(@":</label></td>
                    <td>
                        <input style=""width: 892px;"" type=""text"" id=""Text");
            // The title input has the id Text{key} but is posted as lang{key}. For language 2 it
            // is posted as lang2.
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write("\" name=\"lang");
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write("\" value=\"");
            writer.Write(HttpUtility.HtmlEncode(altdt.GetNameTranslation((LS.Enums.Language)lang.Key)));
            writer.Write(@"""/>
                    </td>
                </tr>
                <tr>
                    <td valign=""top""><label>");
            writer.Write(LS.Tr.Do("Text", LS.Tr.TranslationEncoding.Html));
            writer.Write(@":</label></td>
                    <td>
                        <textarea rows=""10"" cols=""170"" style=""resize: none;"" class=""text"" id=""lang");
            // The textarea id lang{key}x is what SetEditor targets with '#lang' + nr + 'x'. Its
            // posted name is the same, and the encoded copy goes in lang{key}xEncoded.
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write("x\" name=\"lang");
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write("x\" data-encode=\"1\">");
            writer.Write(HttpUtility.HtmlEncode(altdt.GetMessageTranslation((LS.Enums.Language)lang.Key)));
            writer.Write(@"</textarea>
                        <input type=""hidden"" id=""lang");
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write("xEncoded\" name=\"lang");
            writer.Write(HttpUtility.HtmlEncode(lang.Key));
            writer.Write(@"xEncoded""/>
                    </td>
                </tr>
            </table>
        ");
        }
        // The article id and Request["type"] are echoed back into hidden fields so that they come
        // back with the post.
        writer.Write(@"
        <input type=""hidden"" id=""id"" name=""id"" value=""");
        writer.Write(HttpUtility.HtmlEncode(Request["id"]));
        writer.Write(@"""/>
        <input type=""hidden"" id=""Hidden2"" name=""type"" value=""");
        writer.Write(HttpUtility.HtmlEncode(Request["type"]));
        writer.Write(@"""/>
    ");
    }
    #endregion

    #region addkbtickform
    /// <summary>
    /// Builds the article-from-ticket form. It joins every note of Request["tick"], oldest first,
    /// into one text. Each inline src="cid:" image reference is rewritten to a HelpdeskActions
    /// attachment link. Those images' file ids are collected so that the attachment list leaves
    /// them out and filestodelete starts with them.
    /// </summary>
    private void RenderAddKbTickForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"
        <table id=""addarticletbl"">
            ");
        var tickdt = DB.ExecuteDataset("SELECT htblnotes.noteid, htblnotes.note, htblticket.subject FROM htblnotes INNER JOIN htblticket ON htblticket.ticketid = htblnotes.ticketid WHERE htblnotes.ticketid = @p1 ORDER BY htblnotes.date ASC", DB.NewDBParameter("@p1", Request["tick"]));//get data from ticket noteid-note-subject from htblnotes and htblticket
        string kbarticle = "";
        List<string> imagelist = new List<string>();

        // Notes are separated by a clear break followed by a line break. Nothing is added before
        // the first note, because kbarticle is still empty then.
        foreach (DataRow dr in tickdt.Rows)
        {
            if (kbarticle != "") kbarticle += "<br class=\"clear\"/><br/>";
            string notetext = dr["note"].ToString();
            string orgtext = "";
            string attachfileuid = "";
            int startpos = 0;
            int attachstringpos;

            // Each pass searches the rest of the note from startpos. The found position is
            // relative to that remainder, so the next line adds startpos back to make it absolute
            // within the note.
            while ((attachstringpos = notetext.Substring(startpos, notetext.Length - startpos).IndexOf("src=\"cid:")) > -1)
            {
                attachstringpos = attachstringpos + startpos;
                // The content id starts 9 characters after the match, the length of src="cid:, and
                // runs to the next double quote. For <img src="cid:abc"> the match is at 5, the id
                // starts at 14, the quote is at 17 and the id is abc.
                int spacepos = notetext.Substring(attachstringpos + 9).IndexOf('"') + attachstringpos + 9;
                string noteid = "";

                // Any failure in extracting the id or finding its row in this note is swallowed.
                // noteid then stays empty, and attachfileuid keeps its value from an earlier match
                // in the same note, or stays empty if there was none. The reference is still
                // rewritten.
                try
                {
                    var attachcontentid = notetext.Substring(attachstringpos + 9, spacepos - attachstringpos - 9);
                    DataTable attachdt = DB.ExecuteDataset("select htblfiles.uid, htblfiles.fileid, htblattachements.noteid from htblfiles inner join htblattachements on htblattachements.fileid = htblfiles.fileid where htblattachements.contentid = @p1 AND htblattachements.noteid = @p2", DB.NewDBParameter("@p1", attachcontentid), DB.NewDBParameter("@p2", dr["noteid"]));
                    // Only the first matching row is used. Its file id is recorded as an inline
                    // image.
                    attachfileuid = attachdt.Rows[0]["uid"].ToString();
                    noteid = attachdt.Rows[0]["noteid"].ToString();
                    imagelist.Add(attachdt.Rows[0]["fileid"].ToString());
                }
                catch { }

                string contentLink = LS.General.PathPrefix() + "helpdesk/HelpdeskActions.aspx?action=getattachement&fileuid=" + attachfileuid + "&nid=" + noteid;
                // The text before the match is kept up to and including the opening quote, which
                // is the match position plus 5. It is followed by the link and a closing quote. In
                // the example, this keeps <img src=" and appends the link and a quote.
                orgtext += notetext.Substring(startpos, attachstringpos + 5 - startpos) + contentLink + "\"";
                // Scanning resumes just after the original closing quote. In the example, startpos
                // becomes 18, so the trailing > is kept unchanged by the line after the loop.
                startpos = spacepos + 1;
            }
            orgtext = orgtext + notetext.Substring(startpos, notetext.Length - startpos);
            kbarticle += orgtext;
        }

        // Lists every attachment of every note on the ticket. filestoremove is built from the
        // inline image ids as '|||' followed by the id for each one, so two images give
        // |||12|||15.
        DataTable dtFiles = DB.ExecuteDataset("SELECT htblnotes.ticketid, htblfiles.fileid, htblfiles.uid, htblattachements.filename, htblfiles.bithash, htblattachements.noteid FROM  htblnotes INNER JOIN htblattachements ON htblnotes.noteid = htblattachements.noteid INNER JOIN htblfiles ON htblattachements.fileid = htblfiles.fileid WHERE     (htblnotes.ticketid = @tid)", DB.NewDBParameter("@tid", Request["tick"]));
        string filestoremove = "";
        foreach (string image in imagelist)
        {
            filestoremove += "|||" + image;
        }

        writer.Write(@"
                <tr>
                    <td><label for=""title"">");
        writer.Write(LS.Tr.Do("Title", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td><input name=""title"" id=""title"" data-testid=""input-title"" class=""required"" type=""text"" value=""");
        // The title is taken from the first note row's ticket subject. A ticket with no notes
        // leaves Rows empty and this indexer throws.
        writer.Write(HttpUtility.HtmlEncode(tickdt.Rows[0]["subject"]));
        writer.Write(@""" style=""width: 892px;""/></td>
                </tr>
                <tr>
                    <td valign=""top""><label for=""text"">");
        writer.Write(LS.Tr.Do("Text", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td><textarea id=""text"" data-testid=""input-text"" name=""text"" cols=""110"" rows=""10"" data-encode=""1"">");
        // The assembled HTML is encoded into the textarea, so the editor receives the rewritten
        // links as markup.
        writer.Write(HttpUtility.HtmlEncode(kbarticle));
        writer.Write(@"</textarea></td>
                </tr>
                <tr>
                    <td><label for=""category"">");
        writer.Write(LS.Tr.Do("Category", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td>
                        <select id=""category"" data-testid=""select-category"" name=""category"">
                            ");
        // Same session category filter as the other forms under the same lock. Here the option
        // shows the category's Name instead of GetNameTranslation, and nothing is preselected.
        lock (CacheController.GetFromCache(LS.Enums.CacheItem.KBCategories))//lock category cache
        {
            foreach (var kvp in KBCategoryController.GetClonedCachedKbCategories())
            {
                if (((Dictionary<int, bool>)Session["kbcategories"]).ContainsKey(kvp.Value.KBCatergoryID) && ((Dictionary<int, bool>)Session["kbcategories"])[kvp.Value.KBCatergoryID])
                {
                    writer.Write(@"
                                        <option value=""");
                    writer.Write(HttpUtility.HtmlEncode(kvp.Value.KBCatergoryID));
                    writer.Write("\">");
                    writer.Write(HttpUtility.HtmlEncode(kvp.Value.Name));
                    writer.Write(@"</option>
                                ");
                }
            }
        }//end lock
        writer.Write(@"
                        </select>
                    </td>
                </tr>
                <tr>
                    <td valign=""top""><label for=""kbfiles"">");
        writer.Write(LS.Tr.Do("Files", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                    <td>
                            <a id=""ButtonBrowseOverlap"" title=""");
        writer.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.Html));
        writer.Write(@"."" class=""btn infoIcon"" style=""margin-left: 0px; z-index: 2;""><img alt="""" src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/icon-paperclip.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;");
        writer.Write(LS.Tr.Do("Add attachment", LS.Tr.TranslationEncoding.Html));
        writer.Write(@"</a>
                            <input type=""file"" class=""multi"" name=""kbfiles"" id=""kbfiles"" style=""width: 120px;""/>
                    </td>
                </tr>
        </table>
        <table style=""margin-top: 5px;"">
            <tbody>
            <tr>
                <td valign=""top"" style=""padding-top: 5px;""><label>");
        writer.Write(LS.Tr.Do("Ticket attachments", LS.Tr.TranslationEncoding.Html));
        writer.Write(@":</label></td>
                <td>&nbsp;</td>
            </tr>
            <tr>
                <td valign=""top"" id=""alreadyUploaded"">&nbsp;</td>
                <td>&nbsp;</td>
            </tr>
            </tbody>
        </table>

        <ul id=""currentfiles"" style=""display: none;"">
            ");
        foreach (DataRow dr in dtFiles.Rows)
        {
            // Files already recorded as inline images are left out of the list. Only ordinary
            // ticket attachments appear as removable items.
            if (imagelist.IndexOf(dr["fileid"].ToString()) == -1)
            {
                writer.Write(@"    
                    <li><div class=""MultiFile-label ExistingFile"" data-name=""");
                // data-name holds the file id, which the tick-form delete script appends to
                // filestodelete.
                writer.Write(HttpUtility.HtmlEncode(dr["fileid"]));
                writer.Write(@""">
                        <a href=""#"">x</a>
                        <span class=""MultiFile-title"" title=""File selected: ");
                writer.Write(HttpUtility.HtmlEncode(dr["filename"]));
                writer.Write(@""">
                            <img src=""");
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/");
                writer.Write(LS.General.GetIcon(dr["filename"].ToString()));
                writer.Write(@""" alt="""" width=""16"" height=""16"" align=""absbottom"">
                            <b>");
                writer.Write(HttpUtility.HtmlEncode(dr["filename"]));
                writer.Write(@"</b>
                        </span>
                    </div></li>  
                ");
            }
        }
        writer.Write(@"
        </ul>

        ");
        // The CSRF token and the hidden fields close the form. filestodelete is prefilled with the
        // inline image ids from filestoremove, and the client appends the ids of any attachments
        // the user removes.
        writer.Write(LS.General.GetCsrfHtml());
        writer.Write(@"
        <input type=""hidden"" id=""textEncoded"" name=""textEncoded""/>
        <input type=""hidden"" id=""inlineattachments"" name=""inlineattachments"" value=""0""/>
        <input type=""hidden"" id=""filestodelete"" name=""filestodelete"" value=""");
        writer.Write(filestoremove);
        writer.Write(@"""/>
    ");
    }
    #endregion
}
