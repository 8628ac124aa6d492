/*
 * Builds the page's configuration form holding two radio buttons that share the group name
 * "awsCredentials", so selecting one clears the other, with the existing-credential option checked
 * at first. Each button builder creates its control, stores it in the matching page field, applies
 * the page's skin, sets its ID, text, group and inline margin, and returns it. The form builder
 * calls the two button builders in turn, adds each result as a parsed child of the form, and then
 * hands rendering to __RenderacteditscantargetFrm.
 */
namespace ASP {
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI.HtmlControls;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler {
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private RadioButton __BuildControleditExistingAwsCredential() {
            RadioButton @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.RadioButton))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.RadioButton();
            }
            
            // The field is assigned before any property is set, so page code can reach this button
            // through editExistingAwsCredential once the form is built.
            this.editExistingAwsCredential = @__ctrl;
            // The skin is applied before the properties below, so the ID, text, group and style
            // set afterwards take precedence over skin values.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "editExistingAwsCredential";
            @__ctrl.Text = "";
            // This group name matches the one on editNewAwsCredential, which lets only one of the
            // two buttons be checked at a time.
            @__ctrl.GroupName = "awsCredentials";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left: 15px;");
            // Only this button starts checked, so the existing-credential choice is the default
            // and editNewAwsCredential starts unchecked.
            @__ctrl.Checked = true;
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private RadioButton __BuildControleditNewAwsCredential() {
            RadioButton @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.RadioButton))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.RadioButton();
            }
            
            this.editNewAwsCredential = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.ID = "editNewAwsCredential";
            @__ctrl.Text = "";
            @__ctrl.GroupName = "awsCredentials";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "margin-left: 15px;");
            
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private HtmlForm __BuildControlacteditscantargetFrm() {
            HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            
            this.acteditscantargetFrm = @__ctrl;
            @__ctrl.ID = "acteditscantargetFrm";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
            
            global::System.Web.UI.WebControls.RadioButton __ctrl1;
            // Children are added in call order, so the existing-credential button comes first in
            // the form's control collection and the new-credential button second.
            __ctrl1 = this.__BuildControleditExistingAwsCredential();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl1);
            
            System.Web.UI.HtmlControls.HtmlForm __ctrl2;
            // __ctrl2 refers to the same form object, so the second button is added to the same
            // form as the first.
            __ctrl2 = @__ctrl;
            
            global::System.Web.UI.WebControls.RadioButton __ctrl3;
            __ctrl3 = this.__BuildControleditNewAwsCredential();
            ((global::System.Web.UI.IParserAccessor)(__ctrl2)).AddParsedSubObject(__ctrl3);
            
            // The delegate replaces the form's default rendering of its children, so
            // __RenderacteditscantargetFrm decides where the two buttons appear in the output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderacteditscantargetFrm));
            
            return @__ctrl;
        }
    }
}
