/*
 * Serves small popup fragments chosen by the action query value, but only on a first
 * (non-postback) request: a delete-user confirmation form, an image upload form, or a logout that
 * abandons the session. BuildControlTree adds the two forms to the page in a fixed order, and the
 * render delegate picks them by that index: Controls[0] is frmDeleteUser and Controls[1] is
 * frmUploadImg. The upload form has its own render delegate that places its two children, again by
 * index, inside hand-written markup. Any other action value writes nothing.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using LS;
using System.Web;

public partial class UserActions : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm frmDeleteUser;
    protected System.Web.UI.HtmlControls.HtmlForm frmUploadImg;
    protected System.Web.UI.WebControls.FileUpload FileText;
    protected System.Web.UI.WebControls.Button btnOK;

    private void RenderUserActions(HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        // On a postback nothing is written, whatever the action value is.
        if(!Page.IsPostBack)
        {
            if (Request["action"] == "deleteuser")
            {
                parameterContainer.Controls[0].RenderControl(__w);
                __w.Write("\r\n");
            }
            else if(Request["action"] == "imgupload")
            {
                // The body tag is written by hand around the upload form so that its colours
                // follow the current user's DarkMode setting.
                bool darkMode = LS.User.Current().DarkMode;

                __w.Write("\r\n<body style=\"background: " + (darkMode ? "#1D2125" : "#ffffff") + "; color: " + (darkMode ? "#ffffff" : "#000000") + ";\">\r\n      " );
                parameterContainer.Controls[1].RenderControl(__w);
                __w.Write("\r\n</body>\r\n");
            } 
            else if(Request["action"] == "logout")
            {
                // Logout writes no markup; Session.Abandon ends the session once the current
                // request completes.
                Session.Abandon();
            }
        }
    }


    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // The control tree and render delegate are set up here, at the start of the lifecycle, so
        // Controls is filled before rendering reads it by index.
        InitializeComponent();
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }

    #region Web Form Designer Generated Code
    private void InitializeComponent()
    {
        this.EnableViewState = false;
        this.EnableEventValidation = false;
        InitializeCulture();
        BuildControlTree();
        this.SetRenderMethodDelegate(RenderUserActions);
    }
    #endregion

    private void BuildControlTree()
    {

        // HtmlForm children
        {

            // The delete form holds only literal confirmation text, with no inputs or buttons of
            // its own.
            HtmlForm currentParent = new HtmlForm();
            frmDeleteUser = currentParent;
            currentParent.ID = "frmDeleteUser";

            System.Web.UI.IAttributeAccessor currentAsAttributeAccessor = ((System.Web.UI.IAttributeAccessor)(currentParent));

            currentAsAttributeAccessor.SetAttribute("class", "frmConfigPopup");

            {
                System.Web.UI.LiteralControl child = new System.Web.UI.LiteralControl();
                child.Text = "\r\n        <p>Are you sure you want to delete this user?</p> \r\n    ";
                ((System.Web.UI.IParserAccessor)(currentParent)).AddParsedSubObject(child);
            }

            ((System.Web.UI.IParserAccessor)(this)).AddParsedSubObject(currentParent);
        }



        // HtmlForm children
        {

            HtmlForm currentParent = new HtmlForm();
            frmUploadImg = currentParent;
            currentParent.ID = "frmUploadImg";
            currentParent.Method = "post";
            currentParent.Name = "frmUploadImg";

            System.Web.UI.IAttributeAccessor currentAsAttributeAccessor = ((System.Web.UI.IAttributeAccessor)(currentParent));

            currentAsAttributeAccessor.SetAttribute("class", "frmConfigPopup");
            // multipart/form-data encoding is needed for the browser to send the FileUpload's file
            // content in the post.
            currentParent.Enctype = "multipart/form-data";
            currentAsAttributeAccessor.SetAttribute("style", "height: 100px;");

            {
                System.Web.UI.WebControls.FileUpload child = new System.Web.UI.WebControls.FileUpload();
                this.FileText = child;
                child.ApplyStyleSheetSkin(this);
                child.ID = "FileText";

                System.Web.UI.IAttributeAccessor childAsAttributeAccessor = ((System.Web.UI.IAttributeAccessor)(child));

                childAsAttributeAccessor.SetAttribute("size", "35");

                childAsAttributeAccessor.SetAttribute("name", "FileText");

                // The accept attribute narrows the browser's file picker to these extensions, the
                // same four named in the help text written by RenderClosureFrmUploadImg.
                childAsAttributeAccessor.SetAttribute("accept", ".jpg, .gif, .bmp, .png");

                ((System.Web.UI.IParserAccessor)(currentParent)).AddParsedSubObject(child);
            }

            {
                System.Web.UI.WebControls.Button child = new System.Web.UI.WebControls.Button();
                this.btnOK = child;
                child.ApplyStyleSheetSkin(this);
                child.ID = "btnOK";
                child.Text = "Upload";

                System.Web.UI.IAttributeAccessor childAsAttributeAccessor = ((System.Web.UI.IAttributeAccessor)(child));

                childAsAttributeAccessor.SetAttribute("class", "btn");

                ((System.Web.UI.IParserAccessor)(currentParent)).AddParsedSubObject(child);
            }

            // Setting a render delegate replaces the form's default child rendering, so
            // RenderClosureFrmUploadImg must render FileText and btnOK itself.
            currentParent.SetRenderMethodDelegate(RenderClosureFrmUploadImg);

            ((System.Web.UI.IParserAccessor)(this)).AddParsedSubObject(currentParent);
        }
    }

    /// <summary>
    /// Children are indexed in the order BuildControlTree added them: 0 is FileText and 1 is btnOK.
    /// The button is rendered inside a hidden div, and the loading block also starts hidden. The
    /// error query value is HTML-encoded before output, and the CSRF markup is written last, inside
    /// the form.
    /// </summary>
    private void RenderClosureFrmUploadImg(HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
    {
        __w.Write("\r\n        <table style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">\r\n            <tr>\r\n                <td>Accepted file extensions: .jpg, .png, .gif and .bmp</td>\r\n            </tr>\r\n        </table>\r\n        <table width=\"100%\" style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">\r\n             <tr>\r\n                 <td>File location: </td>\r\n                 <td style=\"text-align: right\">");
        parameterContainer.Controls[0].RenderControl(__w);
        __w.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span class=\"rred\">");
        __w.Write(Server.HtmlEncode(Request["error"]));
        __w.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
        parameterContainer.Controls[1].RenderControl(__w);
        __w.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >\r\n            <img class=\"loadingGif\" src=\"");
        __w.Write(LS.General.PathPrefix());
        __w.Write("images/loading.gif\" />\r\n            <br class=\"clear\"/>\r\n            <span style=\"font-family:Arial, Helvetica, sans-serif;font-size: 12px;\">Processing File ...</span>\r\n        </div>\r\n        ");
        __w.Write(LS.General.GetCsrfHtml());
        __w.Write("\r\n    ");
    }
}
