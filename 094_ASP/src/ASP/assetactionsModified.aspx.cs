/*
 * Builds the popup dialogs for asset actions and writes at most one of them per request, chosen by
 * the action request value. BuildControlTree creates an HtmlForm for each dialog, gives most of
 * them a render delegate that writes the form body, and makes RenderPage the page's own render
 * delegate, so no form appears unless RenderPage renders it. RenderPage checks website access,
 * writes nothing on a postback, and otherwise emits the chosen dialog's CSS and jQuery script
 * through Page.Response.Write around a RenderControl call on its form. Much of that script calls
 * AssetActions.aspx again over AJAX with other action values to fill lists and pages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// Page type for ~/AssetActions.aspx built on the AssetActions base. The dialog forms and their
    /// child controls are assigned in BuildControlTree and read later by RenderPage and the render
    /// delegates, so those assignments must have run before anything renders.
    /// </summary>
    public class assetactions_aspx : global::AssetActions
    {
        public assetactions_aspx()
        {
            // The page identifies itself as ~/AssetActions.aspx, which is also the path the
            // emitted scripts build from LS.General.PathPrefix() plus AssetActions.aspx when they
            // post their AJAX requests.
            AppRelativeVirtualPath = "~/AssetActions.aspx";
        }

        /// <summary>
        /// ASP.NET calls FrameworkInitialize early, before the Init stage. The base call runs first
        /// and BuildControlTree second, so every form and control below already sits in the page's
        /// control tree when later stages or RenderPage reach for it.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }

        /// <summary>
        /// Creates the forms once per request and adds each to the page's Controls collection.
        /// Adding a form only places it in the tree; whether it reaches the response is decided by
        /// RenderPage alone. Forms that get a render delegate produce their body from that
        /// delegate, so child controls added to them (fileup, txtdocname, btnOK, FileText,
        /// btnOKimg) appear only where the delegate calls RenderControl on them. frmAddComment and
        /// Form3 have no delegate and render their children in the order they were added.
        /// </summary>
        private void BuildControlTree()
        {
            // The response is encoded as UTF-8, which covers whatever characters the user data,
            // names and culture-specific strings written below contain.
            this.ResponseEncoding = "utf-8";
            // View state is off for the whole page, so no control here carries values from one
            // request to the next through a hidden field; each request rebuilds every control from
            // scratch in this method.
            this.EnableViewState = false;
            // Event validation is off, so ASP.NET does not compare posted values with those
            // registered while rendering. Most lists in these dialogs are plain HTML written by
            // hand or filled by client script rather than rendered by server list controls.
            this.EnableEventValidation = false;
            // Culture initialization runs here, ahead of any markup. RenderPage later reads
            // CultureInfo.CurrentCulture for the currency symbol it writes into the custom-field
            // editor script.
            this.InitializeCulture();

            //Add comment form
            frmAddComment = new HtmlForm();
            frmAddComment.ID = "frmAddComment";
            // The frmConfigPopup class is shared by nearly every dialog form below; the qrcodes
            // case adds a .frmConfigPopup label rule that reaches any form carrying this class.
            frmAddComment.Attributes.Add("class", "frmConfigPopup");
            // The textarea is literal markup, not a server control, so nothing on the server holds
            // its value. It posts under the name txtcomment, the same name RenderCommentForm uses
            // for the edit-comment dialog.
            frmAddComment.Controls.Add(new LiteralControl("\r\n      <label>Comment:&nbsp;</label>\r\n      <textarea name=\"txtcomment\" cols=\"60\" rows=\"6\" id=\"txtComment\" class=\"required\"></textarea>\r\n  "));
            Controls.Add(frmAddComment);

            //Add document form
            fileup = new FileUpload();
            // ApplyStyleSheetSkin applies the page's stylesheet theme skin to a control created in
            // code. It is called before the ID and attributes are set, so the values assigned
            // afterwards override whatever the skin sets.
            fileup.ApplyStyleSheetSkin(this.Page);
            fileup.ID = "fileup";
            fileup.Attributes.Add("style", "width:250px;");

            txtdocname = new TextBox();
            txtdocname.ApplyStyleSheetSkin(this.Page);
            txtdocname.ID = "txtdocname";
            txtdocname.CssClass = "filename";
            txtdocname.Attributes.Add("style", "width:250px;");

            // The Upload button belongs to adddocfrm, but RenderAddDocForm writes it inside a div
            // with visibility hidden, so it takes no visible part in the dialog.
            btnOK = new Button();
            btnOK.ApplyStyleSheetSkin(this.Page);
            btnOK.ID = "btnOK";
            btnOK.Text = "Upload";

            // adddocfrm holds the document upload controls. Its child list makes fileup,
            // txtdocname and btnOK part of the form, while RenderAddDocForm decides where each of
            // them appears in the markup.
            adddocfrm = new HtmlForm();
            adddocfrm.ID = "adddocfrm";
            adddocfrm.Method = "post";
            // multipart/form-data is the encoding under which a browser sends the contents of a
            // file input; under the default urlencoded encoding only the file name would be
            // posted.
            adddocfrm.Enctype = "multipart/form-data";
            adddocfrm.Attributes.Add("class", "frmConfigPopup");
            adddocfrm.Controls.Add(fileup);
            adddocfrm.Controls.Add(txtdocname);
            adddocfrm.Controls.Add(btnOK);
            // With a render delegate set, RenderAddDocForm supplies everything inside the form in
            // place of the automatic rendering of the three children added above.
            adddocfrm.SetRenderMethodDelegate(RenderAddDocForm);
            Controls.Add(adddocfrm);

            //Add to group form
            addtogroupfrm = new HtmlForm();
            // The group picker has no server children; RenderAddToGroupForm queries the groups and
            // writes the list each time this form renders.
            addtogroupfrm.ID = "addtogroupfrm";
            addtogroupfrm.Method = "post";
            addtogroupfrm.Enctype = "multipart/form-data";
            addtogroupfrm.Attributes.Add("class", "frmConfigPopup");
            addtogroupfrm.Attributes.Add("style", "max-width: 570px;");
            addtogroupfrm.SetRenderMethodDelegate(RenderAddToGroupForm);
            Controls.Add(addtogroupfrm);

            //Edit comment form
            Form1 = new HtmlForm();
            // Form1 serves the edit-comment dialog; its delegate writes the current comment into
            // the textarea. No Method is set here, so HtmlForm's default of post applies.
            Form1.ID = "Form1";
            Form1.Attributes.Add("class", "frmConfigPopup");
            Form1.SetRenderMethodDelegate(RenderCommentForm);
            Controls.Add(Form1);

            //QR codes form
            getqrcodes = new HtmlForm();
            // Settings form for a sheet of QR labels; RenderQrCodesForm writes its fields and
            // RenderPage surrounds it with the colour picker script and the miniature label
            // preview.
            getqrcodes.ID = "getqrcodes";
            getqrcodes.Method = "post";
            getqrcodes.Enctype = "multipart/form-data";
            getqrcodes.Attributes.Add("class", "frmConfigPopup");
            getqrcodes.Attributes.Add("style", "max-width: 280px;");
            getqrcodes.SetRenderMethodDelegate(RenderQrCodesForm);
            Controls.Add(getqrcodes);

            //Label documents form
            Form2 = new HtmlForm();
            // Form2 holds the label document list that the qrcodes dialog opens as a nested dialog
            // through action=labeldocs.
            Form2.ID = "Form2";
            Form2.Method = "post";
            Form2.Enctype = "multipart/form-data";
            Form2.Attributes.Add("class", "frmConfigPopup");
            Form2.Attributes.Add("style", "max-width: 280px;");
            Form2.SetRenderMethodDelegate(RenderLabelDocsForm);
            Controls.Add(Form2);

            //Single QR code form
            getqrcodessingle = new HtmlForm();
            // Settings form for a single QR code, with a size list in place of the sheet layout
            // options that getqrcodes offers.
            getqrcodessingle.ID = "getqrcodessingle";
            getqrcodessingle.Method = "post";
            getqrcodessingle.Enctype = "multipart/form-data";
            getqrcodessingle.Attributes.Add("class", "frmConfigPopup");
            getqrcodessingle.Attributes.Add("style", "max-width: 280px;");
            getqrcodessingle.SetRenderMethodDelegate(RenderQrCodeSingleForm);
            Controls.Add(getqrcodessingle);

            //Asset fields change form
            frmAssetfieldschange = new HtmlForm();
            // Custom-field editor form; RenderAssetFieldsChangeForm writes one template row and
            // the client script clones it for each extra field the user adds.
            frmAssetfieldschange.ID = "frmAssetfieldschange";
            frmAssetfieldschange.Method = "post";
            frmAssetfieldschange.Enctype = "multipart/form-data";
            frmAssetfieldschange.Attributes.Add("class", "frmConfigPopup");
            frmAssetfieldschange.Attributes.Add("style", "width: 420px;");
            frmAssetfieldschange.SetRenderMethodDelegate(RenderAssetFieldsChangeForm);
            Controls.Add(frmAssetfieldschange);

            //Select asset form
            addingassets = new HtmlInputHidden();
            // addingassets is the hidden input the selectasset script writes the chosen asset row
            // ids into, as a comma-separated list such as 12,40.
            addingassets.Attributes.Add("type", "hidden");
            addingassets.ID = "addingassets";
            addingassets.Name = "addingassets";

            // Form3 has no render delegate, so it renders its three children in order: whitespace,
            // the hidden addingassets input, whitespace. RenderPage writes it just before the
            // asset table in the selectasset case.
            Form3 = new HtmlForm();
            Form3.ID = "Form3";
            Form3.Controls.Add(new LiteralControl("\r\n        "));
            Form3.Controls.Add(addingassets);
            Form3.Controls.Add(new LiteralControl("\r\n    "));
            Controls.Add(Form3);

            //Select user form
            selectuserfrm = new HtmlForm();
            // User, OU and group picker; RenderSelectUserForm writes the lists empty and the
            // selectuser script fills them a page at a time.
            selectuserfrm.ID = "selectuserfrm";
            selectuserfrm.Method = "post";
            selectuserfrm.Enctype = "multipart/form-data";
            selectuserfrm.Attributes.Add("class", "frmConfigPopup");
            selectuserfrm.Attributes.Add("style", "max-width: 700px; position: relative;");
            selectuserfrm.SetRenderMethodDelegate(RenderSelectUserForm);
            Controls.Add(selectuserfrm);

            //Add relation form
            frmAddRelation = new HtmlForm();
            // Relation editor form; its delegate writes relation types, the two dates, the picker
            // links and three hidden fields for the chosen asset or user.
            frmAddRelation.ID = "frmAddRelation";
            frmAddRelation.Method = "post";
            frmAddRelation.Enctype = "multipart/form-data";
            frmAddRelation.Attributes.Add("class", "frmConfigPopup");
            frmAddRelation.Attributes.Add("style", "max-width: 350px; position: relative;");
            frmAddRelation.SetRenderMethodDelegate(RenderAddRelationForm);
            Controls.Add(frmAddRelation);

            //Image upload form
            FileText = new FileUpload();
            // FileText is the image file input. The accept attribute narrows the browser's file
            // chooser to the four listed extensions, the same list that RenderUploadImgForm shows
            // as text.
            FileText.ApplyStyleSheetSkin(this.Page);
            FileText.ID = "FileText";
            FileText.Attributes.Add("size", "35");
            FileText.Attributes.Add("accept", ".jpg, .gif, .bmp, .png");

            // Like btnOK, this Upload button is written inside a hidden div by its form's
            // delegate.
            btnOKimg = new Button();
            btnOKimg.ApplyStyleSheetSkin(this.Page);
            btnOKimg.ID = "btnOKimg";
            btnOKimg.Text = "Upload";
            btnOKimg.Attributes.Add("class", "btn");

            // Image upload form; its fixed 100px height holds the file row, the error text and the
            // loading block that RenderUploadImgForm writes.
            frmUploadImg = new HtmlForm();
            frmUploadImg.ID = "frmUploadImg";
            frmUploadImg.Method = "post";
            frmUploadImg.Name = "frmUploadImg";
            frmUploadImg.Attributes.Add("class", "frmConfigPopup");
            frmUploadImg.Enctype = "multipart/form-data";
            frmUploadImg.Attributes.Add("style", "height: 100px;");
            frmUploadImg.Controls.Add(FileText);
            frmUploadImg.Controls.Add(btnOKimg);
            frmUploadImg.SetRenderMethodDelegate(RenderUploadImgForm);
            Controls.Add(frmUploadImg);

            //Add to location form
            frmaddtolocation = new HtmlForm();
            // Location picker form; RenderAddToLocationForm lists candidate assets other than the
            // one named by the assetid request value.
            frmaddtolocation.ID = "frmaddtolocation";
            frmaddtolocation.Method = "post";
            frmaddtolocation.Name = "frmaddtolocation";
            frmaddtolocation.Attributes.Add("class", "frmConfigPopup");
            frmaddtolocation.Enctype = "multipart/form-data";
            frmaddtolocation.SetRenderMethodDelegate(RenderAddToLocationForm);
            Controls.Add(frmaddtolocation);

            //Mass edit info form
            masseditinfoform = new HtmlForm();
            // Help form for mass editing; its delegate writes static paragraphs, three screenshots
            // and a checkbox named seenit.
            masseditinfoform.ID = "masseditinfoform";
            masseditinfoform.Method = "post";
            masseditinfoform.Name = "frmaddtolocation";
            masseditinfoform.Attributes.Add("class", "frmConfigPopup");
            masseditinfoform.Enctype = "multipart/form-data";
            masseditinfoform.SetRenderMethodDelegate(RenderMassEditInfoForm);
            Controls.Add(masseditinfoform);

            // RenderPage replaces the page's own child rendering, so the forms added above appear
            // only when RenderPage calls RenderControl on one of them; everything else in the
            // response is written by RenderPage directly.
            this.SetRenderMethodDelegate(RenderPage);
        }

        /// <summary>
        /// Chooses one dialog by the action value and writes that dialog's CSS, script and form.
        /// action is read through Request, which looks in the query string, form, cookies and
        /// server variables, so it may arrive in the URL or the posted body. An action that matches
        /// no case, including a missing one, yields no output. Only one HtmlForm renders per
        /// request, which keeps within the ASP.NET rule that a page renders a single server-side
        /// form.
        /// </summary>
        private void RenderPage(HtmlTextWriter writer, Control container)
        {
            //Base processing
            LS.General.CheckWebsiteAccess();
            // CheckWebsiteAccess runs first, ahead of the postback check, so it applies to every
            // request that reaches rendering. darkMode is read once and picks colours, gradients
            // and images in the addDoc, imgupload and selectasset cases.
            bool darkMode = LS.User.Current().DarkMode;

            // When IsPostBack is true the method returns before reading action, so no dialog
            // markup is written for a postback.
            if (IsPostBack)
            {
                return;
            }

            //Get the action
            string action = Request["action"];

            //Check action
            switch (action)
            {
                // The switch matches action exactly and case-sensitively, so addDoc matches but
                // adddoc does not. addcomment renders frmAddComment directly: having no delegate,
                // its literal label and textarea are the whole body.
                case "addcomment":
                    frmAddComment.RenderControl(writer);
                    break;
                // The upload dialog gets a full body element whose colours follow darkMode:
                // background #1D2125 with white text when on, white with black text when off. The
                // inline style gives #txtdocname the matching input colours, #0D1117 or white,
                // with the same text colour.
                case "addDoc":
                    Page.Response.Write("<body style=\"background: " + (darkMode ? "#1D2125" : "#ffffff") + "; color: " + (darkMode ? "#ffffff" : "#000000") + ";\">");
                    Page.Response.Write("<style type=\"text/css\">");
                    Page.Response.Write("    #txtdocname {");
                    Page.Response.Write("        background: " + (darkMode ? "#0D1117" : "#ffffff") + ";");
                    Page.Response.Write("        color: " + (darkMode ? "#ffffff" : "#000000") + ";");
                    Page.Response.Write("    }");
                    Page.Response.Write("</style>");
                    // The form renders between the opening body and the loading block, so its
                    // fields and hidden Upload button come before the Uploading File message in
                    // the markup.
                    adddocfrm.RenderControl(writer);
                    // The loading block starts with visibility hidden, which keeps its space in
                    // the layout while showing nothing until its visibility is changed.
                    Page.Response.Write("<div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >");
                    Page.Response.Write("    <img class=\"loadingGif\" src=\"" + LS.General.PathPrefix() + "images/loading.gif\" />");
                    Page.Response.Write("    <br class=\"clear\"/>");
                    Page.Response.Write("    <span>Uploading File to the webserver ...</span>");
                    Page.Response.Write("</div>");
                    Page.Response.Write("</body>");
                    break;
                // The add-to-group dialog writes a style rule for error outlines, then a ready
                // handler that governs the dialog's confirm button, then the form itself.
                case "addtogroup":
                    Page.Response.Write("    <style type=\"text/css\">");
                    Page.Response.Write("        addtogroupfrm.verror {");
                    Page.Response.Write("            margin-left: 10px;");
                    Page.Response.Write("        }");
                    Page.Response.Write("        select.verror {");
                    Page.Response.Write("            box-shadow: 0 0 1px 1px red;");
                    Page.Response.Write("        }");
                    Page.Response.Write("    </style>");

                    Page.Response.Write("    <script type=\"text/javascript\">");
                    Page.Response.Write("        $(document).ready(function () {");
                    // On load, the first button in the enclosing dialog's button set, reached
                    // three parents up from the form, gets ui-state-disabled and the disabled
                    // property, so nothing can be confirmed before a group is chosen.
                    Page.Response.Write("            $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");");
                    Page.Response.Write("            $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);");

                    // An empty group list is hidden instead of showing a blank box; it reappears
                    // when a new group is added successfully.
                    Page.Response.Write("            if ($(\"#AddToGroupSelect option\").length == 0) {");
                    Page.Response.Write("                $(\"#AddToGroupSelect\").hide();");
                    Page.Response.Write("            }");

                    // The Add new group link's href, written by RenderAddToGroupForm, opens a
                    // nested append dialog. Its callback parses the JSON reply: on success the
                    // first added row gives the option value from element 2 and the title and text
                    // from element 0, the option is appended already selected, the list is shown
                    // and the confirm button is enabled.
                    Page.Response.Write("            $('#addAssetGroup').on('click', function (e) {");
                    Page.Response.Write("                e.preventDefault();");
                    Page.Response.Write("                StandardAppendDialog(this.href, \"Add Assetgroup\", function (data) {");
                    Page.Response.Write("                    var obj = jQuery.parseJSON(data);");
                    Page.Response.Write("                    if (!obj.Error) {");
                    Page.Response.Write("                        $('#AddToGroupSelect').append('<option selected=\"selected\" value=\"' + obj.AddedRows[0][2] + '\" title=\"' + obj.AddedRows[0][0] + '\">' + obj.AddedRows[0][0] + '</option>');");
                    // Scrolls the list so the new option lands at its top. With the option 300px
                    // down the page, the list at 100px and a current scrollTop of 20, the new
                    // scrollTop is 20 + (300 - 100) = 220.
                    Page.Response.Write("                        var optionTop = $('#AddToGroupSelect').find('[value=\"' + obj.AddedRows[0][2] + '\"]').offset().top;");
                    Page.Response.Write("                        var selectTop = $('#AddToGroupSelect').offset().top;");
                    Page.Response.Write("                        $('#AddToGroupSelect').scrollTop($('#AddToGroupSelect').scrollTop() + (optionTop - selectTop));");
                    Page.Response.Write("                        $(\"#AddToGroupSelect\").show();");
                    Page.Response.Write("                        $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");");
                    Page.Response.Write("                        $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);");
                    Page.Response.Write("                    } else {");
                    // On failure any earlier .verror message in the innermost append dialog,
                    // picked by window.numberOfAppendDialogs, is removed first so repeated
                    // failures show only one message; then the new one is appended with the text
                    // of obj.Emsg.
                    Page.Response.Write("                        $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parents(\".ui-dialog\").first().find(\".ui-dialog-buttonpane .verror\").remove();");
                    Page.Response.Write("                        $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parents(\".ui-dialog\").first().find(\".ui-dialog-buttonpane\").append(\"<div class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> \" + obj.Emsg + \"</span><br></div>\");");
                    Page.Response.Write("                        return false;");
                    Page.Response.Write("                    }");
                    Page.Response.Write("                });");
                    Page.Response.Write("            });");

                    // Delegated handlers are bound on document, which outlives each dialog, so the
                    // old handler is removed before the new one is added; without the off call
                    // each reopening of the dialog would stack one more handler. The same
                    // off-then-on pattern recurs throughout the scripts below.
                    Page.Response.Write("            $(document).off('click', '#AddToGroupSelect');");
                    Page.Response.Write("            $(document).on('click', '#AddToGroupSelect', function () {");
                    // The confirm button follows the selection: after a click on the list it is
                    // enabled when at least one option is selected and disabled when none is.
                    Page.Response.Write("                if($(\"#AddToGroupSelect :selected\").length > 0) {");
                    Page.Response.Write("                    $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");");
                    Page.Response.Write("                    $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);");
                    Page.Response.Write("                }");
                    Page.Response.Write("                else {");
                    Page.Response.Write("                    $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");");
                    Page.Response.Write("                    $('#addtogroupfrm').parent().parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);");
                    Page.Response.Write("                }");
                    Page.Response.Write("            });");
                    Page.Response.Write("        });");
                    Page.Response.Write("    </script>");

                    addtogroupfrm.RenderControl(writer);
                    break;
                // Form1's delegate fills the textarea with the comment value, HTML-encoded, so
                // angle brackets and ampersands in it appear as text.
                case "editcomment":
                    Form1.RenderControl(writer);
                    break;
                // Sheet QR dialog: loads the colour picker stylesheet and script, then wires the
                // settings form so every change recomputes which options are allowed and redraws
                // the miniature label preview.
                case "qrcodes":
                    Page.Response.Write("   <link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"" + LS.General.PathPrefix() + "css/colorpicker/colorpicker.css\" />");
                    Page.Response.Write("   <script type=\"text/javascript\" src=\"" + LS.General.PathPrefix() + "js/colorpickerv2.js\"></script>");

                    Page.Response.Write(" <script type=\"text/javascript\">");
                    Page.Response.Write("       $(document).ready(function () {");

                    // The first call passes no argument, so the document type is read from
                    // #ToAppend, which RenderQrCodesForm sets to 5x3; that value takes the default
                    // branch of the switch inside enableOptions.
                    Page.Response.Write("           enableOptions();");

                    // The picker starts black. onShow moves the picker element under
                    // #DialogLoader's parent and places it 65px below and 7px right of
                    // #colorSelect's position. onChange paints the swatch and the preview code in
                    // the chosen colour and stores the hex digits, without #, in the hidden color
                    // input that the form posts.
                    Page.Response.Write("           $('#colorSelect').ColorPicker({");
                    Page.Response.Write("               color: '#000000',");
                    Page.Response.Write("               onShow: function (colpkr) {");
                    Page.Response.Write("                   $(colpkr).show();");
                    Page.Response.Write("                   if (!$(colpkr).parent().hasClass('.ui-dialog')) $(colpkr).appendTo($('#DialogLoader').parent());");
                    Page.Response.Write("                   $(colpkr).css({ 'top': parseInt($('#colorSelect').position().top) + 65 + 'px', 'left': parseInt($('#colorSelect').position().left) + 7 + 'px'});");
                    Page.Response.Write("                   return false;");
                    Page.Response.Write("               },");
                    Page.Response.Write("               onHide: function (colpkr) {");
                    Page.Response.Write("                   $(colpkr).fadeOut(500);");
                    Page.Response.Write("                   return false;");
                    Page.Response.Write("               },");
                    Page.Response.Write("               onChange: function (hsb, hex) {");
                    Page.Response.Write("                   $('#colorSelect').css('backgroundColor', '#' + hex);");
                    Page.Response.Write("                   $('#colorSelect').css('color', '#' + hex);");
                    Page.Response.Write("                   $('#miniCode').css('backgroundColor', '#' + hex);");
                    Page.Response.Write("                   $('#color').val(hex);");
                    Page.Response.Write("               }");
                    Page.Response.Write("           });");

                    Page.Response.Write("           $(document).off('click', '#ToAppend');");
                    // Clicking the read-only document type box opens the label document list as a
                    // nested dialog, passing the current type, orientation and colour in its
                    // query. The callback receives the chosen type string, hands it to
                    // enableOptions and returns focus to the box.
                    Page.Response.Write("           $(document).on('click', '#ToAppend', function () {");
                    Page.Response.Write("               StandardAppendDialog('" + LS.General.PathPrefix() + "AssetActions.aspx?action=labeldocs&current=' + $('#ToAppend').val() + '&orientation=' + $('#orientation').val() + '&col=' + $('#color').val(), \"Select Document Type\", function (data) {");
                    Page.Response.Write("                   enableOptions(data);");
                    Page.Response.Write("                   $('#ToAppend').focus();");
                    Page.Response.Write("               });");
                    Page.Response.Write("           });");

                    // Orientation, text placement, URL and title position changes all rerun
                    // enableOptions, because each of them feeds both the option rules and the
                    // preview drawing.
                    Page.Response.Write("           $(document).off('change', '#orientation');");
                    Page.Response.Write("           $(document).on('change', '#orientation', function () {");
                    Page.Response.Write("               enableOptions();");
                    Page.Response.Write("           });");

                    Page.Response.Write("           $(document).off('click', '#textalign');");
                    Page.Response.Write("           $(document).on('click', '#textalign', function () {");
                    Page.Response.Write("               enableOptions();");
                    Page.Response.Write("           });");

                    Page.Response.Write("           $(document).off('change', '#url');");
                    Page.Response.Write("           $(document).on('change', '#url', function () {");
                    Page.Response.Write("               enableOptions();");
                    Page.Response.Write("           });");
                    
                    Page.Response.Write("           $(document).off('change', '#titleposition');");
                    Page.Response.Write("           $(document).on('change', '#titleposition', function () {");
                    Page.Response.Write("               enableOptions();");
                    Page.Response.Write("           });");

                    // Applies the option rules for a document type, then redraws the preview. dat,
                    // when given, is the type returned from the nested dialog and is used instead
                    // of reading #ToAppend. Orientation 1 is Landscape and 2 is Portrait, as
                    // listed by RenderQrCodesForm. Trace for 7x3 in Landscape with Text next to
                    // code checked: Show URL is disabled and unchecked, then Text next to code is
                    // disabled and unchecked because orientation is 1.
                    Page.Response.Write("           function enableOptions(dat) {");
                    Page.Response.Write("               var doc = dat === undefined ? $('#ToAppend').val() : dat;");
                    Page.Response.Write("               switch (doc) {");
                    Page.Response.Write("                   case '2x2':");
                    Page.Response.Write("                   case '4x3':");
                    Page.Response.Write("                   case '5x4':");
                    // For 2x2, 4x3 and 5x4, Portrait disables and unchecks Text next to code while
                    // Landscape re-enables it; Show URL is re-enabled for these types in both
                    // orientations.
                    Page.Response.Write("                       if ($('#orientation').val() == '2') disableCheckbox('textalign');");
                    Page.Response.Write("                       else enableCheckbox('textalign');");
                    Page.Response.Write("                       enableCheckbox('url');");
                    Page.Response.Write("                       break;");
                    Page.Response.Write("                   case '7x3':");
                    // 7x3 is the only type where the URL option depends on text placement: while
                    // Text next to code is checked, Show URL is disabled and unchecked. The URL
                    // test runs before the orientation test changes Text next to code.
                    Page.Response.Write("                       if ($('#textalign').prop('checked')) disableCheckbox('url');");
                    Page.Response.Write("                       else enableCheckbox('url');");
                    Page.Response.Write("                       if ($('#orientation').val() == '1') disableCheckbox('textalign');");
                    Page.Response.Write("                       else enableCheckbox('textalign');");
                    Page.Response.Write("                       break;");
                    Page.Response.Write("                   case '8x3':");
                    Page.Response.Write("                   case '8x2':");
                    // For 8x3 and 8x2, Text next to code is disabled and forced checked, because
                    // passing a second argument to disableCheckbox checks the box instead of
                    // clearing it.
                    Page.Response.Write("                       disableCheckbox('textalign', 1);");
                    Page.Response.Write("                       enableCheckbox('url');");
                    Page.Response.Write("                       break;");
                    Page.Response.Write("                   default:");
                    // Every other type, including the initial 5x3, disables Text next to code in
                    // Landscape and enables it in Portrait, leaving Show URL enabled.
                    Page.Response.Write("                       if ($('#orientation').val() == '1') disableCheckbox('textalign');");
                    Page.Response.Write("                       else enableCheckbox('textalign');");
                    Page.Response.Write("                       enableCheckbox('url');");
                    Page.Response.Write("                       break;");
                    Page.Response.Write("               }");

                    // Title position is tied to text placement: while Text next to code is
                    // checked, Title on top of code is disabled and forced checked; otherwise it
                    // is enabled and keeps its current state.
                    Page.Response.Write("               if ($('#textalign').prop('checked')) disableCheckbox('titleposition', 1);");
                    Page.Response.Write("               else enableCheckbox('titleposition');");

                    /*will show how labels will look like*/
                    Page.Response.Write("               $('#previewLabel').removeClass();");
                    // Picks the preview box shape. For 2x2, 4x3 and 5x4, Portrait gives lblNormal
                    // (35x50px) and Landscape lblSideways (50x35px); every other type swaps the
                    // two. Example: 5x3 in Landscape is outside the first group and orientation is
                    // 1, so the box is lblNormal. The comparison with 2 is loose, so the string
                    // '2' from the select matches it.
                    Page.Response.Write("               if (doc == '2x2' || doc == '4x3' || doc == '5x4') {");
                    Page.Response.Write("                   if($('#orientation').val() == 2) $('#previewLabel').addClass('lblNormal');");
                    Page.Response.Write("                   else $('#previewLabel').addClass('lblSideways');");
                    Page.Response.Write("               }");
                    Page.Response.Write("               else {");
                    Page.Response.Write("                   if($('#orientation').val() == 2) $('#previewLabel').addClass('lblSideways');");
                    Page.Response.Write("                   else $('#previewLabel').addClass('lblNormal');");
                    Page.Response.Write("               }");
                    
                    // The code image sits at the top of a normal box; in a sideways box it is on
                    // the left when Text next to code is checked and centred otherwise. The title
                    // and URL placement below read this class, so it has to be set first.
                    Page.Response.Write("               $('#miniCode').removeClass();");
                    Page.Response.Write("               if ($('#previewLabel').hasClass('lblNormal')) {");
                    Page.Response.Write("                   $('#miniCode').addClass('codeTop');");
                    Page.Response.Write("               }");
                    Page.Response.Write("               else {");
                    Page.Response.Write("                   if ($('#textalign').prop('checked')) $('#miniCode').addClass('codeLeft');");
                    Page.Response.Write("                   else $('#miniCode').addClass('codeCenter');");
                    Page.Response.Write("               }");

                    // Title placement: in a normal box it follows the title position checkbox, top
                    // or bottom; in a sideways box it goes above or below a centred code, or to
                    // the right of a left-aligned one.
                    Page.Response.Write("               $('#miniTitle').removeClass();");
                    Page.Response.Write("               if ($('#previewLabel').hasClass('lblNormal')) {");
                    Page.Response.Write("                   if ($('#titleposition').prop('checked')) $('#miniTitle').addClass('miniTitleTop');");
                    Page.Response.Write("                   else $('#miniTitle').addClass('miniTitleBottom');");

                    Page.Response.Write("               }");
                    Page.Response.Write("               else {");
                    Page.Response.Write("                   if($('#miniCode').hasClass('codeCenter')) {");
                    Page.Response.Write("                       if($('#titleposition').prop('checked')) $('#miniTitle').addClass('miniTitleSideTop');");
                    Page.Response.Write("                       else $('#miniTitle').addClass('miniTitleSideBottom');");
                    Page.Response.Write("                   }");
                    Page.Response.Write("                   else $('#miniTitle').addClass('miniTitleRight');");
                    Page.Response.Write("               }");

                    // The URL line follows the same placement rules as the title and is hidden
                    // with the hide class whenever Show URL is unchecked.
                    Page.Response.Write("               $('#miniURL').removeClass();");
                    Page.Response.Write("               if ($('#url').prop('checked')) {");
                    Page.Response.Write("                   if ($('#previewLabel').hasClass('lblNormal')) {");
                    Page.Response.Write("                       if ($('#titleposition').prop('checked')) $('#miniURL').addClass('miniURLTop');");
                    Page.Response.Write("                       else $('#miniURL').addClass('miniURLBottom');");

                    Page.Response.Write("                   }");
                    Page.Response.Write("                   else {");
                    Page.Response.Write("                       if ($('#miniCode').hasClass('codeCenter')) {");
                    Page.Response.Write("                           if ($('#titleposition').prop('checked')) $('#miniURL').addClass('miniURLSideTop');");
                    Page.Response.Write("                           else $('#miniURL').addClass('miniURLSideBottom');");
                    Page.Response.Write("                       }");
                    Page.Response.Write("                       else $('#miniURL').addClass('miniURLRight');");
                    Page.Response.Write("                   }");
                    Page.Response.Write("               }");
                    Page.Response.Write("               else {");
                    Page.Response.Write("                   $('#miniURL').addClass('hide');");
                    Page.Response.Write("               }");
                    Page.Response.Write("           }");

                    /*disables a checkbox, extra = should it be checked?*/
                    Page.Response.Write("           function disableCheckbox(control, extra) {");
                    // Greys the label for a checkbox, found as the children of the previous
                    // sibling of the checkbox's parent cell in the table written by
                    // RenderQrCodesForm, then disables the box. Without extra the box is
                    // unchecked; with any extra value it is checked.
                    Page.Response.Write("               $('#' + control).parent().prev().children().addClass('grey');");
                    Page.Response.Write("               $('#' + control).attr('disabled', true);");
                    Page.Response.Write("               if (extra === undefined) $('#' + control).attr('checked', false);");
                    Page.Response.Write("               else $('#' + control).attr('checked', true);");
                    Page.Response.Write("           }");

                    /* (re-)enable checkbox*/
                    Page.Response.Write("           function enableCheckbox(control) {");
                    // Reverses the grey label and the disabled state but leaves the checked state
                    // as it is, so a box forced checked by disableCheckbox stays checked when it
                    // is enabled again.
                    Page.Response.Write("               $('#' + control).parent().prev().children().removeClass('grey');");
                    Page.Response.Write("               $('#' + control).removeAttr('disabled');");
                    Page.Response.Write("           }");

                    Page.Response.Write("       });");
                    Page.Response.Write("   </script>");
                    // Styles for the dialog and the preview. The preview classes are pixel offsets
                    // inside the 35x50 or 50x35 box; enableOptions switches classes instead of
                    // setting positions directly, so a layout change means editing these rules.
                    Page.Response.Write("   <style type=\"text/css\">");
                    Page.Response.Write("       .frmConfigPopup label {");
                    Page.Response.Write("           width: 110px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       #ToAppend:hover {");
                    Page.Response.Write("           background-color: lightblue;");
                    Page.Response.Write("           cursor: pointer;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .grey {");
                    Page.Response.Write("           color: grey;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .hide {");
                    Page.Response.Write("           display: none;");
                    Page.Response.Write("       }");
                    
                    Page.Response.Write("       .lblSideways {");
                    Page.Response.Write("           width: 50px;");
                    Page.Response.Write("           height: 35px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .lblNormal {");
                    Page.Response.Write("           width: 35px;");
                    Page.Response.Write("           height: 50px;");
                    Page.Response.Write("       }");
                    
                    Page.Response.Write("       .codeCenter {");
                    Page.Response.Write("           left: 16px;");
                    Page.Response.Write("           top: 8px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .codeLeft {");
                    Page.Response.Write("           left: 4px;");
                    Page.Response.Write("           top: 8px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .codeTop {");
                    Page.Response.Write("           left: 8px;");
                    Page.Response.Write("           top: 8px;");
                    Page.Response.Write("       }");
                    
                    Page.Response.Write("       .miniTitleRight {");
                    Page.Response.Write("           left: 33px;");
                    Page.Response.Write("           top: 12px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniTitleTop {");
                    Page.Response.Write("           left: 13px;");
                    Page.Response.Write("           top: 3px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniTitleSideTop {");
                    Page.Response.Write("           left: 22px;");
                    Page.Response.Write("           top: 3px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniTitleBottom {");
                    Page.Response.Write("           left: 14px;");
                    Page.Response.Write("           top: 29px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniTitleSideBottom {");
                    Page.Response.Write("           left: 22px;");
                    Page.Response.Write("           top: 29px;");
                    Page.Response.Write("       }");
                    
                    Page.Response.Write("       .miniURLRight {");
                    Page.Response.Write("           left: 31px;");
                    Page.Response.Write("           top: 16px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniURLTop {");
                    Page.Response.Write("           left: 12px;");
                    Page.Response.Write("           top: 31px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniURLSideTop {");
                    Page.Response.Write("           left: 20px;");
                    Page.Response.Write("           top: 30px;");

                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniURLBottom {");
                    Page.Response.Write("           left: 12px;");
                    Page.Response.Write("           top: 32px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       .miniURLSideBottom {");
                    Page.Response.Write("           left: 20px;");
                    Page.Response.Write("           top: 32px;");
                    Page.Response.Write("       }");
                    
                    Page.Response.Write("       .colorpicker {");
                    Page.Response.Write("           z-index: 10000;");
                    Page.Response.Write("           position: absolute;");
                    Page.Response.Write("           left: 100px;");
                    Page.Response.Write("           top: 100px;");
                    Page.Response.Write("       }");
                    Page.Response.Write("       #colorSelect:hover {");
                    Page.Response.Write("           cursor: pointer;");
                    Page.Response.Write("       }");
                    Page.Response.Write("   </style>");

                    // The settings form renders before the preview box, which is then absolutely
                    // positioned 50px from the bottom and 180px from the left of the dialog
                    // content.
                    getqrcodes.RenderControl(writer);

                    // The initial classes lblSideways, codeLeft, miniTitleRight and miniURLRight
                    // are replaced by enableOptions on the first ready call. The code image is
                    // 20x20 and its background colour is what the colour picker changes.
                    Page.Response.Write("<div id=\"previewLabel\" class=\"lblSideways\" style=\"border: solid 1px grey; position: absolute; bottom: 50px; left: 180px;\">");
                    Page.Response.Write("    <img id=\"miniCode\" src=\"" + LS.General.PathPrefix() + "images/miletraQR.png\" width=\"20\" height=\"20\" class=\"codeLeft\" style=\"position: absolute; background-color: #000000;\"/>");
                    Page.Response.Write("    <span id=\"miniTitle\" class=\"miniTitleRight\" style=\"border-top:solid 1px black; width: 7px; position: absolute;\"></span>");
                    Page.Response.Write("    <span id=\"miniURL\" class=\"miniURLRight\" style=\"border-bottom:solid 1px blue; width: 12px; position: absolute;\"></span>");
                    Page.Response.Write("</div>");
                    break;
                // Nested list of label documents. When orientation is 1 the example image is
                // rotated by -90 degrees, so the sheet picture turns with a Landscape page.
                case "labeldocs":
                    Page.Response.Write("  <style type=\"text/css\">");
                    if (Request["orientation"] == "1")
                    {
                        Page.Response.Write("      #exampleIMG {");
                        Page.Response.Write("        transform: rotate(-90deg);");
                        Page.Response.Write("      }");
                    }
                    Page.Response.Write("      </style>");
                    Page.Response.Write("  <script type=\"text/javascript\">");
                    Page.Response.Write("      $(document).ready(function () {");
                    // Selects the option whose value equals the current request value and loads
                    // images/labeldocs/ plus that value plus .png as the example; current is the
                    // type the qrcodes dialog passed in its query.
                    Page.Response.Write("          $('#LabelDocSelect').find('option[value=\"" + HttpUtility.HtmlEncode(Request["current"]) + "\"]').attr('selected', 'selected');");
                    Page.Response.Write("          $('#exampleIMG').attr('src', '" + LS.General.PathPrefix() + "' + 'images\\/labeldocs\\/' + $('#LabelDocSelect').find('option[value=\"" + HttpUtility.HtmlEncode(Request["current"]) + "\"]').val() + '.png');");
                    // The assets-per-sheet figure is computed on the server as the digit at
                    // position 0 times the digit at position 2 of current, so 5x3 gives 15 and 8x2
                    // gives 16. Each dimension must be a single digit in those places: a value
                    // shorter than three characters makes Substring throw, a non-digit makes
                    // Convert.ToInt32 throw, and a missing value makes ToString throw on null.
                    Page.Response.Write("          $('#assetsPerSheet').html(" + (Convert.ToInt32(Request["current"].ToString().Substring(0, 1)) * Convert.ToInt32(Request["current"].ToString().Substring(2, 1))) + ");");
                    Page.Response.Write("          $('#LabelDocSelect').focus();");
                    // When the selection changes the same product is recomputed in the browser
                    // from the selected value; the two substr results are strings, and the *
                    // operator converts them to numbers, so 4x3 gives 12.
                    Page.Response.Write("          $(document).on('change', '#LabelDocSelect', function () {");
                    Page.Response.Write("              $('#exampleIMG').attr('src', '" + LS.General.PathPrefix() + "' + 'images\\/labeldocs\\/' + $('#LabelDocSelect').find(\":selected\").val() + '.png');");
                    Page.Response.Write("              $('#assetsPerSheet').html($('#LabelDocSelect').find(\":selected\").val().substr(0, 1) * $('#LabelDocSelect').find(\":selected\").val().substr(2, 1));");
                    Page.Response.Write("          });");
                    Page.Response.Write("      });");
                    Page.Response.Write("  </script>");

                    // Form2's delegate writes one option per tsysLabelDocs row; the example image
                    // and the count paragraph are written after it.
                    Form2.RenderControl(writer);

                    Page.Response.Write("<img id=\"exampleIMG\" alt=\"exampleIMG\" style=\"margin-left: 30px; margin-top: 15px;\"/>");
                    Page.Response.Write("<p id=\"assetsPerSheet\" style=\"font-size: 24px; position: absolute; top: 110px; left: 335px;\"></p>");
                    break;
                // Single QR code dialog: the same colour picker wiring as qrcodes with a higher
                // picker z-index, and none of the option rules or preview drawing.
                case "qrcodesingle":
                    Page.Response.Write("<style type=\"text/css\">");
                    Page.Response.Write("    .colorpicker {");
                    Page.Response.Write("        z-index: 10005;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    #colorSelect:hover {");
                    Page.Response.Write("        cursor: pointer;");
                    Page.Response.Write("    }");
                    Page.Response.Write("</style>");

                    Page.Response.Write("<link rel=\"stylesheet\" media=\"screen\" type=\"text/css\" href=\"" + LS.General.PathPrefix() + "css/colorpicker/colorpicker.css\" />");
                    Page.Response.Write("<script type=\"text/javascript\" src=\"" + LS.General.PathPrefix() + "js/colorpickerv2.js\"></script>");

                    Page.Response.Write("<script type=\"text/javascript\">");
                    Page.Response.Write("    $(document).ready(function () {");
                    Page.Response.Write("        $('#colorSelect').ColorPicker({");
                    Page.Response.Write("            color: '#000000',");
                    Page.Response.Write("            onShow: function (colpkr) {");
                    Page.Response.Write("                $(colpkr).show();");
                    Page.Response.Write("                if (!$(colpkr).parent().hasClass('.ui-dialog')) $(colpkr).appendTo($('#DialogLoader').parent());");
                    Page.Response.Write("                $(colpkr).css({ 'top': parseInt($('#colorSelect').position().top) + 65 + 'px', 'left': parseInt($('#colorSelect').position().left) + 7 + 'px'});");
                    Page.Response.Write("                return false;");
                    Page.Response.Write("            },");
                    Page.Response.Write("            onHide: function (colpkr) {");
                    Page.Response.Write("                $(colpkr).fadeOut(500);");
                    Page.Response.Write("                return false;");
                    Page.Response.Write("            },");
                    Page.Response.Write("            onChange: function (hsb, hex, rgb) {");
                    Page.Response.Write("                $('#colorSelect').css('backgroundColor', '#' + hex);");
                    Page.Response.Write("                $('#colorSelect').css('color', '#' + hex);");
                    Page.Response.Write("                $('#miniCode').css('backgroundColor', '#' + hex);");
                    Page.Response.Write("                $('#color').val(hex);");
                    Page.Response.Write("            }");
                    Page.Response.Write("        });");
                    Page.Response.Write("    });");
                    Page.Response.Write("</script>");

                    getqrcodessingle.RenderControl(writer);
                    break;
                // Custom-field editor: the confirm button is replaced by a copy that checks the
                // changes on the server first, and one template row is cloned for each extra
                // field.
                case "assetfieldschange":
                    Page.Response.Write("    <style type=\"text/css\">");
                    // The remove link is hidden only inside the template row #customfieldtr;
                    // cloned rows are plain tr elements without that id, so their remove link
                    // shows. The first row can therefore never be removed.
                    Page.Response.Write("        #customfieldtr .removeCustomField ");
                    Page.Response.Write("        {");
                    Page.Response.Write("            display: none;");
                    Page.Response.Write("        }");
                    Page.Response.Write("        .customfieldtd .ss-main {");
                    Page.Response.Write("            height: auto;");
                    Page.Response.Write("        }");
                    Page.Response.Write("        #DialogLoader");
                    Page.Response.Write("        {");
                    Page.Response.Write("            overflow-x: hidden;");
                    Page.Response.Write("        }");
                    Page.Response.Write("    </style>");

                    Page.Response.Write("    <script type=\"text/javascript\">");
                    Page.Response.Write("        $(document).ready(function () {");

                    // The original confirm button is hidden and a clone with id newdialogconfbtn
                    // is put first in the button set. The clone runs the server check; only when
                    // that check passes, or the user agrees to continue, is a click triggered on
                    // the hidden original, so the dialog's own confirm handling runs afterwards.
                    Page.Response.Write("            var confbtn = $('#DialogLoader').next().find('.ui-dialog-buttonset button:first-child');");
                    Page.Response.Write("            var newbtn = confbtn.clone();");
                    Page.Response.Write("            newbtn.attr('id', 'newdialogconfbtn');");
                    Page.Response.Write("            confbtn.css('display', 'none');");
                    Page.Response.Write("            $('#DialogLoader').next().find('.ui-dialog-buttonset').prepend(newbtn);");

                    Page.Response.Write("            $(document).off('click', '#newdialogconfbtn');");
                    Page.Response.Write("            $(document).on('click', '#newdialogconfbtn', function(e) {");
                    Page.Response.Write("                e.preventDefault();");
                    // The posted data is every field of the dialog form plus assets, taken from
                    // #hiddendata. That value must be URI-encoded JSON: it is decoded, parsed and
                    // turned back into a JSON string, so malformed content throws here and nothing
                    // is posted.
                    Page.Response.Write("                var formdata = $('#DialogLoader form').serializeArray();");
                    Page.Response.Write("                formdata.push({ name: \"assets\", value: JSON.stringify(JSON.parse(decodeURIComponent($('#hiddendata').val()))) });");
                    Page.Response.Write("                $.post('" + LS.General.PathPrefix() + "AssetActions.aspx?action=testfieldschange', formdata, function(data) {");
                    Page.Response.Write("                    var dat = JSON.parse(data);");
                    // The reply is JSON with Error and Emsg. An error whose message contains
                    // Continue anyway? becomes a yes/no prompt, and yes disables every dialog
                    // button and clicks the original confirm. Any other error is shown as an alert
                    // and stops there. No error clicks the original confirm directly; an HTTP
                    // failure shows the response text.
                    Page.Response.Write("                    if(dat.Error) {");
                    Page.Response.Write("                        if(dat.Emsg.indexOf('Continue anyway?') > -1) {");
                    Page.Response.Write("                            CustomConfirmdialog(dat.Emsg, function (cont) {");
                    Page.Response.Write("                                if (cont) {");
                    Page.Response.Write("                                    $('#DialogLoader').next().find('.ui-dialog-buttonset button').prop('disabled', true);");
                    Page.Response.Write("                                    confbtn.trigger('click');");
                    Page.Response.Write("                                }");
                    Page.Response.Write("                                else return false;");
                    Page.Response.Write("                            });");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                        else CustomAlert(dat.Emsg, \"Error\", \"error\");");
                    Page.Response.Write("                    }");
                    Page.Response.Write("                    else confbtn.trigger('click');");
                    Page.Response.Write("                }).fail(function (xhr, status, error) {");
                    Page.Response.Write("                    CustomAlert(xhr.responseText, \"error\", \"error\");");
                    Page.Response.Write("                });");
                    Page.Response.Write("            });");

                    // nrfields counts the field rows on screen, starting at 1 for the template
                    // row; addField increments it and the remove handler decrements it.
                    Page.Response.Write("            var nrfields = 1;");
                    
                    // Only the template row exists at this point, so this binds selectField to it
                    // alone; rows added later bind their own select inside addField.
                    Page.Response.Write("            $('.fieldSelect').unbind('change');");
                    Page.Response.Write("            $('.fieldSelect').bind('change', selectField);");
                    
                    Page.Response.Write("            var customFieldTeller = 0;");
                    Page.Response.Write("            var fieldValues = {};");
                    // Builds a client lookup from custom field name to its comma-separated values,
                    // one statement per row of CustomFieldValues, both sides HTML-encoded. Editor
                    // types 4, 5 and 12 read it with the selected option's value, which is the
                    // same Customname.
                    foreach (DataRow row in CustomFieldValues.Rows)
                    {
                        Page.Response.Write("     fieldValues['" + HttpUtility.HtmlEncode(row["Customname"]) + "'] = '" + HttpUtility.HtmlEncode(row["Values"]) + "' ;");
                    }

                    Page.Response.Write("            $('#addCustomField').click(function (e) {");
                    Page.Response.Write("                e.preventDefault();");
                    // Adding stops when the row count reaches the number of custom fields. The
                    // count is written as a quoted string and the < comparison converts it to a
                    // number: with 3 fields, clicks add rows until nrfields is 3 and then do
                    // nothing.
                    Page.Response.Write("                if(nrfields < '" + HttpUtility.HtmlEncode(CustomFieldValues.Rows.Count) + "') {");
                    Page.Response.Write("                    addField();");
                    Page.Response.Write("                }");

                    Page.Response.Write("            });");

                    // Removes the clicked link's row, two parents up (cell, then row), and moves
                    // the dialog 14px down. The top is a string such as 100 after stripping px;
                    // subtracting (0-14) forces numeric arithmetic and gives 114, where adding 14
                    // would concatenate to 10014.
                    Page.Response.Write("            $(document).on('click', '.removeCustomField', function (e) {");
                    Page.Response.Write("                e.preventDefault();");
                    Page.Response.Write("                $(this).parent().parent().remove();");
                    Page.Response.Write("                var dialogtop = $('#DialogLoader').parent().css('top').replace('px', '');");
                    Page.Response.Write("                $('#DialogLoader').parent().css('top', dialogtop - (0-14) + 'px');");
                    Page.Response.Write("                nrfields--;");
                    Page.Response.Write("            });");
                    
                    // Appends a copy of the template row's cells, clears the copied editor, resets
                    // the copied select to -1 and binds its change handler. The dialog then moves
                    // 14px up so it grows upward, but only while its top exceeds 45px: top 100
                    // becomes 86, top 40 stays.
                    Page.Response.Write("            function addField() {");
                    Page.Response.Write("                $('#customFieldsTable').append('<tr>' + $('#customfieldtr').html() + '</tr>');");
                    Page.Response.Write("                $('#customFieldsTable tr:last-child .fieldFillIn').html('');");
                    Page.Response.Write("                $('#customFieldsTable tr:last-child .fieldSelect').val('-1');");
                    Page.Response.Write("                $('#customFieldsTable tr:last-child .fieldSelect').bind('change', selectField);");
                    Page.Response.Write("                nrfields++;");
                    Page.Response.Write("                var dialogtop = $('#DialogLoader').parent().css('top').replace('px', '');");
                    Page.Response.Write("                if(dialogtop > 45) {");
                    Page.Response.Write("                    $('#DialogLoader').parent().css('top', dialogtop - 14 + 'px');");
                    Page.Response.Write("                }");
                    Page.Response.Write("            }");
                    
                    // Builds the value editor for the field chosen in a row. The row's own editor
                    // is cleared first, so the duplicate check, which looks for an element with id
                    // xx plus the field name, only finds the field in other rows; choosing a field
                    // already in use resets this row to -1 and shows an alert.
                    Page.Response.Write("            function selectField() {");
                    Page.Response.Write("                $(this).parent().find('.fieldFillIn').html('');");
                    Page.Response.Write("                if ($(this).val() != '-1') {");
                    Page.Response.Write("                    if($('#customFieldsTable').find('#xx' + $(this).val()).length != 0) {");
                    Page.Response.Write("                        $(this).val('-1');");
                    Page.Response.Write("                        $(this).parent().find('.fieldFillIn').html('');");
                    Page.Response.Write("                        CustomAlert('This asset field is already used!', '', 'error');");
                    Page.Response.Write("                    }");
                    Page.Response.Write("                    else if ($(this).parent().find('.fieldFillIn').html() == '' || $(this).find(\":selected\").data('type') != $(this).parent().find('.fieldFillIn input').data('type')) {");

                    Page.Response.Write("                        customFieldTeller++;");
                    Page.Response.Write("                        $(this).parent().find('.fieldFillIn').html('');");
                    Page.Response.Write("                        var typeHtml = '';");
                    // The editor follows the option's data-type, which jQuery's data() turns into
                    // a number for numeric attributes, so the numeric cases match under the
                    // switch's strict comparison. Every editor is named and identified as xx plus
                    // the field name, which is both the name it posts under and the id the
                    // duplicate check looks for.
                    Page.Response.Write("                        switch ($(this).find(\":selected\").data('type')) {");
                    Page.Response.Write("                        case 0:");
                    // Type 0 is a text box carrying the maxlength255 class and type 1 a textarea
                    // with maxlength 255; type 2 is a date box followed by a hidden Invalid Date
                    // label, and type 3 a checkbox.
                    Page.Response.Write("                            typeHtml = '<input class=\"maxlength255\" data-type=\"' + $(this).find(\":selected\").data('type') + '\" name=\"xx' + $(this).val() + '\" type=\"text\" id=\"xx' + $(this).val() + '\" style=\"width:178px;\"/>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 1:");
                    Page.Response.Write("                            typeHtml = '<textarea data-type=\"' + $(this).find(\":selected\").data('type') + '\" name=\"xx' + $(this).val() + '\" multiple=\"true\" maxlength=\"255\" rows=\"5\" type=\"text\" id=\"xx' + $(this).val() + '\" style=\"width:174px;\" placeholder=\"Max 255 characters\"></textarea>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 2:");
                    Page.Response.Write("                            typeHtml = '<input class=\"customdate\" type=\"text\" name=\"xx' + $(this).val() + '\" id=\"xx' + $(this).val() + '\" style=\"width:80px;\"/>' +");
                    Page.Response.Write("                                '<label style=\"width: 85px;\" class=\"hide rred\">Invalid Date.</label>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 3:");
                    Page.Response.Write("                            typeHtml = '<input type=\"checkbox\" style=\"margin-left: 1px;\" name=\"xx' + $(this).val() + '\" id=\"xx' + $(this).val() + '\"/>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 4:");
                    Page.Response.Write("                            typeHtml = '<select id=\"xx' + $(this).val() + '\" name=\"xx' + $(this).val() + '\" style=\"width:180px;\"><option value=\"-1\">None selected...</option>';");
                    // Types 4, 5 and 12 split the field's stored values on commas, so a stored
                    // a,b,c yields three choices. Type 4 also starts with a None selected option
                    // whose value is -1.
                    Page.Response.Write("                            var values = fieldValues[$(this).val()].split(',');");
                    Page.Response.Write("                            for (var i = 0; i < values.length; i++) {");
                    Page.Response.Write("                                typeHtml += '<option value=\"' + values[i] + '\">' + values[i] + '</option>';");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            typeHtml += '</select>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 5:");
                    Page.Response.Write("                            typeHtml = '<div style=\"width: 180px; position: relative;\">';");
                    Page.Response.Write("                            var values = fieldValues[$(this).val()].split(',');");
                    Page.Response.Write("                            for (var i = 0; i < values.length; i++) {");
                    // Radio ids append r and the index, so for field f the buttons are xxfr0,
                    // xxfr1 and so on and each label's for attribute points at its own button,
                    // while all of them share the name xxf, so only one value posts.
                    Page.Response.Write("                                typeHtml += '<label style=\"width: 180px;\" for=\"xx' + ($(this).val() + 'r' + i) + '\"><input type=\"radio\" style=\"margin-left: 1px; float: left;\" name=\"xx' + $(this).val() + '\" value=\"' + values[i] + '\" id=\"xx' + ($(this).val() + 'r' + i) + '\"/>' + values[i] + '</label>';");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            typeHtml += '</div>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 7:");
                    // Type 7 is a number box followed by the current culture's currency symbol,
                    // encoded before it is placed in the script; type 8 is the same box without
                    // the symbol and type 9 a time input.
                    Page.Response.Write("                            typeHtml = '<input class=\"number\" name=\"xx' + $(this).val() + '\" type=\"text\" id=\"xx' + $(this).val() + '\" style=\"width:80px;\"/>" + HttpUtility.HtmlEncode(HttpContext.Current.Server.HtmlEncode(CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol)) + "';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 8:");
                    Page.Response.Write("                            typeHtml = '<input class=\"number\" name=\"xx' + $(this).val() + '\" type=\"text\" id=\"xx' + $(this).val() + '\" style=\"width:80px;\"/>';");
                    Page.Response.Write("                                break;");
                    Page.Response.Write("                        case 9:");
                    Page.Response.Write("                            typeHtml = '<input type=\"time\" name=\"xx' + $(this).val() + '\" type=\"text\" id=\"xx' + $(this).val() + '\" style=\"width:80px;\"/>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        case 'state':");
                    Page.Response.Write("                            typeHtml = '<select id=\"xx' + $(this).val() + '\" name=\"xx' + $(this).val() + '\" style=\"width:180px;\">';");
                    // For the state type, options come from a server query of tblState rows with
                    // no CloudId, sorted by Statename; each row becomes one statement appending
                    // its encoded option to typeHtml.
                    foreach (DataRow row in LS.DB.ExecuteDataset("SELECT State, Statename FROM tblState WITH (NOLOCK) WHERE CloudId IS NULL ORDER BY Statename ASC").Rows)
                    {
                        Page.Response.Write("typeHtml += '<option value=\"" + HttpUtility.HtmlEncode(row["State"]) + "\">" + HttpUtility.HtmlEncode(row["Statename"]) + "</option>';");
                    }
                    Page.Response.Write("                            typeHtml += '</select>';");
                    Page.Response.Write("                            break;");
                    // HtmlEncode(12) writes the literal 12, so this case and the strict check
                    // below both match data-type 12, the multi-select built from the stored
                    // values.
                    Page.Response.Write("                        case " + HttpUtility.HtmlEncode(12) + ":");
                    Page.Response.Write("                            typeHtml = '<select id=\"xx' + $(this).val() + '\" name=\"xx' + $(this).val() + '\" style=\"width:180px;\" multiple>';");
                    Page.Response.Write("                            var values = fieldValues[$(this).val()].split(',');");
                    Page.Response.Write("                            for (var i = 0; i < values.length; i++) {");
                    Page.Response.Write("                                typeHtml += '<option value=\"' + values[i] + '\">' + values[i] + '</option>';");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            typeHtml += '</select>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        default:");
                    // Any type not listed above gets a plain text box styled with the customLink
                    // class and the info text colour.
                    Page.Response.Write("                            typeHtml = '<input class=\"customLink\" type=\"text\" style=\"color:var(--text-info); width:178px;\" name=\"xx' + $(this).val() + '\"id=\"xx' + $(this).val() + '\" style=\"width:175px;\"/>';");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                        $(this).parent().find('.fieldFillIn').append(typeHtml);");
                    // After insertion, a type 12 select is turned into LSSlimSelect with a 180px
                    // width, and a type 2 box gets a jQuery UI datepicker in the current user's
                    // date format and first day of week. Both need the element in the page, so
                    // they run after the append.
                    Page.Response.Write("                        if ($(this).find(\":selected\").data('type') === " + HttpUtility.HtmlEncode(12) + ") {");
                    Page.Response.Write("                            $('#xx' + $(this).val()).LSSlimSelect(false, 'width: 180px;');");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                        if ($(this).find(\":selected\").data('type') == 2) $('#xx' + $(this).val()).datepicker({ dateFormat: '" + LS.User.Current().JDateFormat + "', firstDay: '" + LS.User.Current().Firstdayofweek + "' });");

                    Page.Response.Write("                    }");
                    Page.Response.Write("                }");

                    Page.Response.Write("            };");

                    Page.Response.Write("        });");
                    Page.Response.Write("    </script>");

                    // The form is written after the script, followed by the add-field button whose
                    // click handler the script has already bound by id.
                    frmAssetfieldschange.RenderControl(writer);

                    Page.Response.Write("<div style=\"margin-top: 10px; margin-bottom: 5px;\">");
                    Page.Response.Write("    <a style=\"margin-left: 3px; margin-top: -4px;\" href=\"#\" id=\"addCustomField\" class=\"btn\" title=\"add field\"><img src=\"" + LS.General.PathPrefix() + "images/plus.png\" alt=\"add field\"/></a>");
                    Page.Response.Write("</div>");
                    break;
                // Asset selector with server-side paging, filtering and sorting. It writes CSS
                // with dark-mode variants, a script that loads table pages over AJAX and keeps a
                // fixed copy of the header in step, two loading overlays, Form3 with the hidden
                // selection field, and the table skeleton whose body the script fills.
                case "selectasset":
                    Page.Response.Write("<style type=\"text/css\">");
                    Page.Response.Write("    #dialogbef {");
                    Page.Response.Write("        overflow: hidden;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    #assetsnotingroupfixedhead th");
                    Page.Response.Write("    {");
                    Page.Response.Write("        overflow: hidden;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    #assetsnotingroupfixedhead {");
                    Page.Response.Write("        cursor: pointer;");
                    Page.Response.Write("        margin-left: 1em;");
                    Page.Response.Write("        text-align: left;");
                    // Dark mode styles the fixed header with gradient and border CSS variables;
                    // light mode uses the header image under LS.General.PathPrefix() with lighter
                    // borders. The title bar and #dialogbef below follow the same split.
                    if (darkMode)
                    {
                        Page.Response.Write("        background: linear-gradient(to bottom, var(--global-dark-20) 0%,var(--global-dark-0) 100%);");
                        Page.Response.Write("        border-bottom: solid 1px var(--global-neutral-80);");
                        Page.Response.Write("        border-top: solid 1px var(--global-neutral-80);");
                    }
                    else
                    {
                        Page.Response.Write("        background-image: url(" + LS.General.PathPrefix() + "images/header.png);");
                        Page.Response.Write("        border-bottom: solid 1px var(--global-white-80);");
                        Page.Response.Write("        border-top: solid 1px var(--global-white-80);");
                    }
                    Page.Response.Write("        color: var(--text-muted);");
                    Page.Response.Write("    }");
                    
                    Page.Response.Write("    #dialogbef {");
                    if (darkMode)
                    {
                        Page.Response.Write("        background: linear-gradient(to bottom, var(--global-dark-20) 0%,var(--global-dark-0) 100%);");
                    }
                    else
                    {
                        Page.Response.Write("        background: url(\"" + LS.General.PathPrefix() + "images/table_header_gradient_1.png\") repeat scroll 0 0 transparent;");
                    }
                    Page.Response.Write("    }");
                    Page.Response.Write("    #assetsnotingrouptitle {");
                    Page.Response.Write("        color: var(--text-heading);");
                    if (darkMode)
                    {
                        Page.Response.Write("        border-bottom: 1px solid var(--global-dark-30);");
                        Page.Response.Write("        border-right: 1px solid var(--global-dark-30);");
                        Page.Response.Write("        border-left: 1px solid var(--global-dark-30);");
                        Page.Response.Write("        background: linear-gradient(to left, var(--global-dark-30) 0%, var(--global-dark-20) 100%);");
                    }
                    else
                    {
                        Page.Response.Write("        background-image: url(\"" + LS.General.PathPrefix() + "images/topbar.png\");");
                        Page.Response.Write("        background-repeat: repeat-x;");
                        Page.Response.Write("        border-bottom: 1px solid #B6B6B6;");
                        Page.Response.Write("        border-right: 1px solid #B6B6B6;");
                        Page.Response.Write("        border-left: 1px solid #B6B6B6;");
                    }
                    Page.Response.Write("        font-weight: bold; ");
                    Page.Response.Write("        text-align: left;");
                    Page.Response.Write("        white-space: nowrap;");
                    Page.Response.Write("        float: left;");
                    Page.Response.Write("        height: 37px;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    #assetsnotingrouptitle div {");
                    Page.Response.Write("        float: right;   ");
                    Page.Response.Write("    }");
                    
                    Page.Response.Write("    #assetsnotingroup td {");
                    Page.Response.Write("        white-space: nowrap;");
                    Page.Response.Write("    }");
                    // Per-column minimum widths for columns 3 to 11. expression() is a legacy CSS
                    // extension; browsers that do not support it drop that declaration and keep
                    // min-width. The same numbers are the starting widths in headerlengths.
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(3) { min-width: 50px; width: expression(this.width < 50 ? 50: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(4) { min-width: 60px; width: expression(this.width < 60 ? 60: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(5) { min-width: 175px; width: expression(this.width < 175 ? 175: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(6) { min-width: 150px; width: expression(this.width < 150 ? 150: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(7) { min-width: 250px; width: expression(this.width < 250 ? 250: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(8) { min-width: 95px; width: expression(this.width < 95 ? 95: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(9) { min-width: 95px; width: expression(this.width < 95 ? 95: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(10) { min-width: 95px; width: expression(this.width < 95 ? 95: true);}");
                    Page.Response.Write("    #assetsnotingroup tr td:nth-child(11) { min-width: 50px; width: expression(this.width < 50 ? 50: true);}");
                    Page.Response.Write("    #assetsnotingroup {");
                    Page.Response.Write("        empty-cells: show;");
                    Page.Response.Write("        width: 100%;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    #assetsnotingrouppopup {");
                    Page.Response.Write("        height: 900px;");
                    Page.Response.Write("        width: 900px;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    #assetsnotingroup_total {");
                    Page.Response.Write("        float: left;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    .sorting_asc {");
                    Page.Response.Write("        background: url(\"" + LS.General.PathPrefix() + "images/sort_desc.png\") no-repeat scroll right center transparent;");
                    Page.Response.Write("    }");
                    Page.Response.Write("    .sorting_desc {");
                    Page.Response.Write("        background: url(\"" + LS.General.PathPrefix() + "images/sort_asc.png\") no-repeat scroll right center transparent;");
                    Page.Response.Write("    }");
                    Page.Response.Write("</style>");

                    Page.Response.Write(" <script type=\"text/javascript\">");

                    // scrollleft and scrollleftappend hold the horizontal scroll positions of the
                    // main dialog and the innermost append dialog, saved before each reload and
                    // restored after the rows are replaced.
                    Page.Response.Write("        var scrollleft = 0;");
                    Page.Response.Write("        var scrollleftappend;");
                    // One starting width per column, 11 in all, matching the table's 11 columns:
                    // 20 and 16 for the checkbox and icon, then the minimums from the CSS above.
                    // adjustheadernot raises an entry whenever its column renders wider.
                    Page.Response.Write("        var headerlengths = [20,16,50,60,175,150,250,95,95,95,50];");
                    
                    // Collects the ids of visible rows whose checkbox is checked, joins them with
                    // commas and drops the trailing comma, so rows 12 and 40 give 12,40. The list
                    // goes into the hidden addingassets input; an empty list disables the dialog's
                    // confirm button and any other enables it.
                    Page.Response.Write("        function setAddingAssets() {");
                    Page.Response.Write("            var arr = \"\";");
                    Page.Response.Write("            $(\"#assetsnotingroup tbody tr:visible input.chkadd:checked\").each(function (index, obj) {");
                    Page.Response.Write("                arr += ($(obj).closest(\"tr\")[0].id + \",\");");
                    Page.Response.Write("            });");
                    Page.Response.Write("            arr = arr.substring(0, arr.length - 1);");
                    Page.Response.Write("            $(\"input#addingassets\").val(arr);");

                    Page.Response.Write("            if(arr === \"\") {");
                    Page.Response.Write("                $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");");
                    Page.Response.Write("                $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);");
                    Page.Response.Write("            } else {");
                    Page.Response.Write("                $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").removeClass(\"ui-state-disabled\");");
                    Page.Response.Write("                $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", false);");
                    Page.Response.Write("            }");
                    Page.Response.Write("        }");
                    
                    Page.Response.Write("        $(document).ready(function () {");

                    // The confirm button starts disabled; only setAddingAssets enables it, once at
                    // least one visible row is checked.
                    Page.Response.Write("            $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");");
                    Page.Response.Write("            $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);");

                    // Loads the first page as soon as the dialog content is ready.
                    Page.Response.Write("            getassetsnotingroup(true);");
                    //check -> add to form
                    Page.Response.Write("            $(document).off(\"change\", \"input.chkadd, #assetsnotingroup input#selectAllInGroup\");");
                    // A change on any row checkbox or on the select-all box refreshes the hidden
                    // selection list.
                    Page.Response.Write("            $(document).on(\"change\", \"input.chkadd, #assetsnotingroup input#selectAllInGroup\", function (parameters) {");
                    Page.Response.Write("                setAddingAssets();");
                    Page.Response.Write("            });");
                    
                    //checkall
                    Page.Response.Write("            $(document).off(\"change\", \"#assetsnotingroup input#selectAllInGroup\");");
                    // Select all acts only on visible rows, as setAddingAssets reads only visible
                    // rows. Both this handler and the one above fire for select-all; the one above
                    // is bound first and runs before the boxes change, so this one calls
                    // setAddingAssets again afterwards.
                    Page.Response.Write("            $(document).on(\"change\", \"#assetsnotingroup input#selectAllInGroup\", function (event) {");
                    Page.Response.Write("                if (this.checked) {");
                    Page.Response.Write("                    $(\"#assetsnotingroup tbody tr:visible input.chkadd\").prop(\"checked\", true);");
                    Page.Response.Write("                }");
                    Page.Response.Write("                else $(\"#assetsnotingroup tbody tr:visible input.chkadd\").prop(\"checked\", false);");

                    Page.Response.Write("                setAddingAssets();");
                    Page.Response.Write("            });");
                    //search
                    Page.Response.Write("            $(document).off(\"keyup\", \"#assetsnotingroup thead input.filtercol\");");
                    // Typing in a filter box waits 500ms after the last key before reloading from
                    // page 1. The timer is kept in window.timeout, the same global the selectuser
                    // dialog uses for its own delay.
                    Page.Response.Write("            $(document).on(\"keyup\", \"#assetsnotingroup thead input.filtercol\", function (event) {");
                    Page.Response.Write("                clearTimeout(window.timeout);");
                    Page.Response.Write("                window.timeout = setTimeout(function () {");
                    Page.Response.Write("                    $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\");");
                    Page.Response.Write("                    getassetsnotingroup();");
                    Page.Response.Write("                }, 500);");

                    Page.Response.Write("            });");
                    //assettype select
                    Page.Response.Write("            $(document).off(\"change\", \"#assetsnotingroup thead select.filtercol\");");
                    // Select filters and the page size reload at once from page 1, since a new
                    // filter or size can leave fewer pages than the current page number.
                    Page.Response.Write("            $(document).on(\"change\", \"#assetsnotingroup thead select.filtercol\", function (event) {");
                    Page.Response.Write("                $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\");");
                    Page.Response.Write("                getassetsnotingroup();");
                    Page.Response.Write("            });");
                    Page.Response.Write("            $(\"#pagesizenot\").off(\"change\");");
                    Page.Response.Write("            $(\"#pagesizenot\").on(\"change\", function (event) {");
                    Page.Response.Write("                $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\");");
                    Page.Response.Write("                getassetsnotingroup();");
                    Page.Response.Write("            });");
                    //paging
                    Page.Response.Write("            $(\"#nextpnot\").off(\"click\");");
                    // Next does nothing while it has the disabled class; otherwise it enables
                    // Previous and increments the page number shown in #curpagenot, which
                    // getassetsnotingroup reads as its page.
                    Page.Response.Write("            $(\"#nextpnot\").on(\"click\", function (event) {");
                    Page.Response.Write("                event.preventDefault();");
                    Page.Response.Write("                if ($(this).hasClass(\"disabled\")) return;");
                    Page.Response.Write("                $(\"#prevpnot\").removeClass(\"disabled\");");
                    Page.Response.Write("                var p = parseInt($(\"#assetsnotingrouptitle #curpagenot\").text());");
                    Page.Response.Write("                $(\"#assetsnotingrouptitle #curpagenot\").text(++p);");
                    Page.Response.Write("                getassetsnotingroup();");
                    Page.Response.Write("            });");
                    Page.Response.Write("            $(\"#prevpnot\").off(\"click\");");
                    // Previous stops at page 1 and disables itself on arriving there: from page 2
                    // it shows 1, gets the disabled class and reloads.
                    Page.Response.Write("            $(\"#prevpnot\").on(\"click\", function (event) {");
                    Page.Response.Write("                event.preventDefault();");
                    Page.Response.Write("                var p = parseInt($(\"#assetsnotingrouptitle #curpagenot\").text());");
                    Page.Response.Write("                if (p == 1) return;");
                    Page.Response.Write("                $(\"#assetsnotingrouptitle #curpagenot\").text(--p);");
                    Page.Response.Write("                if (p == 1) $(\"#prevpnot\").addClass(\"disabled\");");
                    Page.Response.Write("                getassetsnotingroup();");
                    Page.Response.Write("            });");

                    //orderby
                    Page.Response.Write("            $(document).off(\"click\", \"#assetsnotingroup thead tr:nth-child(1) th:not(:first-child,:nth-child(2))\");");
                    // Headers other than the first two toggle the sort: a column sorted descending
                    // switches to ascending and any other click sets descending, so the first
                    // click on a column sorts descending. Only one header carries a sort class at
                    // a time, and sorting restarts at page 1.
                    Page.Response.Write("            $(document).on(\"click\", \"#assetsnotingroup thead tr:nth-child(1) th:not(:first-child,:nth-child(2))\", function (event) {");
                    Page.Response.Write("                var th = $(this);");
                    Page.Response.Write("                if (th.hasClass(\"sorting_desc\")) {");
                    Page.Response.Write("                    $(\"#assetsnotingroup th\").removeClass(\"sorting_desc\");");
                    Page.Response.Write("                    $(\"#assetsnotingroup th\").removeClass(\"sorting_asc\");");
                    Page.Response.Write("                    th.addClass(\"sorting_asc\");");
                    Page.Response.Write("                } else {");
                    Page.Response.Write("                    $(\"#assetsnotingroup th\").removeClass(\"sorting_desc\");");
                    Page.Response.Write("                    $(\"#assetsnotingroup th\").removeClass(\"sorting_asc\");");
                    Page.Response.Write("                    th.addClass(\"sorting_desc\");");
                    Page.Response.Write("                }");
                    Page.Response.Write("                $(\"#assetsnotingrouptitle #curpagenot\").text(\"1\");");
                    Page.Response.Write("                getassetsnotingroup();");

                    Page.Response.Write("            });");

                    // Builds the fixed header copy once, then caps the append dialog's height at
                    // the window height minus 200px, for example 700px in a 900px window.
                    Page.Response.Write("            CreateFixedheadnot();");
                    Page.Response.Write("            $('.appendDialog').css('max-height', parseInt($(window).height()) - 200 + 'px');");
                    Page.Response.Write("        });");

                    // Requests one page of assets from AssetActions.aspx with action getassets,
                    // posting as form fields. type and typeexclusion are copied from this request
                    // into the script, HTML-encoded inside single-quoted strings.
                    Page.Response.Write("        function getassetsnotingroup(firstrun) {");
                    Page.Response.Write("            scrollleft = $('#DialogLoader').scrollLeft();");
                    Page.Response.Write("            scrollleftappend = $('#DialogLoaderAppend' + window.numberOfAppendDialogs).scrollLeft();");
                    Page.Response.Write("            ShowLoadingx();");
                    // top starts as the page size and is reused in the success callback as the
                    // number of the last item on the page.
                    Page.Response.Write("            var top = parseInt($(\"#pagesizenot\").val());");
                    Page.Response.Write("            var p = parseInt($(\"#curpagenot\").text());");

                    Page.Response.Write("            let getAssetsParameters = {};");
                    Page.Response.Write("            getAssetsParameters['action'] = 'getassets';");
                    Page.Response.Write("            getAssetsParameters['type'] = '" + HttpUtility.HtmlEncode(Request["type"]) + "';");
                    Page.Response.Write("            getAssetsParameters['typeexclusion'] = '" + HttpUtility.HtmlEncode(Request["typeexclusion"]) + "';");
                    Page.Response.Write("            getAssetsParameters['top'] = top;");
                    Page.Response.Write("            getAssetsParameters['page'] = p;");

                    Page.Response.Write("            var sea = false;");
                    //add search
                    Page.Response.Write("            $(\"#assetsnotingroup thead .filtercol\").each(function (key, obj) {");
                    // Each filter adds s plus its position among the original header's filter
                    // controls: Asset is s0, Domain s1, the type select s2, the state select s3,
                    // and OU, Ipaddress, Model, Manufacturer and OS s4 to s8. sea records whether
                    // any filter is non-empty.
                    Page.Response.Write("                getAssetsParameters['s' + key] = obj.value;");
                    Page.Response.Write("                if(obj.value != \"\") sea = true;");
                    Page.Response.Write("            });");
                    //add orderby
                    Page.Response.Write("            var orderby = $(\"#assetsnotingroup thead th.sorting_desc\").index();");
                    // orderby is the column index of the header marked sorting_desc, or else of
                    // the one marked sorting_asc, or -1 when neither exists; dir=desc is sent only
                    // in the descending case. Example: Asset sorted descending sends orderby 2
                    // with dir desc.
                    Page.Response.Write("            if (orderby == -1) {");
                    Page.Response.Write("                orderby = $(\"#assetsnotingroup thead th.sorting_asc\").index();");
                    Page.Response.Write("            }");
                    Page.Response.Write("            else getAssetsParameters['dir'] = 'desc';");

                    Page.Response.Write("            getAssetsParameters['orderby'] = orderby;");

                    // ajaxSetup changes jQuery's global defaults, so caching stays off for every
                    // later jQuery request in the page, not only this one.
                    Page.Response.Write("            $.ajaxSetup(({ cache: false }));");

                    Page.Response.Write("            $.ajax({");
                    Page.Response.Write("                url: '" + LS.General.PathPrefix() + "AssetActions.aspx',");
                    Page.Response.Write("                type: \"POST\",");
                    Page.Response.Write("                data: getAssetsParameters,");
                    Page.Response.Write("                dataType: \"json\",");
                    Page.Response.Write("                success: function (data) {");
                    Page.Response.Write("                    var buffer = \"\";");
                    Page.Response.Write("                    $.each(data.AddedRows, function (key, row) {");
                    // Each returned row is an array: element 0 becomes the tr id that
                    // setAddingAssets collects, element 1 an icon file name under images/, and
                    // elements 2 to 10 the nine text columns. The whole body is replaced, so
                    // checks made on the previous page are gone.
                    Page.Response.Write("                        buffer += \"<tr id=\" + row[0] + \"><td><input type='checkbox' class='chkadd' ></td><td><img src='" + LS.General.PathPrefix() + "images/\" + row[1] + \"' width='16' height='16' alt='' /></td><td>\" + row[2] + \"</td><td>\" + row[3] + \"</td><td>\" + row[4] + \"</td><td>\" + row[5] + \"</td><td>\" + row[6] + \"</td><td>\" + row[7] + \"</td><td>\" + row[8] + \"</td><td>\" + row[9] + \"</td><td>\" + row[10] + \"</td></tr>\";");
                    Page.Response.Write("                    });");
                    Page.Response.Write("                    $(\"#assetsnotingroup tbody tr\").remove();");
                    Page.Response.Write("                    $(\"#assetsnotingroup tbody\").append(buffer);");

                    //calc totals
                    Page.Response.Write("                    var nrassets = parseInt(data.Emsg);");
                    // Emsg carries the total count. Example: page 2 at 100 per page with 150
                    // assets gives first item 101 and last 200 capped to 150, label (101-150/150),
                    // Next disabled because the last item equals the total, and ceil(150/100) = 2
                    // pages.
                    Page.Response.Write("                    var pInt = ((parseInt(p) - 1) * top) + 1;");
                    Page.Response.Write("                    top *= parseInt(p);");
                    Page.Response.Write("                    if (nrassets < top) top = nrassets;");
                    Page.Response.Write("                    $(\"#assetsnotingroup_total\").text(\"(\" + pInt + \"-\" + top + \"/\" + nrassets + \")\");");

                    //disable next page
                    Page.Response.Write("                    if (top == nrassets) $(\"#nextpnot\").addClass(\"disabled\");");
                    Page.Response.Write("                    else $(\"#nextpnot\").removeClass(\"disabled\");");

                    // The page total in #curpagenottotal is recomputed from the page size select
                    // on every load.
                    Page.Response.Write("                    $('#curpagenottotal').text(Math.ceil(nrassets / parseInt($('#pagesizenot').val())));");

                    // Column widths are fixed up before the saved scroll positions are restored,
                    // then both loading overlays are hidden.
                    Page.Response.Write("                    adjustheadernot();");
                    Page.Response.Write("                    $('#DialogLoaderAppend' + window.numberOfAppendDialogs).scrollLeft(scrollleftappend);");
                    Page.Response.Write("                    $('#DialogLoader').scrollLeft(scrollleft);");
                    Page.Response.Write("                    HideLoadingx();");
                    Page.Response.Write("                }");
                    Page.Response.Write("            });");

                    // These lines run as soon as the request is sent, not when it returns, so the
                    // confirm button is disabled during every reload and stays so until a row is
                    // checked again.
                    Page.Response.Write("            $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").addClass(\"ui-state-disabled\");");
                    Page.Response.Write("            $('#assetsnotingrouppopup').parent().parent().find(\".ui-dialog-buttonset button:first-child\").prop(\"disabled\", true);");
                    Page.Response.Write("        }");

                    // Copies the table header into a separate fixed-layout table placed in a
                    // #dialogbef bar ahead of the scrolling content, moves the title bar and total
                    // count into place, and hides the original header. Every click, keystroke and
                    // change on the copy is forwarded to the matching original control, whose
                    // handlers do the actual work.
                    Page.Response.Write("        function CreateFixedheadnot() {");

                    Page.Response.Write("            var head = $(\"#assetsnotingroup thead\").clone();");
                    Page.Response.Write("            var table = \"<table id='assetsnotingroupfixedhead' style='table-layout: fixed;' ></table>\";");
                    Page.Response.Write("            table = $(table).append(head);");

                    // The total label is moved next to the append dialog's title element.
                    Page.Response.Write("            $(\"#ui-dialog-title-DialogLoaderAppend\").after($(\"#assetsnotingroup_total\"));");

                    // The #dialogbef bar is inserted before the innermost append dialog, outside
                    // its scrolling area, so the copied header stays in view while rows scroll.
                    Page.Response.Write("            $(\"#DialogLoaderAppend\" + window.numberOfAppendDialogs).before(\"<div id='dialogbef' style='float:left;width:100%;float:left;border-bottom: 1px solid #B6B6B6;' />\");");
                    Page.Response.Write("            $(\"#dialogbef\").append($(\"#assetsnotingrouptitle\"));");
                    Page.Response.Write("            $(\"#dialogbef\").append(table);");

                    //reroute clicks and vals
                    Page.Response.Write("            $(document).off(\"click\",\"#assetsnotingroupfixedhead thead tr:first th\");");
                    Page.Response.Write("            $(document).on(\"click\",\"#assetsnotingroupfixedhead thead tr:first th\",function (event) {");
                    // index() is zero-based and nth-child one-based, hence the +1; the forwarded
                    // click reaches the original header's sort handler, which reloads.
                    Page.Response.Write("                var index = $(this).index()+1;");
                    Page.Response.Write("                $(\"#assetsnotingroup thead tr:first th:nth-child(\" + index + \")\").trigger(\"click\");");
                    //sorting icon
                    Page.Response.Write("                var th = $(this);");
                    // The copy toggles its own arrow classes by the same rule as the original, so
                    // both headers show the same sort state.
                    Page.Response.Write("                if (th.hasClass(\"sorting_desc\")) {");
                    Page.Response.Write("                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_desc\");");
                    Page.Response.Write("                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_asc\");");
                    Page.Response.Write("                    th.addClass(\"sorting_asc\");");
                    Page.Response.Write("                } else {");
                    Page.Response.Write("                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_desc\");");
                    Page.Response.Write("                    $(\"#assetsnotingroupfixedhead th\").removeClass(\"sorting_asc\");");
                    Page.Response.Write("                    th.addClass(\"sorting_desc\");");
                    Page.Response.Write("                }");
                    Page.Response.Write("            });");

                    //search
                    Page.Response.Write("            $(document).off(\"keyup\",\"#assetsnotingroupfixedhead thead input.filtercol\");");
                    // A keystroke in a copied filter box writes its value into the box in the same
                    // column of the original second header row, then fires keyup on the originals,
                    // which starts the 500ms reload delay.
                    Page.Response.Write("            $(document).on(\"keyup\", \"#assetsnotingroupfixedhead thead input.filtercol\",function (event) {");

                    //copy val
                    Page.Response.Write("                $(\"#assetsnotingroup thead tr:nth-child(2) th:nth-child(\" + ($(this).parent().index()+1) + \") input.filtercol\").val(this.value);");

                    //trigger
                    Page.Response.Write("                $(\"#assetsnotingroup thead input.filtercol\").trigger(\"keyup\");");
                    Page.Response.Write("            });");
                    Page.Response.Write("            $(document).off(\"change\",\"#assetsnotingroupfixedhead thead select.filtercol\");");
                    // A copied select is matched by column index; only the second header row has
                    // selects, so the nth-child selector reaches a single original, whose change
                    // handler reloads from page 1.
                    Page.Response.Write("            $(document).on(\"change\",\"#assetsnotingroupfixedhead thead select.filtercol\", function (event) {");
                    //copy val
                    Page.Response.Write("                $(\"#assetsnotingroup thead th:nth-child(\" + ($(this).parent().index() + 1) + \") select.filtercol\").val($(this).val());");

                    //trigger
                    Page.Response.Write("                $(\"#assetsnotingroup thead th:nth-child(\" + ($(this).parent().index() + 1) + \") select.filtercol\").trigger(\"change\");");
                    Page.Response.Write("            });");
                    //checkall
                    Page.Response.Write("            $(document).off(\"change\",\"#assetsnotingroupfixedhead thead input#selectAllInGroup\");");
                    // The copied select-all box sets the original to the same state and fires its
                    // change, so the row checkboxes and the selection list update through the
                    // original handlers.
                    Page.Response.Write("            $(document).on(\"change\",\"#assetsnotingroupfixedhead thead input#selectAllInGroup\" ,function (event) {");
                    Page.Response.Write("                if ($(this).prop(\"checked\")) $(\"#assetsnotingroup thead input#selectAllInGroup\").prop(\"checked\", true);");
                    Page.Response.Write("                else $(\"#assetsnotingroup thead input#selectAllInGroup\").prop(\"checked\", false);");
                    Page.Response.Write("                $(\"#assetsnotingroup thead input#selectAllInGroup\").trigger(\"change\");");
                    Page.Response.Write("            });");

                    // Hiding the original header leaves only the copy visible above the rows.
                    Page.Response.Write("            $(\"#assetsnotingroup thead\").hide();");

                    //Scroll -> also scroll head ...
                    Page.Response.Write("            $(\"#DialogLoaderAppend\" + window.numberOfAppendDialogs).scroll(function () {");
                    //if left/right
                    Page.Response.Write("                $('#assetsnotingroupfixedhead').css({ 'margin-left': 13 - $(this).scrollLeft() });");
                    Page.Response.Write("            });");
                    Page.Response.Write("        }");
                    // For each cell of the first body row, a column narrower than its recorded
                    // width gets that width as min-width, while a wider one raises the record, so
                    // widths only grow across reloads. Each copied header cell then takes its
                    // column's body width and the copy takes the table's width.
                    Page.Response.Write("        function adjustheadernot() { ");
                    Page.Response.Write("            $('#assetsnotingroup tr:first-child td').each(function () {");
                    Page.Response.Write("                if($(this).width() < headerlengths[$(this).index()]) $('#assetsnotingroup tr td:nth-child(' + ($(this).index() + 1) + ')').css({ 'min-width': headerlengths[$(this).index()] + 'px', 'width': 'expression(this.width < ' + headerlengths[$(this).index()] + '?' + headerlengths[$(this).index()] + ': true)' });");
                    Page.Response.Write("                else headerlengths[$(this).index()] = $(this).width();");
                    Page.Response.Write("            });");
                    
                    Page.Response.Write("            $(\"#assetsnotingroupfixedhead thead tr:first th\").each(function (key, obj) {");
                    Page.Response.Write("                var w = $(\"#assetsnotingroup tbody tr:first td:nth-child(\" + (key+1) + \")\").width();");
                    Page.Response.Write("                $(this).css(\"width\", w + \"px\");");
                    Page.Response.Write("            });");

                    Page.Response.Write("            $(\"#assetsnotingroupfixedhead\").width($(\"#assetsnotingroup\").width());");
                    Page.Response.Write("        }");
                    
                    // Row selection: when the page was requested without multiple=1 the server
                    // writes two extra lines, so checking a box first unchecks all others and
                    // clears their selectedrow class, making the choice single. The row keeps
                    // selectedrow while checked and the hidden list is refreshed either way.
                    Page.Response.Write("        $(document).on('change, click', '.chkadd', function(e) {");
                    Page.Response.Write("            if($(this).prop('checked')) {");
                    if (Request["multiple"] != "1")
                    {
                        Page.Response.Write("                $('.chkadd').prop('checked', false);");
                        Page.Response.Write("                $('.chkadd').parent().parent().removeClass('selectedrow');");
                    }
                    Page.Response.Write("                $(this).prop('checked', true);");
                    Page.Response.Write("                $(this).parent().parent().addClass('selectedrow');");
                    Page.Response.Write("            }");
                    Page.Response.Write("            else {");
                    Page.Response.Write("                $(this).prop('checked', false);");
                    Page.Response.Write("                $(this).parent().parent().removeClass('selectedrow');");
                    Page.Response.Write("            }");
                    Page.Response.Write("            setAddingAssets();");
                    Page.Response.Write("        });");

                    // Both loading elements are shown and hidden together around each AJAX load.
                    Page.Response.Write("        function ShowLoadingx() {");
                    Page.Response.Write("            $(\"#loadingDialogx\").show();");
                    Page.Response.Write("            $(\"#loadingDialogx2\").show();");
                    Page.Response.Write("        }");
                    Page.Response.Write("        function HideLoadingx() {");
                    Page.Response.Write("            $(\"#loadingDialogx\").hide();");
                    Page.Response.Write("            $(\"#loadingDialogx2\").hide();");
                    Page.Response.Write("        }");

                    Page.Response.Write("        $(document).off('click', '#assetsnotingroup tr td');");
                    // A click on any cell that holds no input is forwarded to the row's checkbox,
                    // so clicking anywhere in a row toggles it.
                    Page.Response.Write("        $(document).on('click', '#assetsnotingroup tr td', function() {");
                    Page.Response.Write("            if($(this).find('input').length == 0) {");
                    Page.Response.Write("                $(this).parent().find('input').trigger('click');");
                    Page.Response.Write("            }");
                    Page.Response.Write("        });");

                    Page.Response.Write("    </script>");

                    //loading gif when assets load
                    Page.Response.Write("    <div id='loadingDialogx' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'></div>");
                    // The two loading elements are a full-window overlay at z-index 1001 and a
                    // message box above it at 1009; both start visible and the first successful
                    // load hides them.
                    Page.Response.Write("    <div id='loadingDialogx2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;'><img class=\"loadingGif\" style='float:left;margin-right:5px;' src='" + LS.General.PathPrefix() + "images/loading.gif' /><div style='float:left;'>Processing ...</div></div>");

                    // Form3 renders before the table, carrying the hidden addingassets input that
                    // setAddingAssets fills.
                    Form3.RenderControl(writer);

                    Page.Response.Write("<div id=\"assetsnotingrouppopup\">");
                    Page.Response.Write("         <div id=\"assetsnotingrouptitle\" style=\"width: 100%; height: 22px; float:left; padding-top: 5px;\">");
                    // The total text and page numbers here are placeholders overwritten after the
                    // first load.
                    Page.Response.Write("            <span id=\"assetsnotingroup_total\" style=\"margin-left: 5px;\">(1-100/494)</span>");
                    Page.Response.Write("            <div style=\"margin-right: 5px;\">");
                    Page.Response.Write("                <span>Display: </span>");
                    // Page sizes are 100, 500, 1000 and 5000; 100 comes first and so is selected
                    // by default.
                    Page.Response.Write("                <select id=\"pagesizenot\" class=\"stylish\" style=\"margin-top: -4px;\"><option value=\"100\">100</option><option value=\"500\">500</option><option value=\"1000\">1000</option><option value=\"5000\">5000</option></select>");
                    Page.Response.Write("            </div>");
                    Page.Response.Write("            <div style=\"text-align: center; float:left; margin-left:30%;\">");
                    // Previous starts with the disabled class because the first load is always
                    // page 1.
                    Page.Response.Write("                <a class=\"disabled prevbtn\" id=\"prevpnot\" href=\"#\" style=\"margin-top: -3px;\"><img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"" + LS.General.PathPrefix() + "css\\images\\back_enabled.png\">&nbsp;Previous</a>");
                    Page.Response.Write("                <span> - </span>");
                    Page.Response.Write("                <span style=\"margin-left: 5px;\" id=\"curpagenot\">1</span>");
                    Page.Response.Write("                <span>/</span>");
                    Page.Response.Write("                <span style=\"margin-right: 5px;\" id=\"curpagenottotal\">1</span>");
                    Page.Response.Write("                <span> - </span>");
                    Page.Response.Write("                <a id=\"nextpnot\" class=\"nextbtn\" href=\"#\" style=\"margin-top: -3px;\">Next&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"" + LS.General.PathPrefix() + "css\\images\\forward_enabled.png\"></a>");
                    Page.Response.Write("            </div>");
                    Page.Response.Write("        </div>");

                    Page.Response.Write("         <table id=\"assetsnotingroup\" style=\"float: left; \" >");
                    Page.Response.Write("            <thead>");
                    Page.Response.Write("                <tr>");
                    Page.Response.Write("                    <th></th>");
                    Page.Response.Write("                    <th></th>");
                    Page.Response.Write("                    <th>Asset</th>");
                    Page.Response.Write("                    <th>Domain</th>");
                    Page.Response.Write("                    <th>AssetType</th>");
                    Page.Response.Write("                    <th>State</th>");
                    Page.Response.Write("                    <th>OU</th>");
                    Page.Response.Write("                    <th>Ipaddress</th>");
                    Page.Response.Write("                    <th>Model</th>");
                    Page.Response.Write("                    <th>Manufacturer</th>");
                    Page.Response.Write("                    <th>OS</th>");
                    Page.Response.Write("                </tr> ");
                    Page.Response.Write("                <tr>");
                    // The select-all checkbox exists only when multiple=1; in single mode the
                    // first header cell is blank and the select-all handlers find nothing.
                    Page.Response.Write("                    " + (Request["multiple"] == "1" ? "<th><input type=\"checkbox\" class=\"headerCheckbox\" id=\"selectAllInGroup\"></th> " : "<th>&nbsp;</th>"));
                    Page.Response.Write("                    <th></th>");
                    Page.Response.Write("                    <th><input type=\"text\" class=\"filtercol stylish\"/></th>");
                    Page.Response.Write("                    <th><input type=\"text\" class=\"filtercol stylish\"/></th>");
                    Page.Response.Write("                    <th><select class=\"filtercol stylish\">");
                    Page.Response.Write("                        <option value=\"\">All</option>");

                    // Asset type filter options, listed by name and sorted. With a typeexclusion
                    // value the query gains a WHERE clause excluding that type through the
                    // @typeExclusion parameter; without one every type is listed. Each option's
                    // value is the type name, encoded.
                    DataTable assetTypes = LS.DB.ExecuteDataset(@"SELECT AssetTypename FROM tsysAssetTypes WITH (NOLOCK) " + (!string.IsNullOrEmpty(Request["typeexclusion"]) ? "WHERE AssetType <> @typeExclusion" : "") + " ORDER BY AssetTypename ASC", LS.DB.NewDBParameter("@typeExclusion", Request["typeexclusion"] ?? "-2"));
                    foreach (DataRow row in assetTypes.Rows)
                    {
                        Page.Response.Write("                        <option value=\"" + HttpUtility.HtmlEncode(row["AssetTypename"]) + "\">" + HttpUtility.HtmlEncode(row["AssetTypename"]) + "</option>");
                    }
                    Page.Response.Write("                        </select>");
                    Page.Response.Write("                    </th>");

                    Page.Response.Write("                    <th><select class=\"filtercol stylish\">");
                    // State filter options come from every tblState row; the state whose value is
                    // 1 is preselected, so the first load already filters on it.
                    DataTable statesdt = LS.DB.ExecuteDataset("SELECT State, Statename FROM tblstate WITH (NOLOCK) ORDER BY Statename ASC");
                    Page.Response.Write("                        <option value=\"\" >All</option>");
                    foreach (DataRow row in statesdt.Rows)
                    {
                        Page.Response.Write("                        <option value=\"" + HttpUtility.HtmlEncode(row["State"]) + "\" " + (row["State"].ToString() == "1" ? "selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(row["Statename"]) + "</option>");
                    }
                    Page.Response.Write("                        </select>");
                    Page.Response.Write("                    </th>");
                    Page.Response.Write("                    <th><input type=\"text\" class=\"filtercol stylish\"/></th>");
                    Page.Response.Write("                    <th><input type=\"text\" class=\"filtercol stylish\"/></th>");
                    Page.Response.Write("                    <th><input type=\"text\" class=\"filtercol stylish\"/></th>");
                    Page.Response.Write("                    <th><input type=\"text\" class=\"filtercol stylish\"/></th>");
                    Page.Response.Write("                    <th><input type=\"text\" class=\"filtercol stylish\"/></th>");
                    Page.Response.Write("                </tr>");
                    Page.Response.Write("            </thead>");
                    Page.Response.Write("            <tbody>");

                    Page.Response.Write("            </tbody>");
                    Page.Response.Write("         </table>");

                    Page.Response.Write("</div>");
                    break;
                // User picker with five possible lists (users, OUs, groups, local users and
                // azureaduserstab users), each loaded a page at a time over AJAX into its own
                // select, with a cover shown during loads.
                case "selectuser":
                    Page.Response.Write("        <style type=\"text/css\">");
                    Page.Response.Write("            .appendDialog");
                    Page.Response.Write("            {");
                    Page.Response.Write("                padding: 0 !important;");
                    Page.Response.Write("            }");
                    Page.Response.Write("            ");
                    Page.Response.Write("             #selectuserfrm a.nextbtn, #selectuserfrm a.prevbtn {");
                    Page.Response.Write("                 color: #0084B4;");
                    Page.Response.Write("                 font-weight: bold;");
                    Page.Response.Write("             }");
                    Page.Response.Write("            ");
                    Page.Response.Write("            #selectuserfrm a.disabled:hover ");
                    Page.Response.Write("            {");
                    Page.Response.Write("                color: #555;  ");
                    Page.Response.Write("            }");

                    Page.Response.Write("            #selectFromAllUsers {");
                    Page.Response.Write("                padding: 20px;");
                    Page.Response.Write("                padding-top: 10px;");
                    Page.Response.Write("            }");

                    Page.Response.Write("            #loadingHider {");
                    Page.Response.Write("                position: absolute;");
                    Page.Response.Write("                top: 0px;");
                    Page.Response.Write("                left: 0px;");
                    Page.Response.Write("                height: 486px;");
                    Page.Response.Write("                width: 416px;");
                    Page.Response.Write("            } ");

                    Page.Response.Write("            #loadingHider div:first-child {");
                    Page.Response.Write("                position: absolute;");
                    Page.Response.Write("                top: 0px;");
                    Page.Response.Write("                left: 0px;");
                    Page.Response.Write("                height: 486px;");
                    Page.Response.Write("                width: 416px;");
                    Page.Response.Write("                background-color: #aaaaaa;");
                    Page.Response.Write("                opacity: 0.6;");
                    Page.Response.Write("            }");

                    Page.Response.Write("            #loadingHider div:nth-child(2) {");
                    Page.Response.Write("                width: 360px;");
                    Page.Response.Write("                height: 47px;");
                    Page.Response.Write("                background-color: #FFFFFF;");
                    Page.Response.Write("                border: 1px solid #000000;");
                    Page.Response.Write("                position: absolute;");
                    Page.Response.Write("                top: 230px;");
                    Page.Response.Write("                left: 28px;");
                    Page.Response.Write("                text-align: center;");
                    Page.Response.Write("                z-index: 1005;");
                    Page.Response.Write("            }");
                    
                    Page.Response.Write("            #loadingHider div span");
                    Page.Response.Write("            {");
                    Page.Response.Write("                top: 16px;");
                    Page.Response.Write("                left: 163px;  ");
                    Page.Response.Write("                position: absolute;");
                    Page.Response.Write("            }");

                    Page.Response.Write("            .changeuserpage");
                    Page.Response.Write("            {");
                    Page.Response.Write("                margin-top: 0;");
                    Page.Response.Write("            }");
                    Page.Response.Write("        </style>");
                    
                    Page.Response.Write("        <script type=\"text/javascript\">");

                    // busy keeps loads from overlapping: while a request is out, calls to any show
                    // function are ignored rather than queued. It is cleared only in a success
                    // callback.
                    Page.Response.Write("            var busy = false;");

                    Page.Response.Write("            $(document).ready(function () {");

                    // The loading cover goes beside the dialog content: when the form's parent is
                    // the innermost append dialog it is a grey layer plus a message box, otherwise
                    // a plain span added next to the numbered DialogLoader.
                    Page.Response.Write("                if ($('#selectuserfrm').parent().attr('id') != 'DialogLoaderAppend' + window.numberOfAppendDialogs) $('#DialogLoader' + window.numberOfAppendDialogs).parent().append('<div id=\"loadingHider\"><span>Loading ...</span></div>');");
                    Page.Response.Write("                else $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parent().append('<div id=\"loadingHider\"><div></div><div><span>Loading ...</span></div></div>');");

                    // The users list is loaded first, matching the list RenderSelectUserForm shows
                    // by default.
                    Page.Response.Write("                showUsers(1);");

                    Page.Response.Write("                $('#usertxt').focus();");
                    Page.Response.Write("            });");

                    // disableAll disables every button in the document, not only in this dialog,
                    // plus the search, page and display controls, and shows the cover; enableAll
                    // reverses each step and returns focus to the search box.
                    Page.Response.Write("            function disableAll() {");
                    Page.Response.Write("                $('#usertxt').attr('disabled', 'disabled');");
                    Page.Response.Write("                $('#userPageSelect').attr('disabled', 'disabled');");
                    Page.Response.Write("                $('button').attr('disabled', 'disabled');");
                    Page.Response.Write("                $('#displayUsersSelect').attr('disabled', 'disabled');");
                    Page.Response.Write("                $(\"#loadingHider\").show();");
                    Page.Response.Write("            }");

                    Page.Response.Write("            function enableAll() {");
                    Page.Response.Write("                $(\"#loadingHider\").hide();");
                    Page.Response.Write("                $('#displayUsersSelect').removeAttr('disabled');");
                    Page.Response.Write("                $('#usertxt').removeAttr('disabled');");
                    Page.Response.Write("                $('#userPageSelect').removeAttr('disabled');");
                    Page.Response.Write("                $('button').removeAttr('disabled');");
                    Page.Response.Write("                $('#usertxt').focus();");
                    Page.Response.Write("            }");

                    // Reloads whichever list belongs to the tab carrying the selectedtab class; an
                    // undefined page falls back to 1 inside each loader. When no element inside
                    // #SelectServerTab has that class, nothing loads.
                    Page.Response.Write("            function loadTab(page) {");
                    Page.Response.Write("                switch ($('#selectuserfrm #SelectServerTab .selectedtab').attr('id')) {");
                    Page.Response.Write("                    case 'userstab':");
                    Page.Response.Write("                            showUsers(page);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                    case 'oustab':");
                    Page.Response.Write("                            showOus(page);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                    case 'adgroupsstab':");
                    Page.Response.Write("                            showAdGroups(page);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                    case 'localuserstab':");
                    Page.Response.Write("                            showLocalUsers(page);");
                    Page.Response.Write("                            break;");
                    Page.Response.Write("                    case 'azureaduserstab':");
                    Page.Response.Write("                        showAzureAdUsers(page);");
                    Page.Response.Write("                    break;");
                    Page.Response.Write("                }");
                    Page.Response.Write("            }");

                    // Search waits one second after the last keystroke, sharing window.timeout
                    // with the asset selector's delay.
                    Page.Response.Write("            $(document).on('keyup', '#usertxt', function (e) {");
                    Page.Response.Write("                clearTimeout(window.timeout);");
                    Page.Response.Write("                window.timeout = setTimeout(function () {");
                    Page.Response.Write("                    loadTab();");
                    Page.Response.Write("                }, 1000);");
                    Page.Response.Write("            });");

                    // Page links carry the target page number in href; the Next link's href has a
                    // leading space, which parseInt ignores.
                    Page.Response.Write("            $(document).on('click', '.changeuserpage', function (e) {");
                    Page.Response.Write("                e.preventDefault();");
                    Page.Response.Write("                if (!$(this).hasClass('disabled')) {");
                    Page.Response.Write("                    loadTab($(this).attr('href'));");
                    Page.Response.Write("                }");
                    Page.Response.Write("            });");

                    Page.Response.Write("            $(document).on('change', '#displayUsersSelect', function () {");
                    Page.Response.Write("                loadTab();");
                    Page.Response.Write("            });");

                    Page.Response.Write("            $(document).on('change', '#domselect', function () {");
                    Page.Response.Write("                loadTab();");
                    Page.Response.Write("            });");

                    // Loads a page of users. The reply is a JSON array whose element 0 is the
                    // total count and each later element a row: elements 0 and 2 form the option
                    // value joined by |||, element 1 and the same pair form the text, element 3
                    // the tooltip, and element 4 equal to false marks the row with * and the rred
                    // class.
                    Page.Response.Write("            function showUsers(page) {");
                    Page.Response.Write("                if (!busy) {");
                    Page.Response.Write("                    busy = true;");
                    Page.Response.Write("                    disableAll();");
                    Page.Response.Write("                    $('#userSelect').html('');");
                    Page.Response.Write("                    if (page === undefined) page = 1;");

                    Page.Response.Write("                    let showUsersParameters = {};");
                    Page.Response.Write("                    showUsersParameters['action'] = 'showusers';");
                    Page.Response.Write("                    showUsersParameters['username'] = $(\"#usertxt\").val().toLowerCase();");
                    Page.Response.Write("                    showUsersParameters['page'] = page;");
                    Page.Response.Write("                    showUsersParameters['display'] = $('#displayUsersSelect').val();");
                    Page.Response.Write("                    showUsersParameters['dom'] = $('#domselect').val();");
                    // type is copied from this request into the script, HTML-encoded inside a
                    // single-quoted string.
                    Page.Response.Write("                    showUsersParameters['type'] = '" + HttpUtility.HtmlEncode(Request["type"]) + "';");

                    Page.Response.Write("                    $.ajax({");
                    Page.Response.Write("                        url: '" + LS.General.PathPrefix() + "AssetActions.aspx',");
                    Page.Response.Write("                        type: \"POST\",");
                    Page.Response.Write("                        data: showUsersParameters,");
                    Page.Response.Write("                        dataType: \"text\",");
                    Page.Response.Write("                        success: function (data) {");
                    Page.Response.Write("                            $('#userPageSelect').html('');");
                    Page.Response.Write("                            var dat = JSON.parse(data);");
                    // The page count is the total over the page size, rounded up: 1200 users at
                    // 250 per page give 5 options in #userPageSelect.
                    Page.Response.Write("                            var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());");
                    Page.Response.Write("                            for (var i = 0; i < amount; i++) {");
                    Page.Response.Write("                                $('#userPageSelect').append('<option value=\"' + (i + 1) + '\">' + (i + 1) + '</option>');");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            if (page != undefined) $('#userPageSelect').val(page);");
                    // Rows are added from the last one back to element 1, so the list shows them
                    // in reverse of the reply order.
                    Page.Response.Write("                            for (var i = dat.length - 1; i > 0; i--) {");
                    Page.Response.Write("                                var adStatusText = '';");
                    Page.Response.Write("                                var disabledClass = '';");
                    Page.Response.Write("                                if (dat[i][4].toLowerCase() === \"false\") {");
                    Page.Response.Write("                                    adStatusText = ' *';");
                    Page.Response.Write("                                    disabledClass = 'class=\"rred\"';");
                    Page.Response.Write("                                }");
                    Page.Response.Write("                                $('#userSelect').append('<option ' + disabledClass + ' title=\"' + dat[i][3] + '\" value=\"' + dat[i][0] + '|||' + dat[i][2] + '|||||\">' + dat[i][1] + ' - (' + dat[i][2] + '\\\\' + dat[i][0] + ')' + adStatusText + '</option>');");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            $('#userSelect option').each(function () {");
                    // After the options are built, each caret in an option value is replaced by
                    // the text &#94;.
                    Page.Response.Write("                                $(this).attr('value', $(this).attr('value').replace(/\\^/g, \"&#94;\"));");
                    Page.Response.Write("                            });");

                    // The range label runs from (page-1)*size+1 to that start plus the rows
                    // received: page 2 at 250 per page with 250 rows and 1200 in all shows
                    // (251-500/1200).
                    Page.Response.Write("                            $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');");

                    // Rebuilds the Previous and Next links: Previous gets the disabled class on
                    // page 1, Next when the page is not below the page count.
                    Page.Response.Write("                            $('#userPages').html(('<a id=\"prevusers\" class=\"changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '\" href=\"' + (parseInt(page) - 1) + '\"><img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/back_enabled.png\">&nbsp;Previous</a>') + ' - <b style=\"margin-left: 5px; margin-right: 5px;\">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id=\"nextusers\" class=\"changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '\" href=\" ' + (parseInt(page) + 1) + '\"><span>Next</span>&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/forward_enabled.png\"></a>'));");

                    Page.Response.Write("                            enableAll();");
                    Page.Response.Write("                            busy = false;");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                    });");
                    Page.Response.Write("                }");
                    Page.Response.Write("            }");

                    // OU loader: same paging as showUsers, with plain strings as rows after the
                    // count and the selected domain sent as userdomain.
                    Page.Response.Write("            function showOus(page) {");
                    Page.Response.Write("                if (!busy) {");
                    Page.Response.Write("                    busy = true;");
                    Page.Response.Write("                    disableAll();");
                    Page.Response.Write("                    $('#ouSelect').html('');");
                    Page.Response.Write("                    if (page === undefined) page = 1;");

                    Page.Response.Write("                    let showOusParameters = {};");
                    Page.Response.Write("                    showOusParameters['action'] = 'getous';");
                    Page.Response.Write("                    showOusParameters['username'] = $(\"#usertxt\").val().toLowerCase();");
                    Page.Response.Write("                    showOusParameters['page'] = page;");
                    Page.Response.Write("                    showOusParameters['display'] = $('#displayUsersSelect').val();");
                    Page.Response.Write("                    showOusParameters['userdomain'] = $('#domselect').val();");

                    Page.Response.Write("                    $.ajax({");
                    Page.Response.Write("                        url: '" + LS.General.PathPrefix() + "AssetActions.aspx',");
                    Page.Response.Write("                        type: \"POST\",");
                    Page.Response.Write("                        data: showOusParameters,");
                    Page.Response.Write("                        dataType: \"text\",");
                    Page.Response.Write("                        success: function (data) {");

                    Page.Response.Write("                            $('#userPageSelect').html('');");
                    Page.Response.Write("                            var dat = JSON.parse(data);");
                    Page.Response.Write("                            var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());");
                    Page.Response.Write("                            for (var i = 0; i < amount; i++) {");
                    Page.Response.Write("                                $('#userPageSelect').append('<option value=\"' + (i + 1) + '\">' + (i + 1) + '</option>');");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            if (page != undefined) $('#userPageSelect').val(page);");
                    Page.Response.Write("                            for (var i = 1; i < dat.length; i++) {");
                    Page.Response.Write("                                $('#ouSelect').append('<option title=\"' + dat[i] + '\" value=\"' + dat[i] + '\">' + dat[i] + '</option>');");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            $('#ouSelect option').each(function () {");
                    Page.Response.Write("                                $(this).attr('value', $(this).attr('value').replace(/\\^/g, \"&#94;\"));");
                    Page.Response.Write("                            });");
                    
                    Page.Response.Write("                            $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');");

                    Page.Response.Write("                            $('#userPages').html(('<a id=\"prevusers\" class=\"changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '\" href=\"' + (parseInt(page) - 1) + '\"><img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/back_enabled.png\">&nbsp;Previous</a>') + ' - <b style=\"margin-left: 5px; margin-right: 5px;\">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id=\"nextusers\" class=\"changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '\" href=\" ' + (parseInt(page) + 1) + '\"><span>Next</span>&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/forward_enabled.png\"></a>'));");

                    Page.Response.Write("                            enableAll();");
                    Page.Response.Write("                            busy = false;");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                    });");
                    Page.Response.Write("                }");
                    Page.Response.Write("            }");

                    // Group loader: the search text is sent as ou, and each row gives a value of
                    // element 0 and element 1 joined by # with element 1 as the text and tooltip.
                    Page.Response.Write("            function showAdGroups(page) {");
                    Page.Response.Write("                if (!busy) {");
                    Page.Response.Write("                    busy = true;");
                    Page.Response.Write("                    disableAll();");
                    Page.Response.Write("                    $('#adgroupSelect').html('');");
                    Page.Response.Write("                    if (page === undefined) page = 1;");
                    
                    Page.Response.Write("                    let showAdGroupsParameters = {};");
                    Page.Response.Write("                    showAdGroupsParameters['action'] = 'getadgroups';");
                    Page.Response.Write("                    showAdGroupsParameters['ou'] = $(\"#usertxt\").val().toLowerCase();");
                    Page.Response.Write("                    showAdGroupsParameters['page'] = page;");
                    Page.Response.Write("                    showAdGroupsParameters['display'] = $('#displayUsersSelect').val();");
                    Page.Response.Write("                    showAdGroupsParameters['userdomain'] = $('#domselect').val();");

                    Page.Response.Write("                    $.ajax({");
                    Page.Response.Write("                        url: '" + LS.General.PathPrefix() + "AssetActions.aspx',");
                    Page.Response.Write("                        type: \"POST\",");
                    Page.Response.Write("                        data: showAdGroupsParameters,");
                    Page.Response.Write("                        dataType: \"text\",");
                    Page.Response.Write("                        success: function (data) {");
                    Page.Response.Write("                            $('#userPageSelect').html('');");
                    Page.Response.Write("                            var dat = JSON.parse(data);");
                    Page.Response.Write("                            var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());");
                    Page.Response.Write("                            for (var i = 0; i < amount; i++) {");
                    Page.Response.Write("                                $('#userPageSelect').append('<option value=\"' + (i + 1) + '\">' + (i + 1) + '</option>');");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            if (page != undefined) $('#userPageSelect').val(page);");
                    Page.Response.Write("                            for (var i = 1; i < dat.length; i++) {");
                    Page.Response.Write("                                $('#adgroupSelect').append('<option title=\"' + dat[i][1] + '\" value=\"' + dat[i][0] + '#' + dat[i][1] + '\">' + dat[i][1] + '</option>');");
                    Page.Response.Write("                            }");

                    Page.Response.Write("                            $('#adgroupSelect option').each(function () {");
                    Page.Response.Write("                                $(this).attr('value', $(this).attr('value').replace(/\\^/g, \"&#94;\"));");
                    Page.Response.Write("                            });");

                    Page.Response.Write("                            $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');");

                    Page.Response.Write("                            $('#userPages').html(('<a id=\"prevusers\" class=\"changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '\" href=\"' + (parseInt(page) - 1) + '\"><img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/back_enabled.png\">&nbsp;Previous</a>') + ' - <b style=\"margin-left: 5px; margin-right: 5px;\">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id=\"nextusers\" class=\"changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '\" href=\" ' + (parseInt(page) + 1) + '\"><span>Next</span>&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/forward_enabled.png\"></a>'));");

                    Page.Response.Write("                            enableAll();");
                    Page.Response.Write("                            busy = false;");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                    });");
                    Page.Response.Write("                }");
                    Page.Response.Write("            }");

                    // Local user loader: no domain is sent, and each option's value, text and
                    // title are element 0 and element 1 joined by a backslash.
                    Page.Response.Write("            function showLocalUsers(page) {");
                    Page.Response.Write("                if (!busy) {");
                    Page.Response.Write("                    busy = true;");
                    Page.Response.Write("                    disableAll();");
                    Page.Response.Write("                    $('#localusersSelect').html('');");
                    Page.Response.Write("                    if (page === undefined) page = 1;");

                    Page.Response.Write("                    let showLocalUsersParameters = {};");
                    Page.Response.Write("                    showLocalUsersParameters['action'] = 'getlocalusers';");
                    Page.Response.Write("                    showLocalUsersParameters['username'] = $(\"#usertxt\").val().toLowerCase();");
                    Page.Response.Write("                    showLocalUsersParameters['page'] = page;");
                    Page.Response.Write("                    showLocalUsersParameters['display'] = $('#displayUsersSelect').val();");

                    Page.Response.Write("                    $.ajax({");
                    Page.Response.Write("                        url: '" + LS.General.PathPrefix() + "AssetActions.aspx',");
                    Page.Response.Write("                        type: \"POST\",");
                    Page.Response.Write("                        data: showLocalUsersParameters,");
                    Page.Response.Write("                        dataType: \"text\",");
                    Page.Response.Write("                        success: function (data) {");
                    Page.Response.Write("                            $('#userPageSelect').html('');");
                    Page.Response.Write("                            var dat = JSON.parse(data);");
                    Page.Response.Write("                            var amount = Math.ceil(parseInt(dat[0]) / $('#displayUsersSelect').val());");
                    Page.Response.Write("                            for (var i = 0; i < amount; i++) {");
                    Page.Response.Write("                                $('#userPageSelect').append('<option value=\"' + (i + 1) + '\">' + (i + 1) + '</option>');");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            if (page != undefined) $('#userPageSelect').val(page);");
                    Page.Response.Write("                            for (var i = 1; i < dat.length; i++) {");
                    Page.Response.Write("                                $('#localusersSelect').append('<option title=\"' + dat[i][0] + '\\\\' + dat[i][1] + '\" value=\"' + dat[i][0] + '\\\\' + dat[i][1] + '\">' + dat[i][0] + '\\\\' + dat[i][1] + '</option>');");
                    Page.Response.Write("                            }");

                    Page.Response.Write("                            $('#localusersSelect option').each(function () {");
                    Page.Response.Write("                                $(this).attr('value', $(this).attr('value').replace(/\\^/g, \"&#94;\"));");
                    Page.Response.Write("                            });");

                    Page.Response.Write("                            $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + (dat.length - 1)) + '/' + dat[0] + ')');");

                    Page.Response.Write("                            $('#userPages').html(('<a id=\"prevusers\" class=\"changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '\" href=\"' + (parseInt(page) - 1) + '\"><img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/back_enabled.png\">&nbsp;Previous</a>') + ' - <b style=\"margin-left: 5px; margin-right: 5px;\">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id=\"nextusers\" class=\"changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '\" href=\" ' + (parseInt(page) + 1) + '\"><span>Next</span>&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/forward_enabled.png\"></a>'));");

                    Page.Response.Write("                            enableAll();");
                    Page.Response.Write("                            busy = false;");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                    });");
                    Page.Response.Write("                }");
                    Page.Response.Write("            }");

                    // Loader for azureaduserstab: the search is sent as upn and the reply is an
                    // object with Count and an AzureAdUsers list rather than an array; each user's
                    // UserPrincipalName becomes the value and DisplayName the text.
                    Page.Response.Write("            function showAzureAdUsers(page) {");
                    Page.Response.Write("                if (!busy) {");
                    Page.Response.Write("                    busy = true;");
                    Page.Response.Write("                    disableAll();");
                    Page.Response.Write("                    $('#azureadusersSelect').html('');");
                    Page.Response.Write("                    if (page === undefined) page = 1;");

                    Page.Response.Write("                    let showAzureAdUsersParameters = {};");
                    Page.Response.Write("                    showAzureAdUsersParameters['action'] = 'getazureadusers';");
                    Page.Response.Write("                    showAzureAdUsersParameters['upn'] = $(\"#usertxt\").val().toLowerCase();");
                    Page.Response.Write("                    showAzureAdUsersParameters['page'] = page;");
                    Page.Response.Write("                    showAzureAdUsersParameters['display'] = $('#displayUsersSelect').val();");

                    Page.Response.Write("                    $.ajax({");
                    Page.Response.Write("                        url: '" + LS.General.PathPrefix() + "AssetActions.aspx',");
                    Page.Response.Write("                        type: \"POST\",");
                    Page.Response.Write("                        data: showAzureAdUsersParameters,");
                    Page.Response.Write("                        dataType: \"text\",");
                    Page.Response.Write("                        success: function (data) {");
                    Page.Response.Write("                            $('#userPageSelect').html('');");
                    Page.Response.Write("                            var azureUsersDto = JSON.parse(data);");
                    Page.Response.Write("                            var amount = Math.ceil(azureUsersDto.Count / $('#displayUsersSelect').val());");
                    Page.Response.Write("                            for (var i = 0; i < amount; i++) {");
                    Page.Response.Write("                                $('#userPageSelect').append('<option value=\"' + (i + 1) + '\">' + (i + 1) + '</option>');");
                    Page.Response.Write("                            }");
                    Page.Response.Write("                            if (page != undefined) $('#userPageSelect').val(page);");
                    Page.Response.Write("                            $.each(azureUsersDto.AzureAdUsers,");
                    Page.Response.Write("                                (index, user) => {");
                    Page.Response.Write("                                    $('#azureadusersSelect').append('<option title=\"' + user.DisplayName + '\" value=\"' + user.UserPrincipalName + '\">' + user.DisplayName + '</option>');");
                    Page.Response.Write("                                }");
                    Page.Response.Write("                            );");

                    Page.Response.Write("                            $('#azureadusersSelect option').each(function () {");
                    Page.Response.Write("                                $(this).attr('value', $(this).attr('value').replace(/\\^/g, \"&#94;\"));");
                    Page.Response.Write("                            });");

                    // The range end here adds the list length rather than the array length minus
                    // one, because the count is a separate property and not an element of the
                    // list.
                    Page.Response.Write("                            $('#totalusers').html('(' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + 1) + '-' + ((parseInt(page) - 1) * $('#displayUsersSelect').val() + azureUsersDto.AzureAdUsers.length) + '/' + azureUsersDto.Count + ')');");

                    Page.Response.Write("                            $('#userPages').html(('<a id=\"prevusers\" class=\"changeuserpage prevbtn ' + (parseInt(page) === 1 ? 'disabled' : '') + '\" href=\"' + (parseInt(page) - 1) + '\"><img width=\"12\" height=\"12\" align=\"middle\" style=\" margin-left: -1px; margin-right: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/back_enabled.png\">&nbsp;Previous</a>') + ' - <b style=\"margin-left: 5px; margin-right: 5px;\">' + parseInt(page) + '/' + amount + '</b> - ' + ('<a id=\"nextusers\" class=\"changeuserpage nextbtn ' + (parseInt(page) < amount ? '' : 'disabled') + '\" href=\" ' + (parseInt(page) + 1) + '\"><span>Next</span>&nbsp;<img width=\"12\" height=\"12\" align=\"middle\" style=\"margin-right: -1px; margin-left: 5px;\" src=\"" + LS.General.PathPrefix() + "css/images/forward_enabled.png\"></a>'));");

                    Page.Response.Write("                            enableAll();");
                    Page.Response.Write("                            busy = false;");
                    Page.Response.Write("                        }");
                    Page.Response.Write("                    });");
                    Page.Response.Write("                }");
                    Page.Response.Write("            }");
                    
                    // Clicking the tab that is already selected only cancels the link.
                    Page.Response.Write("            $(document).on('click', '#selectuserfrm #SelectServerTab .selectedtab', function (e) {");
                    Page.Response.Write("                e.preventDefault();");
                    Page.Response.Write("            });");
                    
                    // Switching tabs restyles the old and new tab, swaps their selectedtab and
                    // unselectedtab classes, clears the search box, shows only the new tab's list,
                    // sets the title and domain selector, stores the tab's search type in the
                    // hidden selectedType input, and loads page 1.
                    Page.Response.Write("            $(document).on('click', '#selectuserfrm #SelectServerTab .unselectedtab', function (e) {");
                    Page.Response.Write("                e.preventDefault();");

                    Page.Response.Write("                var selectedTab = $('#selectuserfrm #SelectServerTab .selectedtab');");

                    // Light mode swaps the tab edge and background images; dark mode moves the
                    // active-dark-tab class instead. The check reads the same user setting as
                    // darkMode.
                    if (!LS.User.Current().DarkMode)
                    {
                        Page.Response.Write("                selectedTab.find('div:first-child img').attr('src', '" + LS.General.PathPrefix() + "images/tabl.png');");
                        Page.Response.Write("                selectedTab.find('div:nth-child(2)').css({ 'background-image': 'url(" + LS.General.PathPrefix() + "images/tabback.png)' });");
                        Page.Response.Write("                selectedTab.find('div:nth-child(3) img').attr('src', '" + LS.General.PathPrefix() + "images/tabr.png');");
                        Page.Response.Write("                $(this).find('div:first-child img').attr('src', '" + LS.General.PathPrefix() + "images/tablw.png');");
                        Page.Response.Write("                $(this).find('div:nth-child(2)').css({ 'background-image': 'url(" + LS.General.PathPrefix() + "images/tabbackw.png)' });");
                        Page.Response.Write("                $(this).find('div:nth-child(3) img').attr('src', '" + LS.General.PathPrefix() + "images/tabrw.png');");
                    }
                    else
                    {
                        Page.Response.Write("                selectedTab.find('> div').removeClass('active-dark-tab');");
                        Page.Response.Write("                $(this).find('> div').addClass('active-dark-tab');");
                    }

                    Page.Response.Write("                selectedTab.attr('class', 'unselectedtab');");
                    Page.Response.Write("                $(this).attr('class', 'selectedtab');");

                    Page.Response.Write("                $('#selectuserfrm #usertxt').val('');");

                    Page.Response.Write("                switch ($(this).attr('id')) {");
                    Page.Response.Write("                    case 'userstab':");
                    Page.Response.Write("                        $('.userSelectList').hide();");
                    Page.Response.Write("                        $('#userSelect').show();");
                    Page.Response.Write("                        $('#selectUsersTitle').html('All Users ');");
                    Page.Response.Write("                        $('#domSelectDiv').show();");
                    // selectedType receives the integer value of the matching
                    // LS.Enums.AssetUserSearchType member, written into the script on the server;
                    // the hidden input starts at 1 in RenderSelectUserForm.
                    Page.Response.Write("                        $('#selectuserfrm #selectedType').val('" + HttpUtility.HtmlEncode((int)LS.Enums.AssetUserSearchType.Miletrausers) + "');");
                    Page.Response.Write("                        $('#ADLegend').show();");
                    Page.Response.Write("                        showUsers(1);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                    case 'oustab':");
                    Page.Response.Write("                        $('.userSelectList').hide();");
                    Page.Response.Write("                        $('#ouSelect').show();");
                    Page.Response.Write("                        $('#selectUsersTitle').html('All OUs ');");
                    Page.Response.Write("                        $('#domSelectDiv').show();");
                    Page.Response.Write("                        $('#selectuserfrm #selectedType').val('" + HttpUtility.HtmlEncode((int)LS.Enums.AssetUserSearchType.OU) + "');");
                    Page.Response.Write("                        $('#ADLegend').hide();");
                    Page.Response.Write("                        showOus(1);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                    case 'adgroupsstab':");
                    Page.Response.Write("                        $('.userSelectList').hide();");
                    Page.Response.Write("                        $('#adgroupSelect').show();");
                    Page.Response.Write("                        $('#selectUsersTitle').html('All AD groups ');");
                    Page.Response.Write("                        $('#domSelectDiv').show();");
                    Page.Response.Write("                        $('#selectuserfrm #selectedType').val('" + HttpUtility.HtmlEncode((int)LS.Enums.AssetUserSearchType.AdGroup) + "');");
                    Page.Response.Write("                        $('#ADLegend').hide();");
                    Page.Response.Write("                        showAdGroups(1);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                    case 'localuserstab':");
                    Page.Response.Write("                        $('.userSelectList').hide();");
                    Page.Response.Write("                        $('#localusersSelect').show();");
                    Page.Response.Write("                        $('#selectUsersTitle').html('All local users ');");
                    Page.Response.Write("                        $('#domSelectDiv').hide();");
                    Page.Response.Write("                        $('#selectuserfrm #selectedType').val('" + HttpUtility.HtmlEncode((int)LS.Enums.AssetUserSearchType.LocalUser) + "');");
                    Page.Response.Write("                        $('#ADLegend').hide();");
                    Page.Response.Write("                        showLocalUsers(1);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                    case 'azureaduserstab':");
                    Page.Response.Write("                        $('.userSelectList').hide();");
                    Page.Response.Write("                        $('#azureadusersSelect').show();");
                    Page.Response.Write("                        $('#selectUsersTitle').html('All " + HttpUtility.HtmlEncode("Microsoft Entra ID (Azure Active Directory)") + " users ');");
                    Page.Response.Write("                        $('#domSelectDiv').hide();");
                    Page.Response.Write("                        $('#selectuserfrm #selectedType').val('" + HttpUtility.HtmlEncode((int)LS.Enums.AssetUserSearchType.AzureAdUser) + "');");
                    Page.Response.Write("                        $('#ADLegend').hide();");
                    Page.Response.Write("                        showAzureAdUsers(1);");
                    Page.Response.Write("                        break;");
                    Page.Response.Write("                }");
                    Page.Response.Write("            });");
                    Page.Response.Write("        </script>");

                    selectuserfrm.RenderControl(writer);
                    break;
                // Relation dialog: its first dialog button starts disabled through jQuery UI's
                // button('disable'), and the date boxes get datepickers in the user's date format
                // and first day of week.
                case "addrelation":
                    Page.Response.Write("<script type=\"text/javascript\">");
                    Page.Response.Write("    $(document).ready(function () {");
                    Page.Response.Write("        $('#frmAddRelation').parent().parent().find('.ui-dialog-buttonset button:first-child').button('disable');");
                    Page.Response.Write("    });");

                    Page.Response.Write("    $(\".datepicker\").datepicker({ dateFormat: '" + LS.User.Current().JDateFormat + "', firstDay: '" + LS.User.Current().Firstdayofweek + "' });");

                    // The datepickers are disabled at once and re-enabled after 100ms, so for that
                    // short moment no picker opens on the date boxes.
                    Page.Response.Write("    $(\".datepicker\").datepicker('disable');");
                    Page.Response.Write("    setTimeout(function() { $(\".datepicker\").datepicker('enable'); }, 100);");
                    Page.Response.Write("</script>");

                    frmAddRelation.RenderControl(writer);
                    break;
                // Image upload gets its own body element with the same darkMode colours as addDoc.
                case "imgupload":
                    Page.Response.Write("<body style=\"background: " + (darkMode ? "#1D2125" : "#ffffff") + "; color: " + (darkMode ? "#ffffff" : "#000000") + ";\">");
                    frmUploadImg.RenderControl(writer);
                    Page.Response.Write("</body>");
                    break;
                case "addtolocation":
                    Page.Response.Write("        <script type=\"text/javascript\">");
                    // assetid must be an integer: int.Parse throws on a missing or non-numeric
                    // value. When the asset already has a location, the script alerts and then
                    // closes and removes #DialogLoader once the page is ready; the form itself is
                    // still written.
                    if (new LS.Controllers.AssetRelationController(new LS.DAL.AssetRelationRepository()).HasLocation(int.Parse(Request["assetid"])))
                    {
                        Page.Response.Write("            $(document).ready(function () {");
                        Page.Response.Write("                CustomAlert('This asset has already been added to a location.', 'Error', 'error');");
                        Page.Response.Write("                $(\"#DialogLoader\").dialog('close');");
                        Page.Response.Write("                $(\"#DialogLoader\").remove();");
                        Page.Response.Write("            });");
                    }
                    Page.Response.Write("        </script>");

                    frmaddtolocation.RenderControl(writer);
                    break;
                case "masseditinfo":
                    // The help dialog removes the second button of its dialog's button set at
                    // load, leaving the others in place.
                    Page.Response.Write(@"    <style type=""text/css"">
        #masseditinfoform img 
        {
            box-shadow: 2px 2px 2px #ccc;   
        }
    </style>
    <script type=""text/javascript"">
        $(document).ready(function () {
            $('#masseditinfoform').parent().next().find('.ui-dialog-buttonset button:nth-child(2)').remove();
        });
    </script>");

                    masseditinfoform.RenderControl(writer);
                    break;
            }
        }

        /// <summary>
        /// Body of the document upload form: the output of LS.General.GetCsrfHtml() first, then a
        /// table with the file input, the display name box and an error row, then the hidden Upload
        /// button.
        /// </summary>
        private void RenderAddDocForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write(LS.General.GetCsrfHtml());
            Page.Response.Write("<table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">");
            Page.Response.Write("<tr><td>File location:</td><td>");
            fileup.RenderControl(writer);
            Page.Response.Write("</td></tr><tr><td><label>Display name:</label></td><td>");
            txtdocname.RenderControl(writer);
            Page.Response.Write("</td></tr><tr class=\"ui-state-error\"><td colspan=\"2\">");
            // An absent error value makes Request return null, which differs from the empty
            // string, so an empty span is written; a present value is written HTML-encoded.
            if (Request["error"] != "")
            {
                Page.Response.Write(" <span class=\"ui-state-error-text rred\">" + HttpUtility.HtmlEncode(Request["error"]) + "</span>  ");
            }
            Page.Response.Write("</td></tr></table>");
            Page.Response.Write("<div style=\"visibility: hidden\">");
            btnOK.RenderControl(writer);
            Page.Response.Write("</div>");
        }

        /// <summary>
        /// Lists asset groups from tblAssetGroups, ordered by name, as the options of the group
        /// select.
        /// </summary>
        private void RenderAddToGroupForm(HtmlTextWriter writer, Control container)
        {
            DataTable assetGroupsDt = LS.DB.ExecuteDataset("SELECT AssetGroupID, AssetGroup FROM tblAssetGroups WITH (NOLOCK) WHERE Builtin=0 AND Dynamic = 0 OR Dynamic IS NULL ORDER BY AssetGroup");
            // size 10 shows ten rows at once, and multiple lets several groups be chosen together.
            Page.Response.Write("<select class=\"required\" name=\"AddToGroupSelect\" id=\"AddToGroupSelect\" size=\"10\" multiple=\"multiple\" style=\"float: left; margin-right: 20px; max-height: 160px; margin-left: 10px;max-width: 550px;overflow: auto;width:auto;min-width:160px;\">");
            foreach (DataRow row in assetGroupsDt.Rows)
            {
                // String.Format writes AssetGroupID as the value and the encoded group name into
                // both the title and the text.
                Page.Response.Write(String.Format("<option value=\"{0}\" title=\"{1}\">{1}</option>", row["AssetGroupID"], Server.HtmlEncode(row["AssetGroup"].ToString())));
            }
            Page.Response.Write("</select>");
            Page.Response.Write("<input id=\"ToAppend\" type=\"hidden\"/>");

            Page.Response.Write("<br class=\"clear\"/>");
            // The add-group link's href is what the addtogroup script opens in a nested dialog
            // instead of following it.
            Page.Response.Write("<a class=\"btn addnewgroup\" id=\"addAssetGroup\" href=\"" + LS.General.PathPrefix() + "configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup\" style=\"float:left; margin-left: 10px; margin-top: 10px; margin-bottom: 10px;\">");
            Page.Response.Write("<img width=\"10\" height=\"10\" style=\"padding-top:2px\" src=\"" + LS.General.PathPrefix() + "images/plus.png\"> Add new group");
            Page.Response.Write("</a>");
        }

        /// <summary>
        /// Edit-comment body: the stored comment goes inside the textarea, HTML-encoded.
        /// </summary>
        private void RenderCommentForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("<label>Comment:&nbsp;</label>");
            Page.Response.Write("<textarea name=\"txtcomment\" cols=\"60\" rows=\"6\" id=\"txtcomment\" class=\"required\">" + HttpUtility.HtmlEncode(comment) + "</textarea>");
        }

        /// <summary>
        /// Sheet QR settings. The hostname box defaults to the request's scheme, host and port
        /// followed by LS.General.PathPrefix(); a non-empty Qrcodehostname from the LSW config row
        /// replaces it.
        /// </summary>
        private void RenderQrCodesForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("   <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">");
            Page.Response.Write("<tr><td><label>Hostname:</label></td><td>");
            Uri hostURI = System.Web.HttpContext.Current.Request.Url;
            string hostname = hostURI.Scheme + Uri.SchemeDelimiter + hostURI.Host + ":" + hostURI.Port.ToString() + LS.General.PathPrefix();
            // If the query returns no row, ExecuteScalar gives null and ToString throws; a DBNull
            // value converts to an empty string and keeps the default hostname.
            string userhostname = LS.DB.ExecuteScalar("SELECT Qrcodehostname FROM TsysConfig WHERE Config='LSW' ").ToString();
            if (userhostname != "")
            {
                hostname = userhostname;
            }
            Page.Response.Write("<input class=\"required\" id=\"hostname\" name=\"hostname\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(hostname) + "\" style=\"width: 200px;\"/>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label>Save using:</label></td><td>");
            // Posted select values: typeselect 1 to 3, papertype 1 or 2, and orientation 1 for
            // Landscape or 2 for Portrait, the values the qrcodes script tests.
            Page.Response.Write("<select id=\"typeselect\" name=\"typeselect\" style=\"width: 130px;\">");
            Page.Response.Write("   <option value=\"1\">Asset ID</option>");
            Page.Response.Write("   <option value=\"2\">Asset Name</option>");
            Page.Response.Write("   <option value=\"3\">Serial Number</option>");
            Page.Response.Write("</select>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label>Paper type:</label></td><td>");
            Page.Response.Write("<select id=\"papertype\" name=\"papertype\" style=\"width: 130px;\">");
            Page.Response.Write("   <option value=\"1\">A4 (Europe/Japan)</option>");
            Page.Response.Write("   <option value=\"2\">Letter (America)</option>");
            Page.Response.Write("</select>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label>Page orientation:</label></td><td>");
            Page.Response.Write("<select id=\"orientation\" name=\"orientation\" style=\"width: 130px;\">");
            Page.Response.Write("   <option value=\"1\">Landscape</option>");
            Page.Response.Write("   <option value=\"2\">Portrait</option>");
            Page.Response.Write("</select>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label>Document type:</label></td><td>");
            // The document type box is read-only and starts at 5x3; clicking it opens the label
            // document list, and enableOptions reads its value.
            Page.Response.Write("<input class=\"required\" readonly=\"readonly\" id=\"ToAppend\" name=\"ToAppend\" type=\"text\" value=\"5x3\" style=\"width: 50px;\"/>");
            Page.Response.Write("</td></tr>");
            // Checkbox defaults are Text next to code and Show URL checked and Title on top
            // unchecked; enableOptions then disables or forces them per type. Each label sits in
            // the previous cell, which is the one disableCheckbox greys.
            Page.Response.Write("<tr><td><label for=\"textalign\">Text next to code:</label></td><td>");
            Page.Response.Write("<input id=\"textalign\" name=\"textalign\" type=\"checkbox\" checked=\"checked\"/>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label for=\"url\">Show URL:</label></td><td>");
            Page.Response.Write("<input id=\"url\" name=\"url\" type=\"checkbox\" checked=\"checked\"/>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label for=\"titleposition\">Title on top of code:</label></td><td>");
            Page.Response.Write("<input id=\"titleposition\" name=\"titleposition\" type=\"checkbox\"/>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label>Color code:</label></td><td>");
            Page.Response.Write("<input type=\"text\" id=\"colorSelect\" style=\"width:20px; background-color: #000000\"/>");
            Page.Response.Write("<input type=\"hidden\" id=\"color\" name=\"color\" value=\"000000\"/>");
            Page.Response.Write("</td></tr></table>");
        }

        /// <summary>
        /// Label document list, one option per tsysLabelDocs row with ten rows visible. The option
        /// value is the type text with every space removed; that value names the example image and
        /// supplies the digits the labeldocs script multiplies.
        /// </summary>
        private void RenderLabelDocsForm(HtmlTextWriter writer, Control container)
        {
            DataTable labelDocs = LS.DB.ExecuteDataset("SELECT type FROM tsysLabelDocs WITH (NOLOCK)");
            Page.Response.Write("<select class=\"required\" name=\"LabelDocSelect\" id=\"LabelDocSelect\" size=\"10\" style=\"float: left; margin-right: 20px; max-height: 160px; margin-left: 10px;\">");
            foreach (DataRow row in labelDocs.Rows)
            {
                Page.Response.Write(String.Format("<option value=\"{0}\">{1}</option>", row["type"].ToString().Replace(" ", ""), row["type"]));
            }
            Page.Response.Write("</select>");
        }

        /// <summary>
        /// Single-code settings: the same hostname rule and save-by select as RenderQrCodesForm,
        /// then a size list, a show-name checkbox and the colour fields.
        /// </summary>
        private void RenderQrCodeSingleForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("   <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">");
            Page.Response.Write("<tr><td><label>Hostname:</label></td><td>");
            Uri hostURI = System.Web.HttpContext.Current.Request.Url;
            string hostname = hostURI.Scheme + Uri.SchemeDelimiter + hostURI.Host + ":" + hostURI.Port.ToString() + LS.General.PathPrefix();
            string userhostname = LS.DB.ExecuteScalar("SELECT Qrcodehostname FROM TsysConfig WHERE Config='LSW' ").ToString();
            if (userhostname != "")
            {
                hostname = userhostname;
            }
            Page.Response.Write("<input class=\"required\" id=\"hostname\" name=\"hostname\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(hostname) + "\" style=\"width: 200px;\"/>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label>Save using:</label></td><td>");
            Page.Response.Write("<select id=\"typeselect\" name=\"typeselect\" style=\"width: 130px;\">");
            Page.Response.Write("   <option value=\"1\">Asset ID</option>");
            Page.Response.Write("   <option value=\"2\">Asset Name</option>");
            Page.Response.Write("   <option value=\"3\">Serial Number</option>");
            Page.Response.Write("</select>");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td><label>Size code:</label></td><td>");
            Page.Response.Write("<select id=\"sizeselect\" name=\"sizeselect\" style=\"width: 75px;\">");
            // 22 sizes for i from 1 to 22: the posted value is i + 2 and the shown pixel size i *
            // 37 + 75, so i = 1 gives value 3 shown as 112, and i = 22 gives value 24 shown as
            // 889.
            for (int i = 1; i < 23; i++)
            {
                Page.Response.Write("<option value=\"" + HttpUtility.HtmlEncode(i + 2) + "\">" + HttpUtility.HtmlEncode(((i * 37) + 75)) + "</option>");
            }
            Page.Response.Write("</select>");
            Page.Response.Write("&nbsp;px");
            Page.Response.Write("</td></tr>");
            Page.Response.Write("<tr><td>&nbsp;</td>");
            Page.Response.Write("<td><label><input type=\"checkbox\" id=\"showname\" name=\"showname\"/>Show asset name</label></td></tr>");
            Page.Response.Write("<tr><td><label>Color code:</label></td>");
            Page.Response.Write("<td><input type=\"text\" id=\"colorSelect\" style=\"width:20px; background-color: #000000\"/>");
            Page.Response.Write("<input type=\"hidden\" id=\"color\" name=\"color\" value=\"000000\"/>");
            Page.Response.Write("</td></tr></table>");
        }

        /// <summary>
        /// Writes the single template row of the custom-field editor. Each option carries
        /// data-type, which picks the editor, and data-info; its value is the field's Customname,
        /// the key into the script's fieldValues map and the suffix of the editor's xx name.
        /// </summary>
        private void RenderAssetFieldsChangeForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("    <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\" id=\"customFieldsTable\">");
            Page.Response.Write("        <tr id=\"customfieldtr\">");
            Page.Response.Write("        <td class=\"customfieldtd\" style=\"position: relative;\">");
            Page.Response.Write("        <select class=\"fieldSelect\" name=\"fieldSelect\" style=\"width: 150px; float: left;\">");
            Page.Response.Write("           <option value=\"-1\">No field selected...</option>");

            foreach (DataRow row in CustomFieldValues.Rows)
            {
                Page.Response.Write("           <option data-custom=\"1\" data-type=\"" + HttpUtility.HtmlEncode(row["Type"]) + "\" data-info=\"" + HttpUtility.HtmlEncode(row["Info"]) + "\" value=\"" + HttpUtility.HtmlEncode(row["Customname"]) + "\">" + HttpUtility.HtmlEncode(row["Displayname"]) + "</option>");
            }

            Page.Response.Write("        </select>");
            Page.Response.Write("        <div class=\"fieldFillIn\" style=\"float: left; margin-left: 5px;\"></div>");
            Page.Response.Write("        <a style=\"position: absolute; left: 380px;\" href=\"#\" class=\"removeCustomField btn\" title=\"remove field\"><img src=\"" + LS.General.PathPrefix() + "images/minus.png\" alt=\"remove field\"/></a>");
            Page.Response.Write("        </td>");
            Page.Response.Write("        </tr>");
            Page.Response.Write("    </table>");
        }

        /// <summary>
        /// User picker body. Tabs are written only when relations=1; without them loadTab finds no
        /// selected tab. All five lists are written empty with only #userSelect visible, and each
        /// gets the multiple attribute when multiple=1.
        /// </summary>
        private void RenderSelectUserForm(HtmlTextWriter writer, Control container)
        {
            // GetAllUserdomains supplies the strings that fill #domselect, each written encoded as
            // both value and text in the order returned.
            List<string> domains = new LS.Controllers.ActiveDirectoryController(new LS.DAL.ActiveDirectoryRepository()).GetAllUserdomains();

            if (Request["relations"] == "1")
            {
                Page.Response.Write("<div class=\"scanningblock\" style=\"width:100%; padding: 0px; margin-top: 10px;\"><div id=\"SelectServerTab\" style=\"margin-top: 0px;width:100%\"><div class=\"menubar\" style=\"position: relative; height: 30px;\"><div id=\"menuheader\"><div>");
                // LsTabsControl receives five names, icons and ids in matching order; the ids are
                // the ones loadTab and the tab click handler switch on, and AD users is
                // preselected.
                Page.Response.Write(new LS.CustomControls.LsTabsControl()
                {
                    ID = "selectserverd",
                    Selected = "AD users",
                    CustomStyle = "float: left;",
                    Names = new List<string>() { "AD users", "OUs", "AD groups", "Local users", "Microsoft Entra ID users" },
                    Icons = new List<string>() { "users.png", "ou.gif", "user2.png", "user.png", "azureAd16.png" },
                    Ids = new List<string>() { "userstab", "oustab", "adgroupsstab", "localuserstab", "azureaduserstab" }
                });
                Page.Response.Write("</div><div class=\"clearall\"></div></div></div></div></div><br class=\"clear\"/><br />");
            }

            Page.Response.Write("        <div id=\"selectFromAllUsers\">");

            Page.Response.Write("            <div style=\"display: flex\">");
            Page.Response.Write("                <div style=\"width: 210px; display: flex; align-items: center; margin-bottom: 5px;\">");
            Page.Response.Write("                    <span id=\"selectUsersTitle\">All Users </span>");
            Page.Response.Write("                    <span id=\"totalusers\"></span>");
            Page.Response.Write("                </div>");
            Page.Response.Write("                <div style=\"margin-left: auto\">");
            Page.Response.Write("                    <label style=\"float:none\">Display:</label>");
            Page.Response.Write("                    <select class=\"required stylish\" name=\"displayUsersSelect\" id=\"displayUsersSelect\" style=\"margin-right: 0px; margin-left: 5px; width: 65px; position: relative;float:none\">");
            Page.Response.Write("                        <option value=\"250\">250</option>");
            Page.Response.Write("                        <option value=\"500\">500</option>");
            Page.Response.Write("                        <option value=\"1000\">1000</option>");
            Page.Response.Write("                        <option value=\"2500\">2500</option>");
            Page.Response.Write("                        <option value=\"5000\">5000</option>");
            Page.Response.Write("                    </select>");
            Page.Response.Write("                </div>");
            Page.Response.Write("            </div>");
            Page.Response.Write("            <div id=\"userPages\" style=\"height: 20px; margin-bottom: 15px; width: 100%;\">");
            Page.Response.Write("                previous - 1 - next page");
            Page.Response.Write("            </div>");
            Page.Response.Write("            <div id=\"domSelectDiv\" style=\"display: flex\">");
            Page.Response.Write("                <label for=\"domselect\" style=\"float: none; white-space: nowrap\">User domain: </label>");
            Page.Response.Write("                <select id=\"domselect\" class=\"stylish\" style=\"margin-left: 5px;width: 100%;float:none\">");
            foreach (string dom in domains)
            {
                Page.Response.Write("                        <option value=\"" + HttpUtility.HtmlEncode(dom) + "\">" + HttpUtility.HtmlEncode(dom) + "</option>");
            }

            Page.Response.Write("                </select>");
            Page.Response.Write("            </div>");
            Page.Response.Write("            <input id=\"usertxt\" type=\"text\" style=\"max-height: 160px;width: 100%; margin-top: 5px;\" placeholder=\"Search...\"/>");
            // userSelect is the only list visible at first; the others start with display none and
            // the tab click handler swaps which one shows.
            Page.Response.Write("            <select class=\"required stylish userSelectList\" name=\"userSelect\" id=\"userSelect\" size=\"15\" style=\"height: 200px;width: 100%; position: relative;\" " + (Request["multiple"] == "1" ? "multiple = \"multiple\"" : "") + "></select>");
            Page.Response.Write("            <select class=\"required stylish userSelectList\" name=\"ouSelect\" id=\"ouSelect\" size=\"15\" style=\"height: 200px;width: 100%; position: relative; display: none;\" " + (Request["multiple"] == "1" ? "multiple = \"multiple\"" : "") + "></select>");
            Page.Response.Write("            <select class=\"required stylish userSelectList\" name=\"adgroupSelect\" id=\"adgroupSelect\" size=\"15\" style=\"height: 200px;width: 100%; position: relative; display: none;\" " + (Request["multiple"] == "1" ? "multiple = \"multiple\"" : "") + "></select>");
            Page.Response.Write("            <select class=\"required stylish userSelectList\" name=\"localusersSelect\" id=\"localusersSelect\" size=\"15\" style=\"height: 200px;width: 100%; position: relative; display: none;\" " + (Request["multiple"] == "1" ? "multiple = \"multiple\"" : "") + "></select>");
            Page.Response.Write("            <select class=\"required stylish userSelectList\" name=\"azureadusersSelect\" id=\"azureadusersSelect\" size=\"15\" style=\"height: 200px;width: 100%; position: relative; display: none;\" " + (Request["multiple"] == "1" ? "multiple = \"multiple\"" : "") + "></select>");
            Page.Response.Write("            <br class=\"clear\"/>");
            Page.Response.Write("        </div>");
            Page.Response.Write("        <label id=\"ADLegend\" style=\"margin-left: 25px; position: relative; top: -10px \">* User is disabled in AD.</label>");

            // selectedType starts at 1 and is overwritten with the enum value of each tab the user
            // switches to.
            Page.Response.Write("        <input type=\"hidden\" id=\"selectedType\" name=\"selectedType\" value=\"1\"/>");
        }

        /// <summary>
        /// Relation form body: relation types of the UserAsset kind as options, a required start
        /// date, an optional end date, the asset and user picker links, comments, and three hidden
        /// fields for the chosen asset or user.
        /// </summary>
        private void RenderAddRelationForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("            <table cellpadding=\"2\" style=\"font-family:Arial, Helvetica, sans-serif;font-size:12px\">");
            //relation type
            Page.Response.Write("                <tr>");
            Page.Response.Write("                    <td><label style=\"white-space: nowrap;\">Relation type:</label></td>");
            Page.Response.Write("                    <td>");
            LS.Controllers.AssetRelationController controller = new LS.Controllers.AssetRelationController(new LS.DAL.AssetRelationRepository());
            List<LS.Models.Assets.AssetRelationType> relationTypes = controller.GetAssetRelationTypes(LS.Enums.RelationType.UserAsset);
            Page.Response.Write("                        <select id=\"typeSelect\" name=\"typeSelect\">");
            foreach (LS.Models.Assets.AssetRelationType relationType in relationTypes)
            {
                Page.Response.Write("                            <option value=\"" + HttpUtility.HtmlEncode(relationType.RelationTypeId) + "\">" + HttpUtility.HtmlEncode(relationType.Name) + "</option>  ");
            }
            Page.Response.Write("                        </select>");
            Page.Response.Write("                    </td>");
            Page.Response.Write("                </tr>");
            //start date
            Page.Response.Write("                <tr>");
            Page.Response.Write("                    <td><label for=\"startdate\">Start Date:</label></td>");
            Page.Response.Write("                    <td>");
            // The start date is prefilled with DateTime.Now formatted by the user's DateFormat
            // string and carries the datepicker class the addrelation script binds.
            Page.Response.Write("                        <input id=\"startdate\" class=\"datepicker required\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(DateTime.Now.ToString(LS.User.Current().DateFormat)) + "\" name=\"startdate\">");
            Page.Response.Write("                    </td>");
            Page.Response.Write("                </tr>");
            //end date
            Page.Response.Write("                <tr>");
            Page.Response.Write("                    <td><label for=\"enddate\">End Date:</label></td>");
            Page.Response.Write("                    <td>");
            Page.Response.Write("                        <input id=\"enddate\" class=\"datepicker\" type=\"text\" name=\"enddate\">");
            Page.Response.Write("                    </td>");
            Page.Response.Write("                </tr>");
            //asset / user selection
            Page.Response.Write("                <tr>");
            Page.Response.Write("                    <td><label style=\"white-space: nowrap;\">Asset / User:</label></td>");
            Page.Response.Write("                    <td id=\"selectedForRelation\" style=\"white-space: nowrap;\">");
            Page.Response.Write("                        <a href=\"#\" id=\"selectAssetForRelation\" class=\"btn\"><img width=\"10\" height=\"10\" src=\"" + LS.General.PathPrefix() + "images/block.png\" alt=\"\"/>&nbsp;Select Asset</a>");
            Page.Response.Write("                    </td>");
            Page.Response.Write("                </tr>");
            Page.Response.Write("                <tr>");
            Page.Response.Write("                    <td>&nbsp;</td>");
            Page.Response.Write("                    <td><a href=\"#\" id=\"selectUserForRelation\" class=\"btn\"><img width=\"10\" height=\"10\"src=\"" + LS.General.PathPrefix() + "images/user.png\" alt=\"\"/>&nbsp;Select User, OU or AD group</a></td>");
            Page.Response.Write("                </tr>");
            Page.Response.Write("                <tr>");
            Page.Response.Write("                    <td>&nbsp;</td>");
            Page.Response.Write("                    <td><a href=\"#\" id=\"selectMostLoggedOn\" class=\"btn\"><img width=\"10\" height=\"10\"src=\"" + LS.General.PathPrefix() + "images/usersm.png\" alt=\"\"/>&nbsp;Top Console User</a></td>");
            Page.Response.Write("                </tr>");
            //comment
            Page.Response.Write("                <tr>");
            Page.Response.Write("                    <td valign=\"top\"><label>Comments:</label></td>");
            Page.Response.Write("                    <td>");
            Page.Response.Write("                        <textarea id=\"comments\" name=\"comments\" rows=\"5\" cols=\"30\"></textarea>");
            Page.Response.Write("                    </td>");
            Page.Response.Write("                </tr>");

            Page.Response.Write("            </table>");

            // assetOrUser, assetOrUserData and assetUserRelationType start empty and post with the
            // form under those names.
            Page.Response.Write("            <input type=\"hidden\" id=\"assetOrUser\" name=\"assetOrUser\"/>");
            Page.Response.Write("            <input type=\"hidden\" id=\"assetOrUserData\" name=\"assetOrUserData\"/>");
            Page.Response.Write("            <input type=\"hidden\" id=\"assetUserRelationType\" name=\"assetUserRelationType\"/>");
        }

        /// <summary>
        /// Image upload body: the GetCsrfHtml output, the extension note, the file input, the
        /// encoded error text, the hidden Upload button and a hidden Processing File block.
        /// </summary>
        private void RenderUploadImgForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("    " + LS.General.GetCsrfHtml());
            Page.Response.Write("    <table style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">");
            Page.Response.Write("        <tr>");
            Page.Response.Write("            <td>Accepted file extensions: .jpg, .png, .gif and .bmp</td>");
            Page.Response.Write("        </tr>");
            Page.Response.Write("    </table>");
            Page.Response.Write("    <table width=\"100%\" style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">");
            Page.Response.Write("         <tr>");
            Page.Response.Write("             <td>File location: </td>");
            Page.Response.Write("             <td style=\"text-align: right\">");
            FileText.RenderControl(writer);
            Page.Response.Write("</td>");
            Page.Response.Write("         </tr>");
            Page.Response.Write("    </table>");
            // Server.HtmlEncode of an absent error value yields nothing, so the span is written
            // empty.
            Page.Response.Write("    <span class=\"rred\">" + Server.HtmlEncode(Request["error"]) + "</span>");
            Page.Response.Write("    <div style=\"visibility: hidden\">");
            btnOKimg.RenderControl(writer);
            Page.Response.Write("    </div>");
            Page.Response.Write("    <div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >");
            Page.Response.Write("        <img class=\"loadingGif\" src=\"" + LS.General.PathPrefix() + "images/loading.gif\" />");
            Page.Response.Write("        <br class=\"clear\"/>");
            Page.Response.Write("        <span style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">Processing File ...</span>");
            Page.Response.Write("    </div>");
        }

        /// <summary>
        /// Lists assets whose Assettype is 66 as options of locationSelect, leaving out the asset
        /// named by assetid, sorted by name. The link opens Map.aspx with new=1 and the encoded
        /// assetid as aid.
        /// </summary>
        private void RenderAddToLocationForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("    <table width=\"100%\" id=\"selectmap\">");

            Page.Response.Write("    <tr><td>");

            Page.Response.Write("     <select id=\"locationSelect\" name=\"locationSelect\">");
            // assetid is bound through the @thisid parameter instead of being pasted into the SQL
            // text.
            foreach (DataRow row in LS.DB.ExecuteDataset("SELECT AssetID, Assetname FROM tblAssets WITH (NOLOCK) WHERE Assettype=66 AND AssetID <> @thisid ORDER BY Assetname ASC", LS.DB.NewDBParameter("@thisid", Request["assetid"])).Rows)
            {
                Page.Response.Write("            <option value=\"" + HttpUtility.HtmlEncode(row["AssetID"]) + "\">" + HttpUtility.HtmlEncode(row["Assetname"]) + "</option> ");
            }
            Page.Response.Write("     </select>&nbsp;");
            Page.Response.Write("        <a id=\"newloc\" href=\"" + LS.General.PathPrefix() + "Map.aspx?new=1&aid=" + HttpUtility.HtmlEncode(Request["assetid"]) + "\" class=\"btn\" style=\"margin-top: -2px;\"><img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/addloc.png\" align=\"absbottom\"/>&nbsp;Add to a new location</a>");
            Page.Response.Write("         </td></tr>");

            Page.Response.Write("    </table>");
        }

        /// <summary>
        /// Static help text with three screenshot images, ending with a checkbox named seenit
        /// inside the form.
        /// </summary>
        private void RenderMassEditInfoForm(HtmlTextWriter writer, Control container)
        {
            Page.Response.Write("<p>");
            Page.Response.Write("This page can be used to edit the data of all your assets quickly and easily, just like an excel document.");
            Page.Response.Write("</p>");
            Page.Response.Write("<p style=\"margin-bottom: 5px;\"><img width=\"298\" height=\"165\" alt=\"\" src=\"" + LS.General.PathPrefix() + "images/masseditinfo1.png\"/></p>");

            Page.Response.Write("<p>");
            Page.Response.Write("Simply click on a field, marked with a blue triangle, and a box appears allowing you to change the data.");
            Page.Response.Write("</p>");
            Page.Response.Write("<p style=\"margin-bottom: 5px;\"><img width=\"304\" height=\"166\" alt=\"\" src=\"" + LS.General.PathPrefix() + "images/masseditinfo2.png\"/></p>");

            Page.Response.Write("<p>");
            Page.Response.Write("In case of custom fields it is even possible to select between given options using comboboxes, dropdowns, radiobutton lists, ...");
            Page.Response.Write("</p>");
            Page.Response.Write("<p style=\"margin-bottom: 5px;\"><img width=\"246\" height=\"156\" alt=\"\" src=\"" + LS.General.PathPrefix() + "images/masseditinfo3.png\"/></p>");

            Page.Response.Write("<br class=\"clear\"/>");

            Page.Response.Write("<label style=\"margin-bottom: 5px;\"><input type=\"checkbox\" id=\"seenit\" name=\"seenit\"/>&nbsp;Do not show this in the future.</label>");
        }
    }
}
