#pragma warning disable 1591

namespace ASP
{
    
    
    /// <summary>
    /// configuration_helpdeskemail_helpdeskemailactions_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public partial class configuration_helpdeskemail_helpdeskemailactions_aspx : global::configuration_HelpdeskEmail_HelpdeskEmailActions, global::System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        public configuration_helpdeskemail_helpdeskemailactions_aspx()
        {
            base.AppRelativeVirtualPath = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
            if ((@__initialized == false))
            {
                string[] dependencies = new string[2];
                dependencies[0] = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx";
                dependencies[1] = "~/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx.cs";
                @__fileDependencies = base.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="displayname" Width="260" CssClass="required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControldisplayname()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.displayname = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "displayname";
            ctrl.CssClass = "required";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:260px");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="address" Width="260" CssClass="required email" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControladdress()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.address = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "address";
            ctrl.CssClass = "required email";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:260px");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="mailserver" Width="260" CssClass="required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlmailserver()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.mailserver = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "mailserver";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:260px");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "required");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="serverport" Width="60px" Text="143" CssClass="digits required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlserverport()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.serverport = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "serverport";
            ctrl.CssClass = "digits required";
            ctrl.Width = new global::System.Web.UI.WebControls.Unit(60, global::System.Web.UI.WebControls.UnitType.Pixel);
            ctrl.Text = "143";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="1" Selected="True">Default and Government Community Cloud (GCC)&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control2()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "1";
            ctrl.Selected = true;
            ctrl.Text = "Default and Government Community Cloud (GCC)";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="2">Department of Defense (DoD)&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control3()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "2";
            ctrl.Text = "Department of Defense (DoD)";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="3">Government Community Cloud High (GCC High)&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control4()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "3";
            ctrl.Text = "Government Community Cloud High (GCC High)";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="4">Germany&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control5()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "4";
            ctrl.Text = "Germany";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="5">China&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control6()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "5";
            ctrl.Text = "China";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: HtmlSelect
        /// Rewritten from: &lt;select id="graphEndpointIncomingAdd" runat="server" class="stylish" style="width: 330px">&lt;asp:listitem value="1" selected="True">Default and Government Community Cloud (GCC)&lt;/asp:listitem>&lt;asp:listitem value="2">Department of Defense (DoD)&lt;/asp:listitem>&lt;asp:listitem value="3">Government Community Cloud High (GCC High)&lt;/asp:listitem>&lt;asp:listitem value="4">Germany&lt;/asp:listitem>&lt;asp:listitem value="5">China&lt;/asp:listitem>&lt;/select>
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlSelect __BuildControlgraphEndpointIncomingAdd()
        {
            global::System.Web.UI.HtmlControls.HtmlSelect ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.HtmlControls.HtmlSelect)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlSelect))));
            }
            else
            {
                ctrl = new global::System.Web.UI.HtmlControls.HtmlSelect();
            }
            this.graphEndpointIncomingAdd = ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "stylish");
            ctrl.ID = "graphEndpointIncomingAdd";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width: 330px");
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = this.__BuildControl__control2();
            ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(@__ctrl);
            global::System.Web.UI.HtmlControls.HtmlSelect __parser1 = ctrl;
            @__ctrl = this.__BuildControl__control3();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControl__control4();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControl__control5();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControl__control6();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: CheckBox
        /// Rewritten from: &lt;asp:CheckBox runat="server" ID="authentication" Text="Server requires authentication" Checked="False" />
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox __BuildControlauthentication()
        {
            global::System.Web.UI.WebControls.CheckBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.authentication = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "authentication";
            ctrl.Text = "Server requires authentication";
            ctrl.Checked = false;
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="username" CssClass="required" disabled />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlusername()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.username = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "username";
            ctrl.CssClass = "required";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("disabled", "disabled");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="password" TextMode="Password" CssClass="required" autocomplete="off" disabled />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlpassword()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.password = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.TextMode = global::System.Web.UI.WebControls.TextBoxMode.Password;
            ctrl.ID = "password";
            ctrl.CssClass = "required";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("autocomplete", "off");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("disabled", "disabled");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="inboxfolders" name="inboxfolders" Width="260" Text="Inbox" CssClass="required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlinboxfolders()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.inboxfolders = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "inboxfolders";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("name", "inboxfolders");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:260px");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "required");
            ctrl.Text = "Inbox";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="archivefolder" name="archivefolder" Width="260" Text="Helpdesk_archive" CssClass="required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlarchivefolder()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.archivefolder = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "archivefolder";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("name", "archivefolder");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:260px");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "required");
            ctrl.Text = "Helpdesk_archive";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="ignoredfolder" name="ignoredfolder" Width="260" Text="Helpdesk_ignore" CssClass="required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlignoredfolder()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.ignoredfolder = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "ignoredfolder";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("name", "ignoredfolder");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:260px");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "required");
            ctrl.Text = "Helpdesk_ignore";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="SMTPserver" Width="260" CssClass="required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlSMTPserver()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.SMTPserver = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "SMTPserver";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:260px");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "required");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="SMTPport" Width="60px" Text="25" CssClass="digits required" />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlSMTPport()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.SMTPport = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "SMTPport";
            ctrl.CssClass = "digits required";
            ctrl.Width = new global::System.Web.UI.WebControls.Unit(60, global::System.Web.UI.WebControls.UnitType.Pixel);
            ctrl.Text = "25";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="1" Selected="True">Default and Government Community Cloud (GCC)&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control7()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "1";
            ctrl.Selected = true;
            ctrl.Text = "Default and Government Community Cloud (GCC)";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="2">Department of Defense (DoD)&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control8()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "2";
            ctrl.Text = "Department of Defense (DoD)";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="3">Government Community Cloud High (GCC High)&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control9()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "3";
            ctrl.Text = "Government Community Cloud High (GCC High)";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="4">Germany&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control10()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "4";
            ctrl.Text = "Germany";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: ListItem
        /// Rewritten from: &lt;asp:ListItem Value="5">China&lt;/asp:ListItem>
        /// </summary>
        private global::System.Web.UI.WebControls.ListItem __BuildControl__control11()
        {
            global::System.Web.UI.WebControls.ListItem ctrl = new global::System.Web.UI.WebControls.ListItem();
            ctrl.Value = "5";
            ctrl.Text = "China";
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: HtmlSelect
        /// Rewritten from: &lt;select id="graphEndpointOutgoingAdd" runat="server" class="stylish" style="width: 330px">&lt;asp:listitem value="1" selected="True">Default and Government Community Cloud (GCC)&lt;/asp:listitem>&lt;asp:listitem value="2">Department of Defense (DoD)&lt;/asp:listitem>&lt;asp:listitem value="3">Government Community Cloud High (GCC High)&lt;/asp:listitem>&lt;asp:listitem value="4">Germany&lt;/asp:listitem>&lt;asp:listitem value="5">China&lt;/asp:listitem>&lt;/select>
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlSelect __BuildControlgraphEndpointOutgoingAdd()
        {
            global::System.Web.UI.HtmlControls.HtmlSelect ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.HtmlControls.HtmlSelect)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlSelect))));
            }
            else
            {
                ctrl = new global::System.Web.UI.HtmlControls.HtmlSelect();
            }
            this.graphEndpointOutgoingAdd = ctrl;
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "stylish");
            ctrl.ID = "graphEndpointOutgoingAdd";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width: 330px");
            global::System.Web.UI.WebControls.ListItem @__ctrl;
            @__ctrl = this.__BuildControl__control7();
            ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(@__ctrl);
            global::System.Web.UI.HtmlControls.HtmlSelect __parser1 = ctrl;
            @__ctrl = this.__BuildControl__control8();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControl__control9();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControl__control10();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControl__control11();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: CheckBox
        /// Rewritten from: &lt;asp:CheckBox runat="server" ID="authentication2" Text="Server requires authentication" Checked="False" />
        /// </summary>
        private global::System.Web.UI.WebControls.CheckBox __BuildControlauthentication2()
        {
            global::System.Web.UI.WebControls.CheckBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.authentication2 = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "authentication2";
            ctrl.Text = "Server requires authentication";
            ctrl.Checked = false;
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="username2" CssClass="required" disabled />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlusername2()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.username2 = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.ID = "username2";
            ctrl.CssClass = "required";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("disabled", "disabled");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: TextBox
        /// Rewritten from: &lt;asp:TextBox runat="server" ID="password2" TextMode="Password" CssClass="required" autocomplete="off" disabled />
        /// </summary>
        private global::System.Web.UI.WebControls.TextBox __BuildControlpassword2()
        {
            global::System.Web.UI.WebControls.TextBox ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.password2 = ctrl;
            ctrl.ApplyStyleSheetSkin(this);
            ctrl.TextMode = global::System.Web.UI.WebControls.TextBoxMode.Password;
            ctrl.ID = "password2";
            ctrl.CssClass = "required";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("autocomplete", "off");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("disabled", "disabled");
            return ctrl;
        }
        
        /// <summary>
        /// Upgrade control: HtmlForm
        /// Rewritten from: &lt;form runat="server" id="addemailaccountfrm" style="width:540px; min-height: 450px;" class="frmConfigPopup">&lt;asp:TextBox runat="server" ID="displayname" Width="260" CssClass="required" />&lt;asp:TextBox runat="server" ID="address" Width="260" CssClass="required email" />&lt;asp:TextBox runat="server" ID="mailserver" Width="260" CssClass="required" />&lt;asp:TextBox runat="server" ID="serverport" Width="60px" Text="143" CssClass="digits required" />&lt;select id="graphEndpointIncomingAdd" runat="server" class="stylish" style="width: 330px">&lt;asp:listitem value="1" selected="True">Default and Government Community Cloud (GCC)&lt;/asp:listitem>&lt;asp:listitem value="2">Department of Defense (DoD)&lt;/asp:listitem>&lt;asp:listitem value="3">Government Community Cloud High (GCC High)&lt;/asp:listitem>&lt;asp:listitem value="4">Germany&lt;/asp:listitem>&lt;asp:listitem value="5">China&lt;/asp:listitem>&lt;/select>&lt;asp:CheckBox runat="server" ID="authentication" Text="Server requires authentication" Checked="False" />&lt;asp:TextBox runat="server" ID="username" CssClass="required" disabled />&lt;asp:TextBox runat="server" ID="password" TextMode="Password" CssClass="required" autocomplete="off" disabled />&lt;asp:TextBox runat="server" ID="inboxfolders" name="inboxfolders" Width="260" Text="Inbox" CssClass="required" />&lt;asp:TextBox runat="server" ID="archivefolder" name="archivefolder" Width="260" Text="Helpdesk_archive" CssClass="required" />&lt;asp:TextBox runat="server" ID="ignoredfolder" name="ignoredfolder" Width="260" Text="Helpdesk_ignore" CssClass="required" />&lt;asp:TextBox runat="server" ID="SMTPserver" Width="260" CssClass="required" />&lt;asp:TextBox runat="server" ID="SMTPport" Width="60px" Text="25" CssClass="digits required" />&lt;select id="graphEndpointOutgoingAdd" runat="server" class="stylish" style="width: 330px">&lt;asp:listitem value="1" selected="True">Default and Government Community Cloud (GCC)&lt;/asp:listitem>&lt;asp:listitem value="2">Department of Defense (DoD)&lt;/asp:listitem>&lt;asp:listitem value="3">Government Community Cloud High (GCC High)&lt;/asp:listitem>&lt;asp:listitem value="4">Germany&lt;/asp:listitem>&lt;asp:listitem value="5">China&lt;/asp:listitem>&lt;/select>&lt;asp:CheckBox runat="server" ID="authentication2" Text="Server requires authentication" Checked="False" />&lt;asp:TextBox runat="server" ID="username2" CssClass="required" disabled />&lt;asp:TextBox runat="server" ID="password2" TextMode="Password" CssClass="required" autocomplete="off" disabled />&lt;/form>
        /// </summary>
        private global::System.Web.UI.HtmlControls.HtmlForm __BuildControladdemailaccountfrm()
        {
            global::System.Web.UI.HtmlControls.HtmlForm ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            this.addemailaccountfrm = ctrl;
            ctrl.ID = "addemailaccountfrm";
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
            ((global::System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "width:540px; min-height: 450px;");
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            @__ctrl = this.__BuildControldisplayname();
            ((global::System.Web.UI.IParserAccessor)(ctrl)).AddParsedSubObject(@__ctrl);
            global::System.Web.UI.HtmlControls.HtmlForm __parser1 = ctrl;
            @__ctrl = this.__BuildControladdress();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlmailserver();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlserverport();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            global::System.Web.UI.HtmlControls.HtmlSelect @__ctrl1;
            @__ctrl1 = this.__BuildControlgraphEndpointIncomingAdd();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl1);
            global::System.Web.UI.WebControls.CheckBox @__ctrl2;
            @__ctrl2 = this.__BuildControlauthentication();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl2);
            @__ctrl = this.__BuildControlusername();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlpassword();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlinboxfolders();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlarchivefolder();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlignoredfolder();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlSMTPserver();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlSMTPport();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl1 = this.__BuildControlgraphEndpointOutgoingAdd();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl1);
            @__ctrl2 = this.__BuildControlauthentication2();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl2);
            @__ctrl = this.__BuildControlusername2();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            @__ctrl = this.__BuildControlpassword2();
            ((global::System.Web.UI.IParserAccessor)(__parser1)).AddParsedSubObject(@__ctrl);
            ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Renderaddemailaccountfrm));
            return ctrl;
        }
    }
}

#pragma warning restore 1591
