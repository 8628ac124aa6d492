public partial class Scanning_Scanning
{
    protected System.Web.UI.WebControls.ContentPlaceHolder HeadContent;

    protected System.Web.UI.WebControls.ContentPlaceHolder MainContent;
}
