/*
 * Builds and renders a database and service options page: a literal data slot, a form of
 * checkboxes and day-count text boxes grouped into asset, user, history and service settings, and
 * a second form holding a result grid. FrameworkInitialize builds the control tree once per
 * instance, adds three top-level children in a fixed order, and attaches render delegates that
 * reach children by position rather than by name. At render time the request's action value and
 * posted fields pick one output: the literal, a table-size report, the options form with its
 * autosave script, the grid, or nothing. The only static state is the file-dependency list, which
 * the first instance fills and every later instance reuses.
 */
namespace ASP {
/// <summary>
/// ASP.NET creates one instance per request and calls ProcessRequest through the IHttpHandler
/// interface. All other members run from FrameworkInitialize or during rendering. The fields it
/// fills, such as litData, NACOMP and grdresult, are not declared in this class, so the inherited
/// page code sees the same control instances that the render delegates write.
/// </summary>
public class configuration_databaseoptions_options_aspx : global::Configuration_ScanningMethods_Options, System.Web.IHttpHandler {
    
    /// <summary>
    /// False until the first instance has stored the dependency list. Later constructors find it
    /// true and skip the rebuild, so one list serves every instance of this page type.
    /// </summary>
    private static bool @__initialized;
    
    /// <summary>
    /// Wrapped form of the page's file dependencies. The constructor produces it with
    /// GetWrappedFileDependencies and FrameworkInitialize passes it to AddWrappedFileDependencies,
    /// which lets ASP.NET notice when either listed file changes.
    /// </summary>
    private static object @__fileDependencies;
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public configuration_databaseoptions_options_aspx() {
        string[] dependencies;
        this.AppRelativeVirtualPath = "~/configuration/DatabaseOptions/Options.aspx";
        if ((ASP.configuration_databaseoptions_options_aspx.@__initialized == false)) {
            dependencies = new string[2];
            dependencies[0] = "~/configuration/DatabaseOptions/Options.aspx";
            dependencies[1] = "~/configuration/DatabaseOptions/Options.aspx.cs";
            // The two virtual paths are the markup file and its code file. They are wrapped here
            // so that FrameworkInitialize can register them later without resolving the paths
            // again.
            ASP.configuration_databaseoptions_options_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
            ASP.configuration_databaseoptions_options_aspx.@__initialized = true;
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Literal @__BuildControllitData() {
        System.Web.UI.WebControls.Literal @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.Literal)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Literal))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.Literal();
        }
        // Storing the instance in litData is what lets other page code set its content. The render
        // delegate itself reaches it only by position.
        this.litData = @__ctrl;
        @__ctrl.ID = "litData";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlMAKEACTIVE() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.MAKEACTIVE = @__ctrl;
        // The skin is applied before ID and Text are set, so these explicit values override any
        // skin value for the same property. If the call came after them, the skin would win
        // instead.
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "MAKEACTIVE";
        @__ctrl.Text = "Automatically make non-active assets active when they are rescanned";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlNACOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.NACOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        // The OR class is the selector the client script binds its change handler to. Removing the
        // class takes this box out of both the confirmation prompt and the exclusive pairing.
        @__ctrl.CssClass = "OR";
        @__ctrl.ID = "NACOMP";
        @__ctrl.Text = "Set computers to non-active if not seen in the last";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlNACOMPDAYS() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.NACOMPDAYS = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "NACOMPDAYS";
        @__ctrl.CssClass = "digits required";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlDELCOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.DELCOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.CssClass = "OR";
        @__ctrl.ID = "DELCOMP";
        @__ctrl.Text = "Permanently delete computers not seen in the last";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlDELCOMPDAYS() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.DELCOMPDAYS = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        // This ID is also the posted field name that the page render tests. A request carrying
        // DELCOMPDAYS is treated as an autosave post and gets no form markup back, so renaming it
        // changes that detection and the script's jQuery selectors.
        @__ctrl.ID = "DELCOMPDAYS";
        @__ctrl.CssClass = "digits required";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRMADCOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RMADCOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.CssClass = "OR";
        @__ctrl.ID = "RMADCOMP";
        @__ctrl.Text = "Remove computers not found in on-premises active directory from all tables";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlNAADCOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.NAADCOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "NAADCOMP";
        @__ctrl.CssClass = "OR";
        @__ctrl.Text = "Set computers to non-active if not found in on-premises Active Directory";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRMDICOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RMDICOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "RMDICOMP";
        @__ctrl.CssClass = "OR";
        @__ctrl.Text = "Remove computers disabled in on-premises active directory from all tables";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlNADICOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.NADICOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "NADICOMP";
        @__ctrl.CssClass = "OR";
        @__ctrl.Text = "Set computers to non-active if disabled in active directory";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlREFRADCOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.REFRADCOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "REFRADCOMP";
        @__ctrl.Text = "Refresh on-premises Active Directory computer details (OU,description,... )";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlDELSCCMCOMP() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.DELSCCMCOMP = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "DELSCCMCOMP";
        @__ctrl.Text = "Permanently delete SCCM data not scanned by an SCCM scanning target after";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlDELSCCMCOMPDAYS() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.DELSCCMCOMPDAYS = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "DELSCCMCOMPDAYS";
        @__ctrl.CssClass = "digits required";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRemoveDisabledAzureAdDevices() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RemoveDisabledAzureAdDevices = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "RemoveDisabledAzureAdDevices";
        @__ctrl.CssClass = "OR";
        @__ctrl.Text = "Remove devices disabled in <%: Constants.MicrosoftEntraIdDisplayName %> from all t" +
            "ables";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlSetDisabledAzureAdDevicesToNonActive() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.SetDisabledAzureAdDevicesToNonActive = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "SetDisabledAzureAdDevicesToNonActive";
        @__ctrl.CssClass = "OR";
        @__ctrl.Text = "Set devices to non-active if disabled in <%: Constants.MicrosoftEntraIdDisplayNam" +
            "e %>";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlSetNotFoundAzureAdDevicesToNonActive() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.SetNotFoundAzureAdDevicesToNonActive = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "SetNotFoundAzureAdDevicesToNonActive";
        @__ctrl.CssClass = "OR";
        @__ctrl.Text = "Set devices to non-active if not found in <%: Constants.MicrosoftEntraIdDisplayNa" +
            "me %>";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRefreshAzureAdUserDetails() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RefreshAzureAdUserDetails = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "RefreshAzureAdUserDetails";
        @__ctrl.Text = "Refresh <%: Constants.MicrosoftEntraIdDisplayName %> user details (Department, t" +
            "elephone,... )";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRemoveNotFoundAzureAdUsers() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RemoveNotFoundAzureAdUsers = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "RemoveNotFoundAzureAdUsers";
        @__ctrl.Text = "Remove <%: Constants.MicrosoftEntraIdDisplayName %> users not found in active di" +
            "rectory";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRemoveDisabledAzureAdUsers() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RemoveDisabledAzureAdUsers = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "RemoveDisabledAzureAdUsers";
        @__ctrl.Text = "Remove <%: Constants.MicrosoftEntraIdDisplayName %> users disabled in active di" +
            "rectory";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRMADUSER() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RMADUSER = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "RMADUSER";
        @__ctrl.Text = "Remove on-premises active directory users not found in active directory";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlRMDIUSER() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.RMDIUSER = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "RMDIUSER";
        @__ctrl.Text = "Remove active directory users disabled in active directory";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlREFRADUSERS() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.REFRADUSERS = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "REFRADUSERS";
        @__ctrl.Text = "Refresh on-premises Active Directory user details (Department, telephone,... )";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox @__BuildControlDELHIST() {
        System.Web.UI.WebControls.CheckBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.CheckBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.CheckBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.CheckBox();
        }
        this.DELHIST = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "DELHIST";
        @__ctrl.Text = "delete history from all history tables after";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlDELHISTDAYS() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.DELHISTDAYS = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.CssClass = "digits required";
        @__ctrl.ID = "DELHISTDAYS";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlDELEVENTDAYS() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.DELEVENTDAYS = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "DELEVENTDAYS";
        @__ctrl.CssClass = "digits required";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlDELSYSLOGDAYS() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.DELSYSLOGDAYS = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "DELSYSLOGDAYS";
        @__ctrl.CssClass = "digits required";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlDELLOGONINFO() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.DELLOGONINFO = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "DELLOGONINFO";
        @__ctrl.CssClass = "digits required";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlListenport() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.Listenport = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "Listenport";
        @__ctrl.CssClass = "digits stylish";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlConcurrentThreads() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.ConcurrentThreads = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "ConcurrentThreads";
        @__ctrl.CssClass = "digits stylish";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox @__BuildControlIPscanThreads() {
        System.Web.UI.WebControls.TextBox @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.TextBox)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.TextBox))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.TextBox();
        }
        this.IPscanThreads = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "IPscanThreads";
        @__ctrl.CssClass = "digits stylish";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmServerOptions() {
        System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        }
        this.frmServerOptions = @__ctrl;
        @__ctrl.ID = "frmServerOptions";
        System.Web.UI.WebControls.CheckBox __ctrl2;
        __ctrl2 = this.@__BuildControlMAKEACTIVE();
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
        __parser.AddParsedSubObject(__ctrl2);
        __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
        __ctrl2 = this.@__BuildControlNACOMP();
        __parser.AddParsedSubObject(__ctrl2);
        // Checkboxes and text boxes share two locals by type. Each control is handed to the form
        // as soon as it is built, so reusing the variable loses nothing.
        System.Web.UI.WebControls.TextBox __ctrl1;
        __ctrl1 = this.@__BuildControlNACOMPDAYS();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl2 = this.@__BuildControlDELCOMP();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl1 = this.@__BuildControlDELCOMPDAYS();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl2 = this.@__BuildControlRMADCOMP();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlNAADCOMP();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlRMDICOMP();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlNADICOMP();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlREFRADCOMP();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlDELSCCMCOMP();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl1 = this.@__BuildControlDELSCCMCOMPDAYS();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl2 = this.@__BuildControlRemoveDisabledAzureAdDevices();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlSetDisabledAzureAdDevicesToNonActive();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlSetNotFoundAzureAdDevicesToNonActive();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlRefreshAzureAdUserDetails();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlRemoveNotFoundAzureAdUsers();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlRemoveDisabledAzureAdUsers();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlRMADUSER();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlRMDIUSER();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlREFRADUSERS();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControlDELHIST();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl1 = this.@__BuildControlDELHISTDAYS();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl1 = this.@__BuildControlDELEVENTDAYS();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl1 = this.@__BuildControlDELSYSLOGDAYS();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl1 = this.@__BuildControlDELLOGONINFO();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl1 = this.@__BuildControlListenport();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl1 = this.@__BuildControlConcurrentThreads();
        __parser.AddParsedSubObject(__ctrl1);
        __ctrl1 = this.@__BuildControlIPscanThreads();
        __parser.AddParsedSubObject(__ctrl1);
        // With the delegate set, the form's children appear only where the delegate calls
        // RenderControl. The form's own tag is still written around that output.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderfrmServerOptions));
        return @__ctrl;
    }
    
    /// <summary>
    /// Writes the form body as four fieldsets (Assets, Users, History and Service options), with
    /// static HTML between children fetched by index from parameterContainer, which is the form
    /// itself. Each index must match the position at which the build method added that control.
    /// Labels and clear breaks are placed so that every checkbox and its day box share a line.
    /// </summary>
    private void @__RenderfrmServerOptions(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        __w.Write("\r\n            <div>\r\n                <fieldset>\r\n                    <legend" +
                ">Assets</legend>\r\n                    ");
        parameterContainer.Controls[0].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n\r\n                    <div styl" +
                "e=\"width: 100%\" class=\"stippel\"></div>\r\n                    ");
        // NACOMP and its day box are written back to back with no markup between them, followed by
        // the days label.
        parameterContainer.Controls[1].RenderControl(__w);
        parameterContainer.Controls[2].RenderControl(__w);
        __w.Write(" <label>days</label>\r\n                    <br class=\"clear\"/>\r\n       " +
                "             ");
        parameterContainer.Controls[3].RenderControl(__w);
        // DELCOMP and its day box follow the same pattern. The two separator divs after them stand
        // between the age rules and the directory rules.
        parameterContainer.Controls[4].RenderControl(__w);
        __w.Write(" <label>days</label>\r\n                    <br class=\"clear\"/>\r\n        " +
                "            <div style=\"width: 100%\" class=\"stippel\"></div>\r\n          " +
                "          \r\n                     <div style=\"width: 100%\" class=\"stippel" +
                "\"></div>\r\n                    ");
        parameterContainer.Controls[5].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    ");
        parameterContainer.Controls[6].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    <di" +
                "v style=\"width: 100%\" class=\"stippel\"></div>\r\n                    \r\n    " +
                "                \r\n\r\n                    <div style=\"width: 100%\" class=\"stippel\"></div>" +
                "\r\n                    ");
        parameterContainer.Controls[7].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    ");
        parameterContainer.Controls[8].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    <di" +
                "v style=\"width: 100%\" class=\"stippel\"></div>\r\n                    ");
        parameterContainer.Controls[9].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    <di" +
                "v style=\"width: 100%\" class=\"stippel\"></div>\r\n                    ");
        // DELSCCMCOMP and its day box share a line. Unlike the other day rules, the label text
        // here ends with a period.
        parameterContainer.Controls[10].RenderControl(__w);
        parameterContainer.Controls[11].RenderControl(__w);
        __w.Write("<label> days.</label>\r\n                    <br class=\"clear\"/>\r\n        " +
                "            \r\n                    ");
        // The feature toggle gates children 12 to 17. When it is false, none of those six is
        // written, the browser gets no inputs for them, and the autosave serialization never
        // includes them.
        if (Miletra.FeatureToggles.FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) {
            __w.Write("\r\n                        <div style=\"width: 100%\" class=\"stippel\"></d" +
                    "iv>\r\n                        ");
            parameterContainer.Controls[12].RenderControl(__w);
            __w.Write("\r\n                        <br class=\"clear\"/>\r\n                      " +
                    "  ");
            parameterContainer.Controls[13].RenderControl(__w);
            __w.Write("\r\n                        <br class=\"clear\"/>\r\n                      " +
                    "  ");
            parameterContainer.Controls[14].RenderControl(__w);
            __w.Write("\r\n                        <br class=\"clear\"/>\r\n                      " +
                    "  ");
            parameterContainer.Controls[15].RenderControl(__w);
            __w.Write("\r\n                        <br class=\"clear\"/>\r\n                      " +
                    "  ");
            parameterContainer.Controls[16].RenderControl(__w);
            __w.Write("\r\n                        <br class=\"clear\"/>\r\n                      " +
                    "  ");
            parameterContainer.Controls[17].RenderControl(__w);
            __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    ");
        }
        __w.Write("\r\n\r\n                </fieldset>\r\n                <fieldset>\r\n                  " +
                "  <legend>Users</legend>\r\n                     ");
        // The Users fieldset writes children 18 to 20, each followed by a clear break.
        parameterContainer.Controls[18].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    ");
        parameterContainer.Controls[19].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n                    ");
        parameterContainer.Controls[20].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\"/>\r\n\r\n                </fieldset" +
                ">\r\n                <fieldset>\r\n                    <legend>History</legend" +
                ">\r\n                                        ");
        // The History fieldset puts DELHIST and its day box on one line. The next three day boxes
        // get their leading labels from the strings written around them.
        parameterContainer.Controls[21].RenderControl(__w);
        parameterContainer.Controls[22].RenderControl(__w);
        __w.Write(" <label>days</label>\r\n                    <br class=\"clear\"/>\r\n        " +
                "\r\n        \r\n                    <label>Delete eventlog entries after </labe" +
                "l>");
        parameterContainer.Controls[23].RenderControl(__w);
        __w.Write("<label>days</label>\r\n                    <br class=\"clear\" />\r\n           " +
                "         <label>Delete serverlog entries after </label>");
        parameterContainer.Controls[24].RenderControl(__w);
        __w.Write("<label>days</label>\r\n                    <br class=\"clear\" />\r\n           " +
                "         <label>Delete logon information after </label>");
        parameterContainer.Controls[25].RenderControl(__w);
        __w.Write("<label>days</label>\r\n                    <br class=\"clear\" />\r\n           " +
                "     </fieldset>\r\n\r\n                    \r\n\r\n                     <fieldset" +
                ">\r\n                    <legend>Service options:</legend>\r\n\r\n                " +
                "    <label>Listen port:</label>\r\n                    ");
        // The Service options fieldset writes children 26 to 28, the last indices. A child added
        // after them in the build method would be created but never written here.
        parameterContainer.Controls[26].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\" />\r\n        \r\n                   " +
                " <label>Computer Threads:</label>\r\n                    ");
        parameterContainer.Controls[27].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\" />\r\n\r\n                    <la" +
                "bel>IP Threads:</label>\r\n                    ");
        parameterContainer.Controls[28].RenderControl(__w);
        __w.Write("\r\n                    <br class=\"clear\" />\r\n                </fieldset>" +
                "\r\n                   \r\n                    \r\n\r\n        \r\n\r\n\r\n       " +
                "         \r\n\r\n \r\n               \r\n            </div>\r\n        ");
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.GridView @__BuildControlgrdresult() {
        System.Web.UI.WebControls.GridView @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.WebControls.GridView)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.GridView))));
        }
        else {
            @__ctrl = new System.Web.UI.WebControls.GridView();
        }
        this.grdresult = @__ctrl;
        @__ctrl.ApplyStyleSheetSkin(this);
        @__ctrl.ID = "grdresult";
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlForm @__BuildControl__control2() {
        System.Web.UI.HtmlControls.HtmlForm @__ctrl;
        if (false) { // Mono has no HttpRuntime.WebObjectActivator
            @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        }
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = new System.Web.UI.LiteralControl("\r\n        ");
        __parser.AddParsedSubObject(__ctrl1);
        __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
        System.Web.UI.WebControls.GridView __ctrl2;
        __ctrl2 = this.@__BuildControlgrdresult();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl1 = new System.Web.UI.LiteralControl("\r\n        ");
        __parser.AddParsedSubObject(__ctrl1);
        return @__ctrl;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    private void @__BuildControlTree(ASP.configuration_databaseoptions_options_aspx @__ctrl) {
        System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
        @__ctrl.ResponseEncoding = "utf-8";
        // With view state off, control values are not carried in a hidden field from one request
        // to the next.
        @__ctrl.EnableViewState = false;
        @__ctrl.EnableEventValidation = false;
        // The culture is initialized here so that it is in place before any child control below is
        // created.
        this.InitializeCulture();
        System.Web.UI.WebControls.Literal __ctrl1;
        __ctrl1 = this.@__BuildControllitData();
        __parser.AddParsedSubObject(__ctrl1);
        __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
        System.Web.UI.HtmlControls.HtmlForm __ctrl2;
        __ctrl2 = this.@__BuildControlfrmServerOptions();
        __parser.AddParsedSubObject(__ctrl2);
        __ctrl2 = this.@__BuildControl__control2();
        __parser.AddParsedSubObject(__ctrl2);
        // The delegate replaces the default page rendering, so none of the three children appears
        // unless the delegate renders it explicitly.
        @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
    }
    
    /// <summary>
    /// Picks one output per request. For example, action=getsizes on SQL Server writes a six-column
    /// size table, and a first plain GET writes the script and the options form. A post carrying
    /// DELCOMPDAYS writes nothing. A request with sqltext writes the grid form only when the grid
    /// has at least one row.
    /// </summary>
    private void @__Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
        this.Response.CacheControl = "no-cache";
        this.Response.AddHeader("Pragma", "no-cache");
        this.Response.Expires = -1;
        // The Request indexer searches the query string, form fields, cookies and server variables
        // in turn, so action may come from the URL or from a posted field.
        if ((this.Request["action"] == "assetimports")) {
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n");
        }
        else {
            if ((this.Request["action"] == "getsizes")) {
                // The Application entry must hold a boxed bool before this runs. If it is missing,
                // unboxing null throws a NullReferenceException during rendering.
                if (((bool)(System.Web.HttpContext.Current.Application["IsSqlServer"]))) {
                    __w.Write("\r\n    <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"config" +
                            "table\">\r\n    <thead>\r\n  <tr>\r\n    <th>&nbsp;</th>\r\n    <th>Table</th" +
                            ">\r\n    <th>Total Rows</th>\r\n    <th>Reserved (KB)</th>\r\n    <th>Data Si" +
                            "ze (KB)</th>\r\n    <th>Index Size (KB)</th>\r\n    <th>Unused Size (KB)<" +
                            "/th>\r\n  </tr>\r\n  </thead>");
                    // Each row must carry the six named columns, or the DataRow indexer throws.
                    // Values are HTML-encoded as objects, so numbers are printed through their
                    // string form.
                    foreach (System.Data.DataRow row in DsTableSpace.Rows) {
                        __w.Write("\r\n  <tr>\r\n    <td><img src=\"../../images/table.png\" width=\"16\" height=\"16\"" +
                                " /></td>\r\n    <td>");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Table Name"]));
                        __w.Write("</td>\r\n    <td align=\"right\" style=\"text-align:right\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Total Rows"]));
                        __w.Write("</td>\r\n    <td align=\"right\" style=\"text-align:right\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Reserved KB"]));
                        __w.Write("</td>\r\n    <td align=\"right\" style=\"text-align:right\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Data Size"]));
                        __w.Write("</td>\r\n    <td align=\"right\" style=\"text-align:right\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Index Size"]));
                        __w.Write("</td>\r\n    <td align=\"right\" style=\"text-align:right\">");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(row["Unused Size"]));
                        __w.Write("</td>\r\n  </tr>");
                    }
                    __w.Write("\r\n</table>\r\n");
                }
                else {
                    __w.Write("\r\n    <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" class=\"config" +
                            "table\">\r\n    <thead>\r\n  <tr>\r\n    <th>&nbsp;</th>\r\n    <th>Table</th" +
                            ">\r\n    <th>Total Rows</th>\r\n  </tr>\r\n  </thead>\r\n       ");
                    // For other databases only table names and row counts are shown, in the order
                    // the Size collection enumerates them. For example, a pair of Items and 1200
                    // becomes one row reading Items, 1200.
                    foreach (System.Collections.Generic.KeyValuePair<string, long> pair in Size) {
                        __w.Write("\r\n           \r\n             <tr>\r\n             <td><img src=\"../../images/table.png" +
                                "\" width=\"16\" height=\"16\" /></td>\r\n             <td>");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(pair.Key));
                        __w.Write("</td>\r\n             <td>");
                        __w.Write(System.Web.HttpUtility.HtmlEncode(pair.Value));
                        __w.Write("</td>\r\n             </tr>\r\n           \r\n       ");
                    }
                    __w.Write("\r\n\r\n</table>\r\n");
                }
            }
            else {
                // A first-load request is one that is not a postback and carries neither sqltext
                // nor DELCOMPDAYS. DELCOMPDAYS is always a rendered, enabled text box, so every
                // autosave post includes it and therefore falls into the else branch, which
                // returns no form markup.
                if (((this.IsPostBack == false) 
                            && ((this.Request["sqltext"] == null) && (this.Request["DELCOMPDAYS"] == null)))) {
                    __w.Write("\r\n<script nonce=\"");
                    // The nonce is written into the script tag's attribute, HTML-encoded, so that
                    // the inline script matches the nonce issued for this response.
                    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                    // On ready, the script runs checkOrcheckboxes to enforce the exclusive pairs,
                    // binds OR checkboxes to a confirm prompt for ids containing RM or DEL, and
                    // binds every form input to validate and post the serialized form to the
                    // form's action. jQuery serialize omits unchecked and disabled boxes, so a box
                    // cleared by Disablechk is not sent. A successful post is ignored; a failed
                    // one shows the response text in an alert.
                    __w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function () {\r\n        chec" +
                            "kOrcheckboxes();\r\n\r\n        $(\".OR\").change(function (event) {\r\n          " +
                            "  var id = event.target.id;\r\n\r\n            if ($(\"#\" + id).prop(\"checke" +
                            "d\")  && (id.indexOf(\"RM\") != -1 || id.indexOf(\"DEL\") != -1)) {\r\n       " +
                            "         if (confirm(\"Are you sure you want to set this value to remove?\"" +
                            ")) checkOrcheckboxes();\r\n                else $(\"#\" + id).prop(\"checked\", fa" +
                            "lse);\r\n            } else {\r\n                checkOrcheckboxes();\r\n       " +
                            "     }\r\n\r\n        });\r\n\r\n        var form = $(\"#frmServerOptions\");\r\n " +
                            "       form.validate({ errorLabelContainer: \"#FrmValError\" });\r\n\r\n        " +
                            "$(\"#frmServerOptions input\").change(function () {\r\n            form = $(\"#f" +
                            "rmServerOptions\");\r\n            form.validate({ errorLabelContainer: \"#Fr" +
                            "mValError\" });\r\n            var isValid = form.valid();\r\n            if (is" +
                            "Valid) {// Save Dialog\r\n                $.post($(\"#frmServerOptions\")." +
                            "attr(\"action\"), $(\"#frmServerOptions\").serialize()).fail(function (data) { " +
                            "alert(data.responseText); });\r\n            }\r\n        });\r\n\r\n\r\n\r\n    }" +
                            ");\r\n\r\n    function checkOrcheckboxes() {\r\n        $(\"#NACOMP\").prop(\"che" +
                            "cked\")  ? Disablechk(\"DELCOMP\") : $(\"#DELCOMP\").prop(\'disabled\', false)" +
                            ";\r\n        $(\"#DELCOMP\").prop(\"checked\") ? Disablechk(\"NACOMP\") : $(\"#NAC" +
                            "OMP\").prop(\'disabled\', false);\r\n\r\n        $(\"#RMADCOMP\").prop(\"checked\")" +
                            " ? Disablechk(\"NAADCOMP\") : $(\"#NAADCOMP\").prop(\'disabled\', false);\r\n  " +
                            "      $(\"#NAADCOMP\").prop(\"checked\") ? Disablechk(\"RMADCOMP\") : $(\"#RMADC" +
                            "OMP\").prop(\'disabled\', false);\r\n\r\n        $(\"#RMDICOMP\").prop(\"checked\"" +
                            ") ? Disablechk(\"NADICOMP\") : $(\"#NADICOMP\").prop(\'disabled\', false);\r\n  " +
                            "      $(\"#NADICOMP\").prop(\"checked\") ? Disablechk(\"RMDICOMP\") : $(\"#RMD" +
                            "ICOMP\").prop(\'disabled\', false); \r\n\r\n        $(\"#RemoveDisabledAzureAdD" +
                            "evices\").prop(\"checked\") ? Disablechk(\"SetDisabledAzureAdDevicesToNonAct" +
                            "ive\") : $(\"#SetDisabledAzureAdDevicesToNonActive\").prop(\'disabled\', false" +
                            ");\r\n        $(\"#SetDisabledAzureAdDevicesToNonActive\").prop(\"checked\") ? " +
                            "Disablechk(\"RemoveDisabledAzureAdDevices\") : $(\"#RemoveDisabledAzureAdDe" +
                            "vices\").prop(\'disabled\', false);\r\n        \r\n        $(\"#RemoveNo" +
                            "tFoundAzureAdDevices\").prop(\"checked\") ? Disablechk(\"SetNotFoundAzureAdDe" +
                            "vicesToNonActive\") : $(\"#SetNotFoundAzureAdDevicesToNonActive\").prop(\'disab" +
                            "led\', false);\r\n        $(\"#SetNotFoundAzureAdDevicesToNonActive\").prop(\"c" +
                            "hecked\") ? Disablechk(\"RemoveNotFoundAzureAdDevices\") : $(\"#RemoveNotFound" +
                            "AzureAdDevices\").prop(\'disabled\', false);\r\n        \r\n    }\r\n    \r\n    f" +
                            "unction Disablechk(id) {\r\n        $(\"#\" + id).prop(\"checked\", false);\r" +
                            "\n        $(\"#\" + id).prop(\'disabled\', true);\r\n    }\r\n\r\n\r\n</script>\r\n\r\n\r\n   " +
                            "     ");
                    // Writes the options form, page child 1, right after the script whose
                    // selectors use its input ids.
                    parameterContainer.Controls[1].RenderControl(__w);
                    __w.Write("\r\n        \r\n        ");
                }
                else {
                    // The grid branch needs both sqltext in the request and a non-empty grid. An
                    // empty result, or a postback without sqltext, produces no body output at all.
                    if (((this.Request["sqltext"] != null) 
                                && (this.grdresult.Rows.Count != 0))) {
                        // Page child 2 is the grid form. Rendering it writes both literals and the
                        // grid.
                        parameterContainer.Controls[2].RenderControl(__w);
                        __w.Write("\r\n        \r\n");
                    }
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize() {
        base.FrameworkInitialize();
        this.@__BuildControlTree(this);
        this.AddWrappedFileDependencies(ASP.configuration_databaseoptions_options_aspx.@__fileDependencies);
        // Request validation is disabled for this page so that posted values such as "sqltext"
        // reach the code without ASP.NET rejecting them for markup-like content.
        // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode() {
        return 151224397;
    }
    
    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context) {
        base.ProcessRequest(context);
    }
}
}
