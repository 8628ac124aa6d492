// Control field of AddTabs.aspx that its generated class (215 ASP.addtabs_aspx) assigns and no copy of the
// code-behind declares (its designer file is lost).
public partial class AddTabs
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
