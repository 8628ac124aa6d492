/*
 * Writes the license-key step of the first-run wizard as fixed markup, hidden at first by
 * display:none. Render never calls base.Render, so these writes are the page's whole output. The
 * textarea is named "license", which is the request field that FirstRunActions reads and stores.
 */
using System.Web;
using System.Web.UI;
using Miletra;
using LS;

public class Firstrun_LicenseKey : System.Web.UI.Page
{
    /// <summary>
    /// View state and event validation are off because the page renders only static text and
    /// handles no postback events.
    /// </summary>
    public Firstrun_LicenseKey()
    {
        EnableEventValidation = false;
        EnableViewState = false;
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }

	protected override void Render(HtmlTextWriter writer)
	{
        writer.Write(@"

<div id=""firstrunLicenseKey"" style=""display: none; text-align: center;"" class=""firstrunTopic"">
    <h3>You’re almost there!</h3>
    <p style=""text-align: center; color: grey;"">
        <span id=""keyRequired2"">You'll need a product key to unlock your installation.</span><br />
        Copy-paste or drag-and-drop your key in the box below and you're all set.
    </p>
    <div align=""center"" style=""margin-top: 40px;"">
        <img id=""licenseUnlockIcon"" class=""unlockIcon"" src=""");
        // The image source is the PathPrefix() result followed by images/Unlock_icon.png, so the
        // icon path follows that prefix.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/Unlock_icon.png"" alt=""lock""/>
    </div>
    <fieldset>            
        <textarea id=""licenseArea"" name=""license"" spellcheck=""false""></textarea>
    </fieldset>
    <div class=""errorBlock"">
        <div style=""text-align: center; color: #ff0000; font-weight: 400; margin-bottom: 10px; height: 45px;"">
        </div>
    </div>
    <p style=""text-align: center; color: grey; margin-top: 10px;"">
        Don't have one? Check your inbox, we probably sent you one already.<br />
        If you can't find it <a href=""https://www.vendor.example/first-run-unlock/"" target=""_blank"" id=""keyRequestLink"">request a new key</a> or contact <a href=""https://www.vendor.example/contact-sales/"" target = ""_blank"">sales</a>.
    </p>
</div>
");
	}
}
