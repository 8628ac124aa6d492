/*
 * Shows a static page that tells the visitor their browser is unsupported and lists recommended
 * browsers. In the page lifecycle Page_Load runs before Render, so the LS.Generic.Crash call
 * happens before any markup is written. Render builds the HTML by hand and puts General.PathPrefix
 * in front of each stylesheet and image path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class BrowserNotSupported : System.Web.UI.Page {
    /// <summary>
    /// Only view state is switched off. Render writes raw markup rather than server controls, so
    /// the page has no control state to carry.
    /// </summary>
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        EnableViewState = false;
    }

    protected void Page_Load(object sender, EventArgs e) {
        // The Server object gets a newly created Email object in its emailinfo field before it is
        // passed on, so the call receives a non-null emailinfo.
        LS.Server serv = new LS.Server();

        LS.Email serverEmail = new LS.Email();
        serv.emailinfo = serverEmail;

        LS.Generic.Crash("browserNotSupportedSid", null, serv, "");
    }

    protected override void Render(HtmlTextWriter writer) {
        // The prefix is read once and reused for every asset URL written below.
        string prefix = General.PathPrefix();

        writer.Write(@"

<html>
    <head>
        <title>Miletra - Browser not supported</title>
        <meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
        <link rel=""stylesheet"" type=""text/css"" href=""");
        writer.Write(prefix);
        writer.Write("css/BrowserNotSupported.css?");
        // The web version string becomes the stylesheet's query string. It is HTML-encoded because
        // it lands inside an href attribute. A changed version value yields a different URL, so
        // browsers fetch the stylesheet again instead of using a cached copy.
        writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
        writer.Write(@""" />
    </head>
    <body>
        <div id=""not-supported-error-wrapper"">
            <div id=""error-header-wrapper"">
                <img style=""margin-top: 40px;"" width=""232"" height=""40"" src=""");
        writer.Write(prefix);
        writer.Write(@"images/bigLogo.png"">
                <img style=""margin-top: 32px;"" src=""");
        writer.Write(prefix);
        writer.Write(@"images/browser-not-supported.png"">
                <img id=""header-mask"" width=""1903"" height=""96"" src=""");
        writer.Write(prefix);
        writer.Write(@"images/header-bottom-mask.png"">
            </div>
            <div id=""error-content-wrapper"">
                <h2 class=""main-text"">The web browser you are using is not supported.</h2>
                <h2 class=""main-text"">We recommend using the latest version of:</h2>
                <div id=""browser-information"">
                    <div class=""row"">
                        <img src=""");
        writer.Write(prefix);
        writer.Write(@"images/ChromeOs48.PNG"" width=""56"" height=""56"">
                        <h2>Google Chrome</h2>
                    </div>
                    <h2 class=""text-separation"">
                        You can also use the latest version of one of these browsers:
                    </h2>
                    <div class=""row"">
                        <img class=""small"" src=""");
        writer.Write(prefix);
        writer.Write(@"images/firefox-logo.png"" width=""50"" height=""52"">
                        <h2 class=""secondary-text"">Firefox</h2>
                        <img class=""small"" src=""");
        writer.Write(prefix);
        writer.Write(@"images/opera-logo.png"" width=""48"" height=""48"">
                        <h2 class=""secondary-text"">Opera</h2>
                        <img class=""small"" src=""");
        writer.Write(prefix);
        writer.Write(@"images/microsoft-edge-logo.png"" width=""48"" height=""48"">
                        <h2 class=""secondary-text"">Microsoft Edge</h2>
                    </div>
                </div>
            </div>
        </div>
    </body>
</html>
");
    }
}
