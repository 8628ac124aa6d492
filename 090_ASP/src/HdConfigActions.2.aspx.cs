/*
 * Renders one of two forms for entering per-language translations, chosen by the "action" request
 * value. FrameworkInitialize builds both HtmlForm controls and adds them as the page's first and
 * second child controls. It then hands rendering to page_body, which writes styles and the
 * matching jQuery script and renders only the selected form by its child index. Both form bodies
 * read the cols list to decide how many columns appear and what kind of input each one gets, and
 * they take existing values from langdata by language key. Posted fields are named lang{key},
 * lang{key}x and lang{key}xx, plus hidden id and type fields echoed from the request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS;

public partial class hdconfig_HdConfigActions : LsBasePage
{
    /// <summary>
    /// Builds the control tree by hand instead of from markup. The order of AddParsedSubObject
    /// calls fixes the child indexes that page_body relies on: alteritemlanguagesfrm is Controls[0]
    /// and altertextlanguagesfrm is Controls[1]. Swapping the two pairs would make each action
    /// render the other form.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        // Neither form depends on view state or postback event validation, so both are switched
        // off.
        EnableViewState = false;
        EnableEventValidation = false;
        // InitializeCulture runs before the forms exist, so culture is set before any form body
        // formats a value.
        InitializeCulture();
        alteritemlanguagesfrm_creation();
        AddParsedSubObject(alteritemlanguagesfrm);
        altertextlanguagesfrm_creation();
        AddParsedSubObject(altertextlanguagesfrm);
        // From here on the page renders only through page_body, which decides which child form, if
        // any, is written.
        SetRenderMethodDelegate(page_body);
        // With request validation off, posted values that contain HTML markup (for example from
        // the rich-text editor) are not rejected by ASP.NET.
        ValidateRequestMode = ValidateRequestMode.Disabled;
    }

    /// <summary>
    /// Writes the whole response for a GET. On a postback every branch is skipped, so nothing is
    /// written. An action value other than the two handled ones gets only the style block.
    /// </summary>
    private void page_body(HtmlTextWriter writer, Control parameterContainer)
    {
        // Both forms use the same input width, so this style is written once before either branch
        // runs.
        if (!IsPostBack)
        {
            writer.Write(@"
<style type=""text/css"">
    #alteritemlanguagesfrm input, #altertextlanguagesfrm input {
        width: 300px;
    }
</style>
");
        }

        // Item-language branch. The script first removes and then re-adds its delegated handlers,
        // so the same handler is not attached twice when this markup is loaded again into the same
        // document. A click on a closependingtag link appends the link's text, such as
        // [closetime], to the textarea beside it. Changing the language select hides every table
        // row and shows only the row with id trlang{key}.
        if (!IsPostBack && Request["action"] == "alteritemlanguages")
        {
            writer.Write(@"
    <script type=""text/javascript"">
        $(document).off('click', '.closependingtag');
        $(document).on('click', '.closependingtag', function (e) {
            e.preventDefault();
            $(this).parent().find('textarea').val($(this).parent().find('textarea').val() + $(this).html());
        });

        $(document).off('change', '#alteritemlanguagesfrm #languages');
        $(document).on('change', '#alteritemlanguagesfrm #languages', function (e) {
            $('#alteritemlanguagesfrm #itemlanguagestbl tbody tr').hide();
            $('#alteritemlanguagesfrm #itemlanguagestbl tbody tr#trlang' + $(this).val()).show();
        });
    </script>
    ");
            // Controls[0] is alteritemlanguagesfrm because of the order in FrameworkInitialize.
            parameterContainer.Controls[0].RenderControl(writer);
            writer.Write(@"    
");
            // Returning here means the text-language branch below never runs for the same request.
            return;
        }

        // Text-language branch. The global xxx is the id suffix of the textarea that SetEditor
        // turns into a rich editor. It must match the suffix altertextlanguagesfrm_body gives the
        // last textarea: 'x' when cols has two entries, 'xx' when it has three. For example, with
        // three cols and language 2 selected, the editor binds to #lang2xx.
        if (!IsPostBack && Request["action"] == "altertextlanguages")
        {
            writer.Write(@"
<style type=""text/css"">
    .cleditorPopup 
    {
        z-index: 101;   
    }
</style>
    <script type=""text/javascript"">
        var xxx = 'x';
        $(document).ready(function () {
            xxx = 'x';
            ");
            if (cols.Count > 2)
            {
                writer.Write(@"xxx = 'xx';");
            }

            // For knowledge-base text, each textarea's HTML is parsed and every img src starting
            // with 'cid:' is rewritten to a relative kbfiles path. For example, 'cid:pic.png'
            // becomes '../../knowledgebase/kbfiles/pic.png'. The textarea then gets the rewritten
            // HTML back.
            if (Request["type"] == "kb")
            {
                writer.Write(@"
                $('.difflangtables textarea').each(function() {
                    var areatext = $('<div/>', { html: $(this).text() });
                    areatext.find('img').each(function () {
                        if ($(this).attr('src').substring(0, 4) == 'cid:') $(this).attr('src', '../../knowledgebase/kbfiles/' + $(this).attr('src').substring(4));
                    });
                    $(this).text(areatext.html());
                });
            ");
            }

            // For every enabled language except key 1, a script fragment is written that fills
            // each empty input or textarea in table item{key} from the row at the same position in
            // table item1. jQuery's index() is zero-based and :nth-child is one-based, hence index
            // + 1.
            foreach (var lang in ((Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x => x.Value.Enabled))
            {
                if (lang.Key != 1)
                {
                    writer.Write(@"
                    $('#item");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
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

            // SetEditor allows only one rich editor at a time. If one exists, its textarea is
            // moved back out, its cleditor data is removed and its wrapper is deleted. Then all
            // language tables are hidden and only item{nr} is shown. The ready handler starts with
            // language 1.
            writer.Write(@"
            
            SetEditor(1);
        });
        
        function SetEditor(nr) {
            if ($('#altertextlanguagesfrm .cleditorMain').length != 0) {
                var editor = $('#altertextlanguagesfrm .cleditorMain').find('textarea.text').cleditor()[0];
                editor.$area.insertBefore(editor.$main); 
                editor.$area.removeData(""cleditor"");
                editor.$main.remove();
            }
            $('#altertextlanguagesfrm .difflangtables').hide();
            $('#item' + nr).show();

            ");
            // Incoming email templates keep a plain textarea. For the other types, the editor gets
            // a transparent dropzone overlay at z-index 3. Clicking the overlay focuses the editor
            // and drops the overlay to z-index 1 so the iframe receives input, and blurring the
            // editor raises it again. A dropped image file is appended to the textarea as an img
            // tag, and the frame is refreshed. Resizing from the bottom sets the height of the
            // iframe, overlay and textarea to the wrapper height minus 27px.
            if (Request["type"] != "emailtemplatein")
            {
                writer.Write(@"
                $('#altertextlanguagesfrm #lang' + nr + xxx).cleditor(cleditorOptions(890, 400));
                $('#altertextlanguagesfrm .cleditorMain').css('position', 'relative').append('<div id=""dropzone"" style=""position: absolute; left: 0px; top: 25px; width: 875px; height: 177px; z-index: 3;""></div>');
                $('#altertextlanguagesfrm .cleditorMain iframe').css({ 'z-index': '2', 'position': 'absolute' });
                $('#altertextlanguagesfrm .cleditorMain').attr('id', 'dropeditor');
                $(document).off('click', '#altertextlanguagesfrm #dropzone');
                $(document).on('click', '#altertextlanguagesfrm #dropzone', function (e) {
                    $('#altertextlanguagesfrm #lang' + nr + xxx).cleditor()[0].focus();
                    $(this).css('z-index', '1');
                });
                $('#altertextlanguagesfrm #lang' + nr + xxx).cleditor()[0].blurred(function () { $('#altertextlanguagesfrm #dropzone').css('z-index', '3'); });
                DragUpload('dropeditor', function (e, file) {
                    if (file.type.indexOf('image') > -1) {
                        $('#altertextlanguagesfrm #lang' + nr + xxx).val($('#altertextlanguagesfrm #lang' + nr + xxx).val() + '<span><img style=""max-width: 950px;"" src=""' + this.result + '"" alt=""' + file.name + '""/></span>');
                        $('#altertextlanguagesfrm #lang' + nr + xxx).cleditor()[0].updateFrame();
                        $('#altertextlanguagesfrm #lang' + nr + xxx).cleditor()[0].focus();
                    }
                });
                $('#altertextlanguagesfrm #dropeditor textarea').css({ 'position': 'absolute', 'z-index': '2' });
                $('#altertextlanguagesfrm #dropeditor').resizable({ handles: 's', resize: function () { $('#altertextlanguagesfrm #dropeditor iframe, #altertextlanguagesfrm #dropeditor #dropzone, #altertextlanguagesfrm #dropeditor textarea').css('height', $('#altertextlanguagesfrm #dropeditor').height() - 27 + 'px'); } });
            ");
            }

            // For these template and news types, each textarea gets data-encode="1" and a hidden
            // input named {textarea id}Encoded placed just before it, such as lang1xEncoded for
            // lang1x.
            if (Request["type"] == "template" || Request["type"] == "emailtemplate" || Request["type"] == "emailtemplatein" || Request["type"] == "news")
            {
                writer.Write(@"
                $('.difflangtables textarea').each(function () {
                    $(this).attr('data-encode', '1');
                    $(this).before('<input type=""hidden"" id=""' + $(this).attr('id') + 'Encoded"" name = ""' + $(this).attr('id') + 'Encoded""/>');
                });
            ");
            }

            // Choosing another language in the select calls SetEditor with that language key,
            // swapping the visible table and the editor.
            writer.Write(@"
        }

        $(document).off('change', '#languages');
        $(document).on('change', '#languages', function () {
            SetEditor($(this).val());
        });
    </script>

    ");
            // Controls[1] is altertextlanguagesfrm, rendered after its script, because of the
            // order in FrameworkInitialize.
            parameterContainer.Controls[1].RenderControl(writer);
            writer.Write(@" 
");
        }
    }

    #region Forms

    /// <summary>
    /// Form for short per-language values laid out as one table row per enabled language. page_body
    /// renders it only for action=alteritemlanguages.
    /// </summary>
    protected HtmlForm alteritemlanguagesfrm;
    private void alteritemlanguagesfrm_creation()
    {
        {
            var _ctrl = alteritemlanguagesfrm = new HtmlForm();
            _ctrl.ID = "alteritemlanguagesfrm";
            _ctrl.Method = "post";
            _ctrl.Enctype = "multipart/form-data";
            _ctrl.Attributes.Add("class", "frmConfigPopup");
            // The form has no child controls. Its whole content is written by
            // alteritemlanguagesfrm_body.
            _ctrl.SetRenderMethodDelegate(alteritemlanguagesfrm_body);
        }
    }
    private void alteritemlanguagesfrm_body(HtmlTextWriter writer, Control parameterContainer)
    {

        {
            {
                writer.Write(@"
        ");
                // The language select is written only when column 1 or column 2 is a textarea
                // column ("Text" or a message). Without one, every row stays visible and no
                // switching is needed.
                if (((cols.Count > 1 && (cols[1] == "Text" || cols[1] == "First message")) || (cols.Count > 2 && (cols[2] == "Text" || cols[2] == "Second message"))))
                {
                    writer.Write(@"
            <table style=""margin-bottom: 7px; border-bottom: solid 2px #ccc; width: 900px;"">
                <tr>
                    <td><label style=""width: 67px;"">Language:</label></td>
                    <td>
                         <select id=""languages"">
                            ");
                    foreach (var lang in ((Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x => x.Value.Enabled))
                    {
                        writer.Write(@"
                                <option value=""");
                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                        writer.Write(@""">");
                        writer.Write(Server.HtmlEncode(lang.Value.Name));
                        writer.Write(@"</option>
                            ");
                    };
                    writer.Write(@"
                        </select>
                    </td>
                    <td width=""100%""></td>
                </tr>
            </table> 
        ");
                }

                // Header cells line up with the row cells written below. The leading empty header
                // sits above the language label column and is left out for autoclosemessage.
                writer.Write(@"
        <table cellpadding=""2"" cellspacing=""2"" id=""itemlanguagestbl"">
            <thead>
                <tr>
                    ");
                if (Request["type"] == null || Request["type"] != "autoclosemessage")
                {
                    writer.Write(@"<th></th>");
                }

                // A first column named "dummy" gets no header and no label or input in the rows,
                // so the table starts at column 1.
                if (cols[0] != "dummy")
                {
                    writer.Write(@"<th>");
                    writer.Write(Server.HtmlEncode(cols[0]));
                    writer.Write(@"</th>");
                }

                if (cols.Count > 1)
                {
                    writer.Write(@"<th>");
                    writer.Write(Server.HtmlEncode(cols[1]));
                    writer.Write(@"</th>");
                }

                if (cols.Count > 2)
                {
                    writer.Write(@"<th>");
                    writer.Write(Server.HtmlEncode(cols[2]));
                    writer.Write(@"</th>");
                }

                writer.Write(@"
                </tr>
            </thead>
            <tbody>
                ");
                // currentvalue counts the textarea columns written in earlier rows, and a row
                // starts hidden once that count is above 1. With one textarea column, rows 1 and 2
                // are visible and later rows are hidden. With two textarea columns, only row 1 is
                // visible. With none, all rows are visible. After a selection, the change handler
                // shows a single row.
                int currentvalue = 0;
                foreach (var lang in ((Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x => x.Value.Enabled))
                {
                    writer.Write(@"
                    <tr id=""trlang");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@""" ");
                    if (currentvalue > 1)
                    {
                        writer.Write(@"style=""display: none;""");
                    }

                    writer.Write(@">
                        ");
                    {
                            if (cols[0] != "dummy")
                            {
                                writer.Write(@"
                            <td><label for=""lang");
                                writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                writer.Write(@""">");
                                writer.Write(Server.HtmlEncode(lang.Value.Name));
                                writer.Write(@"&nbsp;</label></td>
                            <td>
                                <input type=""text"" id=""lang");
                                writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                writer.Write(@""" name=""lang");
                                writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                writer.Write(@""" value=""");
                                // langdata values are indexed by column position: [0] feeds
                                // lang{key}, [1] feeds lang{key}x and [2] feeds lang{key}xx. A
                                // language missing from langdata gets an empty value.
                                writer.Write(Server.HtmlEncode(langdata.ContainsKey(lang.Key) ? langdata[lang.Key][0] : ""));
                                writer.Write(@"""/>
                            </td>
                        ");
                            }

                            if (cols.Count > 1)
                            {
                                writer.Write(@"
                            <td>
                                ");
                                // "Text" and "First message" columns get a textarea and count
                                // toward currentvalue. Any other name gets a single-line input
                                // with the same id and name.
                                if (cols[1] == "Text" || cols[1] == "First message")
                                {
                                    currentvalue++;
                                    writer.Write(@"
                                    <textarea rows=""10"" cols=""50"" style=""resize: none;"" class=""text"" id=""lang");
                                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                    writer.Write(@"x"" name=""lang");
                                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                    writer.Write(@"x"">");
                                    writer.Write(Server.HtmlEncode(langdata.ContainsKey(lang.Key) ? langdata[lang.Key][1] : ""));
                                    writer.Write(@"</textarea>
                                    ");
                                    // Auto-close messages get clickable tag links under each
                                    // textarea. The script in page_body inserts their text into
                                    // that textarea.
                                    if (Request["type"] == "autoclosemessage")
                                    {
                                        writer.Write(@"
                                        <br />Add tag:&nbsp;<a href="""" class=""closependingtag"" title=""Time until close pending"">[closependingtime]</a>&nbsp;<a href="""" class=""closependingtag"" title=""Time until closed"">[closetime]</a>
                                    ");
                                    }
                                }
                                else
                                {
                                    writer.Write(@"
                                    <input type=""text"" id=""lang");
                                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                    writer.Write(@"x"" name=""lang");
                                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                    writer.Write(@"x"" value=""");
                                    writer.Write(Server.HtmlEncode(langdata.ContainsKey(lang.Key) ? langdata[lang.Key][1] : ""));
                                    writer.Write(@"""/>
                                ");
                                }

                                writer.Write(@"  
                            </td>
                            ");
                                if (cols.Count > 2)
                                {
                                    writer.Write(@"
                                <td>
                                    ");
                                    // Same rule as column 1, with the xx suffix and langdata index
                                    // [2].
                                    if (cols[2] == "Text" || cols[2] == "Second message")
                                    {
                                        currentvalue++;
                                        writer.Write(@"
                                        <textarea rows=""10"" cols=""50"" style=""resize: none;"" class=""text"" id=""lang");
                                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                        writer.Write(@"xx"" name=""lang");
                                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                        writer.Write(@"xx"">");
                                        writer.Write(Server.HtmlEncode(langdata.ContainsKey(lang.Key) ? langdata[lang.Key][2] : ""));
                                        writer.Write(@"</textarea>
                                        ");
                                        if (Request["type"] == "autoclosemessage")
                                        {
                                            writer.Write(@"
                                            <br />Add tag:&nbsp;<a href="""" class=""closependingtag"" title=""Time until close pending"">[closependingtime]</a>&nbsp;<a href="""" class=""closependingtag"" title=""Time until closed"">[closetime]</a>
                                        ");
                                        }
                                    }
                                    else
                                    {
                                        writer.Write(@"
                                        <input type=""text"" id=""lang");
                                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                        writer.Write(@"xx"" name=""lang");
                                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                                        writer.Write(@"xx"" value=""");
                                        writer.Write(Server.HtmlEncode(langdata.ContainsKey(lang.Key) ? langdata[lang.Key][2] : ""));
                                        writer.Write(@"""/>
                                    ");
                                    }

                                    writer.Write(@" 
                                </td>
                            ");
                                }
                            }
                    }
                    writer.Write(@"
                    </tr>
                ");
                }

                // The id and type values from the request are posted back unchanged in hidden
                // fields, HTML-encoded. A missing value is written as an empty attribute.
                writer.Write(@"
            </tbody>
        </table>
        <input type=""hidden"" id=""id"" name=""id"" value=""");
                writer.Write(Server.HtmlEncode(Request["id"]));
                writer.Write(@"""/>
        <input type=""hidden"" id=""type"" name=""type"" value=""");
                writer.Write(Server.HtmlEncode(Request["type"]));
                writer.Write(@"""/>
    ");
            }
        }
    }

    /// <summary>
    /// Form for per-language name and text with a rich editor. Each enabled language gets its own
    /// table, and the script in page_body shows one at a time.
    /// </summary>
    protected HtmlForm altertextlanguagesfrm;
    private void altertextlanguagesfrm_creation()
    {
        {
            var _ctrl = altertextlanguagesfrm = new HtmlForm();
            _ctrl.ID = "altertextlanguagesfrm";
            _ctrl.Method = "post";
            _ctrl.Enctype = "multipart/form-data";
            _ctrl.Attributes.Add("class", "frmConfigPopup");
            // As with the item form, all content comes from the render delegate below.
            _ctrl.SetRenderMethodDelegate(altertextlanguagesfrm_body);
        }
    }
    /// <summary>
    /// Writes the language select, optional knowledge-base creation info, and one hidden table per
    /// enabled language. The select's values are language keys, which the change handler passes to
    /// SetEditor.
    /// </summary>
    private void altertextlanguagesfrm_body(HtmlTextWriter writer, Control parameterContainer)
    {

        {
            {
                writer.Write(@" 
        <table style=""margin-bottom: 7px; border-bottom: solid 2px #ccc; width: 900px;"">
            <tr>
                <td><label style=""width: 67px;"">Language:</label></td>
                <td>
                     <select id=""languages"">
                        ");
                foreach (var lang in ((Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x => x.Value.Enabled))
                {
                    writer.Write(@"
                            <option value=""");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@""">");
                    writer.Write(Server.HtmlEncode(lang.Value.Name));
                    writer.Write(@"</option>
                        ");
                };
                writer.Write(@"
                    </select>
                </td>
                <td width=""100%""></td>
            </tr>
        </table>
        ");
                // For knowledge-base articles, Request["id"] must parse as an integer. int.Parse
                // throws on a missing or non-numeric value before any table row is written.
                if (Request["type"] == "kb")
                {
                    writer.Write(@"
            <table>
                ");
                    var article = LS.Controllers.Helpdesk.KBArticleController.GetCachedArticle(int.Parse(Request["id"]));
                    var editClient = LS.Controllers.Helpdesk.ClientController.GetCachedClient(article.CreatedBy);
                    // The Created row appears only when the creator is found in the client cache.
                    // Dates use the current user's DateTimeFormat.
                    if (editClient != null)
                    {
                        writer.Write(@"
                    <tr>
                        <td><label>Created:</label></td>
                        <td>
                        
                            ");
                        writer.Write(Server.HtmlEncode(editClient.Name == "" ? "" : editClient.Name));
                        writer.Write(@"&nbsp;(");
                        writer.Write(article.Added.ToString(LS.User.Current().DateTimeFormat));
                        writer.Write(@")
                        </td>
                    </tr>
                ");
                    }

                    // Last altered is shown only when the alteration time differs from the
                    // creation time and also differs from what FixDbNull<DateTime> returns for
                    // null.
                    if (article.Added.CompareTo(article.Altered) != 0 && article.Altered != LS.Utils.FixDbNull<DateTime>(null))
                    {
                        writer.Write(@"
                    <tr>
                        <td><label>Last altered:</label></td>
                        <td>
                            ");
                        var lastalteredClient = LS.Controllers.Helpdesk.ClientController.GetCachedClient(article.AlteredBy);
                        writer.Write(Server.HtmlEncode(lastalteredClient.Name == "" ? "" : lastalteredClient.Name));
                        writer.Write(@"&nbsp;(");
                        writer.Write(article.Altered.ToString(LS.User.Current().DateTimeFormat));
                        writer.Write(@")
                        </td>
                    </tr>  
                ");
                    }

                    writer.Write(@"
            </table>
        ");
                }

                // Each table has id item{key} and starts hidden. SetEditor shows one and may
                // attach the editor to its last textarea.
                foreach (var lang in ((Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x => x.Value.Enabled))
                {
                    writer.Write(@"
            <table cellpadding=""1"" cellspacing=""1"" id=""item");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@""" style=""display: none;"" class=""difflangtables"">
                <tr ");
                    // Incoming email templates hide the first row (the name input), though it is
                    // still posted.
                    if (Request["type"] == "emailtemplatein")
                    {
                        writer.Write(@"style=""display: none;""");
                    }

                    writer.Write(@">
                    <td valign=""top""><label for=""lang");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@""">");
                    writer.Write(Server.HtmlEncode(cols[0]));
                    writer.Write(@":</label></td>
                    <td>
                        <input type=""text"" style=""width: 500px;"" id=""lang");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@""" name=""lang");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@""" value=""");
                    // Knowledge-base names come from the article's translation for that language.
                    // Other types use langdata[key][0], or an empty string when the key is
                    // missing.
                    writer.Write(Server.HtmlEncode(Request["type"] == "kb" ? LS.Controllers.Helpdesk.KBArticleController.GetCachedArticle(int.Parse(Request["id"])).GetNameTranslation((LS.Enums.Language)lang.Key) : langdata.ContainsKey(lang.Key) ? langdata[lang.Key][0] : ""));
                    writer.Write(@"""/>
                    </td>
                </tr>
                ");
                    // A middle single-line row, limited to 250 characters, exists only when cols
                    // has three entries. It is labelled by cols[1] and filled from
                    // langdata[key][1].
                    if (cols.Count > 2)
                    {
                        writer.Write(@"
                    <tr>
                        <td valign=""top""><label for=""lang");
                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                        writer.Write(@""">");
                        writer.Write(Server.HtmlEncode(cols[1]));
                        writer.Write(@":</label></td>
                        <td>
                            <input style=""width: 500px;"" type=""text"" id=""lang");
                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                        writer.Write(@"x"" maxlength=""250"" name=""lang");
                        writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                        writer.Write(@"x"" value=""");
                        writer.Write(Server.HtmlEncode(langdata.ContainsKey(lang.Key) ? langdata[lang.Key][1] : ""));
                        writer.Write(@"""/>
                        </td>
                    </tr>
                ");
                    }

                    // The textarea always uses the last column. With two cols it is lang{key}x
                    // with langdata[key][1]; with three it is lang{key}xx with langdata[key][2].
                    // This is the suffix that xxx in page_body targets.
                    writer.Write(@"
                <tr>
                    <td valign=""top""><label>");
                    writer.Write(Server.HtmlEncode(cols[cols.Count - 1]));
                    writer.Write(@":</label></td>
                    <td style=""width: 900px;"">
                        <textarea rows=""10"" cols=""170"" style=""resize: none;"" class=""text"" id=""lang");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@"x");
                    writer.Write(Server.HtmlEncode(cols.Count > 2 ? "x" : ""));
                    writer.Write(@""" name=""lang");
                    writer.Write(Server.HtmlEncode(lang.Key.ToString()));
                    writer.Write(@"x");
                    writer.Write(Server.HtmlEncode(cols.Count > 2 ? "x" : ""));
                    writer.Write(@""">");
                    // For knowledge-base articles, the text comes from the article's message
                    // translation, looked up again for each language. Other types read langdata at
                    // the last column index.
                    writer.Write(Server.HtmlEncode(Request["type"] == "kb" ? LS.Controllers.Helpdesk.KBArticleController.GetCachedArticle(int.Parse(Request["id"])).GetMessageTranslation((LS.Enums.Language)lang.Key) : langdata.ContainsKey(lang.Key) ? langdata[lang.Key][cols.Count - 1] : ""));
                    writer.Write(@"</textarea>
                    </td>
                </tr>
            </table>
        ");
                }

                // As in the item form, id and type are echoed back into hidden fields so the post
                // carries them.
                writer.Write(@"
        <input type=""hidden"" id=""id"" name=""id"" value=""");
                writer.Write(Server.HtmlEncode(Request["id"]));
                writer.Write(@"""/>
        <input type=""hidden"" id=""type"" name=""type"" value=""");
                writer.Write(Server.HtmlEncode(Request["type"]));
                writer.Write(@"""/>
    ");
            }
        }
    }
    #endregion
}
