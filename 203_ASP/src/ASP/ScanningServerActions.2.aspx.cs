/*
 * Builds the add-scanning-target form and holds two members of the page class: a
 * ScanningTargetParameters field and a flag read from the query string. Each __BuildControl method
 * creates one control through CreatePageControl, stores it in the page's field of the same name,
 * applies the page skin, and then sets its ID, CSS class, attributes and default value.
 * __BuildControladdscanningtargetfrm calls every builder while filling its children array, adds
 * the results to the form in that order, and hands rendering to __Renderaddscanningtargetfrm.
 * Because each builder sets the page field first, code that later reads fields such as Target or
 * chPing gets the instance inside the form.
 */
using System.Web.UI;
using Miletra;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using Newtonsoft.Json;
using Miletra.Scanning.Components.ScanJob;

public partial class Scanning_ScanningMethods_ScanningServerActions
{
    /// <summary>
    /// A new parameters object is made with each page object, and ASP.NET creates a page object per
    /// request, so values put here are not carried over to other requests.
    /// </summary>
    private ScanningTargetParameters tp = new ScanningTargetParameters();

    /// <summary>
    /// True whenever the customFolderId key is present, even with an empty value:
    /// "?customFolderId=" gives "" rather than null, so the result is true. The result is false
    /// only when the key is absent.
    /// </summary>
    bool IsCustomFolder { get { return Request.QueryString["customFolderId"] != null; } }
}

namespace ASP
{
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, IHttpHandler
    {
        /// <summary>
        /// Every builder below gets its control from this one method, so a change in how controls
        /// are created belongs here. The constraint requires a parameterless constructor.
        /// </summary>
        private T CreatePageControl<T>() where T : Control, new()
        {
            if (false) // Mono has no HttpRuntime.WebObjectActivator
                return (T)HttpRuntime.WebObjectActivator.GetService(typeof(T));
            return new T();
        }

        /// <summary>
        /// The skin is applied before the explicit settings, so the CssClass, ID and style set
        /// after it take precedence over the same values from the theme.
        /// </summary>
        private TextBox __BuildControlWorkgroupTxt()
        {
            TextBox control = CreatePageControl<TextBox>();
            // The page field is assigned before the control is configured. Both refer to the same
            // instance, so the settings below are visible through the field.
            WorkgroupTxt = control;
            control.ApplyStyleSheetSkin(this);
            control.CssClass = "required";
            control.ID = "WorkgroupTxt";
            control.Attributes["style"] = "width: 250px;";
            control.Attributes["data-testid"] = "text-workgroup";
            return control;
        }

        private TextBox __BuildControlTarget()
        {
            TextBox control = CreatePageControl<TextBox>();
            Target = control;
            control.ApplyStyleSheetSkin(this);
            control.CssClass = "required";
            control.Attributes["data-cy"] = "txt-target-name";
            control.ID = "Target";
            control.Attributes["style"] = "width: 250px;";
            return control;
        }

        /// <summary>
        /// The three cloud-service credential boxes share the class
        /// microsoftCloudServiceCredRequiredField instead of "required", so markup and script can
        /// treat them as a separate group from the other required inputs.
        /// </summary>
        private TextBox __BuildControlmicrosoftcloudservicecredentialname()
        {
            TextBox control = CreatePageControl<TextBox>();
            microsoftcloudservicecredentialname = control;
            control.ApplyStyleSheetSkin(this);
            control.Attributes["data-cy"] = "input-cred-name";
            control.ID = "microsoftcloudservicecredentialname";
            control.CssClass = "microsoftCloudServiceCredRequiredField";
            control.Attributes["style"] = "width: 250px;";
            return control;
        }

        private TextBox __BuildControlmicrosoftcloudserviceapplicationid()
        {
            TextBox control = CreatePageControl<TextBox>();
            microsoftcloudserviceapplicationid = control;
            control.ApplyStyleSheetSkin(this);
            control.Attributes["data-cy"] = "input-cred-application-id";
            control.ID = "microsoftcloudserviceapplicationid";
            control.CssClass = "microsoftCloudServiceCredRequiredField";
            control.Attributes["style"] = "width: 250px;";
            return control;
        }

        private TextBox __BuildControlmicrosoftcloudservicedirectoryid()
        {
            TextBox control = CreatePageControl<TextBox>();
            microsoftcloudservicedirectoryid = control;
            control.ApplyStyleSheetSkin(this);
            // The data-cy value here is "input-cred-login" although the ID is
            // microsoftcloudservicedirectoryid. Anything that finds this box by data-cy must use
            // that string, not the ID.
            control.Attributes["data-cy"] = "input-cred-login";
            control.ID = "microsoftcloudservicedirectoryid";
            control.CssClass = "microsoftCloudServiceCredRequiredField";
            control.Attributes["style"] = "width: 250px;";
            return control;
        }

        private TextBox __BuildControlSccmServer()
        {
            TextBox control = CreatePageControl<TextBox>();
            SccmServer = control;
            control.ApplyStyleSheetSkin(this);
            control.CssClass = "required";
            control.ID = "SccmServer";
            control.Attributes["style"] = "width: 250px;";
            control.Attributes["data-cy"] = "input-sccm-server";
            return control;
        }

        private TextBox __BuildControltxtIpStart()
        {
            TextBox control = CreatePageControl<TextBox>();
            txtIpStart = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "txtIpStart";
            control.Attributes["data-cy"] = "txt-ip-start";
            // The start and end IP boxes carry the same "required ipv4" classes and differ only in
            // startip and endip, which lets the two ends of the range be told apart by class.
            control.CssClass = "required ipv4 startip";
            control.Attributes["style"] = "width: 250px;";
            return control;
        }

        private TextBox __BuildControltxtIpend()
        {
            TextBox control = CreatePageControl<TextBox>();
            txtIpend = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "txtIpend";
            control.Attributes["data-cy"] = "txt-ip-end";
            control.CssClass = "required ipv4 endip";
            control.Attributes["style"] = "width: 250px;";
            return control;
        }

        /// <summary>
        /// Defaults to 2. MaxLength is 2, so the browser accepts at most two characters: "99" fits
        /// and "100" does not.
        /// </summary>
        private TextBox __BuildControltxtPingTimeout()
        {
            TextBox control = CreatePageControl<TextBox>();
            txtPingTimeout = control;
            control.ApplyStyleSheetSkin(this);
            control.CssClass = "required digits";
            control.ID = "txtPingTimeout";
            control.Text = "2";
            control.Attributes["style"] = "width:36px;";
            control.MaxLength = 2;
            return control;
        }

        private CheckBox __BuildControlchPing()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chPing = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "chPing";
            control.Text = "Don't ping";
            return control;
        }

