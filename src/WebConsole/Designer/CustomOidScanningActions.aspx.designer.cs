// WR-13: the control fields of Scanning/CustomOidScanning/CustomOidScanningActions.aspx (164) its designer file held; the
// generated class (164 ASP/CustomOidScanningActions.aspx.designer.cs) builds its four forms into them.
using System.Web.UI.HtmlControls;

public partial class configuration_CustomOidScanning_CustomOidScanningActions
{
    protected HtmlForm frmEditCustomOidScanningTarget;
    protected HtmlForm FormImportExportOIDs;
    protected HtmlForm selectoidtargetFrm;
    protected HtmlForm getZipFilesFrm;
}
