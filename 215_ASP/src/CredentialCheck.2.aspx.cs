using System.Web.UI;
using LS;

public partial class CredentialCheck
{
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.ResponseEncoding = "utf-8";
        this.EnableViewState = false;
        this.EnableEventValidation = false;
        InitializeCulture();
        this.SetRenderMethodDelegate(RenderCredentialCheck);
        // With request validation off, CheckWebsiteAccess receives input that has not been
        // screened.
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }

    /// <summary>
    /// No markup of its own is written; all output comes from CheckWebsiteAccess.
    /// </summary>
    private void RenderCredentialCheck(HtmlTextWriter __w, Control parameterContainer)
    {
        LS.General.CheckWebsiteAccess();
    }
}
