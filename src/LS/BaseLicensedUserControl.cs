// Base page of 160's Citrix summary render half (Asset/Summary/CitrixSummaryData.aspx), lost with the rest of its part: a
// NoViewStatePage, as the summary's load half derives from. Its subclass uses only the page's own members (FrameworkInitialize,
// EnableViewState, SetRenderMethodDelegate), so it holds none of its own.
namespace LS
{
    public class BaseLicensedUserControl : NoViewStatePage
    {
    }
}