        /// <summary>
        /// Unlike the other option boxes in this group, this one starts checked.
        /// </summary>
        private CheckBox __BuildControlsavePingedId()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            savePingedId = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "savePingedId";
            control.Text = "Save pinged IP";
            control.Checked = true;
            return control;
        }

        private CheckBox __BuildControlchWindows()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chWindows = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "chWindows";
            control.Text = "Ignore Windows";
            return control;
        }

        private CheckBox __BuildControlchNewWindowsOnly()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chNewWindowsOnly = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "chNewWindowsOnly";
            control.Text = "Scan New Windows Only";
            return control;
        }

        private CheckBox __BuildControlchNoSSH()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chNoSSH = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "chNoSSH";
            control.Text = "No SSH";
            return control;
        }

        /// <summary>
        /// Defaults to 22, the standard SSH port. The width of 30px is sized for short values.
        /// </summary>
        private TextBox __BuildControlSSHPort()
        {
            TextBox control = CreatePageControl<TextBox>();
            SSHPort = control;
            control.ApplyStyleSheetSkin(this);
            control.CssClass = "required digits";
            control.ID = "SSHPort";
            control.Text = "22";
            control.Attributes["style"] = "width:30px;";
            return control;
        }

        /// <summary>
        /// Defaults to 5060, the standard SIP port. The box is 60px wide to fit four or more
        /// digits.
        /// </summary>
        private TextBox __BuildControlSIPPort()
        {
            TextBox control = CreatePageControl<TextBox>();
            SIPPort = control;
            control.ApplyStyleSheetSkin(this);
            control.CssClass = "required digits";
            control.ID = "SIPPort";
            control.Text = "5060";
            control.Attributes["style"] = "width:60px;";
            return control;
        }

        /// <summary>
        /// Each of the seven day boxes from Monday to Sunday starts checked, so by default a new
        /// target has every day selected.
        /// </summary>
        private CheckBox __BuildControlchMon()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chMon = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "chMon";
            control.Text = "Monday";
            return control;
        }

        private CheckBox __BuildControlchTue()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chTue = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "chTue";
            control.Text = "Tuesday";
            return control;
        }

        private CheckBox __BuildControlchWed()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chWed = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "chWed";
            control.Text = "Wednesday";
            return control;
        }

        private CheckBox __BuildControlchThu()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chThu = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "chThu";
            control.Text = "Thursday";
            return control;
        }

        private CheckBox __BuildControlchFri()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chFri = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "chFri";
            control.Text = "Friday";
            return control;
        }

        private CheckBox __BuildControlchSat()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chSat = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "chSat";
            control.Text = "Saturday";
            return control;
        }

        private CheckBox __BuildControlchSun()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            chSun = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "chSun";
            control.Text = "Sunday";
            return control;
        }

        /// <summary>
        /// This is an HTML control rather than a web control, so it is set through Name, Value and
        /// raw attributes instead of CssClass and Text. Unlike the others, it is not passed to
        /// ApplyStyleSheetSkin. It starts at 1 with a min attribute of 1.
        /// </summary>
        private HtmlInputText __BuildControltxtRecurr()
        {
            HtmlInputText control = CreatePageControl<HtmlInputText>();
            txtRecurr = control;
            control.ID = "txtRecurr";
            control.Name = "txtRecurr";
            control.Attributes["class"] = "number";
            control.Attributes["min"] = "1";
            control.Value = "1";
            control.Attributes["style"] = "margin-left: 10px; width: 35px;";
            // autocomplete is turned off so the browser does not prefill the number with a value
            // from an earlier entry.
            control.Attributes["autocomplete"] = "off";
            return control;
        }

        /// <summary>
        /// The extra name attribute "chDNSg" is set through Attributes alongside the ID and is
        /// emitted as an added attribute. It starts unchecked, set explicitly.
        /// </summary>
        private CheckBox __BuildControlDNSCheck()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            DNSCheck = control;
            control.ApplyStyleSheetSkin(this);
            control.ID = "DNSCheck";
            control.Attributes["name"] = "chDNSg";
            control.Text = "Use DNS name";
            control.Checked = false;
            return control;
        }

        /// <summary>
        /// Starts checked, so a target saved without touching this box is enabled.
        /// </summary>
        private CheckBox __BuildControlenabledcheck()
        {
            CheckBox control = CreatePageControl<CheckBox>();
            enabledcheck = control;
            control.ApplyStyleSheetSkin(this);
            control.Checked = true;
            control.ID = "enabledcheck";
            control.Text = "Enable this scanning target";
            return control;
        }

        /// <summary>
        /// The form carries the frmConfigPopup class and a size limit of at most 550px tall and at
        /// least 500px wide.
        /// </summary>
        private HtmlForm __BuildControladdscanningtargetfrm()
        {
            HtmlForm form = CreatePageControl<HtmlForm>();
            addscanningtargetfrm = form;
            form.Attributes["class"] = "frmConfigPopup";
            form.ID = "addscanningtargetfrm";
            form.Attributes["style"] = "max-height: 550px; min-width: 500px;";

            IParserAccessor parser = form;
            // Evaluating this initializer calls every builder in the listed order before any child
            // is added to the form, so all page fields are set by the time the loop runs. DomDNS,
            // Adsi and DomNetbios come from builders defined elsewhere in the class.
            Control[] children =
            {
                __BuildControlDomDNS(),
                __BuildControlAdsi(),
                __BuildControlDomNetbios(),
                __BuildControlWorkgroupTxt(),
                __BuildControlTarget(),
                __BuildControlmicrosoftcloudservicecredentialname(),
                __BuildControlmicrosoftcloudserviceapplicationid(),
                __BuildControlmicrosoftcloudservicedirectoryid(),
                __BuildControlSccmServer(),
                __BuildControltxtIpStart(),
                __BuildControltxtIpend(),
                __BuildControltxtPingTimeout(),
                __BuildControlchPing(),
                __BuildControlsavePingedId(),
                __BuildControlchWindows(),
                __BuildControlchNewWindowsOnly(),
                __BuildControlchNoSSH(),
                __BuildControlSSHPort(),
                __BuildControlSIPPort(),
                __BuildControlchMon(),
                __BuildControlchTue(),
                __BuildControlchWed(),
                __BuildControlchThu(),
                __BuildControlchFri(),
                __BuildControlchSat(),
                __BuildControlchSun(),
                __BuildControltxtRecurr(),
                __BuildControlDNSCheck(),
                __BuildControlenabledcheck()
            };
            // AddParsedSubObject adds each child to form.Controls in array order. Reordering the
            // array changes the index of each child in that collection.
            foreach (Control child in children)
                parser.AddParsedSubObject(child);

            // With a render delegate set, the form's children are drawn by
            // __Renderaddscanningtargetfrm instead of its default child rendering, so the layout
            // comes from that method and not from the order above.
            form.SetRenderMethodDelegate(__Renderaddscanningtargetfrm);
            return form;
        }
    }
}
