/*
 * Bookmarks widget that shows a user's saved links and lets them be edited in place.
 * FrameworkInitialize builds, in code, a form holding a hidden row-count field and a save button.
 * RenderWidget writes that form, an edit panel with one numbered input row per stored bookmark,
 * then the read-only link list and a script that adds and removes edit rows. When the form is
 * posted, SaveSettings reads the numbered title/link pairs, stores them as XML under the
 * "Bookmarks" setting and answers with a page whose script puts the refreshed content into the
 * widget in the top window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

public partial class Controls_bookmarks : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected HiddenField nrBookmarks;
    protected Button save;

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        // The id "nrBookmarks" is what the add-row script looks up to write the highest row
        // number, which SaveSettings uses as its loop bound.
        nrBookmarks = new HiddenField();
        nrBookmarks.ID = "nrBookmarks";
        nrBookmarks.EnableViewState = false;

        save = new Button();
        // Applies the page's skin to the button before its own CSS class is set.
        save.ApplyStyleSheetSkin(this);
        save.CssClass = "widgetssavebutton";
        save.ID = "save";
        save.Click += SaveSettings; // the button's OnClick, lost with the markup
        save.EnableViewState = false;

        WidgetForm = new HtmlForm();
        WidgetForm.ID = "WidgetForm";
        // Posts into the frame named frmwidget, so the page written by SaveSettings runs there and
        // reaches the widget through window.top.
        WidgetForm.Target = "frmwidget";
        WidgetForm.Controls.Add(nrBookmarks);
        WidgetForm.Controls.Add(save);
        // The form's inner HTML comes from RenderWidgetForm, which renders the hidden field and
        // the button itself at the right spots.
        WidgetForm.SetRenderMethodDelegate(RenderWidgetForm);

        // Having the form in the control tree lets the hidden field and button take part in
        // postback handling, which is how SaveSettings gets called.
        Controls.Add(WidgetForm);
        SetRenderMethodDelegate(RenderWidget);
        Request.ValidateInput();
    }

    private void RenderWidgetForm(HtmlTextWriter writer, Control container)
    {
        string prefix = LS.General.PathPrefix();

        // The dummy row's inputs have no name, so they are never posted; the add script clones
        // this row as the template for new rows.
        writer.Write(@"
    <script nonce=""" + HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
        $(document).ready(function () {
            $('#WTitle" + TabControlID + @"', window.top.document).text('" + LS.Tr.Do("Bookmarks", LS.Tr.TranslationEncoding.JavaScript) + @"');
        });
        
    </script>
    <div class=""editpanel"" style=""display: none;padding:4px;"">
        <table width=""100%"" id=""bookmarktable" + TabControlID + @""">
            <thead>
                <tr>
                    <th>" + LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Html) + @"</th>
                    <th>" + LS.Tr.Do("Link", LS.Tr.TranslationEncoding.Html) + @"</th>
                    <th></th>
                </tr>
            </thead>
            <tbody>
                <tr class=""dummy"">
                    <td><input style=""width: 100%"" class=""title required"" id=""title"" data-testid=""input-title""></input></td>
                    <td><input style=""width: 100%"" class=""link required""  id=""link""></input></td>
                    <td><a href=""#"" class=""table-action-deletelink""><img src=""" + prefix + @"images/delete16.png""></a></td>
                </tr>
            ");

        // Stored rows are numbered from 1 (title1/link1, …), which matches the i + 1 names read in
        // SaveSettings.
        int rowNumber = 0;
        // Every child element must have both a title and a link child element.
        foreach (XElement bookmark in bookmarks.Elements())
        {
            rowNumber++;
            writer.Write(@"
                <tr>
                    <td><input type=""text"" style=""width: 100%"" class=""title required"" name=""title" + rowNumber + @""" value=""" + HttpUtility.HtmlEncode(bookmark.Element("title").Value) + @"""></input></td>
                    <td><input type=""text"" style=""width: 100%"" class=""link required"" name=""link" + rowNumber + @""" value=""" + HttpUtility.HtmlEncode(bookmark.Element("link").Value) + @"""></input></td>
                    <td><a href=""#"" class=""table-action-deletelink""><img src=""" + prefix + @"images/delete16.png""></a></td>
                </tr>");
        }

        writer.Write(@"
            </tbody>
        </table>
        ");
        // Rendered inside the edit panel so its value is posted with the form.
        nrBookmarks.RenderControl(writer);
        writer.Write(@"
<br class=""clear"" />
<a href=""#"" class=""btn"" id=""Addbookmark" + TabControlID + @"""><img height=""11"" width=""11"" src=""" + prefix + @"images/plus.png""> " + LS.Tr.Do("Add bookmark", LS.Tr.TranslationEncoding.Html) + "</a>&nbsp;");
        save.RenderControl(writer);
        writer.Write(@"
    </div>
");
    }

    private void RenderWidget(HtmlTextWriter writer, Control container)
    {
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // The form is written first, so the edit panel comes before the bookmark list in the
        // output.
        WidgetForm.RenderControl(writer);

        writer.Write(@"
    <div id=""bookmarks" + TabControlID + @""">
      <table border=""0"" cellspacing=""0"" cellpadding=""2"">
");

        foreach (XElement bookmark in bookmarks.Elements())
        {
            // The link goes through SafeLinkUrl and is then HTML-encoded for the href attribute;
            // the title is HTML-encoded as the link text.
            writer.Write(@"
       <tr>
          <td valign=""top""><img src=""" + LS.General.PathPrefix() + @"images/link_go.png"" width=""16"" height=""16"" /></td>
          <td><a target=""_blank"" href=""" + HttpUtility.HtmlEncode(LS.Utility.OutputEncoder.SafeLinkUrl(bookmark.Element("link").Value)) + @""">" + HttpUtility.HtmlEncode(bookmark.Element("title").Value) + @"</a></td>
        </tr>
");
        }

        // Used to suffix script variable names and selectors so each widget instance keeps its own
        // counter. The off-then-on binding stops handlers from piling up when the script runs
        // again. The counter starts at the tbody row count minus the dummy row, so with 3 stored
        // bookmarks the next added row gets title4.
        string id = TabControlID.ToString();
        writer.Write(@"
      </table>
    </div>

<script nonce=""" + HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    var teller" + id + @" = $(""#bookmarktable" + id + @" tbody tr"").length - 1;

   //ADD
    $(""#Addbookmark" + id + @""").off(""click"");
    $(""#Addbookmark" + id + @""").on(""click"", function (event) {
        event.preventDefault();
        var table" + id + @" = $(""#bookmarktable" + id + @" tbody"");
        
        teller" + id + @"++;

        var newrow" + id + @" = $(""#bookmarktable" + id + @" tbody tr.dummy"").clone();
        //adjust ids and classes
        newrow" + id + @".removeClass(""dummy"");
        $(""input.title"", newrow" + id + @").attr(""name"", ""title"" + teller" + id + @");
        $(""input.link"", newrow" + id + @").attr(""name"", ""link"" + teller" + id + @");

        table" + id + @".append(newrow" + id + @");

        //set #rows

        $(this).closest(""form"").find(""#nrBookmarks"").attr(""value"", teller" + id + @");

    });

    //removerow

    $(document).off(""click"",""#bookmarktable" + id + @" a.table-action-deletelink"");
    $(document).on(""click"",""#bookmarktable" + id + @" a.table-action-deletelink"", function (event) {
        event.preventDefault();

        $(this).closest(""tr"").remove();

    });
</script>");
    }

    protected void SaveSettings(object sender, EventArgs e)
    {
        int nrOfBookmarks = 0;
        string xml = "<bookmarks>";
        // Row numbers run from 1 to the posted count. Rows deleted in the browser leave gaps, and
        // their missing fields come back as null.
        for (int i = 0; i < Int32.Parse(nrBookmarks.Value); i++)
        {
            string title = Request["title" + (i + 1).ToString()];
            string link = Request["link" + (i + 1).ToString()];
            // A deleted or empty row gives an empty concatenation and is skipped; with rows 1–4
            // posted and row 2 deleted, three bookmarks are saved.
            if (!string.IsNullOrWhiteSpace(title + link))
            {
                // Both values are XML-encoded before being put into the hand-built XML string.
                xml = xml + "<bookmark><title>" + LS.Utility.OutputEncoder.XmlEncode(title) + "</title><link>" + LS.Utility.OutputEncoder.XmlEncode(link) + "</link></bookmark>";
                nrOfBookmarks++;
            }
        }
        xml = xml + "</bookmarks>";
        SaveWidgetSetting("Bookmarks", xml);

        // Removes the widget's current inner div and appends PageContent. Line breaks are stripped
        // and single quotes escaped so the content fits in a single-quoted JavaScript string. The
        // edit panel is then hidden.
        Response.Write(@"<!doctype html>
            <html xmlns=""https://www.w3.org/1999/xhtml"">
                <head><meta http-equiv=""content-type"" content=""text/html; charset=utf-8"" /><title></title>
                    <script nonce=""" + LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() + @""" type=""text/javascript"">
                        $(document).ready(function () {
                            var thewidget = window.top.document.getElementById('bookmarkswidget" + TabControlID + @"');
                            $(thewidget).find('> div:first-child > div').remove();
                            $(thewidget).find('> div:first-child').append('" + PageContent.Replace("\r\n", "").Replace("'", "\\'") + @"');
                            $('.editpanel', thewidget).hide();
                            $('#bookmarkswidget" + TabControlID + @" .bookmarkswidgetexpander', window.top.document).each(function () {
                                if ($(this).attr('data-collapsed') != '0') $(this).trigger('click');
                            });
                        });
                        
                    </script>
                </head><body></body></html>");
    }
}
