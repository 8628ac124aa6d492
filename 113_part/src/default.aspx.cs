/*
 * Backs the email alerts overview page. After the configuration permission check, one
 * CF.EmailAlerts.Load call fills every table and value field by reference. The mail protocol is
 * then read from the first MailConfig row. The helper methods turn boolean text from those tables
 * into markup for checkboxes and icons.
 */
using LS.Models.AlertMailing;
using LS.Models.Licensing;
using System;
using System.Data;

public partial class Configuration_Emailalerts_Default : LS.NoViewStatePage
{
    public DataTable Mailgroups;
    public DataTable Reports;
    public string Scanserver = "";
    public DataTable Servers;
    public DataTable TsysEventAlerts;
    public DataTable ReportSchedules;
    public DataTable MailConfig;
    public AllowExportResponse IsExportAllowed;
    public AlertMailingProtocol EmailAlertProtocol;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        LS.CF.EmailAlerts.Load(ref TsysEventAlerts, ref Reports, ref Mailgroups, ref Servers, ref Scanserver, ref ReportSchedules, ref MailConfig, ref IsExportAllowed);
        // Throws if MailConfig has no rows or Protocol is not integer text. For example, "1" casts
        // to whichever AlertMailingProtocol member has value 1.
        EmailAlertProtocol = (AlertMailingProtocol)int.Parse(MailConfig.Rows[0]["Protocol"].ToString());
    }

    public string ConvertChecked(string b)
    {
        bool c;
        // TryParse leaves c false on null or unparsable text, so such values render unchecked
        // rather than failing.
        bool.TryParse(b, out c);
        if (c == true) return "checked='checked'"; return "";
    }

    public string GetImgRep(string b)
    {
        // Unlike ConvertChecked, bool.Parse throws on null or on text other than true or false in
        // any casing.
        if (bool.Parse(b) == true) return "<img src='../../images/rep.png' />"; return "";
    }

    public string GetImgAl(string b)
    {
        if (bool.Parse(b) == true) return "<img src='../../images/event.png' />"; return "";
    }
}
