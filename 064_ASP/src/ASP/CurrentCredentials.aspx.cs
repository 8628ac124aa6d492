/*
 * Page subclass that disables view state, validates input and renders output through
 * RenderCredentialTypes.
 */
using System;
using System.Web.UI;

namespace ASP
{
    public partial class scanning_credentials_currentcredentials_aspx : global::Scanning_Credentials_CurrentCredentials
    {
        protected override void OnInit(EventArgs e)
        {
            EnableViewState = false;
            Request.ValidateInput();
            // The render delegate must be set before base.OnInit.
            SetRenderMethodDelegate(RenderCredentialTypes);
            base.OnInit(e);
        }
    }
}
