/*
 * Builds the dialog forms of the scanning-server actions page and writes their HTML from request
 * values and database lookups. __BuildControlTree runs first. It sets page options and calls one
 * builder per form. Each builder creates an HtmlForm, sometimes gives it an ID and stores it in a
 * page member, and attaches a render delegate that runs when the form renders. Those delegates
 * read Request fields and query LS.DB at render time. The edit-exclusion renderer lists every scan
 * server with a checkbox, a reason dropdown and a comment box, all prefilled from the exclusion
 * tables. The delete renderer picks a confirmation message based on how many scan servers share
 * the exclusion. The domain-controller renderer prefills its DNS and NetBIOS fields when editing.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Optimization;
    using Miletra.ToggleClient.Config;
    using Miletra.ToggleClient.Config.FileSystemDataSourceProvider;
    using Miletra.ToggleManager.Services;

    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Builds the domain-controller form. The attribute makes the debugger step over this
        /// method. Because the branch condition is the constant false, the form is always created
        /// with new. The overload below then attaches its rendering before the form is returned to
        /// __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.__BuildControl__control2(@__ctrl);
            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the exclusion forms, this form gets no ID and is not stored in a page member. Its
        /// only setup is the render delegate.
        /// </summary>
        private void __BuildControl__control2(System.Web.UI.HtmlControls.HtmlForm @__ctrl) {


#line 849 "ScanningServerActions.aspx"
   // The form's content now comes from __Render__control2 instead of its own child controls, so
   // what it shows is computed from the current request each time it renders.
   @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control2));

#line default
#line hidden
        }
        
        /// <summary>
        /// Writes the add/edit fields for a domain controller. The mode depends only on the action
        /// request value. Only the exact string EditPreferredDomainController prefills values from
        /// CurrentDomainController; any other or missing action gives empty fields.
        /// </summary>
        private void __Render__control2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
   __w.Write("\r\n    ");
            
#line 850 "ScanningServerActions.aspx"
  
    bool isEditingPDC = Request["action"] == "EditPreferredDomainController";
    
   // The server name is copied from the request and HTML-encoded, so quotes or angle brackets in
   // it cannot end the value attribute early.
   __w.Write("\r\n    <input type=\"hidden\" name=\"servername\" value=\"");

#line 853 "ScanningServerActions.aspx"
  __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));

#line default
#line hidden
   __w.Write("\"/>\r\n    <input type=\"hidden\" name=\"id\" value=\"");

#line 854 "ScanningServerActions.aspx"
  // In edit mode id holds the current DNS name; otherwise it holds the literal 0.
  if (isEditingPDC) { Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainControllerDns"])); } else { Response.Write(0); }

#line default
#line hidden
   // The dns box is marked required by its class and gets a value only in edit mode, so adding
   // starts with an empty name.
   __w.Write("\"/>\r\n        <table>\r\n            <tr>\r\n                <td>Domain Controller DNS name</td>\r\n                <td style=\"padding-left: " +
                    "10px\"><input type=\"text\" name=\"dns\" style=\"width: 200px;\" class=\"stylish requi" +
                    "red\" value=\"");

#line 858 "ScanningServerActions.aspx"
  if (isEditingPDC) { Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainControllerDns"])); }

#line default
#line hidden
   // The NetBIOS box carries an extra netbios class besides required, alongside the same edit-only
   // prefill from the DomainNetbios entry.
   __w.Write("\"/></td>\r\n            </tr>\r\n            <tr>\r\n                <td>Domain NetBIOS</td>\r\n" +
                    "                <td style=\"padding-left: 10px\"><input type=\"text\" name=\"netbios\" s" +
                    "tyle=\"width: 200px;\" class=\"stylish required netbios\" value=\"");

#line 861 "ScanningServerActions.aspx"
  if (isEditingPDC) { Response.Write(HttpUtility.HtmlEncode(CurrentDomainController["DomainNetbios"])); }

#line default
#line hidden
   __w.Write("\"/></td>\r\n            </tr>\r\n        </table>\r\n    ");

#line 863 "ScanningServerActions.aspx"


#line default
#line hidden
        }
        
        /// <summary>
        /// Uses the same construction pattern as the domain-controller form. The overload below
        /// gives this form the ID editExclusionfrm, keeps it in the page's editExclusionfrm member
        /// and attaches __RendereditExclusionfrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControleditExclusionfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.__BuildControleditExclusionfrm(@__ctrl);
            return @__ctrl;
        }
        
        private void __BuildControleditExclusionfrm(System.Web.UI.HtmlControls.HtmlForm @__ctrl) {
            // The member is assigned the same instance that is later added to the page tree, so
            // both refer to one form.
            this.editExclusionfrm = @__ctrl;

#line 656 "ScanningServerActions.aspx"
        @__ctrl.ID = "editExclusionfrm";

#line default
#line hidden

#line 656 "ScanningServerActions.aspx"
   @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RendereditExclusionfrm));

#line default
#line hidden
        }
        
        /// <summary>
        /// Renders the per-scan-server editor for one exclusion. It loads every scan server, then
        /// loads the existing exclusion rows for the target named by the type and target request
        /// values. It then writes one table row per scan server, with the checkbox, reason dropdown
        /// and comment prefilled from that server's exclusion row when one exists.
        /// </summary>
        private void __RendereditExclusionfrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
   __w.Write("\r\n        ");
            
#line 657 "ScanningServerActions.aspx"
  
        // adt holds every scan server in name order. It drives both the row loop and the test that
        // checks the All box.
        DataTable adt = LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
        
        // Starts as an empty table, so a type value that matches no case below gives no rows and
        // leaves every server unchecked.
        DataTable dt = new DataTable();

        // int.Parse throws if type is missing or not numeric, so such a request fails before the
        // table is written. Any integer is accepted by the cast, even one that matches no enum
        // case.
        LS.Enums.ExclusionType type = (LS.Enums.ExclusionType)int.Parse(Request["type"]);

        switch (type)
        {
            case LS.Enums.ExclusionType.COMPUTER:
                // Every query returns the server, the reason id and the comment in that order. The
                // dictionaries below read these columns by position, so any new case must keep the
                // same order.
                dt = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM TsysDonotscan WHERE AssetName = @assetname", LS.DB.NewDBParameter("@assetname", Request["target"]));
                break;
            case LS.Enums.ExclusionType.DOMAIN:
                dt = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM tsysDomainExclude WHERE DomainName = @domainname", LS.DB.NewDBParameter("@domainname", Request["target"]));
                break;
            case LS.Enums.ExclusionType.ASSET_TYPE:
                // Asset-type exclusions are stored by AssetType value, not by name, so the name in
                // the request is first looked up in tsysAssetTypes.
                string type_ = LS.DB.ExecuteScalar(@"select AssetType from tsysAssetTypes where AssetTypename = @assettypename", LS.DB.NewDBParameter("@assettypename", Request["target"])).ToString();
                dt = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM tsysAssetTypeExclude WHERE AssetType = @assettype", LS.DB.NewDBParameter("@assettype", type_));
                break;
            case LS.Enums.ExclusionType.IP:
                dt = LS.DB.ExecuteDataset("SELECT ServerName, AssetExclusionReasonId, Comment FROM tsysIPExclude WHERE IPAddress = @ipaddress", LS.DB.NewDBParameter("@ipaddress", Request["target"]));
                break;
            case LS.Enums.ExclusionType.INTUNE:
                // Only the text after the first colon is used, trimmed. For example, "Type:
                // Laptop" gives "Laptop", and because the split makes at most two parts, "a:b:c"
                // gives "b:c". A target with no colon yields a single part, and indexing [1] then
                // throws.
                string IntuneExclusionTarget = Request["target"].Split(new[] { ':' }, 2)[1].Trim();
                // A row matches if its stored value equals the target text, or equals the
                // AssetType number of the asset type with that name. The number is converted to
                // nvarchar so both sides are compared as text.
                dt = LS.DB.ExecuteDataset(@"SELECT ServerName, AssetExclusionReasonId, Comment
                          FROM tsysIntuneExclude
                          WHERE IntuneExclusionValue = @rawTarget
                             OR IntuneExclusionValue = (
                                    SELECT CONVERT(nvarchar(500), AssetType)
                                    FROM tsysAssetTypes
                                    WHERE AssetTypeName = @rawTarget
                                )", LS.DB.NewDBParameter("@rawTarget", IntuneExclusionTarget));
                break;
        }

        // Maps server name to comment. ToDictionary throws if two rows share a server name or if a
        // server name is NULL.
        var dictionary = dt.AsEnumerable()
            .ToDictionary(row => row.Field<string>(0),
                row => row.Field<string>(2));

        // Maps server name to reason id. Field<int?> turns a database NULL into null, and that
        // null later selects Other.
        var dictionaryExclusionReasons = dt.AsEnumerable()
            .ToDictionary(row => row.Field<string>(0),
                row => row.Field<int?>(1));

   __w.Write("\r\n        <table style=\"float: left; margin-top: 10px; margin-right: 15px; \" i" +
                    "d=\"chooseScanningServers\">\r\n            <tr>\r\n                <td style=" +
                    "\"vertical-align: top;\">\r\n                    <table style=\"margin-right: 20px;" +
                    " border-collapse: collapse; width: 725px;\">\r\n                        <tr>\r\n      " +
                    "                      <td>&nbsp;</td>\r\n                            <td style=\"w" +
                    "idth: 200px;\"><b>Scanserver</b></td> \r\n                            <td><b>Exclusion" +
                    " reason / Comments</b></td>\r\n                        </tr>\r\n                  " +
                    "  </table>\r\n                    <table>\r\n                        <tr>\r\n       " +
                    "                     <td style=\"vertical-align: top;\"><input type=\"checkbox\" name=" +
                    "\"isGlobal\" id=\"isGlobal\" style=\"margin-top: 2px;\" ");

#line 739 "ScanningServerActions.aspx"
   // All is checked only when the exclusion has as many rows as there are scan servers, for
   // example 3 servers and 3 rows. Only the counts are compared, not which servers the rows name.
   if (dt.Rows.Count == adt.Rows.Count) {

#line default
#line hidden
   __w.Write("checked=\"checked\"");

#line 739 "ScanningServerActions.aspx"
 } 

#line default
#line hidden
   __w.Write("></td>\r\n                            <td style=\"vertical-align: top;\"><label for=\"is" +
                    "Global\">All</label></td>\r\n                        </tr>\r\n                 " +
                    "   </table>\r\n                    <div style=\"max-height: 370px; overflow-y: auto" +
                    "; overflow-x: hidden; max-width: 725px; border:1px solid #DFDFDF;\">\r\n              " +
                    "          <table style=\"margin-right: 20px; border-collapse: collapse;\">\r\n       " +
                    "                     ");

#line 746 "ScanningServerActions.aspx"
 // One row is written per scan server, so servers without an exclusion still appear and can be
 // selected.
 foreach (DataRow adr in adt.Rows) { 

#line default
#line hidden
   __w.Write("\r\n                                <tr ");

#line 747 "ScanningServerActions.aspx"
 // Servers that already have an exclusion row get the highlight background. Both dictionaries are
 // built from the same rows, so they hold the same keys.
 if(dictionary.ContainsKey(adr["Servername"].ToString()) || dictionaryExclusionReasons.ContainsKey(adr["Servername"].ToString())) {

#line default
#line hidden
   __w.Write("style=\"background: var(--surface-highlight);\"");

#line 747 "ScanningServerActions.aspx"
  } 

#line default
#line hidden
   __w.Write(">\r\n                                    <td>\r\n                                        <i" +
                    "nput type=\"checkbox\" name=\"server");

#line 749 "ScanningServerActions.aspx"
  // The server name is added to the checkbox name and id, and later to the reason select and the
  // comment names. For server SRV1 the fields are serverSRV1, AssetExclusionReasonSRV1 and
  // commentSRV1, so each posted field names its server by suffix.
  __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("\" id=\"server");

#line 749 "ScanningServerActions.aspx"
 __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("\" style=\"margin-top: 2px;\" ");

#line 749 "ScanningServerActions.aspx"
 // The checkbox is pre-checked only when the server already has an exclusion row.
 if(dictionary.ContainsKey(adr["Servername"].ToString())) {

#line default
#line hidden
   __w.Write("checked=\"checked\"");

#line 749 "ScanningServerActions.aspx"
  } 

#line default
#line hidden
   __w.Write("/>\r\n                                    </td>\r\n                                    <t" +
                    "d><label for=\"server");

#line 751 "ScanningServerActions.aspx"
   __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("\">");

#line 751 "ScanningServerActions.aspx"
  __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("</label></td>\r\n                                    <td>\r\n                                            ");

#line 753 "ScanningServerActions.aspx"
 // currentValue has three states: 0 when the server has no row, the stored id when its row has
 // one, and null when its row holds a NULL reason. The null state selects Other and is the only
 // one that shows the comment box.
 int? currentValue = dictionaryExclusionReasons.ContainsKey(adr["Servername"].ToString()) ? dictionaryExclusionReasons[adr["Servername"].ToString()] : 0; 

#line default
#line hidden
   __w.Write("\r\n                                            <select name=\"AssetExclusionReason");

#line 754 "ScanningServerActions.aspx"
 __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("\" \r\n                                                    id=\"AssetExclusionReason");

#line 755 "ScanningServerActions.aspx"
 __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("\" \r\n                                                    style=\"width: 500px;\"\r\n       " +
                    "                                             class=\"assetexclusionreason_multipl" +
                    "eservers\"\r\n                                                    >\r\n              " +
                    "                                   <option value=\"0\" ");

#line 760 "ScanningServerActions.aspx"
 if (currentValue.HasValue && currentValue.Value == currentValue) { 

#line default
#line hidden
   __w.Write("selected");

#line 760 "ScanningServerActions.aspx"
 } 

#line default
#line hidden
   __w.Write(" >(None selected)</option>\r\n                                                    ");

#line 761 "ScanningServerActions.aspx"
 // Each row of AssetExclusionReason becomes one option, with its integer id as the value and its
 // text as the label.
 foreach (DataRow arDataRow in AssetExclusionReason.Rows) { 

#line default
#line hidden
   
                                                        // Converting to int lets the id be compared directly
                                                        // with the nullable currentValue below.
                                                        int ExclusionReasonId = Convert.ToInt32(arDataRow["AssetExclusionReasonId"]);
                                                     
   __w.Write("\r\n                                                        <option value=\"");

#line 764 "ScanningServerActions.aspx"
 __w.Write(HttpUtility.HtmlEncode(ExclusionReasonId));

#line default
#line hidden
   __w.Write("\" \r\n                                                            ");

#line 765 "ScanningServerActions.aspx"
 // Comparing an int with an int? is true only when currentValue is non-null and equal. A stored id
 // of 4, for example, selects the option with value 4.
 if (currentValue.HasValue && ExclusionReasonId == currentValue) { 

#line default
#line hidden
   __w.Write("selected");

#line 765 "ScanningServerActions.aspx"
 } 

#line default
#line hidden
   __w.Write(" >\r\n                                                            ");

#line 766 "ScanningServerActions.aspx"
 // The reason text goes through both Server.HtmlEncode and HttpUtility.HtmlEncode before it is
 // written as the option label.
 __w.Write(HttpUtility.HtmlEncode(Server.HtmlEncode(arDataRow["AssetExclusionReasonText"].ToString())));

#line default
#line hidden
   __w.Write("\r\n                                                     </option>\r\n                        " +
                    "                         ");

#line 768 "ScanningServerActions.aspx"
 } 

#line default
#line hidden
   // The value -1 is the Other entry. It is selected only when the stored reason is null.
   __w.Write(" \r\n                                                 <option value=\"-1\" ");

#line 769 "ScanningServerActions.aspx"
 if (!currentValue.HasValue) { 

#line default
#line hidden
   __w.Write("selected");

#line 769 "ScanningServerActions.aspx"
 } 

#line default
#line hidden
   __w.Write(" >Other</option>\r\n                                             </select>\r\n          " +
                    "                                  \r\n                                            <" +
                    "textarea id=\"comment");

#line 772 "ScanningServerActions.aspx"
 __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("\" name=\"comment");

#line 772 "ScanningServerActions.aspx"
 __w.Write(HttpUtility.HtmlEncode(adr["Servername"]));

#line default
#line hidden
   __w.Write("\" rows=\"3\" cols=\"17\"  style=\"width: 500px ");

#line 772 "ScanningServerActions.aspx"
 // The comment box is hidden whenever currentValue has a value, including 0 for servers without a
 // row, so it starts visible only in the Other state.
 if (currentValue.HasValue) { 

#line default
#line hidden
   __w.Write("; display:none  ");

#line 772 "ScanningServerActions.aspx"
 } 

#line default
#line hidden
   __w.Write("\"  class=\"nospecialsigns\">");

#line 772 "ScanningServerActions.aspx"
 // Prefills the box with the existing comment, or with empty text for a server that has no
 // exclusion row.
 __w.Write(HttpUtility.HtmlEncode(dictionary.ContainsKey(adr["Servername"].ToString()) ? dictionary[adr["Servername"].ToString()] : ""));

#line default
#line hidden
   __w.Write("</textarea>                                            \r\n                             " +
                    "       </td>\r\n                                </tr>\r\n                           " +
                    " ");

#line 776 "ScanningServerActions.aspx"
 } 

#line default
#line hidden
   __w.Write("\r\n                        </table>\r\n                    </div>\r\n                </td>\r\n" +
                    "            </tr>\r\n        </table>\r\n    ");

#line 782 "ScanningServerActions.aspx"

#line default
#line hidden
        }
        
        /// <summary>
        /// Builds the delete confirmation form. The overload below gives it the ID delExcludefrm,
        /// stores it in the page's delExcludefrm member and attaches __RenderdelExcludefrm.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControldelExcludefrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.__BuildControldelExcludefrm(@__ctrl);
            return @__ctrl;
        }
        
        private void __BuildControldelExcludefrm(System.Web.UI.HtmlControls.HtmlForm @__ctrl) {
            this.delExcludefrm = @__ctrl;

#line 652 "ScanningServerActions.aspx"
        @__ctrl.ID = "delExcludefrm";

#line default
#line hidden

#line 652 "ScanningServerActions.aspx"
   @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderdelExcludefrm));

#line default
#line hidden
        }
        
        /// <summary>
        /// Chooses the delete prompt. With a single scan server it shows a plain confirmation. For
        /// type 5 it confirms deletion on all scan servers. Otherwise it offers a choice between
        /// all servers and the named server, but only when the exclusion exists on more than one
        /// server.
        /// </summary>
        private void __RenderdelExcludefrm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
   __w.Write("\r\n        ");
            
#line 653 "ScanningServerActions.aspx"
  
        // Counts all scan servers. With exactly one there is nothing to choose between, so type
        // and target are not looked up at all.
        if (LS.DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername").Rows.Count == 1)
        {
        
   __w.Write("\r\n            Are you sure you want to delete this scanning exclusion?    \r\n        " +
                    "");

#line 656 "ScanningServerActions.aspx"
 
        }
        else if (Request["type"] == "5")
        {
        
   __w.Write("\r\n                Are you sure you want to delete this scanning exclusion for all" +
                    " scanservers?    \r\n            ");

#line 660 "ScanningServerActions.aspx"
 
        }
        else
        {
            // count stays 0 for any type other than 1 to 4, which leads to the plain confirmation.
            int count = 0;
            // Type is compared as a string here, so a value such as "01" matches no case, whereas
            // the edit form parses it as an integer.
            switch(Request["type"])
            {
                case "1":
                    count = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM TsysDonotscan WHERE AssetName = @assetname", LS.DB.NewDBParameter("@assetname", Request["target"])).Rows.Count;
                    break;
                case "2":
                    count = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysDomainExclude WHERE DomainName = @domainname", LS.DB.NewDBParameter("@domainname", Request["target"])).Rows.Count;
                    break;
                // As in the edit form, the asset type name is first turned into its AssetType
                // value before the exclusion rows are counted.
                case "3":
                    string type = LS.DB.ExecuteScalar(@"SELECT AssetType FROM tsysAssetTypes WHERE AssetTypename = @assettypename", LS.DB.NewDBParameter("@assettypename", Request["target"])).ToString();
                    count = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysAssetTypeExclude WHERE AssetType = @assettype", LS.DB.NewDBParameter("@assettype", type)).Rows.Count;
                    break;
                case "4":
                    count = LS.DB.ExecuteDataset("SELECT ServerName, Comment FROM tsysIPExclude WHERE IPAddress = @ipaddress", LS.DB.NewDBParameter("@ipaddress", Request["target"])).Rows.Count;
                    break;
            }
            // More than one row means the exclusion exists on several scan servers. For example,
            // count 2 shows the radio choice, while 1 or 0 shows the plain question.
            if (count > 1)
            {
            
   __w.Write("\r\n                    Do you want to delete this scanning exclusion for all scan" +
                    "servers or just ");

#line 678 "ScanningServerActions.aspx"
  __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));

#line default
#line hidden
   // The server-only radio has an empty value and is checked by default. Submitting without
   // changing it posts an empty excludeOption; the value all is posted only when that radio is
   // chosen.
   __w.Write("?\r\n                    <table>\r\n                        <tr>\r\n                     " +
                    "       <td><input type=\"radio\" id=\"delExcludeOption1\" name=\"excludeOption\" value" +
                    "=\"all\"/></td>\r\n                            <td><label for=\"delExcludeOption1\">A" +
                    "ll scanservers</label></td>\r\n                        </tr>\r\n                  " +
                    "      <tr>\r\n                            <td><input type=\"radio\" id=\"delExcludeOpti" +
                    "on2\" name=\"excludeOption\" value=\"\" checked=\"checked\"/></td>\r\n                 " +
                    "           <td><label for=\"delExcludeOption2\">");

#line 681 "ScanningServerActions.aspx"
  __w.Write(HttpUtility.HtmlEncode(Request["Servername"]));

#line default
#line hidden
   __w.Write(" only</label></td>\r\n                        </tr>\r\n                    </table>\r\n   " +
                    "             ");

#line 683 "ScanningServerActions.aspx"
 
            }
            else
            {
            
   __w.Write("\r\n                    Are you sure you want to delete this scanning exclusion?\r\n  " +
                    "              ");

#line 686 "ScanningServerActions.aspx"
 
            }
        }    
    

#line default
#line hidden
        }
        
        /// <summary>
        /// Builds the page's control tree in three steps: page-level settings first, then nine
        /// forms in a fixed order, then the page's own render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(scanning_scanningmethods_scanningserveractions_aspx @__ctrl) {
            
#line 1 "ScanningServerActions.aspx"
@__ctrl.ResponseEncoding = "utf-8";

#line default
#line hidden
            
#line 1 "ScanningServerActions.aspx"
// With view state and event validation off, posted values are read directly from Request and are
// not checked against the controls that were rendered.
@__ctrl.EnableViewState = false;

#line default
#line hidden
            
#line 1 "ScanningServerActions.aspx"
@__ctrl.EnableEventValidation = false;

#line default
#line hidden
            
#line 1 "ScanningServerActions.aspx"
// InitializeCulture is called before any form builder runs.
this.InitializeCulture();

#line default
#line hidden
            // Each form is built and then passed to IParserAccessor.AddParsedSubObject, which adds
            // it as a child of the page. The order of these calls becomes the order of the page's
            // child controls.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.__BuildControlfrmUploadScanningText();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            // The second form is added right after the upload form, and later forms follow in the
            // same build-then-add pairing.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl2 = this.__BuildControlForm4();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser1 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser1.AddParsedSubObject(@__ctrl2);

#line default
#line hidden
            System.Web.UI.HtmlControls.HtmlForm @__ctrl3 = this.__BuildControlimportForm();
            
            #line default
            #line hidden
            
            #line 577 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser2 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 577 "ScanningServerActions.aspx"
            @__parser2.AddParsedSubObject(@__ctrl3);

#line default
#line hidden
            System.Web.UI.HtmlControls.HtmlForm @__ctrl4 = this.__BuildControladdscanningexclusionfrm();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser3 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser3.AddParsedSubObject(@__ctrl4);

#line default
#line hidden
            System.Web.UI.HtmlControls.HtmlForm @__ctrl5 = this.__BuildControladdscanningtargetfrm();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser4 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser4.AddParsedSubObject(@__ctrl5);

#line default
#line hidden
            System.Web.UI.HtmlControls.HtmlForm @__ctrl6 = this.__BuildControlacteditscantargetFrm();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser5 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser5.AddParsedSubObject(@__ctrl6);

#line default
#line hidden
            // The domain-controller form is added seventh, after the scan-target forms and before
            // the two exclusion dialogs.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl7 = this.__BuildControl__control2();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser6 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser6.AddParsedSubObject(@__ctrl7);

#line default
#line hidden
            // The edit-exclusion form is added eighth, just before the delete form.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl8 = this.__BuildControleditExclusionfrm();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser7 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser7.AddParsedSubObject(@__ctrl8);

#line default
#line hidden
            // The delete form is added ninth and last.
            System.Web.UI.HtmlControls.HtmlForm @__ctrl9 = this.__BuildControldelExcludefrm();
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            global::System.Web.UI.IParserAccessor @__parser8 = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line default
            #line hidden
            
            #line 1 "ScanningServerActions.aspx"
            @__parser8.AddParsedSubObject(@__ctrl9);

#line default
#line hidden
            
#line 1 "ScanningServerActions.aspx"
// Set after all nine forms are children, so the page renders through __Render__control1 instead of
// its default rendering of those children.
@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));

#line default
#line hidden
        }
    }
}
