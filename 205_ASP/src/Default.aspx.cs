/*
 * Code-behind for the e-mail alerts overview page. Page_Load fills the shared DataTable fields and
 * EmailAlertProtocol, and the three string helpers turn a row's boolean text into an HTML
 * fragment.
 */
using System;

public partial class Configuration_Emailalerts_Default : LS.NoViewStatePage
{
    public string Scanserver = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.EmailAlerts);
        LS.CF.EmailAlerts.Load(ref TsysEventAlerts, ref Reports, ref Mailgroups, ref Servers, ref Scanserver, ref ReportSchedules, ref MailConfig, ref IsExportAllowed);
        // Only the first MailConfig row is read, so an empty table or a non-integer Protocol value
        // throws here.
        EmailAlertProtocol = (LS.Models.AlertMailing.AlertMailingProtocol)int.Parse(MailConfig.Rows[0]["Protocol"].ToString());
    }

    public string ConvertChecked(string b)
    {
        bool isChecked;
        // TryParse turns null or unparsable text into false, so the result is an empty string
        // instead of an exception.
        bool.TryParse(b, out isChecked);
        if (isChecked)
        {
            return "checked='checked'";
        }
        return "";
    }

    public string GetImgRep(string b)
    {
        // Unlike ConvertChecked, bool.Parse throws on null or non-boolean text.
        if (bool.Parse(b))
        {
            return "<img src='../../images/rep.png' />";
        }
        return "";
    }

    public string GetImgAl(string b)
    {
        if (bool.Parse(b))
        {
            return "<img src='../../images/event.png' />";
        }
        return "";
    }
}
