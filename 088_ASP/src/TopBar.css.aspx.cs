/*
 * Serves the top bar's stylesheet as a dynamic page so that the search-box icon URLs can carry the
 * application's path prefix. FrameworkInitialize prepares a lightweight page with view state and
 * event validation off, and Render then writes the whole CSS text straight to the output writer.
 * The text is split into fixed verbatim chunks, with the prefix written between them wherever an
 * image URL begins. No controls, post-back handling or per-request input shape the output besides
 * that prefix.
 */
using System;
using System.Web.UI;
using LS;

/// <summary>
/// The page implements the session marker interface, so ASP.NET loads session state for each
/// request even though Render reads none of it.
/// </summary>
public class css_topbar_css : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Returning false stops the runtime from wiring Page_Load-style handlers by name, so Render is
    /// the only code that runs for this page.
    /// </summary>
    protected override bool SupportAutoEvents
    {
        get { return false; }
    }

    /// <summary>
    /// Runs before the control tree is built, so these settings apply before any rendering happens.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        // Matches the charset declared in the Content-Type header that Render adds, so the bytes
        // sent and the declared encoding agree.
        ResponseEncoding = "utf-8";
        // The output is plain CSS with no form, so no view state field or event validation data is
        // needed.
        EnableViewState = false;
        EnableEventValidation = false;
        // Called here explicitly so culture settings are in place before Render runs.
        InitializeCulture();
        // Request validation is switched off for this page; the output depends only on the path
        // prefix, not on request input.
        // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
    }

    /// <summary>
    /// Writes headers and then the stylesheet, interleaving five writes of the prefix with the
    /// literal CSS.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        // Sets the CSS media type, so browsers accept the response as a stylesheet and not as the
        // page's default HTML.
        Response.AddHeader("Content-Type", "text/css; charset=utf-8");
        // Response.Expires counts minutes, so 10080 gives a cache lifetime of 7 days (10080 / 60 /
        // 24).
        Response.Expires = 10080;

        // Read once and reused for every image URL below.
        string prefix = General.PathPrefix();

        // In C# verbatim strings a doubled quote stands for one quote, so the theme selectors
        // below reach the browser as [data-theme="dark"].
        writer.Write(@"


#TopBar {
    display: flex;
    flex-direction: column;
    align-items: flex-start;
    padding: 0px;
    position: fixed;
    width: 100%;
    left: 0px;
    top: 0px;
    z-index: 100;
}

#Horizontal-devider {
    position: static;
    height: 2px;
    background: var(--border-soft-invert);
    flex: none;
    order: 1;
    flex-grow: 0;
    margin: 0px 0px;
    width: 100%;
}

#Frame463 {
    display: flex;
    flex-direction: column;
    align-items: flex-start;
    padding: 0px;
    position: static;
    height: 88px;
    left: 0px;
    top: 0px;
    flex: none;
    order: 0;
    flex-grow: 0;
    margin: 0px 0px;
    width: 100%;
}

#Header {
    display: flex;
    flex-direction: row;
    justify-content: space-between;
    align-items: center;
    position: static;
    height: 56px;
    left: 0px;
    top: 0px;
    background: var(--surface-muted-invert);
    flex: none;
    order: 0;
    flex-grow: 0;
    margin: 0px 0px;
    width: 100%;
}

#NavBar {
    display: flex;
    flex-direction: row;
    align-items: center;
    padding: 0px;
    position: static;
    height: 32px;
    background: var(--surface-canvas);
    flex: none;
    order: 1;
    flex-grow: 0;
    margin: 0px;
    width: 100%;
}

#Frame1 {
    display: flex;
    flex-direction: row;
    align-items: center;
    padding: 0px;
    position: static;
    height: 19px;
    flex: none;
    order: 0;
    flex-grow: 0;
    margin: 0px 16px;
}

#Frame9 {
    display: flex;
    flex-direction: row;
    align-items: flex-start;
    padding: 0px;
    position: static;
    height: 32px;
    flex: none;
    order: 1;
    flex-grow: 0;
    margin-right: 22px;
    background: var(--surface-muted-invert);
}

#Logo {
    position: static;
    flex: none;
    order: 0;
    flex-grow: 0;
}

#MenuVersion {
    position: static;
    height: 18px;
    font-family: 'Inter';
    font-style: normal;
    font-weight: 400;
    font-size: 12px;
    line-height: 150%;
    display: flex;
    align-items: center;
    text-align: center;
    font-feature-settings: 'salt' on;
    color: var(--text-canvas-invert);
    flex: none;
    order: 1;
    flex-grow: 0;
    margin: 3px 10px 0px 4px;
}

/* License message */

#TrialMessage {
    position: static;
    height: 12px;
    font-family: 'Inter';
    font-style: normal;
    font-weight: 400;
    font-size: 12px;
    line-height: 100%;
    font-feature-settings: 'salt' on;
    color: var(--surface-canvas-invert);
    flex: none;
    order: 2;
    flex-grow: 0;
    width: auto;
    white-space: nowrap;
    margin-right: 16px;
}

