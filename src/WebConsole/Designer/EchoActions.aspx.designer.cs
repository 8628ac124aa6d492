// WR-13: the control fields of Scanning/Echo/EchoActions.aspx (080) its designer file held; the generated class
// (080 ASP/scanning_echo_echoactions_aspx.cs) builds its six forms into them.
using System.Web.UI.HtmlControls;

public partial class Scanning_Echo_EchoActions
{
    protected HtmlForm frmselectgroupurls;
    protected HtmlForm frmdeleteasset;
    protected HtmlForm Form1;
    protected HtmlForm delgrpfrm;
    protected HtmlForm delgrpfrm2;
    protected HtmlForm Form2;
}
