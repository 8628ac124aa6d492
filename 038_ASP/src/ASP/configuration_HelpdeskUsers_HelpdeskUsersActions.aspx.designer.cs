namespace ASP {
    
    
    /// <summary>
    /// configuration_helpdeskusers_helpdeskusersactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class configuration_helpdeskusers_helpdeskusersactions_aspx : global::configuration_HelpdeskUsers_HelpdeskUsersActions, global::System.Web.IHttpHandler {
        /// <summary>
        /// __BuildControlfrmchangepermission method.
        /// </summary>
        /// <remarks>
        /// Auto-generated method.
        /// </remarks>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmchangepermission() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.frmchangepermission = @__ctrl;
            @__ctrl.ID = "frmchangepermission";
            @__ctrl.Method = "post";
            @__ctrl.Name = "frmchangepermission";
            global::System.Web.UI.IAttributeAccessor @__attrAccessor = @__ctrl;
            @__attrAccessor.SetAttribute("class", "frmConfigPopup");
            @__ctrl.Enctype = "multipart/form-data";
            @__attrAccessor.SetAttribute("style", "width: 730px;");
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__Renderfrmchangepermission));
            return @__ctrl;
        }
    }
}
