/*
 * Declares the controls for scanning and cleanup options: checkboxes for removal and deactivation
 * rules, textboxes for day counts, ports and thread counts, and a result grid. On load it checks
 * two permissions and then hands DsTableSpace and Size to Databaseoptions.Load by reference, which
 * fills them. This class's own code never reads or writes any control value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Data.OleDb;
using LS;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mail;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using LS.Scanning;
using System.Net.Http;

public class Configuration_ScanningMethods_Options : NoViewStatePage, IRequiresSessionState
{
    protected Literal litData;
    protected CheckBox MAKEACTIVE;
    protected CheckBox NACOMP;
    protected TextBox NACOMPDAYS;
    protected CheckBox DELCOMP;
    protected TextBox DELCOMPDAYS;
    protected CheckBox RMADCOMP;
    protected CheckBox NAADCOMP;
    protected CheckBox RMDICOMP;
    protected CheckBox NADICOMP;
    protected CheckBox REFRADCOMP;
    protected CheckBox DELSCCMCOMP;
    protected TextBox DELSCCMCOMPDAYS;
    protected CheckBox RemoveDisabledAzureAdDevices;
    protected CheckBox SetDisabledAzureAdDevicesToNonActive;
    protected CheckBox SetNotFoundAzureAdDevicesToNonActive;
    protected CheckBox RefreshAzureAdUserDetails;
    protected CheckBox RemoveNotFoundAzureAdUsers;
    protected CheckBox RemoveDisabledAzureAdUsers;
    protected CheckBox RMADUSER;
    protected CheckBox RMDIUSER;
    protected CheckBox REFRADUSERS;
    protected CheckBox DELHIST;
    protected TextBox DELHISTDAYS;
    protected TextBox DELEVENTDAYS;
    protected TextBox DELSYSLOGDAYS;
    protected TextBox DELLOGONINFO;
    protected TextBox Listenport;
    protected TextBox ConcurrentThreads;
    protected TextBox IPscanThreads;
    protected HtmlForm frmServerOptions;
    protected GridView grdresult;
    /// <summary>
    /// Neither field is initialised here, so both are null until Databaseoptions.Load assigns them
    /// during Page_Load.
    /// </summary>
    public DataTable DsTableSpace;
    public Dictionary<string, long> Size;

    /// <summary>
    /// Hides the base Profile with a typed view; the cast assumes the context profile is a
    /// DefaultProfile.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Both checks come before the data load.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.SQLQuery);
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.UseMiletraSqlDatabase);

        // Passing by ref lets Load assign new objects to the fields themselves, which is needed
        // because both are still null at this point.
        LS.CF.Databaseoptions.Load(ref DsTableSpace, ref Size);
    }
}
