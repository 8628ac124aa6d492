/*
 * Runs the web access role check, then hands the form, the text boxes and the public data and
 * settings fields to LS.Widgets.Eventfilter.Load, and sets the save button caption through
 * LS.Tr.Do only after that call returns.
 */
using LS;
using LS.Models;
using LS.WS;
using System;
using System.Data;
using System.Web;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


public partial class Controls_eventfilter : BaseControl
{
    protected System.Web.UI.WebControls.Button save;

    protected System.Web.UI.WebControls.TextBox nrFilters;

    protected System.Web.UI.WebControls.TextBox txttitle;

    protected System.Web.UI.WebControls.TextBox txtdays;

    protected System.Web.UI.WebControls.TextBox txtheight;

    protected System.Web.UI.WebControls.TextBox txttop;

    protected System.Web.UI.HtmlControls.HtmlForm WidgetForm;

    public DataTable domainroles;

    public XElement filters;

    public string height;

    public DataTable ntlogfiles;

    public DataTable result;

    public DataTable sources;

    public string title;


    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.LSWebAccess);
        // Every argument after sender and e is passed by ref, so Load may replace any of these
        // fields outright, including the text boxes and the form, rather than only change their
        // contents.
        LS.Widgets.Eventfilter.Load(sender, e
        , ref WidgetForm
        , ref domainroles
        , ref filters
        , ref height
        , ref ntlogfiles
        , ref result
        , ref sources
        , ref title
        , ref txtdays
        , ref txttitle
        , ref txttop
        , ref txtheight
        , ref nrFilters);
        save.Text = LS.Tr.Do("Save Settings");
    }
}
