/*
 * Writes the fixed welcome block of the first-run wizard, a heading and two paragraphs in a div
 * hidden by display:none, as the page's whole output, because Render never calls base.Render. The
 * constructor turns off event validation and view state, which this static block does not need.
 */
using System.Web;
using System.Web.UI;
using LS;
using Miletra;

public class FirstRun_Welcome : System.Web.UI.Page
{
    public FirstRun_Welcome()
    {
        EnableEventValidation = false;
        EnableViewState = false;
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }

	protected override void Render(HtmlTextWriter writer)
	{
        writer.Write(@"

<div id=""firstrunWelcome"" class=""firstrunTopic"" style=""display: none;"">
    <h3>Welcome to Lan<span style=""color: #FF8A00;"">sweeper</span>!</h3>
    <div id=""firstrunWelcomeText"">
        <p>
            This wizard guides you through the process of unlocking your Miletra installation, configuring your login and setting up the initial scanning configuration.
        </p>
        <p>
            You can always change these settings at a later time or submit additional network segments for scanning.
        </p>
    </div>
</div>
");
	}
}
