/*
 * Renders the per-user settings panel as an HTML fragment. It holds a header with the current
 * user's avatar and name, select lists for date format, first weekday, language, note sorting and
 * (for agents) default ticket sort, switches for agent mail options and user options, and links
 * for signature, configured info, shortcuts and logout. The constructor stores the page's file
 * dependencies in static fields and FrameworkInitialize builds the control tree; rendering then
 * runs __Render__control1, which writes cache headers and the client script before rendering the
 * single form child through __Renderfrmusersettings. Values come from LS.User.Current() and from
 * inherited members such as agconf, hdSettings, templatetypes, dateformat and language, which the
 * render reads and so must be set before it runs. The emitted script posts the whole serialized
 * form back to this page on each change, with action=datelang for selects and action=agentmails
 * for checkboxes, and reloads the window for some of them.
 */
namespace ASP {
    using System;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using Miletra;
    using Miletra.FeatureToggles;
    
    
    /// <summary>
    /// Page handler class: it inherits from usersettings, whose members agconf, hdSettings,
    /// templatetypes, dateformat, language and webusername are read here without being declared in
    /// this class. It implements IHttpHandler so ASP.NET can route requests for the page to
    /// ProcessRequest.
    /// </summary>
    public class usersettings_aspx : global::usersettings, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static flag shared by every instance of the page; once it is true, constructors skip
        /// rebuilding the file dependency list.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static holder for the wrapped dependency list returned by GetWrappedFileDependencies.
        /// FrameworkInitialize passes it to AddWrappedFileDependencies on each request, so a
        /// constructor must have set it before the first request is initialized.
        /// </summary>
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public usersettings_aspx() {
            string[] dependencies;
            // Set on every instance, not only the first, because AppRelativeVirtualPath belongs to
            // the instance while the dependency list is static.
            base.AppRelativeVirtualPath = "~/usersettings.aspx";
            // Only a construction that finds the flag false fills the dependency list; later
            // instances reuse the stored static value.
            if ((usersettings_aspx.@__initialized == false)) {
                // Both the markup file and its code file are listed, so a change to either one
                // marks the page as out of date.
                dependencies = new string[2];
                dependencies[0] = "~/usersettings.aspx";
                dependencies[1] = "~/usersettings.aspx.cs";
                usersettings_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                usersettings_aspx.@__initialized = true;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm @__BuildControlfrmusersettings() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.@frmusersettings = @__ctrl;
            // The client script depends on this ID: it selects '#frmusersettings select' and
            // '#frmusersettings input', and serializes '#frmusersettings' to post settings.
            @__ctrl.ID = "frmusersettings";
            @__ctrl.Method = "POST";
            // The script below serializes the fields and sends them with $.post instead of
            // submitting the form, so this method and enctype apply only if the form is ever
            // submitted directly.
            @__ctrl.Enctype = "multipart/form-data";
            // With a render delegate set, the form's content comes from __Renderfrmusersettings
            // rather than from child controls, while the form element itself still wraps that
            // output.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Renderfrmusersettings));
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the inner markup of the form in this order: user header, main settings table, the
        /// agent options block for agents only, user options, general action links, then the logout
        /// link with the UTC and database clocks. Each value is read at render time from
        /// LS.User.Current() or inherited data, so a failing read (missing row, unparseable flag,
        /// wrong cache type) throws in the middle of rendering.
        /// </summary>
        private void @__Renderfrmusersettings(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    <table border=\"0\" cellspacing=\"0\" cellpadding=\"2\" style=\"margin-bottom: 16px;" +
                    "\">\r\n        <tr>\r\n            <td valign=\"middle\">\r\n                <img src=\"");
            // PathPrefix is written in front of each relative URL on this page so links resolve
            // from wherever the fragment is loaded.
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("Thumbnail.aspx?user=");
            // User name and domain are URL-encoded because they go into a query string. The &
            // separators are written as &amp; because they sit inside an HTML attribute.
            @__w.Write(System.Web.HttpUtility.UrlEncode(LS.User.Current().UserName));
            @__w.Write("&amp;domain=");
            @__w.Write(System.Web.HttpUtility.UrlEncode(LS.User.Current().UserDomain));
            @__w.Write("&amp;size=16");
            // Whatever GetUserImageVersion returns is appended right after "size=16" inside the
            // src attribute, so it becomes part of the thumbnail query string; it is written
            // without encoding.
            @__w.Write((LS.WS.HelpdeskActions.GetUserImageVersion(
                                        LS.User.Current().UserId.ToString(),
                                        LS.User.Current().UserDomain,
                                        LS.User.Current().UserName)));
            @__w.Write("\" width=\"16\" height=\"16\" class=\"avatar\" />\r\n            </td>\r\n            <td width=" +
                    "\"100%\" valign=\"middle\" style=\"max-width: 130px;\"><strong>");
            // webusername comes from the base class and is HTML-encoded because it is written as
            // element text.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(webusername));
            @__w.Write("</strong></td>\r\n        </tr>\r\n    </table>    \r\n    \r\n    <table>\r\n        <tr>\r\n          " +
                    "  <td><label>");
            @__w.Write(LS.Tr.Do("Date format", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n            <td>\r\n                 <select name=\"dateformat\" id=" +
                    "\"dateformat\" style=\"width: 160px;\">\r\n                    ");
             // Each option posts the dictionary key as its value while its label shows the format
             // string, and selection compares the inherited dateformat with the format string, not
             // the key. For example, with entry {2, "dd-MM-yyyy"} and dateformat "dd-MM-yyyy", the
             // option is written as value="2" selected; if dateformat matches no value, no option
             // is marked selected.
             foreach (KeyValuePair<int, string> idx in LS.User.Current().AcceptedDateFormats) { 
            @__w.Write("\r\n                         <option value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(idx.Key));
            @__w.Write("\" ");
            if (dateformat == idx.Value){ 
                @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(idx.Value));
            @__w.Write("</option> \r\n                    ");
             } 
            @__w.Write("\r\n                 </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n   " +
                    "         <td><label>");
            @__w.Write(LS.Tr.Do("First day of the week", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n            <td>\r\n                 <select name=\"firstdayoftheweek" +
                    "\" id=\"firstdayoftheweek\" style=\"width: 160px;\">\r\n                      <optio" +
                    "n value=\"1\" ");
            // Option values follow Sunday = 0, Monday = 1 through Saturday = 6, with Sunday listed
            // last so the list reads from Monday. If Firstdayofweek holds any other number, no
            // option is marked selected and a plain select shows the first one, Monday.
            if (LS.User.Current().Firstdayofweek == 1) { 
                @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Monday", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                      <option value=\"2\" ");
            if (LS.User.Current().Firstdayofweek == 2) { 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Tuesday", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                      <option value=\"3\" ");
            if (LS.User.Current().Firstdayofweek == 3) { 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Wednesday", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                      <option value=\"4\" ");
            if (LS.User.Current().Firstdayofweek == 4) { 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Thursday", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                      <option value=\"5\" ");
            if (LS.User.Current().Firstdayofweek == 5) { 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Friday", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                      <option value=\"6\" ");
            if (LS.User.Current().Firstdayofweek == 6) { 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Saturday", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                      <option value=\"0\" ");
            if (LS.User.Current().Firstdayofweek == 0) { 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Sunday", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                 </select>\r\n            </td>\r\n        </tr>\r\n        <" +
                    "tr ");
            // When LS.Enums.Language has fewer than two names, the row is hidden with inline CSS
            // rather than omitted, so the language select stays in the form and its value is still
            // sent with every serialized post.
            if (Enum.GetNames(typeof(LS.Enums.Language)).Length < 2) { 
                @__w.Write(@"style=""display: none;""");
             } 
            @__w.Write(">\r\n            <td><label>");
            @__w.Write(LS.Tr.Do("Language", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n            <td>\r\n                <select name=\"language\" id=\"langua" +
                    "ge\" style=\"width: 160px;\">\r\n                    ");
                    // The cache entry is cast to Dictionary<int, LanguageModel>, so a cached value
                    // of another type throws InvalidCastException and a null entry makes Where
                    // throw. Only languages flagged Enabled become options, in the dictionary's
                    // enumeration order.
                    foreach (KeyValuePair<int, LS.Models.LanguageModel> lang in ((Dictionary<int, LS.Models.LanguageModel>)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Languages)).Where(x => x.Value.Enabled)) { 
            @__w.Write("\r\n                        <option value=\"");
            // The key is an int, so it is written as digits without encoding.
            @__w.Write((lang.Key));
            @__w.Write("\" ");
            // Both sides are cast to int, so the comparison works whether the inherited language
            // member is an int or an enum; the option whose key equals it is preselected.
            if ((int)lang.Key == (int)language){
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">\r\n                        ");
            // A language with a null or empty Name falls back to its EnglishName as the label, so
            // the label is blank only when both are empty.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(String.IsNullOrEmpty(lang.Value.Name) ? lang.Value.EnglishName : lang.Value.Name));
            @__w.Write("</option>  \r\n                    ");
             } 
            @__w.Write("\r\n                </select>    \r\n            </td>\r\n        </tr>\r\n        <tr>\r\n " +
                    "           <td><label>");
            // Agents see a label that also mentions history; the select, its name and its values
            // are the same for every user.
            @__w.Write((LS.User.Current().IsAgent() ? LS.Tr.Do("Note/history sorting", LS.Tr.TranslationEncoding.Tr) : LS.Tr.Do("Note sorting", LS.Tr.TranslationEncoding.Tr)));
            @__w.Write("</label></td>\r\n            <td>\r\n                <select name=\"sortascending\" id=" +
                    "\"sortascending\" style=\"width: 160px;\">\r\n                    <option value=\"1\" " +
                    "");
            // Exactly one of the two options is selected because they test SortAscending and its
            // negation; "1" posts ascending and "0" descending.
            if (LS.User.Current().SortAscending){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Ascending", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                    <option value=\"0\" ");
            if (!LS.User.Current().SortAscending){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Descending", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                </select>    \r\n            </td>\r\n        </tr>\r\n      " +
                    "  ");
             // The default ticket sort select is written only for agents, so posts from other
             // users never carry a ticketssort field.
             if (LS.User.Current().IsAgent()) { 
            @__w.Write("\r\n            <tr>\r\n                <td><label>");
            @__w.Write(LS.Tr.Do("Default tickets sort", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n                <td>\r\n                    <select id=\"ticketssort" +
                    "\" name=\"ticketssort\" style=\"width: 160px;\">\r\n                        <option val" +
                    "ue=\"10\" ");
            // Each sort value pairs a column with a direction: values ending in 0 are labelled ASC
            // and those ending in 1 DESC, so "20" is Subject ascending and "21" Subject
            // descending. TicketsSort is compared as a string, so a stored value such as "020" or
            // one with spaces selects no option.
            if (LS.User.Current().TicketsSort == "10"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Ticket number", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"11\" ");
            if (LS.User.Current().TicketsSort == "11"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Ticket number", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"20\" ");
            if (LS.User.Current().TicketsSort == "20"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Subject", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"21\" ");
            if (LS.User.Current().TicketsSort == "21"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Subject", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"30\" ");
            if (LS.User.Current().TicketsSort == "30"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("User name", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"31\" ");
            if (LS.User.Current().TicketsSort == "31"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("User name", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"40\" ");
            if (LS.User.Current().TicketsSort == "40"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Last updated", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"41\" ");
            if (LS.User.Current().TicketsSort == "41"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Last updated", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"50\" ");
            if (LS.User.Current().TicketsSort == "50"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Type", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"51\" ");
            if (LS.User.Current().TicketsSort == "51"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Type", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"60\" ");
            if (LS.User.Current().TicketsSort == "60"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Agent name", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"61\" ");
            if (LS.User.Current().TicketsSort == "61"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Agent name", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"70\" ");
            if (LS.User.Current().TicketsSort == "70"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("State", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"71\" ");
            if (LS.User.Current().TicketsSort == "71"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("State", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"80\" ");
            if (LS.User.Current().TicketsSort == "80"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Priority", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"81\" ");
            if (LS.User.Current().TicketsSort == "81"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Priority", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"90\" ");
            if (LS.User.Current().TicketsSort == "90"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("SLA time left", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"91\" ");
            if (LS.User.Current().TicketsSort == "91"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("SLA time left", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"100\" ");
            if (LS.User.Current().TicketsSort == "100"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Follow up", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"101\" ");
            if (LS.User.Current().TicketsSort == "101"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Follow up", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"110\" ");
            if (LS.User.Current().TicketsSort == "110"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Last user reply", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("ASC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                        <option value=\"111\" ");
            if (LS.User.Current().TicketsSort == "111"){ 
                 @__w.Write(@"selected=""selected""");
             } 
            @__w.Write(">");
            @__w.Write(LS.Tr.Do("Last user reply", LS.Tr.TranslationEncoding.Tr));
            @__w.Write(" - ");
            @__w.Write(LS.Tr.Do("DESC", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</option>\r\n                    </select>\r\n                </td>\r\n            </tr" +
                    ">\r\n        ");
             } 
            @__w.Write("\r\n    </table>\r\n\r\n    ");
             // The agent options block is written only for agents, and it is the only place
             // templatetypes is read; for other users those reads never happen.
             if (LS.User.Current().IsAgent()) { 
            @__w.Write("\r\n        <div class=\"userdetailsDivider\">&nbsp;</div>\r\n        <label style=\"" +
                    "float: left; margin-bottom: 16px;\"><strong>");
            @__w.Write(LS.Tr.Do("Agent options", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</strong></label>\r\n        <table style=\"float: left; width: 100%; margin-left: " +
                    "-5px;\" id=\"agentoptionstbl\">\r\n            <tr>\r\n                <td><input type=" +
                    "\"checkbox\" id=\"emailoncreation\" name=\"emailoncreation\" class=\"customswitch\" ");
            // Each switch reads row 0 of agconf and parses its text with bool.Parse, which accepts
            // only "True" or "False" ignoring case and surrounding spaces. An empty table throws
            // an index error, and DBNull or other text throws FormatException. A checked box means
            // the mail is suppressed, as its label says.
            if (bool.Parse(agconf.Rows[0]["emailoncreation"].ToString())) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n                <td><label for=\"emailoncreation\">");
            @__w.Write(LS.Tr.Do("Don't email template on ticket creation", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n                <td>\r\n                    ");
                     // The warning icon cell is filled only when templatetypes has no entry for
                     // key 7, the key this row checks; the icon's title says no templates exist
                     // for creation mails.
                     if (!templatetypes.ContainsKey(7)) { 
            @__w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoIcon\" style=\"curso" +
                    "r: help; top: -2px; ");
                        // The icon is still written but hidden when the suppress box is already
                        // checked, since no mail would go out anyway. The agentoptionstbl change
                        // handler in the page script shows or hides it as the box is toggled,
                        // which needs the icon to exist in the markup.
                        if (bool.Parse(agconf.Rows[0]["emailoncreation"].ToString())) { 
                            @__w.Write("display: none;");
                         } 
            @__w.Write("\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/warning.gif\" width=\"16\" height=\"16\" title=\"");
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for E-mails informing agents of ticket creation yet", LS.Tr.TranslationEncoding.Tr)));
            @__w.Write(".\"/>\r\n                    ");
                     } 
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <t" +
                    "d><input type=\"checkbox\" id=\"emailonassigned\" name=\"emailonassigned\" class=\"cust" +
                    "omswitch\" ");
            if (bool.Parse(agconf.Rows[0]["emailonassigned"].ToString())) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n                <td><label for=\"emailonassigned\">");
            @__w.Write(LS.Tr.Do("Don't email template when ticket assigned", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n                <td>\r\n                    ");
                     // Same pattern as the creation row, checked against key 3 with the assignment
                     // warning text.
                     if (!templatetypes.ContainsKey(3)) { 
            @__w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoIcon\" style=\"curso" +
                    "r: help; top: -2px; ");
                        if (bool.Parse(agconf.Rows[0]["emailonassigned"].ToString())) { 
                            @__w.Write("display: none;");
                         } 
            @__w.Write("\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/warning.gif\" width=\"16\" height=\"16\" title=\"");
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for E-mails informing agents of ticket assignments yet", LS.Tr.TranslationEncoding.Tr)));
            @__w.Write(".\"/>\r\n                    ");
                     } 
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <t" +
                    "d><input type=\"checkbox\" id=\"emailonstatechange\" name=\"emailonstatechange\" class=" +
                    "\"customswitch\" ");
            if (bool.Parse(agconf.Rows[0]["emailonstatechange"].ToString())) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n                <td><label for=\"emailonstatechange\">");
            @__w.Write(LS.Tr.Do("Don't email template on status change", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n                <td>\r\n                    ");
                     // Same pattern with key 10; its warning says status-change mails will never
                     // be sent without a template.
                     if (!templatetypes.ContainsKey(10)) { 
            @__w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoIcon\" style=\"curso" +
                    "r: help; top: -2px; ");
                        if (bool.Parse(agconf.Rows[0]["emailonstatechange"].ToString())) { 
                            @__w.Write("display: none;");
                         } 
            @__w.Write("\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/warning.gif\" width=\"16\" height=\"16\" title=\"");
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for this option, so E-mails will never be sent on status changes", LS.Tr.TranslationEncoding.Tr)));
            @__w.Write(".\"/>\r\n                    ");
                     } 
            @__w.Write("\r\n                </td>   \r\n            </tr>\r\n            <tr>\r\n              " +
                    "  <td><input type=\"checkbox\" id=\"emailonteamchange\" name=\"emailonteamchange\" class" +
                    "=\"customswitch\" ");
            if (bool.Parse(agconf.Rows[0]["emailonteamchange"].ToString())) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n                <td><label for=\"emailonteamchange\">");
            @__w.Write(LS.Tr.Do("Don't email template on ticket team change", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n                <td>\r\n                    ");
                     // Same pattern with key 8, whose warning concerns team changes.
                     if (!templatetypes.ContainsKey(8)) { 
            @__w.Write("\r\n                        <img align=\"absmiddle\" class=\"infoIcon\" style=\"curso" +
                    "r: help; top: -2px; ");
                        if (bool.Parse(agconf.Rows[0]["emailonteamchange"].ToString())) { 
                            @__w.Write("display: none;");
                         } 
            @__w.Write("\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/warning.gif\" width=\"16\" height=\"16\" title=\"");
            @__w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("WARNING: There are no templates for this option, so E-mails will never be sent on team changes", LS.Tr.TranslationEncoding.Tr)));
            @__w.Write(".\"/>\r\n                    ");
                     } 
            @__w.Write("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n               " +
                    " <td><input type=\"checkbox\" id=\"emailonmyupdate\" name=\"emailonmyupdate\" class=\"cus" +
                    "tomswitch\" ");
            // The three update switches from here on have no template check, so no warning icon
            // cell is written for them.
            if (bool.Parse(agconf.Rows[0]["emailonmyupdate"].ToString())) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n                <td><label for=\"emailonmyupdate\">");
            @__w.Write(LS.Tr.Do("Don't email on my updates", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>   \r\n            </tr>\r\n            <tr>\r\n                <td><" +
                    "input type=\"checkbox\" id=\"emailonagentupdate\" name=\"emailonagentupdate\" class=\"c" +
                    "ustomswitch\" ");
            if (bool.Parse(agconf.Rows[0]["emailonagentupdate"].ToString())) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n                <td><label for=\"emailonagentupdate\">");
            @__w.Write(LS.Tr.Do("Don't email on another agent ticket update", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>   \r\n            </tr>\r\n            <tr>\r\n                <td>" +
                    "<input type=\"checkbox\" id=\"emailonclientupdate\" name=\"emailonclientupdate\" class=" +
                    "\"customswitch\" ");
            if (bool.Parse(agconf.Rows[0]["emailonclientupdate"].ToString())) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n                <td><label for=\"emailonclientupdate\">");
            @__w.Write(LS.Tr.Do("Don't email on user ticket update", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>   \r\n            </tr>\r\n            ");
             // The shortcuts switch appears only when the helpdesk-wide shortcuts flag in row 0 of
             // hdSettings is true; the agent's own flag in agconf then sets its checked state.
             if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString())) { 
            @__w.Write("\r\n                <tr>\r\n                    <td><input type=\"checkbox\" id" +
                    "=\"shortcuts\" name=\"shortcuts\" class=\"customswitch\" ");
                    if (bool.Parse(agconf.Rows[0]["shortcuts"].ToString())) { 
                        @__w.Write(@"checked=""checked""");
                     } 
            @__w.Write("/></td>\r\n                    <td><label for=\"shortcuts\">");
                    @__w.Write(LS.Tr.Do("Use shortcuts", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n                    <td><span style=\"width: 16px; color: #fff;\"" +
                    ">...</span></td>\r\n                </tr>\r\n            ");
             } 
            @__w.Write("\r\n            \r\n        </table>\r\n    ");
             } 
            // The user options block is written for every user, after the agent block when there
            // is one.
            @__w.Write("\r\n\r\n    <div class=\"userdetailsDivider\">&nbsp;</div>\r\n    <label style=\"float: lef" +
                    "t; margin-bottom: 16px;\"><strong>");
            @__w.Write(LS.Tr.Do("User options", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</strong></label>\r\n    <table style=\"float: left; width: 100%; margin-left: -5" +
                    "px;\" id=\"useroptionstbl\">\r\n        <tr>\r\n            <td><input type=\"checkbox" +
                    "\" id=\"NoMailAsUser\" name=\"NoMailAsUser\" class=\"customswitch\" ");
            // NoMailAsUser is offered to agents and other users alike, and its state comes from
            // LS.User.Current() rather than from agconf.
            if (LS.User.Current().NoMailAsUser) { 
                @__w.Write(@"checked=""checked""");
             } 
            @__w.Write("/></td>\r\n            <td><label for=\"NoMailAsUser\" style=\"white-space: now" +
                    "rap;\">");
            @__w.Write(LS.Tr.Do("Don't send helpdesk E-mails", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n            <td width=\"100%\">&nbsp;</td>\r\n        </tr>\r\n  " +
                    "      ");
         // The dark mode switch is written only while the feature toggle is on; because its id is
         // darkmode, changing it reloads the window through the page script.
         if(FeatureTogglesProvider.IsDarkModeEnabled) { 
            @__w.Write("\r\n            <tr class=\"is-new\">\r\n                <td><input type=\"checkbox\" " +
                    "id=\"darkmode\" name=\"darkmode\" class=\"customswitch\" ");
                if (LS.User.Current().DarkMode) { 
                    @__w.Write(@"checked=""checked""");
                 } 
            @__w.Write("/></td>\r\n                <td><label for=\"darkmode\" style=\"white-space: nowrap" +
                    ";\">");
            @__w.Write(LS.Tr.Do("Dark mode", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</label></td>\r\n                <td width=\"100%\"><span class=\"newMenuItem\" st" +
                    "yle=\"float: right; margin-right: 5px;\">New</span></td>\r\n            </tr>\r\n      " +
                    "  ");
             } 
            @__w.Write("\r\n    </table>\r\n\r\n    <div class=\"userdetailsActions\" style=\"margin-bottom: 0" +
                    "px; padding-bottom: 6px;\">\r\n        <label style=\"float: left; margin-bottom: 16p" +
                    "x;\"><strong>");
            @__w.Write(LS.Tr.Do("General actions", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</strong></label>\r\n        <div style=\"float: left;\">\r\n            ");
             // The signature link needs both an agent and the application-wide personalfooter
             // flag. The && stops before the unboxing for non-agents, but for agents a missing
             // entry throws NullReferenceException and a value that is not a bool throws
             // InvalidCastException.
             if (LS.User.Current().IsAgent() && (bool) Application["personalfooter"]) { 
            @__w.Write("\r\n                <a class=\"userdetailsButton\" href=\"#\" id=\"changefooter\"" +
                    "><img align=\"absbottom\" alt=\"\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/footer_blue.png\"/>&nbsp;<span>");
            @__w.Write(LS.Tr.Do("Change signature", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</span></a>\r\n            ");
             } 
            @__w.Write("\r\n            <a class=\"userdetailsButton\" title=\"");
            @__w.Write(LS.Tr.Do("Configured user info", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("\" id=\"userconfiglnk\" href=\"#\"><img width=\"16\" height=\"16\" style=\"float: lef" +
                    "t;\" align=\"absbottom\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/gearb24.png\" alt=\"\"/>&nbsp;");
            @__w.Write(LS.Tr.Do("Configured user info", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</a>\r\n            ");
             // The shortcuts info link needs the helpdesk-wide flag and then either a non-agent or
             // an agent whose own flag is true; the inner test reduces to "not an agent, or agent
             // flag true", and agconf is read only for agents.
             if (bool.Parse(hdSettings.Rows[0]["shortcuts"].ToString())) { 
                 if (!LS.User.Current().IsAgent() || (LS.User.Current().IsAgent() && bool.Parse(agconf.Rows[0]["shortcuts"].ToString()))) {
            @__w.Write("\r\n                <a class=\"userdetailsButton\" title=\"");
            @__w.Write(LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("\" id=\"shortcutsinfo\" href=\"#\"><img width=\"16\" height=\"16\" style=\"float: left" +
                    ";\" align=\"absbottom\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/keyboard.png\" alt=\"\">&nbsp;");
            @__w.Write(LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.Tr));
            @__w.Write("</a>\r\n            ");
                     } 
                 } 
            @__w.Write("\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"userdetailsDivider\" style=\"ma" +
                    "rgin-top: 0px; margin-bottom: 0px;\">&nbsp;</div>\r\n    <div class=\"userdetailsActio" +
                    "ns\" style=\"float: left; margin-top: 0px; padding-bottom: 16px;\">\r\n        ");
             // Only users with CustomAuth get the logout link, which points at the login page with
             // lo=1.
             if (LS.User.Current().CustomAuth) { 
            @__w.Write("\r\n            <a href=\"");
            @__w.Write((LS.General.PathPrefix()));
            @__w.Write("login.aspx?lo=1\" id=\"custlogout\" data-cy=\"custlogout\">");
            @__w.Write((LS.Tr.Do("Log out", LS.Tr.TranslationEncoding.Tr)));
            @__w.Write("</a>\r\n        ");
             } 
            @__w.Write("\r\n        <span style=\"float: right; margin: 5px 15px;\">");
            // Current UTC time and the database date are both formatted with the user's TimeFormat
            // and shown side by side, so a gap between the two clocks is visible; both strings are
            // HTML-encoded.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(System.DateTime.UtcNow.ToString(LS.User.Current().TimeFormat)));
            @__w.Write(" UTC&nbsp;|&nbsp;");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.DB.GetDBDate().ToString(LS.User.Current().TimeFormat)));
            @__w.Write(" DB</span>\r\n    </div>\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(usersettings_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            // With view state off, nothing is written to or restored from a view state field;
            // every value shown comes from fresh reads during render.
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            // Whatever culture InitializeCulture sets is in place before the form is built and
            // rendered.
            this.InitializeCulture();
            System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlfrmusersettings();
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Adding the form through IParserAccessor places it in the page's Controls collection,
            // where Controls[0] later finds it.
            @__parser.AddParsedSubObject(@__ctrl1);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes everything outside the form: no-cache headers, the client script and the arrow
        /// span, then renders the form last.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            base.Response.CacheControl = "no-cache";
            base.Response.AddHeader("Pragma", "no-cache");
            base.Response.Expires = -1;
            @__w.Write("\r\n<script nonce=\"");
            // A Content-Security-Policy that uses nonces only runs inline scripts whose nonce
            // attribute matches the policy's nonce, so the value from ContentSecurityPolicyNonce
            // is written here; it is HTML-encoded because it sits in an attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // Each handler is first removed with off and then bound with on, so loading this
            // fragment again into the same document does not stack handlers and send one post per
            // earlier load.
            @__w.Write("\" type=\"text/javascript\">\r\n    $(document).ready(function() {\r\n     " +
                    "   $(\".infoIcon\").tooltip();\r\n\r\n        $(\'#frmusersettings select\').each(funct" +
                    "ion () {\r\n            $(this).LSSlimSelect(false);\r\n        });\r\n        $(\'#userd" +
                    "etailsdiv\').css(\'max-height\', parseInt($(window).height()) - 100 + \'px\');\r\n    });" +
                    "\r\n\r\n    $(\"#dateformat, #language, #sortascending, #ticketfilters, #ticketssort, #" +
                    "firstdayoftheweek\").off(\"change\");\r\n    $(\"#dateformat, #language, #sortascending" +
                    ", #ticketfilters, #ticketssort, #firstdayoftheweek\").on(\"change\", function (event)" +
                    " { \r\n        var eleid = $(this).attr(\'id\');\r\n        $.post(\"");
            // Any change to the listed selects posts the whole serialized form to action=datelang,
            // then reloads the window unless the changed element is ticketfilters or ticketssort.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("usersettings.aspx?action=datelang\", $(\"#frmusersettings\").serialize(), function (" +
                    "data) {\r\n            //refresh page?\r\n            if(eleid != \'ticketfilters\' && " +
                    "eleid != \'ticketssort\') window.location.reload();\r\n\r\n        });\r\n    });\r\n    \r" +
                    "\n    $(\'#frmusersettings input\').off(\'change\');\r\n    $(\'#frmusersettings input" +
                    "\').on(\'change\', function () {\r\n        var eleid = $(this).attr(\'id\');\r\n        $" +
                    ".post(\"");
            // Every checkbox change posts the whole serialized form to action=agentmails; jQuery's
            // serialize leaves out unchecked boxes, so the server sees an unchecked switch only as
            // a missing field. Only changes to shortcuts or darkmode reload the window.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("usersettings.aspx?action=agentmails\", $(\"#frmusersettings\").serialize(), function" +
                    " (data) {\r\n            if (eleid === \'shortcuts\' || eleid === \'darkmode\') window" +
                    ".location.reload();\r\n        });\r\n    });\r\n\r\n    $(\'#changefooter\').off(\'click\')" +
                    ";\r\n    $(\'#changefooter\').on(\'click\', function (e) {\r\n        e.preventDefault();" +
                    "\r\n        StandardAppendDialog(\'");
            // The signature link opens the changefooter action of HelpdeskActions in a dialog; the
            // callback parses the reply as JSON and shows Emsg in an alert when its Error flag is
            // set.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=changefooter\', \'");
            @__w.Write(LS.Tr.Do("Change personal signature", LS.Tr.TranslationEncoding.Trw));
            @__w.Write("\', function (data) {\r\n            data = JSON.parse(data);\r\n            if (data.E" +
                    "rror) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }" +
                    "\r\n        });\r\n    });\r\n\r\n    $(\'#userdetailsdiv\').css(\'height\', \'auto\');\r\n\r\n    $(d" +
                    "ocument).off(\'click\', \'#userconfiglnk\');\r\n    $(document).on(\'click\', \'#userconf" +
                    "iglnk\', function(e) {\r\n        e.preventDefault();\r\n        StandardDialog(\'");
            // The configured info and shortcut info links use handlers delegated from document, so
            // they work for links inserted after the script runs; the preceding off calls keep
            // them from doubling.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("helpdesk/HelpdeskActions.aspx?action=userconfig\', \'");
            @__w.Write(LS.Tr.Do("Configured user info", LS.Tr.TranslationEncoding.Trw));
            @__w.Write("\', function (data) {});\r\n    });\r\n\r\n    $(document).off(\'click\', \'#shortcutsinfo" +
                    "\');\r\n    $(document).on(\'click\', \'#shortcutsinfo\', function (e) {\r\n        e.pre" +
                    "ventDefault();\r\n        StandardDialog(\'");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("GlobalActions.aspx?action=shortcutinfo\', \'");
            @__w.Write(LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.Trw));
            // The change handler walks from the input up two levels to its table row and hides
            // that row's warning icon when the suppress switch is checked, showing it again when
            // unchecked, matching the display: none written during render. Rows without an icon
            // are unaffected because find('img') matches nothing.
            @__w.Write("\');\r\n    });\r\n\r\n    $(document).off(\'change\', \'#agentoptionstbl input\');\r\n  " +
                    "  $(document).on(\'change\', \'#agentoptionstbl input\', function() {\r\n        if ($" +
                    "(this).prop(\'checked\')) $(this).parent().parent().find(\'img\').hide();\r\n        e" +
                    "lse $(this).parent().parent().find(\'img\').show();\r\n    });\r\n</script>\r\n<span id" +
                    "=\"usersettingsarrow\" style=\"background-image: url(");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tarrow.png); width: 16px; height: 16px; display: block;\r\n     position: ab" +
                    "solute; top:-16px; right: 16px;\"></span>\r\n");
            // Controls[0] is the form added in __BuildControlTree, so its markup follows the
            // script and the arrow span.
            parameterContainer.Controls[0].RenderControl(@__w);
            @__w.Write("\r\n");
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(usersettings_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1895320531;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
