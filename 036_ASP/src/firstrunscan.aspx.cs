/*
 * Renders the scan-progress step of the first-run wizard as static markup, unless the request's
 * action is "getdata". The cloudfirst request value chooses between two wordings: with "1" the
 * browsing hint is left out and the closing text announces a redirect, otherwise it announces that
 * the wizard closes. Page_PreLoad sets UTF-8 output and headers that keep the response out of
 * caches. The statistics cells and the last-scans table are written empty and carry only ids.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS;
using Miletra;

public partial class firstrun_scanstatus
{
    /// <summary>
    /// View state and event validation are off because this page writes only markup and keeps no
    /// state between posts.
    /// </summary>
    public firstrun_scanstatus()
    {
        EnableViewState = false;
        EnableEventValidation = false;
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }

	private void Page_PreLoad() // (named apart from the code-behind's Page_Load(object, EventArgs): Mono refuses two Page_Load)
	{
        ResponseEncoding = "utf-8";
		Response.CacheControl = "no-cache";
		Response.AddHeader("Pragma", "no-cache");
		Response.Expires = -1;
	}

    protected override void Render(HtmlTextWriter writer)
    {
        // base.Render is never called, so a request with action=getdata gets an empty body from
        // this override. Any other value, including a missing action, gets the full step.
        if (Request["action"] != "getdata")
        {
            writer.Write(@"
    <div id=""firstrunScan"" class=""firstrunTopic"" style=""display: none;"">
        <h3>Scanning your network!</h3>
        <div id=""firstrunScanText"">
            <p>
                Miletra is now gathering data from your network!
                ");
            // The browsing hint is written for every cloudfirst value except "1", including when
            // the field is absent.
            if (Request["cloudfirst"] != "1")
            {
                writer.Write(@"
                    <br/>
                    Feel free to browse the web console while scans are taking place.
                ");
            }
            writer.Write(@"
            </p>
        </div>
        <div id=""scanserverinfo"">
            <table id=""scanserver"" style=""display: none;"">
                <tbody>
                    <tr>
                        <td>
                            <img class=""scanningIndicator"" src=""");
            // Each image source is the PathPrefix() result followed by a path under images/, so
            // all five images here follow the same prefix.
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/indicator.gif"" width=""16"" height=""16"" align=""absbottom""/>
                        </td>
                        <td>
                            <span>Looking for scanserver...</span>
                        </td>
                    </tr>
                </tbody>
            </table>

            <br class=""clear""/>
                
            <table id=""scanResults"">
                <tbody>
                    <tr>
                        <td>
                            <table id=""scanstats"">
                                <tbody>
                                    <tr>
                                        <td colspan=""3"" style=""border-bottom: solid 1px #ccc;"">
                                            <label>
                                                <strong>Scan statistics</strong>
                                            </label>
                                        </td>
                                    </tr>
                                    <tr>
                                        <td><img src=""");
            writer.Write(LS.General.PathPrefix());
            // The scancompl, scanproc, scanque and discoveredAssets cells, like the lastscans body
            // below, are written with no content. This Render never fills them.
            writer.Write(@"images/Completed-Scans.png"" width=""16"" height=""16"" align=""absbottom""/>&nbsp;</td>
                                        <td>Completed scans:</td>
                                        <td id=""scancompl""></td>
                                    </tr>
                                    <tr>
                                        <td><img class=""scanningIndicator"" src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/indicator.gif"" width=""16"" height=""16"" align=""absbottom""/>&nbsp;</td>
                                        <td>Processing scans:</td>
                                        <td id=""scanproc""></td>
                                    </tr>
                                    <tr>
                                        <td><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/In-Queue.png"" width=""16"" height=""16"" align=""absbottom"" style=""margin-left: 1px;""/>&nbsp;</td>
                                        <td>In queue:</td>
                                        <td id=""scanque""></td>
                                    </tr>
                                    <tr>
                                        <td><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/Discovered-Assets.png"" width=""16"" height=""16"" align=""absbottom""/>&nbsp;</td>
                                        <td>Discovered assets:</td>
                                        <td id=""discoveredAssets""></td>
                                    </tr>
                                </tbody>
                            </table>
                        </td>
                        <td>
                            <table id=""scanqueue"">
                                <tr>
                                    <td colspan=""2"" style=""border-bottom: solid 1px #ccc;"">
                                        <label>
                                            <strong>Scanning queue</strong>
                                        </label>
                                    </td>
                                </tr>
                                <tr>
                                    <td>
                                        <table id=""lastscans"">
                                            <tbody></tbody>
                                        </table>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>
                </tbody>
            </table>
                
            <br class=""clear""/>

            <div id=""firstrunClosingMessage"">
                <p>
                    ");
            // Both branches emit the same closingFirstrun span starting at 30, so only the wording
            // around the countdown differs.
            if (Request["cloudfirst"] == "1")
            {
                writer.Write(@"
                        This wizard will automatically redirect you to the ");
                // The encoded text is a fixed literal, so encoding only guards the markup in case
                // the literal is ever changed to contain special characters.
                writer.Write(HttpUtility.HtmlEncode("Cloud Site"));
                writer.Write(@" in <span id=""closingFirstrun"">30</span> seconds.
                    ");
            }
            else
            {
                writer.Write(@"
                        This wizard will automatically close in <span id=""closingFirstrun"">30</span> seconds.
                    ");
            }
            writer.Write(@"
                </p>
            </div>
        </div>
    </div>
");
        }
    }
}
