using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Widget with editable textbox 
/// -> Saves directly to database (initially for dashboard feature)
/// </summary>
public class widgets_note : Controls_note
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();

        var note = new TextBox();
        txtnote = note;
        note.ApplyStyleSheetSkin(this);
        note.TextMode = TextBoxMode.MultiLine;
        note.Attributes["spellcheck"] = "false";
        note.Attributes["ows"] = "5";
        note.ID = "txtnote";
        note.Attributes["style"] = "resize: none;width: 100%; height: 100%; background-color: #FFFFCC; color: #000000; border: none;";

        var form = new HtmlForm { ID = "WidgetForm", Target = "frmwidget" };
        WidgetForm = form;
        form.Controls.Add(note);
        form.SetRenderMethodDelegate(RenderWidgetForm);
        Controls.Add(form);

        // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // Prevent Internet Explorer from caching this page.
        // Operational for all types of widgets in dashboard.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        var id = TabControlID;
        writer.Write(@"
<style type=""text/css"">
    #note" + id + @" textarea 
    {
        overflow-y: auto;   
    }
</style>
<script type=""text/javascript"">
     $(document).ready(function () {
        $('#WTitle" + id + @"', window.top.document).text(""" + LS.Tr.Do("Web note", LS.Tr.TranslationEncoding.JavaScript) + @""");
    });
    //Auto expand textarea
    $(""#note" + id + @" textarea"").TextAreaExpander(200, 9999);

    //Onchange OR On keyup with timeout (zoals in miletra search)!!!
    var timer" + id + @";
    $(document).off(""keyup"", ""#note" + id + @" textarea"");
    $(document).on(""keyup"", ""#note" + id + @" textarea"", function (event) {
        clearTimeout(timer" + id + @");
        timer" + id + @" = setTimeout(SaveNote" + id + @", 750);
    });


    function SaveNote" + id + @"() {
        
        var form = $(""#note" + id + @""").closest(""form"");

        $.post(form.attr(""action""), form.serialize(), function (result) {
        }).fail(function () { CustomAlert(""error while saving note (html tags are not supported)"", ""Error"", ""error""); });
    }

</script>
");
        WidgetForm.RenderControl(writer);
        writer.WriteLine();
    }

    private void RenderWidgetForm(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"



<div class=""dragbox-content"" id=""widget" + TabControlID + @""" style=""background-color: #FFFFCC;"">
  
    <div id=""note" + TabControlID + @""" class=""note"" style=""height: 200px;"">
    ");
        container.Controls[0].RenderControl(writer);
        writer.Write(@"
    </div>
</div>

");
    }
}