#TrialMessage table {
    border-left: solid 1px var(--border-hairline);
}

#TrialMessage a {
    color: var(--global-orange-50-base);
    font-weight: 600;
}

#TrialMessage img {
    padding: 0px 4px;
    margin-top: 1px;
}

#LicensePopup {
    position: fixed;
    top: 41px;
    left: 250px;
    background-color: var(--surface-tertiary);
    z-index: 10000;
    padding: 16px;
    border: 1px solid var(--global-neutral-30);
    border-color: var(--border-raised);
    box-shadow: 0px 4px 100px rgba(176, 178, 181, 0.25);
    border-radius: 6px;
    color: var(--text-secondary);
    display: none;
    user-select: none;
    max-width: 256px;
}

#LicensePopup * {
    float: left;
    
}

#LicensePopup div {
    word-wrap: break-word;
    max-width: 220px;
    white-space: break-spaces;
    line-height: 125%;
}

#LicensePopup a {
    padding: 7px 8px;
    background: var(--text-secondary);
    border-radius: 4px;
    color: var(--surface-invert);
    margin-top: 12px;
}

#LicensePopup a:hover {
    background: var(--text-inverse-muted);
    color: var(--surface-invert);
    text-decoration: none;
}

/* Search */

#formc {
    display: flex;
    flex-direction: row;
    align-items: flex-start;
    padding: 0px;
    position: static;
    height: 32px;
    flex: none;
    order: 2;
    flex-grow: 0;
    margin: 0px 8px;
}

#q {
    display: flex;
    flex-direction: row;
    align-items: center;
    padding: 4px 4px 4px 30px;
    position: static;
    width: 200px;
    height: 32px;
    left: 0px;
    top: 0px;
    border: 1px solid #FFFFFF;
    border-color: var(--surface-overlay);
    box-sizing: border-box;
    border-radius: 6px;
    flex: none;
    order: 0;
    flex-grow: 0;
    margin: 0px 0px;
    outline: none;
    background: #ffffff url('");
        // The prefix is joined to the image path with no separator, so it must end with one: a
        // prefix of "/app/" yields '/app/images/search12.png', while "/app" would yield
        // '/appimages/search12.png'.
        writer.Write(prefix);
        writer.Write(@"images/search12.png') no-repeat scroll left 10px center;
    background-color: var(--surface-overlay);
}

#q:focus {
    border: 1px solid var(--global-cyan-50);
    background: #ffffff url('");
        writer.Write(prefix);
        // On focus the light theme switches to the dark icon variant, which stands out against the
        // white background.
        writer.Write(@"images/search12-dark.png') no-repeat scroll left 10px center;
}
[data-theme=""dark""] #q:focus {
    background: var(--global-dark-50) url('");
        // The dark-theme rule has the higher specificity and overrides the focus rule above,
        // swapping back to the light icon on the dark background.
        writer.Write(prefix);
        writer.Write(@"images/search12.png') no-repeat scroll left 10px center;
}

#q:hover {
    background: #ffffff url('");
        writer.Write(prefix);
        // Hover repeats the focus icon swap, so hovering and focusing the box look the same.
        writer.Write(@"images/search12-dark.png') no-repeat scroll left 10px center;
}
[data-theme=""dark""] #q:hover {
    background: var(--global-dark-50) url('");
        // Like the focus case, this dark-theme rule overrides the plain hover rule for dark pages.
        writer.Write(prefix);
        writer.Write(@"images/search12.png') no-repeat scroll left 10px center;
}

#q::placeholder {
    color: var(--text-caption-invert);
}

#q:hover::placeholder {
    color: var(--text-secondary);
}

#q:focus::placeholder {
    color: var(--text-inverse-alt);
}

/* Right part */

#CloudLinkInfo {
    display: flex;
    flex-direction: row;
    align-items: flex-start;
    padding: 0px;
    position: static;
    height: 32px;
    flex: none;
    order: 0;
    flex-grow: 0;
    margin: 0px 24px;
}

#Frame8 {
    display: flex;
    flex-direction: row;
    align-items: center;
    padding: 0px;
    position: static;
    height: 32px;
    flex: none;
    order: 1;
    flex-grow: 0;
}

#CloudLinkButton {
    display: flex;
    flex-direction: row;
    align-items: flex-start;
    padding: 0px;
    position: static;
    width: 184px;
    height: 32px;
    left: 208px;
    top: 0px;
    flex: none;
    order: 1;
    flex-grow: 0;
    margin: 0px 8px;
}

#BarTool {
    display: flex;
    flex-direction: row;
    align-items: flex-start;
    padding: 0px;
    position: static;
    height: 25px;
    flex: none;
    order: 0;
    flex-grow: 0;
    margin: 0px 16px;
}

#userdetails {
    position: static;
    width: 24px;
    height: 24px;
    flex: none;
    order: 1;
    flex-grow: 0;
    margin-top: 1px;
}

#mainlsmenu {
    width: 100%;
    overflow-x: hidden;
    height: 34px;
}
");
    }
}
