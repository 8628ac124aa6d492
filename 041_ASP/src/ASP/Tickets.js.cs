/*
 * Serves the client script for the helpdesk ticket list, as a page whose only output is JavaScript
 * text. The constructor caches the page's file dependencies once per type. FrameworkInitialize
 * then sets the response up as UTF-8 script and hands rendering to __Render__control1, which
 * writes the script in fixed pieces. Between those pieces it splices server values:
 * LS.General.PathPrefix() before relative URLs, LS.Tr.Do phrases inside quoted literals, and the
 * user's JDateFormat. Some script branches depend on the aa, agent and otheragentstates request
 * values and on LS.User.Current().IsAgent(). In the browser, getTickets loads the table, tryUpdate
 * polls for changes, and handlers drive bulk actions, filters, sorting and paging.
 */
namespace ASP {
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Miletra;
    
    
    /// <summary>
    /// Handler for the script URL. Declaring IReadOnlySessionState, which extends
    /// IRequiresSessionState, gives the request read-only session access during rendering. The page
    /// takes no postbacks: FrameworkInitialize wires a single render delegate, and everything the
    /// client receives comes from that delegate's writes.
    /// </summary>
    public class js_tickets_js_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true after the first constructor call has filled __fileDependencies, so later
        /// instances of this page type skip building the dependency list again.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Wrapped dependency list naming the page's own .aspx source. It is built once by
        /// GetWrappedFileDependencies and then passed to AddWrappedFileDependencies on every
        /// request in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Each instance sets its own virtual path, because that belongs to the page object. Only
        /// the first instance builds the one-element dependency array and stores the wrapped result
        /// in the static fields shared by all later instances.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public js_tickets_js_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/js/Tickets.js.aspx";
            // The flag is checked before the array is built, so the GetWrappedFileDependencies
            // call runs only while no instance has yet completed this block.
            if ((global::ASP.js_tickets_js_aspx.__initialized == false)) {
                dependencies = new string[1];
                dependencies[0] = "~/js/Tickets.js.aspx";
                global::ASP.js_tickets_js_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set only after __fileDependencies holds a value, so any instance
                // that sees true also finds the list ready for FrameworkInitialize.
                global::ASP.js_tickets_js_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context's profile to DefaultProfile on each read. The cast throws
        /// InvalidCastException if the configured profile is of another type, and the render method
        /// does not read this property.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false stops ASP.NET from wiring handlers such as Page_Load by name, so the
        /// page's behaviour comes only from the render delegate set in __BuildControlTree.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// Casts the running HttpApplication to global_asax on each read. The cast throws if the
        /// application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Configures the page passed in, which FrameworkInitialize always passes as this instance.
        /// It fixes the response format, turns off form features that script output has no use for,
        /// and routes all rendering through one delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(js_tickets_js_aspx __ctrl) {
            
            #line 8 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            
            // Marks the response as JavaScript, so a script tag pointing at this URL runs the
            // output as code instead of HTML.
            __ctrl.ContentType = "text/javascript";
            __ctrl.ResponseEncoding = "utf-8";
            // With view state and event validation off, no hidden state or validation data is
            // added to a response that carries only script text.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Runs the page's culture hook during tree building, before the render delegate writes
            // any text.
            this.InitializeCulture();
            // After this call the page skips child-control rendering and calls __Render__control1
            // instead, so the response body is exactly what that method writes.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the whole client script as one sequence of writer calls. Literal script text
        /// alternates with server values, and a few C# conditions choose which script text is
        /// written at all. Every piece is emitted on each request, so the browser script's
        /// behaviour depends only on the query string and the current user.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 10 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // HttpResponse.Expires is in minutes, so 10080 lets browsers reuse the script for 7 ×
            // 24 × 60 minutes, which is seven days. By HTTP caching rules, URLs with different
            // query strings, such as other aa or agent values, are cached as separate entries.
            Response.Expires = 10080; 
            
            #line default
            #line hidden
            // Declares the script's shared state. gettingtickets blocks overlapping getTickets
            // calls, ticketupdating does the same for tryUpdate, deletingtickets set to 1 makes
            // getTickets do nothing, and overdecription counts pointer hovers over subjects. On
            // unload, gettingtickets is set true so no reload starts while the page leaves. Ctrl
            // with numpad plus or minus, key codes 107 and 109, is swallowed. Holding Shift turns
            // off text selection for range checking. A #maxerror hash is cleared and reported
            // once. Hovering a subject shows its description, which is cached in data-descr or
            // fetched by ticket id.
            __w.Write("\r\n\r\n\r\nvar lastupdate = new Date();\r\nvar overdecription = 0;\r\nvar shiftpressed = false;\r\nwindow.searchsort = 0;\r\nwindow.searchorder = \'asc\';\r\nvar filteredOptions = \'\';\r\nvar gettingtickets = false;\r\nvar ticketupdating = false;\r\nvar pageloaded = false;\r\nvar enablefilter = true;\r\nvar isfilter = false;\r\nvar deletingtickets = 0;\r\nvar assetshover;\r\n        \r\n$(document).ready(function (event) {\r\n    window.onbeforeunload = function () {\r\n        gettingtickets = true;\r\n    };\r\n\r\n    setTimePickers();\r\n    setDateTimePickers();\r\n    setMultiSelect();\r\n            \r\n    $(window).trigger(\'resize\');\r\n            \r\n    $(\"body\").keydown(function(e) {\r\n        if(e.shiftKey) {\r\n            shiftpressed = true;\r\n            $(\"body\").css(\'user-select\', \'none\');\r\n        }\r\n        if((e.which == 107 || e.which == 109) && e.ctrlKey) {\r\n            e.preventDefault();\r\n            return false;\r\n        }\r\n        else return true;\r\n    });\r\n    $(\"body\").keyup(function(e) {\r\n        if (e.which == 16) {\r\n            shiftpressed = false;\r\n            $(\"body\").css(\'user-select\', \'\');\r\n        }\r\n    });\r\n\r\n    if(window.location.hash === \'#maxerror\') {\r\n        window.location.hash = \'\';\r\n        maxFiltersError();\r\n    }\r\n});\r\n// END DOC READY\r\n\r\n// description on hover\r\n$(document).on(\'mouseover\', \'#ticketstable tr .subject\', function () {\r\n    overdecription++;\r\n    var element = $(this).closest(\'tr\');\r\n    if(element.length > 0){\r\n        if(element.attr(\'data-descr\') != \'\') setDescription(element, element.attr(\'data-descr\'));\r\n        else {\r\n            $.get(\'");
            
            #line 62 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // Each absolute URL in the script is this returned prefix followed by a relative path
            // such as helpdesk/HelpdeskActions.aspx, so the prefix must end where those paths can
            // be appended.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A fetched description is cached on the row as data-descr, with Emsg stored as
            // data-dtype, before it is shown. setDescription draws only while overdecription is
            // nonzero, so a late reply after the pointer has left stays hidden. The box is placed
            // 66 px below the row's page top minus scroll. If it would overflow the window, it
            // goes above the row. Example: row top 700, no scroll, window 800, box 250 gives
            // 700+66=766, and 766+20+250=1036 is over 800, so top becomes 700−250−35=415.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=getdescription&tid=\' + element.attr(\'data-id\'), function(data) {\r\n                data = JSON.parse(data);\r\n                if(data.Error) {\r\n                    //CustomAlert(\'Error\', \'error\', \'Database error...\');\r\n                }\r\n                else {\r\n                    element.attr(\'data-descr\', data.AddedRows[0][0]);\r\n                    element.attr(\'data-dtype\', data.Emsg);\r\n                    setDescription(element, data.AddedRows[0][0]);\r\n                }       \r\n            });\r\n        }\r\n    }\r\n});\r\n\r\n$(document).on(\'mouseout\', \'#ticketstable tr .subject\', function () {\r\n    overdecription--;\r\n    $(\'#ticketdescription\').addClass(\'hide\');\r\n});\r\n\r\n$(document).on(\'mouseover\', \'#fastactionsbar, #hdMenuLeft\', function() {\r\n    if(overdecription) {\r\n        overdecription--;\r\n        $(\'#ticketdescription\').addClass(\'hide\');    \r\n    }\r\n});\r\nfunction setDescription(element, descr) {\r\n    if(overdecription) {\r\n        $(\'#ticketdescription\').css(\'height\', \'250px\');\r\n        if (document.documentElement.dataset.theme === \'dark\') {\r\n            if(element.attr(\'data-dtype\') == \'2\') {\r\n                $(\'#ticketdescription\').css(\'background-color\', \'var(--global-dark-10)\');\r\n                $(\'#ticketdescription\').css(\'border-color\', \'#ffc\');\r\n            }\r\n            else {\r\n                $(\'#ticketdescription\').css(\'background-color\', \'var(--global-dark-10)\');\r\n                $(\'#ticketdescription\').css(\'border-color\', \'var(--global-dark-50)\');\r\n            }\r\n        } else {\r\n            if(element.attr(\'data-dtype\') == \'2\') $(\'#ticketdescription\').css(\'background-color\', \'#ffc\');\r\n            else $(\'#ticketdescription\').css(\'background-color\', \'#ffc\');\r\n        }\r\n        $(\'#ticketdescription\').html(descr).promise().done(function() {\r\n            $(\'#ticketdescription img\').css(\'max-width\', \'800px\');\r\n            $(\'#ticketdescription\').css(\'left\', element.offset().left + \'px\');\r\n            var top = element.offset().top + 66 - $(window).scrollTop();\r\n            if (top + 20 + $(\'#ticketdescription\').height() > $(window).height()) {\r\n                $(\'#ticketdescription\').css(\'top\', element.offset().top - $(\'#ticketdescription\').height() - 35 - $(window).scrollTop() + \'px\');\r\n            }\r\n            else $(\'#ticketdescription\').css(\'top\', top + \'px\');\r\n            $(\'#ticketdescription\').removeClass(\'hide\');\r\n        });\r\n    }  \r\n}\r\n        \r\n// goto/edit ticket\r\n$(document).on(\'dblclick\', \'#ticketstable tr\', function (e) {\r\n    if($(this).data(\'id\') != undefined) window.location = \'");
            
            #line 125 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // Double-clicking a row opens that ticket. Rows without a data-id, such as the header,
            // are ignored.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The self-assign link hides itself and shows a spinner before any request. It then
            // asks checkticketagent who holds the ticket and builds a confirmation text from the
            // answer.
            __w.Write("helpdesk/Ticket.aspx?tid=\' + $(this).data(\'id\');\r\n});\r\n\r\n// assign ticket to oneself\r\n$(document).on(\'click\', \'.selfassign\', function (e) {\r\n    e.preventDefault();\r\n    var element = $(this);\r\n    element.parent().append(\'<center class=\"assigningself\"><img class=\"loadingGif\" alt=\"\" src=\"");
            
            #line 129 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/loading.gif\" height=\"24\" width=\"24\"/></center>\');\r\n    element.hide();\r\n    $.post(\'");
            
            #line 131 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // When checkticketagent returns a row, its first cell, the current agent's name,
            // starts the confirmation message. With no rows, msg stays an empty string and is
            // passed to CustomConfirmdialog unchanged.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=checkticketagent&id=\' + element.attr(\'data-id\'), function (data) {\r\n        data = JSON.parse(data);\r\n        var msg = \'\';\r\n        if (data.AddedRows.length > 0) msg = data.AddedRows[0][0] + \' \' + htmlEncode(\'");
            
            #line 133 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // Each LS.Tr.Do result here is written between single quotes inside a JavaScript call.
            // This call passes TranslationEncoding.Javascript for that position, and its text must
            // stay valid inside such a literal.
            __w.Write(LS.Tr.Do("is already assigned to this ticket", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\') + \'. \' + htmlEncode(\'");
            
            #line 133 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Assign yourself instead", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // On confirmation the script posts assignone. Declining removes the spinner and the
            // row's updatedticket class, then restores the previous holder's name in the cell.
            __w.Write("?\');\r\n        CustomConfirmdialog(msg, function(data) {\r\n            if (data) {\r\n                $.post(\'");
            
            #line 136 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // After assignone completes, the cell shows the bold label and the translated word for
            // me, highlights it, removes the link, and clears the ticket's notification and
            // unassigned marker by id.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=assignone&id=\' + element.attr(\'data-id\'), function() {\r\n                    $(\'.assigningself\').remove();\r\n                    element.parent().parent().removeClass(\'updatedticket\');\r\n                    element.parent().append(\'<b>");
            
            #line 139 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Assigned to", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("<\\/b> <span>");
            
            #line 139 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("me", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // The decline branch starts here. What it prepends to the cell is chosen on the server
            // from the request's aa value.
            __w.Write("<\\/span>\');\r\n                    element.parent().find(\'> span:not(\".tickispersonal\")\').effect(\"highlight\", 2000);\r\n                    element.remove();\r\n                    removeTicketNotification(element.attr(\'data-id\'));\r\n                    removeUnassigned(element.attr(\'data-id\'));\r\n                });\r\n            } else {\r\n                element.parent().parent().removeClass(\'updatedticket\');\r\n                $(\'.assigningself\').remove();\r\n                ");
            
            #line 146 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // With aa equal to 1, the script links the holder's name to user.aspx, using
            // AddedRows[0][1] as the domain and AddedRows[0][2] as the user name. The pair '..'
            // and 'Unauthenticated' falls back to a bold name. A missing aa compares unequal, so
            // only the bold name is emitted.
            if ((Request["aa"] == "1")) {
                
                #line default
                #line hidden
                __w.Write("\r\n                    if(!(data.AddedRows[0][1] == \"..\" && data.AddedRows[0][2] == \"Unauthenticated\")){\r\n                        element.parent().prepend(\'<a class=\"popup agentname\" href=\"");
                
                #line 148 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                __w.Write("user.aspx?username=\' + data.AddedRows[0][2] + \'&userdomain=\' + data.AddedRows[0][1] + \'\" rel=\"u||\' + data.AddedRows[0][1] + \'||\' + data.AddedRows[0][2] + \'\">\' + data.AddedRows[0][0] + \'</a>\');\r\n                    }else {\r\n                        element.parent().prepend(\'<b>\' + data.AddedRows[0][0] + \'<\\/b>\');\r\n                    }\r\n                ");
                
                #line 151 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            }
            else {
                
                #line default
                #line hidden
                // Without aa set to 1, the previous holder is shown as plain bold text with no
                // link.
                __w.Write("\r\n                    element.parent().prepend(\'<b>\' + data.AddedRows[0][0] + \'<\\/b>\');\r\n                ");
                
                #line 153 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            }
            
            #line default
            #line hidden
            // getFilteredOptions collects the sidebar state into one object. A checkbox group is
            // sent only when at least one box is unchecked. Example: five status boxes with two
            // checked give {id1:0, id2:0}. With all five checked, or none, the object stays {}, so
            // an empty group places no restriction on the result.
            __w.Write("\r\n                element.parent().find(\'span:not(\".tickispersonal\")\').effect(\"highlight\", 2000);\r\n                element.remove();\r\n            }\r\n        });\r\n    });\r\n});\r\n    \r\nfunction getFilteredOptions() {\r\n    var statusfilters = new Object();\r\n    if($(\'#statusfilters input\').not(\':checked\').length > 0) $(\'#statusfilters input:checked\').each(function () {\r\n        statusfilters[$(this).parent().parent().data(\'id\')] = 0;\r\n    });\r\n\r\n    var typefilters = new Object();\r\n    if($(\'#typefilters input\').not(\':checked\').length > 0) $(\'#typefilters input:checked\').each(function () {\r\n        typefilters[$(this).parent().parent().data(\'id\')] = 0;\r\n    });\r\n\r\n    var priorityfilters = new Object();\r\n    var agentfilters = new Object();\r\n    var clientfilters = new Object();\r\n    ");
            
            #line 173 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // Priority, agent and client filters are read only when the request carries agent=1.
            // Otherwise those three objects stay empty and are sent as "{}".
            if ((Request["agent"] == "1")) {
                
                #line default
                #line hidden
                // Priority follows the same checked-box rule as status. Agent and client entries
                // come from each list item's data-id, which was stored through encodeURI.
                // decodeURI reverses that, and when it throws on a malformed sequence the catch
                // keeps the raw data-id as the key.
                __w.Write("\r\n        if($(\'#priorityfilters input\').not(\':checked\').length > 0) $(\'#priorityfilters input:checked\').each(function () {\r\n            priorityfilters[$(this).parent().parent().data(\'id\')] = 0;\r\n        });\r\n        if ($(\"#agentfilters li\").length > 0)\r\n            for (var i = 0; i < $(\"#agentfilters li\").length; i++) {\r\n                try {agentfilters[decodeURI($(\"#agentfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\'))] = 0;}\r\n                catch(exc) {agentfilters[$(\"#agentfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\')] = 0;}\r\n            }\r\n        if ($(\"#clientfilters li\").length > 0)\r\n            for (var i = 0; i < $(\"#clientfilters li\").length; i++) {\r\n                try {clientfilters[decodeURI($(\"#clientfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\'))] = 0;}\r\n                catch(exc) {clientfilters[$(\"#clientfilters li:nth-child(\" + (i + 1) + \")\").data(\'id\')] = 0;}\r\n            }\r\n    ");
                
                #line 183 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            }
            
            #line default
            #line hidden
            // Team and source follow the checked-box rule. currenttickets joins every table row's
            // data-id with commas. The search text is HTML-escaped through a detached div, and
            // lastupdated goes through JSON so the date is sent as an ISO string. sort is the
            // active sort item's index plus one, so no active item gives 0. After a window scroll,
            // #fakeheader sits at 216 minus the horizontal scroll, so 40 px of scroll gives 176px.
            // Bulk actions count checked boxes in teller and collect their ids.
            __w.Write("\r\n\r\n    var teamfilters = new Object();\r\n    if($(\'#teamfilters input\').not(\':checked\').length > 0) $(\'#teamfilters input:checked\').each(function () {\r\n        teamfilters[$(this).parent().parent().data(\'id\')] = 0;\r\n    });\r\n\r\n    var sourcefilters = new Object();\r\n    if($(\'#sourcefilters input\').not(\':checked\').length > 0) $(\'#sourcefilters input:checked\').each(function () {\r\n        sourcefilters[$(this).parent().parent().data(\'id\')] = 0;\r\n    });\r\n\r\n    var currenttickets = \'\';\r\n    $(\'#ticketstable tr\').each(function() {\r\n        if(currenttickets != \'\') currenttickets += \',\';\r\n        currenttickets += $(this).attr(\'data-id\');\r\n    });\r\n\r\n    var customfields = new Object();\r\n    $(\'#customfieldsfilters label input:checked\').each(function() {\r\n        customfields[$(this).parent().parent().attr(\'data-id\')] = $(this).parent().next().find(\'input\').length === 0 ? $(this).parent().next().find(\'select\').get(0).value : $(this).parent().next().find(\'input\').val();\r\n    });\r\n\r\n    return { statusfilters: JSON.stringify(statusfilters), typefilters: JSON.stringify(typefilters), teamfilters: JSON.stringify(teamfilters), agentfilters: JSON.stringify(agentfilters), clientfilters: JSON.stringify(clientfilters), priorityfilters: JSON.stringify(priorityfilters), flagged: $(\'input[name=followupfilter]:checked\').val(), filter: $(\'#ticketFilter\').val(), assigned: $(\'#assigned\').prop(\'checked\') ? \'1\' : \'0\', unassigned: $(\'#unassigned\').prop(\'checked\') ? \'1\' : \'0\', related: $(\'#related\').prop(\'checked\') ? \'1\' : \'0\', isspam: $(\'#isspam\').prop(\'checked\') ? \'1\' : \'0\', slaovertime: $(\'#slaovertime\').prop(\'checked\') ? \'1\' : \'0\', notresponded: $(\'#notresponded\').prop(\'checked\') ? \'1\' : \'0\', unresolved: $(\'#unresolved\').prop(\'checked\') ? \'1\' : \'0\', subscribed: $(\'#subscribedfilter\').prop(\'checked\') ? \'1\' : \'0\', lastupdated: JSON.parse(JSON.stringify(lastupdate)), datefrom: $(\'#datefromon\').prop(\'checked\') ? $(\'#datefromfilter\').val() : \'\', dateto: $(\'#datetoon\').prop(\'checked\') ? $(\'#datetofilter\').val() : \'\', sourcefilters: JSON.stringify(sourcefilters), currenttickets: currenttickets, search: $(\'<div/>\').text($(\'#ticketsearchleft\').val()).html(), customfields: JSON.stringify(customfields), agentinit: $(\'#agentinit\').prop(\'checked\') ? \'1\' : \'0\', unanswered: $(\'#unanswered\').prop(\'checked\') ? \'1\' : \'0\', customfieldsshown: customfieldsshown, sort: $(\'#sortlist li.active\').index() + 1, order: $(\'#sortorder\').attr(\'data-sortorder\'), top: $(\'#ticketsperpage\').val() };\r\n}\r\n\r\nfunction ShowLoading() {\r\n    $(\'#ticketstable\').hide();\r\n    $(\"#loadingDialog\").show();\r\n    $(\"#loadingDialog2\").show();\r\n}\r\nfunction HideLoading() {\r\n    $(\'#ticketstable\').show();\r\n    $(\"#loadingDialog\").hide();\r\n    $(\"#loadingDialog2\").hide();\r\n}\r\n\r\n$(document).on(\'keyup\', \'#ticketFilter\', function () {\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    getTickets();\r\n});\r\n\r\n// ticket actions\r\n$(document).on(\'click\', \'#ticketactions\', function () {\r\n    if ($(\'#ticketactionslist\').css(\'display\') == \'block\') $(\'#ticketactionslist\').hide();\r\n    else $(\'#ticketactionslist\').slideDown(\"fast\");\r\n});\r\n$(document).on(\'click\', \'.arrowmenu\', function(e) { e.stopPropagation();});\r\n$(document).on(\'click\', \'.arrowmenu ul\', function() {\r\n    $(\'#ticketactionslist\').hide();\r\n});\r\n$(document).on(\'click\', function (e) {\r\n    if (e.target.id != \'ticketactions\' && !$(e.target).hasClass(\'arrowmenu\')) $(\'#ticketactionslist\').hide();\r\n    if (e.target.id == \'delcustomfilter\' || (e.target.id != \'ticketstitle\' && e.target.id != \'ticketsshown\' && e.target.id != \'ticketstitlearrow\' && e.target.id != \"selectcustomfilter\" && !(e.target != undefined && $(e.target).is(\'img\') && $(e.target).parent().parent().attr(\'id\') == \"selectcustomfilter\"))) {$(\'#selectcustomfilter > div\').hide(); $(\'#selectcustomfilter\').removeClass(\'expanded\');}\r\n});\r\n\r\n$(window).scroll(function () { \r\n    $(\'#ticketactionslist\').hide(); \r\n    $(\'#sortlist\').hide(); \r\n    setTimeout(function() {\r\n        $(\'#fakeheader\').css(\'left\', (216 - parseInt($(window).scrollLeft())) + \'px\').css(\'display\', \'inline-block\');\r\n    }, 0);\r\n});\r\n\r\n$(document).on(\'click\', \'#ticketactionslist li\', function () {\r\n    var teller = 0;\r\n    var tmprow = new Object();\r\n    var strids = \'\';\r\n    var hasclosed = false;\r\n    $(\".checkticket:checked\").each(function (key) {\r\n        tmprow[parseInt($(this).data(\'id\'))] = parseInt($(this).data(\'id\'));\r\n        strids += (strids != \'\' ? \'|\' : \'\') + $(this).data(\'id\');\r\n        if ($(this).prop(\'checked\')) teller++;\r\n        if(!hasclosed && $(this).parent().parent().next().next().find(\'.ticketstate\').html() == \'Closed\') hasclosed = true;\r\n    });\r\n        if (teller > 0) {\r\n            if ($(this).attr(\'id\') == \'assigntickets\') {\r\n                StandardDialog(\'");
            
            #line 262 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // The bulk handler dispatches on the clicked item's id or class only while teller is
            // above zero. Otherwise it alerts that nothing is selected. tmprow maps each checked
            // id to itself and is passed to dialogs or posted as JSON. strids joins the same ids
            // with '|'. Example: rows 12 and 40 give tmprow {12:12, 40:40} and strids '12|40'.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets\', \'");
            
            #line 262 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(" \' + teller + \' ");
            
            #line 262 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("ticket(s)", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Across the script, #addcustomfilter is disabled before getTickets reloads the list.
            // After a reload, the filter refresh re-enables it only when enablefilter is true.
            // Each strids id is then cleared from notifications and from the unassigned markers.
            __w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                        getTickets();\r\n                        $.each(strids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotification(value);\r\n                            removeUnassigned(value);\r\n                        });\r\n                    }\r\n                }, \'");
            
            #line 274 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Merging needs between 2 and 100 checked tickets, and 1 or more than 100 give an
            // alert instead. The ids are joined with '-' into the URL, so tickets 5, 9 and 14 send
            // ids=5-9-14.
            __w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'mergetickets\') {\r\n                if (teller == 1) CustomAlert(\'");
            
            #line 276 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Only one ticket selected", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(".\', \'");
            
            #line 276 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Alert", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', \'alert\');\r\n                else if(teller > 100) CustomAlert(\'");
            
            #line 277 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Please select 100 tickets or less", LS.Tr.TranslationEncoding.Javascript)));
            
            #line default
            #line hidden
            __w.Write(".\', \'");
            
            #line 277 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Alert", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', \'alert\');\r\n                else {\r\n                    var idstr = \'\';\r\n                    $(\".checkticket:checked\").each(function(key) {\r\n                        if (idstr != \'\') idstr += \'-\';\r\n                        idstr += $(this).data(\'id\');\r\n                    });\r\n                    StandardDialog(\'");
            
            #line 283 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=mergetickets&ids=\' + idstr, \'");
            
            #line 283 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Merge", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(" \' + teller + \' ");
            
            #line 283 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // After a successful merge, checkedAdjusted runs while the merged rows are still
            // checked, then the list reloads and the surviving ticket's notification,
            // ReturnValues.parentid, is cleared. On failure the message goes into a .verror block
            // in the dialog's button pane, created if absent, and the callback returns false.
            __w.Write("\', function(data) {\r\n                        data = JSON.parse(data);\r\n                        if (!data.Error) {\r\n                            checkedAdjusted();\r\n                            $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                            getTickets();\r\n                            removeTicketNotification(data.ReturnValues.parentid);\r\n                        }  \r\n                        else {\r\n                            $(\'.verror\').html(\'\');\r\n                            if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + data.Emsg + \'</span>\');\r\n                            else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\"><span class=\"rred\">\' + data.Emsg + \'</span><br></div>\');\r\n                            return false;\r\n                        }\r\n                    }, \'");
            
            #line 296 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Merge", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Closing or changing state reads otheragentstates on the server. The request must
            // carry an integer there, because int.Parse throws on a missing or non-numeric value.
            __w.Write("\', tmprow);\r\n                }\r\n            }\r\n            else if ($(this).hasClass(\'closeticketsli\')) {\r\n                ");
            
            #line 299 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // The parsed number is written back into the script as the onlyown query value of both
            // changestates URLs, so otheragentstates=1 produces onlyown=1.
            int otherAgentStates = int.Parse(Request["otheragentstates"]);
            
            #line default
            #line hidden
            // Only state 1, compared loosely so the attribute string '1' matches, first asks
            // OpenRequiredFields about the checked tickets. The request is synchronous (async:
            // false), so openRequiredFields is assigned before the handler returns it. A reply of
            // "True" shows the required-fields notice and posts nothing.
            __w.Write("\r\n                var state = $(this).attr(\'data-id\');\r\n                if(state == 1){\r\n                        var openRequiredFields;\r\n                        $.ajax({\r\n                            url: \"");
            
            #line 303 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=OpenRequiredFields\",\r\n                            type: \'POST\',\r\n                            data: \"ticketids=\"+ JSON.stringify(tmprow),\r\n                            async: false,\r\n                            data: { ticketids : decodeURIComponent(JSON.stringify(tmprow)) },\r\n                            cache: false,\r\n                            timeout: 30000,\r\n                            success: function(data){ \r\n                                openRequiredFields = data == \"False\";\r\n                                if(data == \"True\"){\r\n                                    CustomAlert(\"");
            
            #line 311 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("These tickets have required fields which must be filled in first", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(".\", \"Info\",\"Info\");\r\n                                }else{\r\n                                    $.post(\'");
            
            #line 313 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=");
            
            #line 313 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(otherAgentStates));
            
            #line default
            #line hidden
            // After a state change, dat[0] holds the new state's label, style and id. If that
            // state's status filter box is checked, or no status box is, the rows stay visible and
            // are updated in place, and the 60-second poll restarts. Otherwise the changed tickets
            // may no longer match the filter, so the list reloads. Notifications for all ids are
            // cleared either way.
            __w.Write("&state=\' + state, { \"change\": JSON.stringify(tmprow) }, function(data) {\r\n                                        data = JSON.parse(data);\r\n                                        if (data.Error) {\r\n                                            CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                                        }\r\n                                        else {\r\n                                            var dat = data.AddedRows;\r\n                                            if ($(\'#status\' + dat[0][2]).prop(\'checked\') || $(\'#statusfilters\').find(\'input:checked\').length == 0) {\r\n                                                $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketstate\').attr(\'style\', dat[0][1]);\r\n                                                $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketstate\').html(dat[0][0]);\r\n                                                checkedAdjusted();\r\n                                                clearTimeout(window.t);\r\n                                                window.t = setTimeout(tryUpdate, 60000);\r\n                                            }\r\n                                            else {\r\n                                                $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                                                getTickets();\r\n                                            }\r\n                                            $.each(strids.split(\"|\"), function (index, value) {\r\n                                                removeTicketNotification(value);\r\n                                            });\r\n                                        }\r\n                                    });\r\n                                }\r\n                            }\r\n                        });\r\n                        return openRequiredFields;\r\n                    }else {\r\n                        $.post(\'");
            
            #line 342 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=changestates&onlyown=");
            
            #line 342 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(System.Web.HttpUtility.HtmlEncode(otherAgentStates));
            
            #line default
            #line hidden
            // States other than 1 skip the required-field check and post changestates directly,
            // asynchronously. The reply is handled the same way as the state-1 path.
            __w.Write("&state=\' + state, { \"change\": JSON.stringify(tmprow) }, function(data) {\r\n                            data = JSON.parse(data);\r\n                            if (data.Error) {\r\n                                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                            }\r\n                            else {\r\n                                var dat = data.AddedRows;\r\n                                if ($(\'#status\' + dat[0][2]).prop(\'checked\') || $(\'#statusfilters\').find(\'input:checked\').length == 0) {\r\n                                    $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketstate\').attr(\'style\', dat[0][1]);\r\n                                    $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketstate\').html(dat[0][0]);\r\n                                    checkedAdjusted();\r\n                                    clearTimeout(window.t);\r\n                                    window.t = setTimeout(tryUpdate, 60000);\r\n                                }\r\n                                else {\r\n                                    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                                    getTickets();\r\n                                }\r\n                                $.each(strids.split(\"|\"), function (index, value) {\r\n                                    removeTicketNotification(value);\r\n                                });\r\n                            }\r\n                        });\r\n                    }\r\n            }\r\n            else if ($(this).attr(\'id\') == \'changetypes\') {\r\n                StandardDialog(\'");
            
            #line 371 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Changing types opens a server dialog. The dialog's reply decides whether the list
            // reloads or only the checked rows are patched.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changetypes\', \'");
            
            #line 371 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.Javascript)));
            
            #line default
            #line hidden
            __w.Write(" \' + teller + \' ");
            
            #line 371 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("tickets type", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // An Emsg of '1' reloads the whole list. Otherwise the checked rows get the new type
            // name, the icon under helpdesk/icons/, and the type colour. With AdjustTeam '1' they
            // also get the team name and colour. checkedAdjusted then refreshes their dates, and
            // tryUpdate runs at once instead of waiting for the timer.
            __w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (!data.Error) {\r\n                        if (data.Emsg == \'1\') {\r\n                            $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                            getTickets();\r\n                        }\r\n                        else {\r\n                            $(\'.checkticket:checked\').parent().parent().parent().find(\'.tickettype span.firstspan\').html(data.ReturnValues.TypeName);\r\n                            $(\'.checkticket:checked\').parent().parent().parent().find(\'.tickettype img\').attr(\'src\', \'");
            
            #line 380 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/icons/\' + data.ReturnValues.TypeIcon);\r\n                            $(\'.checkticket:checked\').parent().parent().parent().find(\'.tickettype\').css(\'color\', data.ReturnValues.TypeColor);\r\n\r\n                            if (data.ReturnValues.AdjustTeam == \'1\') {\r\n                                $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketteamname\').html(data.ReturnValues.TeamName);\r\n                                $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketteamname\').css({ \'color\': data.ReturnValues.TeamColor, \'display\': \'\' });\r\n                                $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketteamname\').prev().css({ \'display\': \'\' });\r\n                            }\r\n\r\n                            checkedAdjusted();\r\n                            clearTimeout(window.t);\r\n                            tryUpdate();\r\n                        }\r\n                        $.each(strids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotification(value);\r\n                        });\r\n                    }  \r\n                    else {\r\n                        $(\'.verror\').html(\'\');\r\n                        if ($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane .verror\').html() + \'<span class=\"rred\">\' + data.Emsg + \'</span>\');\r\n                        else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane\').prepend(\'<div class=\"verror\" style=\"float: left;\"><span class=\"rred\">\' + data.Emsg + \'</span><br></div>\');\r\n                        return false;\r\n                    }\r\n                }, \'");
            
            #line 396 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.Javascript)));
            
            #line default
            #line hidden
            // Priority changes follow the type pattern. Patched rows take AddedRows[0][0] as the
            // priority title and AddedRows[0][1] as its background colour.
            __w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'changepriorities\') {\r\n                StandardDialog(\'");
            
            #line 398 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changepriorities\', \'");
            
            #line 398 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.Javascript)));
            
            #line default
            #line hidden
            __w.Write(" \' + teller + \' ");
            
            #line 398 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("tickets priorities", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        if (data.Emsg == \'1\') {\r\n                            $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                            getTickets();\r\n                        }\r\n                        else {\r\n                            $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketpriority\').attr(\'title\', data.AddedRows[0][0]);\r\n                            $(\'.checkticket:checked\').parent().parent().parent().find(\'.ticketpriority\').css(\'background-color\', data.AddedRows[0][1]);\r\n                            checkedAdjusted();\r\n                            clearTimeout(window.t);\r\n                            tryUpdate();\r\n                        }\r\n\r\n                        $.each(strids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotification(value);\r\n                        });\r\n                                \r\n                    }\r\n                }, \'");
            
            #line 419 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.Javascript)));
            
            #line default
            #line hidden
            // Export joins the checked ids with commas and unchecks every box before navigating
            // the window to the export URL. The selection is therefore gone even when the download
            // response leaves the page in place.
            __w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'exporttickets\') {\r\n                var ids = \'\';\r\n                $(\".checkticket:checked\").each(function(key) {\r\n                    if (ids != \'\') ids += \',\';\r\n                    ids += $(this).data(\'id\');\r\n                });\r\n                $(\'#selectalltickets\').prop(\'checked\', false);\r\n                $(\'.checkticket\').prop(\'checked\', false);\r\n                window.location = \'");
            
            #line 427 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Changing teams takes two steps. maychangeteam is asked first with the pipe-joined
            // ids, and only a reply without an error opens the change-team dialog.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=exporttickets&tickets=\' + ids;\r\n            }\r\n            else if ($(this).attr(\'id\') == \'changeteams\') {\r\n                var element = $(this);\r\n                $.post(\'");
            
            #line 430 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=maychangeteam\', { \'ids\': strids }, function(resp) {\r\n                    resp = JSON.parse(resp);\r\n                    if (resp.Error) {\r\n                        CustomAlert(resp.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        StandardDialog(\'");
            
            #line 435 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changeteams\', \'");
            
            #line 435 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Change team", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', function(data) {\r\n                            var data = JSON.parse(data);\r\n                            if (data.Error) {\r\n                                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                            }\r\n                            else {\r\n                                getTickets();\r\n                            }\r\n                        }, \'");
            
            #line 441 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // The ignore confirmation counts strids pieces, so '3|8|21' reports 3 tickets. Nothing
            // is posted unless the user confirms.
            __w.Write("\', tmprow);\r\n                    }\r\n                });\r\n            }\r\n            else if ($(this).attr(\'id\') == \'spamtickets\') {\r\n                var msg = htmlEncode(\'");
            
            #line 446 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("You are about to ignore ", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\') + \' \' + strids.split(\'|\').length + \' \' + htmlEncode(\'");
            
            #line 446 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("ticket(s)", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\') + \'. \' + htmlEncode(\'");
            
            #line 446 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Is this correct", LS.Tr.TranslationEncoding.JavascriptHTML));
            
            #line default
            #line hidden
            __w.Write("?\');\r\n                CustomConfirmdialog(msg, function(data) {\r\n                    if (data) {\r\n                        $.post(\'");
            
            #line 448 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Subscription items with data-type '-1' subscribe the current user directly through
            // subscribeself. Types '1' and '2' and any other value choose one of three dialog
            // titles and pass the type to addmultiplesubscription.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=spamtickets\', { \'ids\': strids }, function(resp) {\r\n                            resp = JSON.parse(resp);\r\n                            if (resp.Error) {\r\n                                CustomAlert(resp.Emsg, \'Error\', \'error\');\r\n                            }\r\n                            else {\r\n                                $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                                getTickets();\r\n                            }\r\n                        });\r\n                    }\r\n                });\r\n            }\r\n            else if ($(this).hasClass(\'addsubscriber\'))\r\n            {\r\n                if ($(this).attr(\'data-type\') == \'-1\') {\r\n                    $.post(\'");
            
            #line 459 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=subscribeself\', { \'ticks\': strids }, function(data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) {\r\n                            CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                        } else {\r\n                            getTickets();\r\n                            $.each(strids.split(\"|\"), function (index, value) {\r\n                                removeTicketNotification(value);\r\n                            });\r\n                        }\r\n                    });\r\n                } else {\r\n                    var title = \'\';\r\n                    if ($(this).attr(\'data-type\') == \'1\') title = \'");
            
            #line 471 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\';\r\n                    else if ($(this).attr(\'data-type\') == \'2\') title = \'");
            
            #line 472 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\';\r\n                    else title = \'");
            
            #line 473 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Can only view tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\';\r\n                    StandardDialog(\'");
            
            #line 474 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addmultiplesubscription&id=0&type=\' + $(this).attr(\'data-type\'), \'");
            
            #line 474 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Subscribe agent to tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(": \' + title, function(data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) {\r\n                            CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                        }else {\r\n                            $.each(strids.split(\"|\"), function (index, value) {\r\n                                removeTicketNotification(value);\r\n                            });\r\n                        }\r\n                    }, \'");
            
            #line 483 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Follow-up items with data-length '-2' open the custom follow-up dialog. Any other
            // data-length is posted as the length parameter straight away, with the ids in ticks.
            __w.Write("\', tmprow);\r\n                }\r\n            }\r\n            else if ($(this).hasClass(\'followupedit\'))\r\n            {\r\n                var element = $(this);\r\n                if ($(this).attr(\'data-length\') == \'-2\') {\r\n                    StandardDialog(\'");
            
            #line 488 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addmulticustomfollowup\', \'");
            
            #line 488 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Add custom follow up", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(": \', function(data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) {\r\n                            CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                        }\r\n                        else {\r\n                            /*var days = parseInt(data.Emsg);\r\n                            var refresh = false;\r\n                            if (days < 1 && $(\'input:radio[name=followupfilter]:checked\').val() == \'3\') refresh = true;\r\n                            else if ($(\'input:radio[name=followupfilter]:checked\').val() == \'2\' || $(\'input:radio[name=followupfilter]:checked\').val() == \'3\') refresh = true;\r\n\r\n                            if (refresh) getTickets();\r\n                            else {\r\n                                checkedAdjusted();\r\n                                clearTimeout(window.t);\r\n                                tryUpdate();\r\n                            }*/\r\n                            getTickets();\r\n                        }\r\n                    }, \'");
            
            #line 510 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', tmprow);\r\n                }\r\n                else {\r\n                    $.post(\'");
            
            #line 512 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Opening tabs is skipped when $.browser.chrome is set. A confirmation text is built
            // only for more than 25 checked tickets. With 25 or fewer, conf stays '' and goes to
            // CustomConfirmdialog as it is. On confirmation, one window is opened per checked
            // ticket.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addmultifollowup&length=\' + element.attr(\'data-length\'), { ticks: strids }, function(data) {\r\n                        data = JSON.parse(data);\r\n                        if (data.Error) {\r\n                            CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                        }\r\n                        else {\r\n                            var days = parseInt(data.Emsg);\r\n//                                    var refresh = false;\r\n//                                    if (days == -3 && ($(\'input:radio[name=followupfilter]:checked\').val() == \'1\' || $(\'input:radio[name=followupfilter]:checked\').val() == \'2\')) refresh = true;\r\n//                                    if ((days > 0 || days == -1) && ($(\'input:radio[name=followupfilter]:checked\').val() == \'2\' || $(\'input:radio[name=followupfilter]:checked\').val() == \'3\')) refresh = true;\r\n//                                    if (days == 0 && $(\'input:radio[name=followupfilter]:checked\').val() == \'3\') refresh = true;\r\n                            getTickets();\r\n                        }\r\n                    });\r\n                }\r\n            }\r\n            else if ($(this).attr(\'id\') == \'tickstonewtab\' && !$.browser.chrome) {\r\n                var conf = \'\';\r\n                if ($(\".checkticket:checked\").length > 25) conf = htmlEncode(\'");
            
            #line 529 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Are you sure you want to open", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(" \') + $(\".checkticket:checked\").length + htmlEncode(\' ");
            
            #line 529 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("tabs at once", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("?\');\r\n                CustomConfirmdialog(conf, function(data) {\r\n                    if (data) {\r\n                        $(\".checkticket:checked\").each(function(key) {\r\n                            window.open(\'");
            
            #line 532 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/ticket.aspx?tid=\' + $(this).data(\'id\'), \'_blank\');\r\n                        });\r\n                        checkedAdjusted();\r\n                    }\r\n                });\r\n            }\r\n            else if ($(this).attr(\'id\') == \'unassignall\') {\r\n                $.post(\'");
            
            #line 537 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Unassign-all posts the ids and then reloads. Assign-to-self reuses the assigntickets
            // dialog with me=1 and, on success, clears notifications and unassigned markers like
            // plain assignment.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=unassignall\', { ticks: strids }, function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        getTickets();\r\n                        $.each(strids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotification(value);\r\n                        });\r\n                    }\r\n                });\r\n            }\r\n            else if ($(this).attr(\'id\') == \'assigntoself\') {\r\n                StandardDialog(\'");
            
            #line 548 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=assigntickets&me=1\', \'");
            
            #line 548 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(" \' + teller + \' ");
            
            #line 548 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("ticket(s)", LS.Tr.TranslationEncoding.JavascriptHTML));
            
            #line default
            #line hidden
            __w.Write(" ");
            
            #line 548 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("to me", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // The increase-SLA, custom-SLA, remove-SLA and asset actions below all reload the list
            // on success and show the server's Emsg on error. Remove-SLA first asks for
            // confirmation.
            __w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n                        getTickets();\r\n                        $.each(strids.split(\"|\"), function (index, value) {\r\n                            removeTicketNotification(value);\r\n                            removeUnassigned(value);\r\n                        });\r\n                    }\r\n                }, \'");
            
            #line 559 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Assign", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'increaseslatime\') {\r\n                StandardDialog(\'");
            
            #line 561 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=changesla\', \'");
            
            #line 561 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Alter SLA", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', function(data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else {\r\n                        getTickets();\r\n                    }\r\n                }, \'");
            
            #line 572 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Alter", LS.Tr.TranslationEncoding.Javascript)));
            
            #line default
            #line hidden
            __w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'addcustomsla\') {\r\n                StandardDialog(\'");
            
            #line 574 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=customsla\', \'");
            
            #line 574 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Custom SLA", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else getTickets();\r\n                }, \'");
            
            #line 579 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'removesla\') {\r\n                CustomConfirmdialog(htmlEncode(\'");
            
            #line 581 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Are you sure you want to remove the SLA from these tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("?\'), function(data) {\r\n                    if (data) {\r\n                        $.post(\'");
            
            #line 583 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=removesla\', { ticks: strids }, function(data) {\r\n                            data = JSON.parse(data);\r\n                            if (data.Error) {\r\n                                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                            }\r\n                            else getTickets();\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            }\r\n            else if ($(this).attr(\'id\') == \'addasset\') {\r\n                StandardDialog(\'");
            
            #line 594 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Adding an asset from the list passes tid=-1 in the URL and sends the checked ids
            // through tmprow.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=addasset&tid=-1\', \'");
            
            #line 594 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Add asset", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\', function (data) {\r\n                    data = JSON.parse(data);\r\n                    if (data.Error) {\r\n                        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                    }\r\n                    else getTickets();\r\n                }, \'");
            
            #line 599 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Strings.UCaseFirst(LS.Tr.Do("Add", LS.Tr.TranslationEncoding.Javascript)));
            
            #line default
            #line hidden
            // Only setpersonalon builds a warning text. setpersonaloff passes an empty message to
            // CustomConfirmdialog. The post sends type 1 or 0 depending on which item was clicked.
            __w.Write("\', tmprow);\r\n            }\r\n            else if ($(this).attr(\'id\') == \'setpersonalon\' || $(this).attr(\'id\') == \'setpersonaloff\') {\r\n                var msg = $(this).attr(\'id\') == \'setpersonaloff\' ? \'\' : htmlEncode(\'");
            
            #line 601 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Users will be able to see agent\'s names in E-mails. Are you sure you want to change this", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\') + \'?\';\r\n                var element = $(this);\r\n                CustomConfirmdialog(msg, function(data) {\r\n                    if (data) {\r\n                        $.post(\'");
            
            #line 604 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=setpersonal&type=\' + (element.attr(\'id\') == \'setpersonalon\' ? \'1\' : \'0\'), {\'ids\': strids}, function (data) {\r\n                            data = JSON.parse(data);\r\n                            if (data.Error) {\r\n                                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                            }\r\n                            else {\r\n                                /*$(\".checkticket:checked\").each(function(key) {\r\n                                    if(element.attr(\'id\') == \'setpersonalon\') {\r\n                                        $(this).parent().parent().parent().find(\'.ticketteamname\').after(\'<div class=\"tickispersonal\" style=\"margin-top: 3px;\"><img alt=\"\" src=\"");
            
            #line 617 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // This write sits inside a JavaScript block comment, so the browser ignores the text,
            // though the server still computes it on every request.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/imessage-16.png\" align=\"absbottom\"/>&nbsp;<b style=\"color: #aa0000;\">");
            
            #line 617 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("personal", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("</b></div>\');\r\n                                        $(this).parent().parent().parent().find(\'.ticketteamname\').css(\'margin-top\', \'0px\');\r\n                                    }\r\n                                    else {\r\n                                        $(this).parent().parent().parent().find(\'.tickispersonal\').remove();\r\n                                        $(this).parent().parent().parent().find(\'.ticketteamname\').css(\'margin-top\', \'11px\');\r\n                                    }\r\n                                });\r\n                                checkedAdjusted();*/\r\n                                getTickets();\r\n                            }\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            }\r\n            else  if ($(this).attr(\'id\') == \'deletetickets\') {\r\n                CustomConfirmdialog(htmlEncode(\'");
            
            #line 636 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Are you sure you want to delete these tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\') + \'? \' + htmlEncode(\'");
            
            #line 636 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("This action is irreversible", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Deleting sets deletingtickets to 1 after ShowLoading. getTickets does nothing while
            // that flag is set, so a poll or click during the delete cannot rebuild the table.
            __w.Write("!\'), function (data) {\r\n                    if (data) {\r\n                        ShowLoading();\r\n                        deletingtickets = 1;\r\n                        $.post(\'");
            
            #line 640 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The delete reply clears notifications for each id, hides the loader, and resets
            // deletingtickets to 0 before calling getTickets. In any other order that reload would
            // be skipped. Any error is shown only after the reload has started.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=deletetickets\', {ids: strids}, function(dat) {\r\n                            dat = JSON.parse(dat);\r\n                            var ticketids = strids.split(\"|\") \r\n                            $.each(ticketids, function(index,  value){\r\n                                removeTicketNotification(value);\r\n                                removeUnassigned(value);\r\n                            });\r\n                            HideLoading();\r\n                            deletingtickets = 0;\r\n                            getTickets();\r\n                            if(dat.Error) CustomAlert(dat.Emsg, \'Error\', \'error\');\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            }\r\n            else  if ($(this).attr(\'id\') == \'removesubscriptions\') {\r\n                CustomConfirmdialog(htmlEncode(\'");
            
            #line 653 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Are you sure you want to remove all your subscriptions from these tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("?\'), function (data) {\r\n                    if (data) {\r\n                        $.post(\'");
            
            #line 655 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Removing subscriptions asks for confirmation first and reloads only when the server
            // reports no error.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=removesubscriptions\', {ids: strids}, function(dat) {\r\n                            dat = JSON.parse(dat);\r\n                            if(dat.Error) CustomAlert(dat.Emsg, \'Error\', \'error\');\r\n                            else getTickets();\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            }\r\n        }\r\n        else CustomAlert(htmlEncode(\'");
            
            #line 661 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("No tickets selected", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(".\'), \'");
            
            #line 661 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Alert", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // checkedAdjusted highlights the checked rows, fetches getdateinfo, and writes the
            // returned timestamp, date and time into those rows. It then unchecks every box, even
            // on error, so callers must invoke it while the changed rows are still checked.
            __w.Write("\', \'alert\');\r\n});\r\n        \r\nfunction checkedAdjusted() {\r\n    $(\'.checkticket:checked\').parent().parent().parent().effect(\'highlight\', 500);\r\n    $.get(\'");
            
            #line 664 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Next and previous parse window.currentpage, which #pageselect can leave as a string,
            // before adding or subtracting. Both buttons stay disabled until the reload sets them
            // again. When #searchtable has rows, performSearch runs instead of getTickets(true).
            // Changing the page size resets to page 1.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=getdateinfo\', function(data) {\r\n        data = JSON.parse(data);\r\n        if(!data.Error) {\r\n            $(\'.checkticket:checked\').parent().parent().parent().data(\'lastupdate\', data.AddedRows[0][0]);\r\n            $(\'.checkticket:checked\').parent().parent().parent().find(\'.updateddate\').html(data.AddedRows[0][1]);\r\n            $(\'.checkticket:checked\').parent().parent().parent().find(\'.updatedtime\').html(data.AddedRows[0][2]);\r\n        } \r\n        $(\'#selectalltickets\').prop(\'checked\', false);\r\n        $(\'.checkticket\').prop(\'checked\', false);\r\n    });\r\n}\r\n\r\n// checkboxes\r\n$(document).on(\'click\', \'#selectalltickets\', function (e) {\r\n    if ($(this).prop(\'checked\')) {\r\n        $(\'.checkticket\').prop(\'checked\', true);\r\n    }\r\n    else {\r\n        $(\'.checkticket\').prop(\'checked\', false);\r\n    }\r\n});\r\n\r\n// handle how tickets & which page is displayed\r\n$(document).on(\'click\', \'#nexttickets\', function (e) {\r\n    e.preventDefault();\r\n    if(!$(this).hasClass(\'disabled\')) {\r\n        window.currentpage = 1 + parseInt(window.currentpage);\r\n        $(this).addClass(\'disabled\');\r\n        $(\'#prevtickets\').addClass(\'disabled\');\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        $(\'#ticketstable\').attr(\'rel\', \'\');\r\n        if($(\"#searchtable tr\").length > 0) performSearch();\r\n        else getTickets(true);\r\n    }\r\n});\r\n$(document).on(\'click\', \'#prevtickets\', function (e) {\r\n    e.preventDefault();\r\n    if (!$(this).hasClass(\'disabled\')) {\r\n        window.currentpage = parseInt(window.currentpage) - 1;\r\n        $(this).addClass(\'disabled\');\r\n        $(\'#nexttickets\').addClass(\'disabled\');\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        $(\'#ticketstable\').attr(\'rel\', \'\');\r\n        if($(\"#searchtable tr\").length > 0) performSearch();\r\n        else getTickets(true);\r\n    }\r\n});\r\n$(document).on(\'change\', \'#ticketsperpage\', function () {\r\n    window.currentpage = 1;\r\n    $(\'#prevtickets\').addClass(\'disabled\');\r\n    $(\'#nexttickets\').addClass(\'disabled\');\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(\'#ticketstable\').attr(\'rel\', \'\');\r\n    if($(\"#searchtable tr\").length > 0) performSearch();\r\n    else getTickets(true);\r\n});\r\n\r\n// sorting\r\n$(document).on(\'click\', \'#sortbtn\', function () {\r\n    if ($(\'#sortlist\').css(\'display\') == \'block\') $(\'#sortlist\').hide();\r\n    else $(\'#sortlist\').slideDown(\"fast\");\r\n});\r\n$(document).on(\'click\', function (e) {\r\n    if (e.target.id != \'sortbtn\' && e.target.id != \'sortbtncurrent\' && e.target.id != \'sortbtncurrentspan\')\r\n        $(\'#sortlist\').hide();\r\n});\r\n\r\n$(document).on(\'click\', \'#sortorder\', function (e) {\r\n    e.preventDefault();\r\n    if ($(this).attr(\'data-sortorder\') == \'asc\') {\r\n        $(this).attr(\'data-sortorder\', \'desc\');\r\n        $(this).html(\'<img alt=\"\" align=\"absbottom\" src=\"");
            
            #line 734 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
            
            #line 734 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Sort Z to A", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\'));\r\n    }\r\n    else {\r\n        $(this).attr(\'data-sortorder\', \'asc\');\r\n        $(this).html(\'<img alt=\"\" align=\"absbottom\" src=\"");
            
            #line 737 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_incr.png\"width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
            
            #line 737 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Sort A to Z", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Sorting by an item stores its index plus one in #sortcolumn, so the third item sends
            // sort=3. Setting enablefilter false keeps #addcustomfilter disabled after this one
            // reload, and the refresh handler sets the flag back to true.
            __w.Write("\'));\r\n    }\r\n    $(\'#addcustomfilter\').prop(\'disabled\', \'disabled\');\r\n    enablefilter = false;\r\n    $(\'#ticketstable\').attr(\'rel\', \'\');\r\n    getTickets();\r\n});\r\n\r\n$(document).on(\'click\', \'#sortlist li\', function () {\r\n    $(\'#sortcolumn\').val($(this).index() + 1);\r\n    $(\'#sortlist li\').removeClass(\'active\');\r\n    $(this).addClass(\'active\');\r\n    $(\'#addcustomfilter\').prop(\'disabled\', \'disabled\');\r\n    $(\'#ticketstable\').attr(\'rel\', \'\');\r\n    $(\'#sortbtncurrent\').html($(\'<div/>\').text(\'");
            
            #line 748 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Sort", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\').html() + \':&nbsp;<span style=\"font-weight: normal;\" id=\"sortbtncurrentspan\">\' + $(this).find(\'span\').html() + \'</span>&nbsp;&#x25BE;\');\r\n    enablefilter = false;\r\n    getTickets();\r\n});\r\n\r\n$(document).on(\'click\', \'.unflagticket\', function (e) {\r\n    e.preventDefault();\r\n    var element = $(this);\r\n    element.removeAttr(\'href\');\r\n    element.find(\'img\').attr(\'src\', \'");
            
            #line 753 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/greyflag10.png\');\r\n    $.post(\'");
            
            #line 754 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Flag and unflag swap the icon at once and remove href during the post, so repeated
            // clicks do nothing until the post completes. The completion then switches the class,
            // restores href, and restarts the 60-second poll.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=unflag&id=\' + element.parent().parent().parent().data(\'id\'), \'\', function () {\r\n        element.attr(\'class\', \'flagticket\');\r\n        element.attr(\'href\', \'#\');\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate,60000);\r\n    });\r\n});\r\n\r\n$(document).on(\'click\', \'.flagticket\', function (e) {\r\n    e.preventDefault();\r\n    var element = $(this);\r\n    element.removeAttr(\'href\');\r\n    element.find(\'img\').attr(\'src\', \'");
            
            #line 762 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/redflag10.png\');\r\n    $.post(\'");
            
            #line 763 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=flag&id=\' + element.parent().parent().parent().data(\'id\'), \'\', function () {\r\n        element.attr(\'class\', \'unflagticket\');\r\n        element.attr(\'href\', \'#\');\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate,60000);\r\n    });\r\n});\r\n        \r\n/* default menu left filter actions */\r\n/* add agent filter */\r\n$(document).on(\'keyup\', \'#addagentfilter\', function(e) {\r\n    if (e.which == 27) $(\'#clearagentfilter\').trigger(\'click\');\r\n    else if (e.which == 13 && $.trim($(this).val()) != \'\') {\r\n        $(\'#agentfilters\').append(\'<li data-id=\"\' + encodeURI($(this).val()) + \'\">\' + $(\'<div/>\').text($(this).val()).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
            
            #line 773 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Enter adds the typed text as an agent filter, with data-id through encodeURI and the
            // label HTML-escaped. Esc clears the box. Down and Up walk the visible suggestions,
            // using rel as a 1-based position. Example: with nothing selected, Down marks the
            // first item rel 1, and the next Down marks item 2 rel 2. Up with nothing selected
            // marks the last item. Under three characters the list hides. Otherwise
            // refreshAgentslist runs 700 ms after the last key.
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        $(\'#agentfilters li:last-child\').effect(\'highlight\', 1500);\r\n        $(this).val(\'\');\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.agentstimeout);\r\n        $(\'#agentslist\').hide();\r\n    }\r\n    else if (e.which == 40) {\r\n        e.preventDefault();\r\n        var $visibleagents = $(\"#agentslist li\").filter(function() {\r\n            return $(this).css(\'display\') != \'none\';\r\n        });\r\n        if($visibleagents.length > 0) {\r\n            var nowselected = $(\'#agentslist li.selectedfilterlistitem\');\r\n            if(nowselected.length == 0) {\r\n                $($visibleagents[0]).addClass(\'selectedfilterlistitem\').attr(\'rel\', \'1\');\r\n                $(\'#addagentfilter\').val($(\"<div/>\").html($($visibleagents[0]).html()).text());\r\n            }\r\n            else if(nowselected.attr(\'rel\') < $visibleagents.length) {\r\n                $(\'#agentslist\').scrollTop($(\'#agentslist\').scrollTop() + nowselected.height());\r\n                $($visibleagents[nowselected.attr(\'rel\')]).addClass(\'selectedfilterlistitem\').attr(\'rel\', parseInt(nowselected.attr(\'rel\')) + 1);\r\n                $(\'#addagentfilter\').val($(\"<div/>\").html($($visibleagents[nowselected.attr(\'rel\')]).html()).text());\r\n                nowselected.removeClass(\'selectedfilterlistitem\');\r\n            }\r\n        }\r\n                \r\n    }\r\n    else if (e.which == 38) {\r\n        e.preventDefault();\r\n        var $visibleagents = $(\"#agentslist li\").filter(function() {\r\n            return $(this).css(\'display\') != \'none\';\r\n        });\r\n        if($visibleagents.length > 0) {\r\n            var nowselected = $(\'#agentslist li.selectedfilterlistitem\');\r\n            if(nowselected.length == 0) {\r\n                $($visibleagents[$visibleagents.length - 1]).addClass(\'selectedfilterlistitem\').attr(\'rel\', $visibleagents.length);\r\n                $(\'#addagentfilter\').val($(\"<div/>\").html($($visibleagents[$visibleagents.length - 1]).html()).text());\r\n                var height = 0;\r\n                $(\'#agentslist li\').each(function() { height += $(this).height(); });\r\n                $(\'#agentslist\').scrollTop(height);\r\n            }\r\n            else if(nowselected.attr(\'rel\') > 1) {\r\n                $(\'#agentslist\').scrollTop($(\'#clientslist\').scrollTop() - nowselected.height());\r\n                $($visibleagents[nowselected.attr(\'rel\') - 2]).addClass(\'selectedfilterlistitem\').attr(\'rel\', parseInt(nowselected.attr(\'rel\')) - 1);\r\n                $(\'#addagentfilter\').val($(\"<div/>\").html($($visibleagents[nowselected.attr(\'rel\') - 2]).html()).text());\r\n                nowselected.removeClass(\'selectedfilterlistitem\');\r\n            }\r\n        }\r\n                \r\n    }\r\n    else if($(this).val() == \'\' || $(this).val().length < 3) $(\'#agentslist\').hide();\r\n    else {\r\n        clearTimeout(window.agentstimeout);\r\n        window.agentstimeout = setTimeout(function () {   refreshAgentslist(); }, 700);\r\n    }\r\n});\r\nfunction refreshAgentslist() {\r\n    $(\'#agentslist li\').remove();\r\n    $.post(\'");
            
            #line 828 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The suggestions come from clientslist with agent '1'. Each name is escaped through a
            // div, items with even indexes get the even class, and the list is shown only when at
            // least one row came back.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=clientslist\', { srch: $(\'#addagentfilter\').val(), agent: \'1\' }, function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.error) CustomAlert(\'Error getting clientslist.\', \'Error\', \'error\');\r\n        else { \r\n            for(var i = 0; i < data.AddedRows.length; i++) {\r\n                $(\'#agentslist\').append(\'<li rel=\"\' + i + \'\" \' + (i % 2 == 0 ? \'class=\"even\"\' : \'\') + \'>\' + $(\'<div/>\').text(data.AddedRows[i][0]).html() + \'</li>\');\r\n            }\r\n            if(data.AddedRows.length != 0) { \r\n                $(\'#agentslist, #agentslist li\').show(); \r\n            }\r\n        }\r\n    });\r\n}\r\n$(document).on(\'focus\', \'#addagentfilter\', function(e) {\r\n    if($(this).val() != \'\') $(\'#agentslist li\').show(0, \'\', function() {\r\n        $(this).css(\'max-height\', $(window).height() - $(this).offset().top - 5 + \'px\');\r\n    });\r\n});\r\n$(document).on(\'click\', \'#agentslist li\', function() {\r\n    $(\'#agentfilters\').append(\'<li data-id=\"\' + encodeURI($(this).html()) + \'\">\' + $(this).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
            
            #line 848 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Clicking a suggestion adds its HTML as a filter. The mouseenter and mouseleave
            // handlers keep the hide flag false while the pointer is over the list, so the input's
            // focusout does not hide the list before the click lands.
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a><\\/li>\');\r\n    $(\'#agentfilters li:last-child\').effect(\'highlight\', 1500);\r\n    $(\'#addagentfilter\').val(\'\');\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(\'#agentslist\').hide();\r\n});\r\n$(document).on(\'mouseenter\', \'#agentslist\', function() {\r\n    $(\'#addagentfilter\').data(\'hide\', \'false\');\r\n});\r\n    $(document).on(\'mouseleave\', \'#agentslist\', function() {\r\n    $(\'#addagentfilter\').data(\'hide\', \'true\');\r\n});\r\n$(document).on(\'hoverout\', \'#agentslist\', function() {\r\n    $(\'#addagentfilter\').data(\'hide\', \'false\');\r\n});\r\n$(document).on(\'focusout\', \'#addagentfilter\', function() {\r\n    if($(this).data(\'hide\') != \'false\') $(\'#agentslist\').hide();\r\n});\r\n        \r\n/* addclientfilter */\r\n$(document).on(\'keyup\', \'#addclientfilter\', function(e) {\r\n    if(e.which == 27) $(\'#clearclientfilter\').trigger(\'click\');\r\n    else if (e.which == 13 && $.trim($(this).val()) != \'\') {\r\n        $(\'#clientfilters\').append(\'<li data-id=\"\' + encodeURI($(this).val()) + \'\">\' + $(\'<div/>\').text($(this).val()).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px;  text-decoration: none;\" href=\"#\" class=\"delclientfilter\">&nbsp;<img src=\"");
            
            #line 859 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Client filters mirror the agent box: Enter adds the text, Esc clears it, arrow keys
            // walk suggestions by their 1-based rel, and typing of at least three characters
            // debounces refreshClientslist by 700 ms.
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a><\\/li>\');\r\n        $(\'#clientfilters li:last-child\').effect(\'highlight\', 1500);\r\n        $(this).val(\'\');\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.clientstimeout);\r\n        $(\'#clientslist\').hide();\r\n    }\r\n    else if (e.which == 40) {\r\n        e.preventDefault();\r\n        var $visibleagents = $(\'#clientslist li\').filter(function() {\r\n            return $(this).css(\'display\') != \'none\';\r\n        });\r\n        if($visibleagents.length > 0) {\r\n            var nowselected = $(\'#clientslist li.selectedfilterlistitem\');\r\n            if(nowselected.length == 0) {\r\n                $($visibleagents[0]).addClass(\'selectedfilterlistitem\').attr(\'rel\', \'1\');\r\n                $(\'#addclientfilter\').val($(\"<div/>\").html($($visibleagents[0]).html()).text());\r\n            }\r\n            else if(nowselected.attr(\'rel\') < $visibleagents.length) {\r\n                $(\'#clientslist\').scrollTop($(\'#clientslist\').scrollTop() + nowselected.height());\r\n                $($visibleagents[nowselected.attr(\'rel\')]).addClass(\'selectedfilterlistitem\').attr(\'rel\', parseInt(nowselected.attr(\'rel\')) + 1);\r\n                $(\'#addclientfilter\').val($(\"<div/>\").html($($visibleagents[nowselected.attr(\'rel\')]).html()).text());\r\n                nowselected.removeClass(\'selectedfilterlistitem\');\r\n                        \r\n            }\r\n        } \r\n    }\r\n    else if (e.which == 38) {\r\n        e.preventDefault();\r\n        var $visibleagents = $(\"#clientslist li\").filter(function() {\r\n            return $(this).css(\'display\') != \'none\';\r\n        });\r\n        if($visibleagents.length > 0) {\r\n            var nowselected = $(\'#clientslist li.selectedfilterlistitem\');\r\n            if(nowselected.length == 0) {\r\n                $($visibleagents[$visibleagents.length - 1]).addClass(\'selectedfilterlistitem\').attr(\'rel\', $visibleagents.length);\r\n                $(\'#addclientfilter\').val($(\"<div/>\").html($($visibleagents[$visibleagents.length - 1]).html()).text());\r\n                var height = 0;\r\n                $(\'#clientslist li\').each(function() { height += $(this).height(); });\r\n                $(\'#clientslist\').scrollTop(height);\r\n            }\r\n            else if(nowselected.attr(\'rel\') > 1) {\r\n                $(\'#clientslist\').scrollTop($(\'#clientslist\').scrollTop() - nowselected.height());\r\n                $($visibleagents[nowselected.attr(\'rel\') - 2]).addClass(\'selectedfilterlistitem\').attr(\'rel\', parseInt(nowselected.attr(\'rel\')) - 1);\r\n                $(\'#addclientfilter\').val($(\"<div/>\").html($($visibleagents[nowselected.attr(\'rel\') - 2]).html()).text());\r\n                nowselected.removeClass(\'selectedfilterlistitem\');\r\n            }\r\n        }\r\n                \r\n    }\r\n    else if($(this).val() == \'\' || $(this).val().length < 3) $(\'#clientslist\').hide();\r\n    else {\r\n        clearTimeout(window.clientstimeout);\r\n        window.clientstimeout = setTimeout(function () {   refreshClientslist(); }, 700);\r\n    }\r\n});\r\nfunction refreshClientslist() {\r\n    $(\'#clientslist li\').remove();\r\n    $.post(\'");
            
            #line 909 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Client suggestions come from clientslist without the agent field. They are escaped
            // and striped like agent suggestions and shown only when rows come back.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=clientslist\', { srch: $(\'#addclientfilter\').val() }, function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.error) CustomAlert(\'Error getting clientslist.\', \'Error\', \'error\');\r\n        else {\r\n            for(var i = 0; i < data.AddedRows.length; i++) {\r\n                $(\'#clientslist\').append(\'<li rel=\"\' + i + \'\" \' + (i % 2 == 0 ? \'class=\"even\"\' : \'\') + \'>\' + $(\'<div/>\').text(data.AddedRows[i][0]).html() + \'</li>\');\r\n            }\r\n            if(data.AddedRows.length != 0) {\r\n                $(\'#clientslist, #clientslist li\').show();\r\n            }\r\n        }\r\n    });\r\n}\r\n$(document).on(\'focus\', \'#addclientfilter\', function(e) {\r\n    if($(this).val() != \'\') $(\'#clientslist li\').show(0, \'\', function() {\r\n            $(this).css(\'max-height\', $(window).height() - $(this).offset().top - 5 + \'px\');\r\n        });\r\n});\r\n$(document).on(\'click\', \'#clientslist li\', function() {\r\n    $(\'#clientfilters\').append(\'<li data-id=\"\' + encodeURI($(this).html()) + \'\">\' + $(this).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delclientfilter\">&nbsp;<img src=\"");
            
            #line 928 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Removing an agent or client filter re-enables a disabled Run button with a
            // highlight. Expanding a category animates only while #ticketstable has an empty rel,
            // and focuses the category's input when it has no checkboxes. Collapsing shows the
            // filled marker when text, checks or list items remain. The follow-up category is the
            // exception: with its first option checked, no marker is shown.
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a><\\/li>\');\r\n    $(\'#clientfilters li:last-child\').effect(\'highlight\', 1500);\r\n    $(\'#addclientfilter\').val(\'\');\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(\'#clientslist\').hide();\r\n});\r\n$(document).on(\'mouseenter\', \'#clientslist\', function() {\r\n    $(\'#addclientfilter\').data(\'hide\', \'false\');\r\n});\r\n    $(document).on(\'mouseleave\', \'#clientslist\', function() {\r\n    $(\'#addclientfilter\').data(\'hide\', \'true\');\r\n});\r\n$(document).on(\'hoverout\', \'#clientslist\', function() {\r\n    $(\'#addclientfilter\').data(\'hide\', \'false\');\r\n});\r\n$(document).on(\'focusout\', \'#addclientfilter\', function() {\r\n    if($(this).data(\'hide\') != \'false\') $(\'#clientslist\').hide();\r\n});\r\n        \r\n$(document).on(\'click\', \'.delagentfilter, .delclientfilter\', function(e) {\r\n    e.preventDefault();\r\n    $(this).parent().remove();\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    if($(\'#executefilters\').attr(\'disabled\') === \'disabled\') {\r\n        $(\'#executefilters\').removeAttr(\'disabled\');\r\n        $(\'#executefilters\').effect(\'highlight\', 1000);\r\n    }\r\n});\r\n$(document).on(\'click\', \'#hdMenuLeft dt.filtercategory\', function() {\r\n    if($(this).find(\'span\').hasClass(\'collapsed\')) {\r\n        $(this).find(\'span\').html(\'&#x25BE;\');\r\n        $(this).find(\'span\').removeClass(\'collapsed\');\r\n        if($(\'#ticketstable\').attr(\'rel\') == \'\') $(this).next().slideDown();\r\n        else $(this).next().show();\r\n        $(this).find(\'.filterselectall\').show();\r\n        $(this).find(\'.filtercatfilled\').hide();\r\n        if($(this).next().find(\'input[type=\"checkbox\"]\').length <= 0) $(this).next().find(\'input\').trigger(\'focus\');\r\n    }\r\n    else {\r\n        $(this).find(\'span\').html(\'&#x25B4;\');\r\n        $(this).find(\'span\').addClass(\'collapsed\');\r\n        $(this).next().slideUp();\r\n        $(this).find(\'.filterselectall\').hide();\r\n        if((($(this).next().find(\'input:text\').length > 0 && $(this).next().find(\'input:text\').val().length > 0) || $(this).next().find(\'input:checked\').length > 0 || $(this).next().find(\'#agentfilters li\').length > 0 || $(this).next().find(\'#clientfilters li\').length > 0) && !($(this).next().find(\'#followupfilters\').length > 0 && $(\"#followupfilters\").find(\'li:first\').find(\'input\').prop(\'checked\')))\r\n            $(this).find(\'.filtercatfilled\').show();\r\n    }\r\n});\r\n$(document).on(\'change\', \'#ticketfilters input:checkbox, #ticketfilters select\', function() {\r\n    var isok = true;\r\n    var attrid = $(this).attr(\'id\');\r\n    if((attrid == \'datefromon\' || attrid == \'datetoon\') && $(this).prop(\'checked\') && $(this).next().val() == \'\') {\r\n        isok = false;\r\n        $(this).prop(\'checked\', false);\r\n    }\r\n    if(isok) {\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    }\r\n\r\n    if ($(this).parent().parent().is(\'li\')) {\r\n        if ($(this).closest(\'ul\').find(\'input:checked\').length == 0) {\r\n            $(this).closest(\'ul\').parent().prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
            
            #line 1013 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            
            #line 1013 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Checking a date-range box while its date input is empty unchecks it again. The
            // select-all icon changes only at the extremes: with no boxes checked it offers select
            // all (data-sel 0), with all checked it offers unselect all (data-sel 1).
            __w.Write("\').attr(\'data-sel\', \'0\');\r\n        }\r\n        else if ($(this).closest(\'ul\').find(\'input:not(:checked)\').length == 0) {\r\n            $(this).closest(\'ul\').parent().prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
            
            #line 1015 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            
            #line 1015 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\').attr(\'data-sel\', \'1\');\r\n        }\r\n    } else {\r\n        if ($(this).closest(\'table\').find(\'input:checked\').length == 0) {\r\n            $(this).closest(\'table\').parent().prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
            
            #line 1018 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            
            #line 1018 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\').attr(\'data-sel\', \'0\');\r\n        }\r\n        else if ($(this).closest(\'table\').find(\'input:not(:checked)\').length == 0) {\r\n            $(this).closest(\'table\').parent().prev().find(\'.filterselectall\').html(\'<img alt=\"\" src=\"");
            
            #line 1020 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            
            #line 1020 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // List-based groups find their boxes through the enclosing ul, other groups through
            // the enclosing table. Typing in any sidebar text field except the agent and client
            // boxes disables saving the current filter.
            __w.Write("\').attr(\'data-sel\', \'1\');\r\n        }\r\n    }\r\n});\r\n$(document).on(\'keyup\', \'#ticketfilters input[type=\"text\"]\', function() {\r\n    if($(this).attr(\'id\') != \'addagentfilter\' && $(this).attr(\'id\') != \'addclientfilter\') {\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    }\r\n});\r\n$(document).on(\'click\', \'#addcustomfilter\', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    if($(\'#ticketstitle\').attr(\'data-id\') > 0) {\r\n        StandardDialog(\'");
            
            #line 1027 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // With a saved filter open (data-id above 0), the button renames that filter.
            // Otherwise it saves the current options as a new filter. Quotes in the search text
            // are turned into &quot; and the text is passed through escape() before posting.
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=renamefiler&fid=\' + $(\'#ticketstitle\').attr(\'data-id\'), \'");
            
            #line 1027 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Rename filter", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // After a rename, the title shows the new name and setFilter(false, null) reloads the
            // tab's own filter. Because isfilter is false, the first test in setFilter
            // short-circuits and the null element is never read.
            __w.Write("\', function(data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                $(\'#ticketstitle\').attr(\'title\', data.Emsg).text(data.Emsg);\r\n                setFilter(false, null);\r\n            }\r\n        });\r\n    }\r\n    else {\r\n        var filters = getFilteredOptions();\r\n        filters.search = filters.search.replace(/\"/g, \'&quot;\'); <!-- replace quotes for JSON  /g needed for replace all -->\r\n        filters.search = escape(filters.search);\r\n        StandardDialog(\'");
            
            #line 1040 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=addcustomfilter&fid=\' + $(\'.selectedtab\').parent().attr(\'data-fid\'), \'");
            
            #line 1040 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Add custom tickets filter", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Saving a new filter removes any list entry with the returned id, then puts the
            // previously shown title back into the list as a new entry. The list is re-sorted with
            // sortAlpha before the title switches to the new filter.
            __w.Write("\', function(data) {\r\n            data = JSON.parse(data);\r\n            if (data.Error) {\r\n                CustomAlert(data.Emsg, \'Error\', \'error\');\r\n            }\r\n            else {\r\n                $(\"#selectcustomfilter > div ul\").find(\"[data-id=\'\" + data.AddedRows[0][0] + \"\']\").remove();\r\n                setTicketsFavicon(\'book-open-bookmark.png\');\r\n                var newli = $(\'<li data-id=\"\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\">\' + $(\'#ticketstitle\').html() + \' <a style=\"float: right;\" class=\"filterToNewTab\" href=\"");
            
            #line 1048 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/Tickets.aspx?ff=\' + data.AddedRows[0][0] + \'\"><img align=\"absbottom\" src=\"");
            
            #line 1048 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\"/></a></li>\');\r\n                $(\'li\', \'#selectcustomfilter > div ul\').add(newli.fadeIn(300)).sort(sortAlpha).appendTo(\'#selectcustomfilter > div ul\');\r\n                $(\'#ticketstitle\').attr(\'data-id\', data.AddedRows[0][0]);\r\n                $(\'#ticketstitle\').html(data.AddedRows[0][1]);\r\n                $(\'#ticketstitle\').attr(\'title\', $(\"<div/>\").html(data.AddedRows[0][1]).text());\r\n                $(\'#delcustomfilter\').css(\'display\', \'\');\r\n                document.title = data.AddedRows[0][1];\r\n                $(\'.selectedtab a:first-child\').html(\'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            
            #line 1055 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // The tab label shows the new filter's name with the count stored in #ticketstable's
            // data-amount by the last load.
            __w.Write("images/book-open-bookmark.png\"> \' + data.AddedRows[0][1] + \'&nbsp;<span class=\"otherfilteramount\">(\' + $(\'#ticketstable\').attr(\'data-amount\') + \')</span>\');\r\n            }\r\n        }, \'");
            
            #line 1056 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Save", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Picking a saved filter first asks checkfilteropen. An error or an empty Emsg loads
            // the filter into this tab through setFilter(true, element). Any other Emsg navigates
            // to Tickets.aspx with that value as fid.
            __w.Write("\', filters);\r\n    }\r\n});\r\n\r\n// select predefined filter\r\n$(document).on(\'click\', \'#selectcustomfilter\', function() {\r\n    if ($(this).hasClass(\'expanded\')) {\r\n        $(this).find(\'div\').slideUp(\'fast\');\r\n        $(this).removeClass(\'expanded\');\r\n    }\r\n    else {\r\n        $(this).find(\'div\').slideDown(\'fast\');\r\n        $(this).addClass(\'expanded\');\r\n    }\r\n});\r\n        \r\n$(document).on(\'click\', \'#selectcustomfilter > div ul li\', function(e) {\r\n    var element = $(this);\r\n    $.post(\'");
            
            #line 1071 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=checkfilteropen\', {filterid: element.attr(\'data-id\')}, function(data) {\r\n        data = JSON.parse(data);\r\n        if(data.Error || data.Emsg === \'\') {\r\n            $(\'#ticketstable\').attr(\'rel\', \'\');\r\n            var clone = element.clone();\r\n            clone.find(\'a\').remove();\r\n            $(\'.hdfiltermenuitem[data-id=\"\' + $(\'.selectedtab\').parent().attr(\'data-fid\') + \'\"] a\').text(clone.html());\r\n            setFilter(true, element);\r\n            $(\'#executefilters\').attr(\'disabled\', \'disabled\');\r\n        }\r\n        else {\r\n            window.location = \'");
            
            #line 1080 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // setFilter shows the delete button only for a saved filter whose id is not 0 or -1
            // and whose data-edit is '1'. A saved filter is requested with istab=0 and its own id,
            // the current tab with istab=1 and the tab's data-fid. The fields are restored before
            // getTickets runs, so getFilteredOptions reads the restored state.
            __w.Write("helpdesk/Tickets.aspx?fid=\' + data.Emsg;\r\n        }\r\n    });\r\n    \r\n});\r\n\r\n$(document).on(\'change\', \'input[name=followupfilter]\', function() {\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n});\r\n        \r\nfunction setFilter(isfilter, element) {\r\n    if(!isfilter || element.data(\'id\') == \'0\' || element.data(\'id\') == \'-1\' || element.attr(\'data-edit\') != \'1\') {\r\n        $(\'#delcustomfilter\').hide();\r\n    }\r\n    else {\r\n        $(\'#delcustomfilter\').show();\r\n    }\r\n    $.get(\'");
            
            #line 1090 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // setFilterContinued first clears every sidebar input. AddedRows[0][3] is then read in
            // two ways. The first character is the follow-up radio value, the next eight are 0/1
            // flags for assigned, unassigned, related, spam, SLA overtime, subscribed,
            // agent-initiated and unanswered, and its comma parts give the sort column, direction
            // and page size. Example: '21000000,3,desc,50' selects follow-up 2 with assigned on,
            // sort item Li3, descending, 50 per page.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=getcustomfilter&istab=\' + (isfilter ? 0 : 1) + \'&id=\' + (isfilter ? element.attr(\'data-id\') : $(\'.selectedtab\').parent().attr(\'data-fid\')), function(data) {\r\n        setFilterContinued(data, isfilter, element);\r\n        getTickets();\r\n    });\r\n}\r\n        \r\nfunction setFilterContinued(data, isfilter, element) {\r\n    data = JSON.parse(data);\r\n    if(data.Error) {\r\n        CustomAlert(data.Emsg, \'Error\', \'error\');\r\n    }\r\n    else {\r\n        $(\'#ticketFilter\').val(data.AddedRows[0][1]);\r\n        $(\'#otherfilters input\').prop(\'checked\', false);\r\n        $(\'#ticketfilters input\').prop(\'checked\', false);\r\n        $(\'#agentfilters li\').remove();\r\n        $(\'#clientfilters li\').remove();\r\n        $(\'#datefromfilter\').val(\'\');\r\n        $(\'#datetofilter\').val(\'\');\r\n\r\n        if((data.AddedRows[0][3].substring(0,1) != \'0\' && $(\'#followupfilters\').parent().css(\'display\') == \'none\') || (data.AddedRows[0][3].substring(0,1) == \'0\' && $(\'#followupfilters\').parent().css(\'display\') != \'none\')) $(\'#followupfilters\').parent().prev().trigger(\'click\');\r\n        $(\'input[name=followupfilter][value=\' + data.AddedRows[0][3].substring(0,1) + \']\').prop(\'checked\', true);\r\n        if (!($(\'input[name=followupfilter][value=0]\').prop(\'checked\') || $(\'input[name=followupfilter][value=1]\').prop(\'checked\') || $(\'input[name=followupfilter][value=2]\').prop(\'checked\') || $(\'input[name=followupfilter][value=3]\').prop(\'checked\'))) $(\'input[name=followupfilter][value=0]\').prop(\'checked\', true);\r\n                    \r\n        if((parseInt(data.AddedRows[0][3].substring(1)) > 0 && $(\'#otherfilters\').parent().css(\'display\') == \'none\') || (parseInt(data.AddedRows[0][3].substring(1)) == 0 && $(\'#otherfilters\').parent().css(\'display\') != \'none\')) $(\'#otherfilters\').parent().prev().trigger(\'click\');\r\n        $(\'#otherfilters #assigned\').prop(\'checked\', data.AddedRows[0][3].substring(1,2) == \'1\' ? true : false);\r\n        $(\'#otherfilters #unassigned\').prop(\'checked\', data.AddedRows[0][3].substring(2,3) == \'1\' ? true : false);\r\n        $(\'#otherfilters #related\').prop(\'checked\', data.AddedRows[0][3].substring(3,4) == \'1\' ? true : false);\r\n        $(\'#otherfilters #isspam\').prop(\'checked\', data.AddedRows[0][3].substring(4,5) == \'1\' ? true : false);\r\n        $(\'#otherfilters #slaovertime\').prop(\'checked\', data.AddedRows[0][3].substring(5,6) == \'1\' ? true : false);\r\n        $(\'#otherfilters #subscribedfilter\').prop(\'checked\', data.AddedRows[0][3].substring(6,7) == \'1\' ? true : false);\r\n        $(\'#otherfilters #agentinit\').prop(\'checked\', data.AddedRows[0][3].substring(7,8) == \'1\' ? true : false);\r\n        $(\'#otherfilters #unanswered\').prop(\'checked\', data.AddedRows[0][3].substring(8,9) == \'1\' ? true : false);\r\n\r\n        //state\r\n        if(data.AddedRows[1].length > 0 && $(\'#statusfilters\').parent().css(\'display\') == \'none\') $(\'#statusfilters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[1].length == 0 && $(\'#statusfilters\').parent().css(\'display\') != \'none\') $(\'#statusfilters\').parent().prev().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[1].length; i++) {\r\n            $(\'#statusfilters #status\' + data.AddedRows[1][i]).prop(\'checked\', true);\r\n        }\r\n                    \r\n        //type\r\n        if(data.AddedRows[2].length > 0 && $(\'#typefilters\').parent().css(\'display\') == \'none\') $(\'#typefilters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[2].length == 0 && $(\'#typefilters\').parent().css(\'display\') != \'none\') $(\'#typefilters\').parent().prev().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[2].length; i++) {\r\n            $(\'#typefilters #type\' + data.AddedRows[2][i]).prop(\'checked\', true);\r\n        }\r\n                 \r\n        //priority\r\n        if(data.AddedRows[3].length > 0 && $(\'#priorityfilters\').parent().css(\'display\') == \'none\') $(\'#priorityfilters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[3].length == 0 && $(\'#priorityfilters\').parent().css(\'display\') != \'none\') $(\'#priorityfilters\').parent().prev().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[3].length; i++) {\r\n            $(\'#priorityfilters #priority\' + data.AddedRows[3][i]).prop(\'checked\', true);\r\n        }\r\n                    \r\n        //team\r\n        if(data.AddedRows[4].length > 0 && $(\'#teamfilters\').parent().css(\'display\') == \'none\') $(\'#teamfilters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[4].length == 0 && $(\'#teamfilters\').parent().css(\'display\') != \'none\') $(\'#teamfilters\').parent().prev().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[4].length; i++) {\r\n            $(\'#teamfilters #team\' + data.AddedRows[4][i]).prop(\'checked\', true);\r\n        }\r\n\r\n        //source\r\n        if(data.AddedRows[5].length > 0 && $(\'#sourcefilters\').parent().css(\'display\') == \'none\') $(\'#sourcefilters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[5].length == 0 && $(\'#sourcefilters\').parent().css(\'display\') != \'none\') $(\'#sourcefilters\').parent().prev().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[5].length; i++) {\r\n            $(\'#sourcefilters #source\' + data.AddedRows[5][i]).prop(\'checked\', true);\r\n        }\r\n\r\n        //agents\r\n        if(data.AddedRows[7].length > 0 && data.AddedRows[7][0] != \'\' && $(\'#agentfilters\').parent().css(\'display\') == \'none\') $(\'#agentfilters\').parent().prev().trigger(\'click\');\r\n        else if((data.AddedRows[7].length == 0 || data.AddedRows[7][0] == \'\') && $(\'#agentfilters\').parent().css(\'display\') != \'none\') $(\'#agentfilters\').parent().prev().trigger(\'click\');\r\n        $(\'#agentfilters\').html(\'\');\r\n        for(var i = 0; i < data.AddedRows[7].length; i++) {\r\n            if(data.AddedRows[7][i] != \'\')\r\n                $(\'#agentfilters\').append(\'<li data-id=\"\' + $(\"<div/>\").text(data.AddedRows[7][i]).html() + \'\">\' + $(\"<div/>\").text(data.AddedRows[7][i]).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
            
            #line 1125 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Sections are opened or closed by triggering their header click, so arrow and
            // filled-marker state stay consistent with a manual toggle. Rows 1 to 5 list status,
            // type, priority, team and source ids to check, and rows 7 and 8 list agent and client
            // names.
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        }\r\n                    \r\n        //clients\r\n        if(data.AddedRows[8].length > 0 && data.AddedRows[8][0] != \'\' && $(\'#clientfilters\').parent().css(\'display\') == \'none\') $(\'#clientfilters\').parent().prev().trigger(\'click\');\r\n        else if((data.AddedRows[8].length == 0 || data.AddedRows[8][0] == \'\') && $(\'#clientfilters\').parent().css(\'display\') != \'none\') $(\'#clientfilters\').parent().prev().trigger(\'click\');\r\n        $(\'#clientfilters\').html(\'\');\r\n        for(var i = 0; i < data.AddedRows[8].length; i++) {\r\n            if(data.AddedRows[8][i] != \'\') {\r\n                var li = \'<li data-id=\"\' + $(\"<div/>\").text(data.AddedRows[8][i]).html() + \'\">\' + $(\"<div/>\").text(data.AddedRows[8][i]).html();\r\n                li += \'&nbsp;<a style=\"float: right; margin-right: 2px;\" href=\"#\" class=\"delclientfilter\">&nbsp;<img  src=\"");
            
            #line 1130 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Custom-field entries use 'id|||value'. For example '7|||Red' checks field 7, shows
            // its editor, and sets its input to the decoded 'Red'. Multiselect cells whose text
            // matches a comma part of the stored value get the checked class. Row 11 supplies
            // customfieldsshown, and '3|5|9' shows a count of 3.
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"\\/><\\/a>\';\r\n                $(\'#clientfilters\').append(li + \'<\\/li>\');\r\n            }\r\n        }\r\n                    \r\n        //custom fields\r\n        $(\'#customfieldsfilters\').find(\'label\').next().hide();\r\n        if(data.AddedRows[9].length > 0 && $(\'#customfieldsfilters\').parent().css(\'display\') == \'none\') $(\'#customfieldsfilters\').parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[9].length == 0 && $(\'#customfieldsfilters\').parent().css(\'display\') != \'none\') $(\'#customfieldsfilters\').parent().prev().trigger(\'click\');\r\n        for(var i = 0; i < data.AddedRows[9].length; i++) {\r\n            $(\'#customfieldsfilters\').find(\'[data-id=\"\' + data.AddedRows[9][i].split(\'|||\')[0] + \'\"]\').find(\'label input\').prop(\'checked\', true);\r\n            $(\'#customfieldsfilters\').find(\'[data-id=\"\' + data.AddedRows[9][i].split(\'|||\')[0] + \'\"]\').find(\'label\').next().show();\r\n            $(\'#customfieldsfilters\').find(\'[data-id=\"\' + data.AddedRows[9][i].split(\'|||\')[0] + \'\"]\').find(\'label\').next().find(\'input, select\').val(htmlDecode(data.AddedRows[9][i].split(\'|||\')[1]));\r\n        }\r\n        var multiselects = $(\'#customfieldsfilters\').find(\'.multiselect\');\r\n        $.each(multiselects, function() {\r\n            var multiselect = $(this);\r\n            var values = multiselect.next().val().split(\",\");\r\n            $.each(values, function() {\r\n                var value = this;\r\n                var selectedElement = multiselect.find(\"tr td\").filter(function(){if($(this).text() == htmlDecode(value)) return true;});\r\n                selectedElement.addClass(\'checked\');\r\n            });\r\n        });\r\n\r\n        customfieldsshown = data.AddedRows.length > 11 ? data.AddedRows[11][0] : \'\';\r\n        if(data.AddedRows.length < 12 || data.AddedRows[11][0] == \'\') $(\'#showncustomfields span\').html(0);\r\n        else $(\'#showncustomfields span\').html(data.AddedRows[11][0].split(\'|\').length);\r\n\r\n        //search\r\n        if(data.AddedRows[10] != \'\' && $(\'#ticketsearchleft\').parent().parent().css(\'display\') == \'none\') $(\'#ticketsearchleft\').parent().parent().prev().trigger(\'click\');\r\n        else if(data.AddedRows[10] == \'\' && $(\'#ticketsearchleft\').parent().parent().css(\'display\') != \'none\') $(\'#ticketsearchleft\').parent().parent().prev().trigger(\'click\');\r\n        $(\'#ticketsearchleft\').val($(\"<div/>\").html($(\"<div/>\").html(data.AddedRows[10]).text()).text());\r\n\r\n        $(\'#datefromfilter\').val(data.AddedRows[0][1]);\r\n        $(\'#datefromon\').prop(\'checked\', data.AddedRows[0][1] != \'\');\r\n        $(\'#datetofilter\').val(data.AddedRows[0][2]);\r\n        $(\'#datetoon\').prop(\'checked\', data.AddedRows[0][2] != \'\');\r\n        if((data.AddedRows[0][1] != \'\' || data.AddedRows[0][2] != \'\') && $(\'#datefilterdd\').css(\'display\') == \'none\') $(\'#datefilterdd\').prev().trigger(\'click\');\r\n        else if((data.AddedRows[0][1] == \'\' && data.AddedRows[0][2] == \'\') && $(\'#datefilterdd\').css(\'display\') != \'none\') $(\'#datefilterdd\').prev().trigger(\'click\');\r\n                \r\n        if(isfilter) {\r\n            var filtertxt = element.clone();\r\n            filtertxt.find(\'img\').remove();\r\n            setTicketsFavicon(\'book-open-bookmark.png\');\r\n            var newli = $(\'<li data-id=\"\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\" data-edit=\"\' + $(\'#ticketstitle\').attr(\'data-edit\') + \'\">\' + $(\'#ticketstitle\').html() + \' <a style=\"float: right;\" class=\"filterToNewTab\" href=\"");
            
            #line 1174 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/Tickets.aspx?ff=\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\"><img align=\"absbottom\" src=\"");
            
            #line 1174 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // When a saved filter is applied, the previous title goes back into the list, the
            // title takes the chosen item's text, id and data-edit, and the item is removed from
            // the list. The menu therefore never lists the filter being shown.
            __w.Write("images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" title=\"Open in new tickets tab\" alt=\"\"/></a></li>\');\r\n            $(\'li\', \'#selectcustomfilter > div ul\').add(newli.fadeIn(300)).sort(sortAlpha).appendTo(\'#selectcustomfilter > div ul\');\r\n            $(\'#ticketstitle\').html(filtertxt.html());\r\n            $(\'#ticketstitle\').attr(\'title\', $(\"<div/>\").html(filtertxt.html()).text());\r\n            $(\'#ticketstitle\').attr(\'data-id\', element.attr(\'data-id\'));\r\n            $(\'#ticketstitle\').attr(\'data-edit\', element.attr(\'data-edit\'));\r\n            element.remove();\r\n        }\r\n\r\n        var order = data.AddedRows[0][3].split(\',\');\r\n        $(\'#sortlist li\').removeClass(\'active\');\r\n        $(\'#sortlist li#Li\' + order[1]).addClass(\'active\');\r\n        $(\'#sortbtncurrent\').html($(\'<div/>\').text(\'");
            
            #line 1181 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Sort", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // order[1] picks the sort item by its LiN id and fills #sortcolumn. order[2], compared
            // case-insensitively, sets the sort direction and its icon.
            __w.Write("\').html() + \':&nbsp;<span id=\"sortbtncurrentspan\" style=\"font-weight: normal;\">\' + $(\'#sortlist li#Li\' + order[1] + \' span\').html() + \'</span>&nbsp;&#x25BE;\');\r\n        $(\'#sortcolumn\').val(order[1]);\r\n\r\n        if(order[2].toLowerCase() == \"asc\") {\r\n            $(\'#sortorder\').attr(\'data-sortorder\', \'asc\'); \r\n            $(\'#sortorder\').html(\'<img align=\"absbottom\" alt=\"\" src=\"");
            
            #line 1185 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_incr.png\" width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
            
            #line 1185 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Sort A to Z", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\'));\r\n        }\r\n        else {\r\n            $(\'#sortorder\').attr(\'data-sortorder\', \'desc\');\r\n            $(\'#sortorder\').html(\'<img align=\"absbottom\" alt=\"\" src=\"");
            
            #line 1188 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/sort_decrease.png\" width=\"16\" height=\"16\"/>&nbsp;\' + htmlEncode(\'");
            
            #line 1188 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Sort Z to A", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // The page-size select is set from order[3], and its LSSlimSelect wrapper is rebuilt.
            // Clearing rel makes the next category expansion animate. sortAlpha compares inner
            // HTML without regard to case and never returns 0. The :Contains selector matches text
            // without regard to case. On resize the table's minimum width is the window width
            // minus the menu width minus 2, so 1400 and 250 give 1148px. setFakeHeader, debounced
            // by 100 ms, clones the header with each cell's measured width and triggers a scroll
            // 10 ms later.
            __w.Write("\'));\r\n        }\r\n\r\n        $(\'#ticketsperpage\').val(order[3]).show();\r\n        $(\'#ticketsperpage\').next().remove();\r\n        $(\'#ticketsperpage\').LSSlimSelect(false, \'width: 80px;\');\r\n                \r\n        $(\'#ticketstable\').attr(\'rel\', \'\');\r\n                    \r\n        if($(\'#ticketstitle\').attr(\'data-id\') != \'0\') $(\'#delcustomfilter\').show();\r\n    }\r\n}\r\n        \r\nfunction sortAlpha(a,b){  \r\n    return a.innerHTML.toLowerCase() > b.innerHTML.toLowerCase() ? 1 : -1;  \r\n}\r\n      \r\njQuery.expr[\':\'].Contains = function (a, i, m) {\r\n    return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n};\r\n\r\n$(document).on(\'click\', \'#ticketfiltermenu\', function() {\r\n    if($(this).hasClass(\'expanded\')) {\r\n        $(\'.filtercategory\').each(function() {\r\n            if(!$(this).find(\'span\').hasClass(\'collapsed\')) $(this).trigger(\'click\');\r\n        });\r\n        $(this).find(\'span\').html(\'&#x25B4;\');\r\n        $(this).removeClass(\'expanded\');\r\n    }\r\n    else {\r\n        $(\'.filtercategory\').each(function() {\r\n            if ($(this).find(\'span\').hasClass(\'collapsed\')) $(this).trigger(\'click\');\r\n        });\r\n        $(this).find(\'span\').html(\'&#x25BE;\');\r\n        $(this).addClass(\'expanded\');\r\n    }\r\n});\r\n    \r\n$(window).resize(function() {\r\n    //$(\'#hdcontent\').css(\'width\', $(window).width() - ($(\'#hdMenuLeft\').css(\'display\') != \'none\' ? ($(\'#hdMenuLeft\').width() + 25) : 15) + 23 + \'px\');\r\n    $(\'.customfielddivcolor\').each(function() {\r\n        $(this).parent().css(\'width\', (parseInt($(this).width()) + parseInt($(this).next().width()) + 10) + \'px\');\r\n    });\r\n    $(\'#fastactionsbar > div:nth-child(2)\').css(\'width\', \'212px\');\r\n    $(\'#ticketstable\').css({\'min-width\': (parseInt($(window).width()) - parseInt($(\'#hdMenuLeft\').width()) - 2) + \'px\', \'width\': \'auto\'});\r\n    setFakeHeader();\r\n    \r\n    if($(\'#newtabdiv\').length > 0) $(\'#newtabdiv\').css(\'height\', parseInt($(\'body\').height()) - 134 + \'px\');\r\n});\r\n\r\nfunction setFakeHeader() {\r\n    clearTimeout(window.fakeHeader);\r\n    window.fakeHeader = setTimeout(function() {\r\n        var fakeheader = $(\'#ticketstable thead\').clone();\r\n        if(fakeheader.html() != undefined) {\r\n            $(\'#ticketstable thead tr:first-child th\').each(function() {\r\n                fakeheader.find(\'th:nth-child(\' + ($(this).index() + 1) + \')\').css(\'width\', $(this).width() + \'px\');\r\n            });\r\n            $(\'#fakeheader\').remove();\r\n            $(\'body\').append($(\'<table id=\"fakeheader\" style=\"top:\' + parseInt($(\'#hdcontent\').offset() === undefined ? 0 : (parseInt($(\'#hdcontent\').offset().top)) - 1) + \'px; width:\' + $(\'#ticketstable\').width() + \'px; display: none;\" data-cy=\"helpdesk-fakeheader\"><thead>\' + fakeheader.html() + \'</thead></table>\'));\r\n        \r\n            setTimeout(function() {\r\n                $(document).trigger(\'scroll\');\r\n            }, 10);\r\n        }\r\n    }, 100);\r\n}\r\n\r\n$(document).on(\'mouseover\', \'#agentslist li, #clientslist li\', function() {\r\n    $(this).parent().find(\'li\').removeClass(\'selectedfilterlistitem\');\r\n    $(this).addClass(\'selectedfilterlistitem\');\r\n    $(this).parent().parent().prev().val($(this).html());\r\n});\r\n    \r\n$(document).on(\'click\', \'.datepicker\', function () { $(\'#ui-datepicker-div\').css(\'z-index\', \'101\'); });\r\n    \r\n$(document).on(\'mousedown\', \'#ticketstable tr input, #ticketstable tr a, .clientname, .fastticketoptions, .fastticketoptionsx\', function(e) {\r\n    e.stopPropagation();\r\n});\r\n$(document).on(\'click\', \'#ticketstable tr input, #ticketstable tr a, .clientname, .fastticketoptions, .fastticketoptionsx\', function(e) {\r\n    e.stopPropagation();\r\n});\r\n$(document).on(\'dblclick\', \'#ticketstable tr input, #ticketstable tr a, .clientname, .fastticketoptions, .fastticketoptionsx\', function(e) {\r\n    e.stopPropagation();\r\n});\r\n    \r\n$(document).on(\'click\', \'#ticketstable tr\', function(e) {\r\n    var ticketlink = $(this).find(\'.subject\').is(\'a\') ? $(this).find(\'.subject\').attr(\'href\') : $(this).find(\'.subject\').parent().attr(\'href\');\r\n    if(ticketlink != undefined && ticketlink != \'\') {\r\n        if (e.ctrlKey) window.open(ticketlink, \'_blank\');\r\n        else if (e.which === 1) window.location = ticketlink;\r\n    }\r\n});\r\n\r\n$(document).on(\'mousedown\', \'#ticketstable tbody tr\', function(e) {\r\n    var ticketlink = $(this).find(\'.subject\').is(\'a\') ? $(this).find(\'.subject\').attr(\'href\') : $(this).find(\'.subject\').parent().attr(\'href\');\r\n    if(ticketlink != undefined && ticketlink != \'\') {\r\n        if (e.which === 2) window.open(ticketlink, \'_blank\');\r\n    }\r\n});\r\n\r\n$(document).on(\'keypress\', \'#ticketsearchleft\', function(e) {\r\n    if (e.which === 13) {\r\n        e.preventDefault();\r\n        if($(\'#ticketsearchleft\').val()[0] == \'#\' && $.isNumeric($(\'#ticketsearchleft\').val().substring(1, $(\'#ticketsearchleft\').val().length))) {\r\n            var srchlnk = \'");
            
            #line 1315 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Links, inputs and fast options stop propagation, so only clicks elsewhere in a row
            // reach the row handler. A left click opens the ticket, with Ctrl in a new tab, and a
            // middle button press opens it through mousedown. Enter in search with text such as
            // '#123' goes straight to ticket 123. Other text re-enables Run and clicks it.
            __w.Write("helpdesk/ticket.aspx?tid=\' + $(\'#ticketsearchleft\').val().substring(1, $(\'#ticketsearchleft\').val().length);\r\n            $(\"#hdsrchloading\").show();\r\n            $(\"#hdsrchloading2\").show();\r\n            window.location = srchlnk;\r\n        }\r\n        else {\r\n            $(\'#executefilters\').prop(\'disabled\', false);\r\n            $(\'#executefilters\').trigger(\'click\');\r\n        }\r\n    }\r\n});\r\n\r\n$(document).on(\'change\', \'#pageselect\', function() {\r\n    window.currentpage = $(this).val();\r\n    $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n    $(\'#ticketstable\').attr(\'rel\', \'\');\r\n    if($(\"#searchtable tr\").length > 0) { $(\'#ticketstable\').attr(\'rel\', \'\'); performSearch(); }\r\n    else { $(\'#ticketstable\').attr(\'rel\', \'\'); getTickets(true); }\r\n});\r\n    \r\nfunction displayFilter(filterid) {\r\n    if(filterid < 0) filterid = 0;\r\n    if($(\'#ticketstitle\').attr(\'data-id\') != filterid) {\r\n        var element = $(\'#selectcustomfilter ul li[data-id=\"\' + filterid + \'\"]\');\r\n        if(element.data(\'id\') == \'0\' || element.data(\'id\') == \'-1\' || element.attr(\'data-edit\') != \'1\') {\r\n            $(\'#delcustomfilter\').hide();\r\n        }\r\n        else {\r\n            $(\'#delcustomfilter\').show();\r\n        }\r\n        var filtertxt = element.clone();\r\n        filtertxt.find(\'img\').remove();\r\n        setTicketsFavicon(\'book-open-bookmark.png\');\r\n        var newli = $(\'<li data-id=\"\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\" data-edit=\"\' + $(\'#ticketstitle\').attr(\'data-edit\') + \'\">\' + $(\'#ticketstitle\').html() + \' <a style=\"float: right;\" class=\"filterToNewTab\" href=\"");
            
            #line 1333 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/Tickets.aspx?ff=\' + $(\'#ticketstitle\').attr(\'data-id\') + \'\"><img align=\"absbottom\" src=\"");
            
            #line 1333 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A page choice stores the selected value in window.currentpage before reloading the
            // same filters. displayFilter treats negative ids as 0 and swaps the title only when
            // its data-id differs. Id 0 is then labelled as all tickets, filtered.
            __w.Write("images/book-open-bookmark-arrow.png\" width=\"16\" height=\"16\" align=\"absbottom\" title=\"Open in new tickets tab\" alt=\"\"/></a></li>\');\r\n        $(\'li\', \'#selectcustomfilter > div ul\').add(newli.fadeIn(300)).sort(sortAlpha).appendTo(\'#selectcustomfilter > div ul\');\r\n        $(\'#ticketstitle\').html(filtertxt.html());\r\n        $(\'#ticketstitle\').attr(\'title\', $(\"<div/>\").html(filtertxt.html()).text());\r\n        $(\'#ticketstitle\').attr(\'data-id\', element.attr(\'data-id\'));\r\n        $(\'#ticketstitle\').attr(\'data-edit\', element.attr(\'data-edit\'));\r\n        element.remove();\r\n    }\r\n    if(filterid == 0) {\r\n        $(\'#ticketstitle\').text(\'");
            
            #line 1339 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("All tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(" (");
            
            #line 1339 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("filtered", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(")\');\r\n        $(\'#ticketstitle\').attr(\'title\', \'");
            
            #line 1340 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("All tickets", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(" (");
            
            #line 1340 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("filtered", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Select-all sets every input under its category in one step and then triggers change
            // on the checkboxes, so the change handlers re-enable Run and update the icon as if
            // each box had been clicked.
            __w.Write(")\');\r\n    }\r\n}\r\n    \r\n$(document).on(\'click\', \'.filterselectall\', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    if($(this).attr(\'data-sel\') == \'0\') {\r\n        $(this).parent().next().find(\'input\').prop(\'checked\', true);\r\n        $(this).attr(\'data-sel\', \'1\');\r\n        $(this).html(\'<img alt=\"\" src=\"");
            
            #line 1346 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tick_red.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            
            #line 1346 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Unselect all", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\');\r\n    }\r\n    else {\r\n        $(this).parent().next().find(\'input\').prop(\'checked\', false);\r\n        $(this).attr(\'data-sel\', \'0\');\r\n        $(this).html(\'<img alt=\"\" src=\"");
            
            #line 1350 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/tick.png\" width=\"14\" height=\"14\"/>\').attr(\'title\', \'");
            
            #line 1350 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Select all", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("\');\r\n    }\r\n    $(this).parent().next().find(\'input:checkbox\').trigger(\'change\');\r\n});\r\n    \r\nfunction setTicketsFavicon(img) {\r\n    ");
            
            #line 1354 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // The favicon body is written only when the request carries agent=1. Otherwise
            // setTicketsFavicon is emitted as an empty function and calls to it change nothing.
            if ((Request["agent"] == "1")) {
                
                #line default
                #line hidden
                __w.Write("\r\n        $(\'link[rel=\"shortcut icon\"]\').attr(\'href\', \'");
                
                #line 1355 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
                __w.Write(LS.General.PathPrefix());
                
                #line default
                #line hidden
                // The link is cloned, removed and appended again after its href changes, so the
                // browser takes up the new icon instead of keeping the old one.
                __w.Write("images/\' + img);\r\n        var link = $(\'link[rel=\"shortcut icon\"]\').clone();\r\n        $(\'link[rel=\"shortcut icon\"]\').remove();\r\n        document.getElementsByTagName(\'head\')[0].appendChild(link.get(0));\r\n    ");
                
                #line 1358 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            }
            
            #line default
            #line hidden
            // A Shift-click applies the clicked box's state to the rows between it and the last
            // clicked box. Example: last index 2 and a checked click at index 6 set indexes 2 to 5
            // (nth-child 3 to 6), and the browser has already set row 6. Going upward runs from
            // the last index down to one above the click. Run first turns any text left in the
            // agent box into a filter entry.
            __w.Write("\r\n}\r\n\r\n$(document).on(\'mousedown\', \'.checkticket, .checktickettd\', function(e) {\r\n    e.stopPropagation();\r\n});\r\n$(document).on(\'dblclick\', \'.checkticket, .checktickettd\', function(e) {\r\n    e.stopPropagation();\r\n});\r\n    \r\n$(document).on(\'click\', \'#clearagentfilter\', function(e) {\r\n    $(\'#addagentfilter\').val(\'\');\r\n    $(\'#agentslist\').hide();\r\n});\r\n$(document).on(\'click\', \'#clearclientfilter\', function(e) {\r\n    $(\'#addclientfilter\').val(\'\');\r\n    $(\'#clientslist\').hide();\r\n});\r\nvar lastChecked;\r\n$(document).on(\'click\', \'.checkticket\', function(e) {\r\n    var check = $(this).prop(\'checked\');\r\n        \r\n    if(e.shiftKey) {\r\n        var index = $(this).closest(\'tr\').index();\r\n        if (lastChecked) {\r\n            var lastCheckedIndex = lastChecked.closest(\'tr\').index();\r\n            if (index > lastCheckedIndex) {\r\n                for (var i = lastCheckedIndex; i < index; i++) {\r\n                    if (check) {\r\n                        $(\'#ticketstable tr:nth-child(\' + (i + 1) + \')\').find(\'.checkticket\').prop(\'checked\', true);\r\n                    }\r\n                    else {\r\n                        $(\'#ticketstable tr:nth-child(\' + (i+1) + \')\').find(\'.checkticket\').prop(\'checked\', false);\r\n                    }\r\n                }\r\n            } else if (index < lastCheckedIndex) {\r\n                for (var i = lastCheckedIndex; i > index; i--) {\r\n                    if (check) {\r\n                        $(\'#ticketstable tr:nth-child(\' + (i+1) + \')\').find(\'.checkticket\').prop(\'checked\', true);\r\n                    }\r\n                    else {\r\n                        $(\'#ticketstable tr:nth-child(\' + (i+1) + \')\').find(\'.checkticket\').prop(\'checked\', false);\r\n                    }\r\n                }\r\n            }\r\n        }\r\n    }\r\n    lastChecked = $(this);\r\n});\r\n\r\n$(document).on(\'change\', \'#customfieldsfilters input:checkbox\', function() {\r\n    if ($(this).prop(\'checked\')) {\r\n        $(this).parent().next().show();\r\n        $(this).parent().next().find(\'input[type=\"text\"]\').trigger(\'focus\');\r\n    }\r\n    else $(this).parent().next().hide();\r\n});\r\n\r\n$(document).on(\'click\', \'#executefilters\', function(e) {\r\n    e.preventDefault();\r\n    if($(\'#addagentfilter\').val() != \'\') {\r\n        $(\'#agentfilters\').append(\'<li data-id=\"\' + encodeURI($(\'#addagentfilter\').val()) + \'\">\' + $(\'<div/>\').text($(\'#addagentfilter\').val()).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
            
            #line 1428 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Text left in the client box is also added as a filter entry before validation, and
            // the pending suggestion timer is cancelled.
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        $(\'#agentfilters li:last-child\').effect(\'highlight\', 1500);\r\n        $(\'#addagentfilter\').val(\'\');\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.agentstimeout);\r\n        $(\'#agentslist\').hide();\r\n    }\r\n    if($(\'#addclientfilter\').val() != \'\') {\r\n        $(\'#clientfilters\').append(\'<li data-id=\"\' + encodeURI($(\'#addclientfilter\').val()) + \'\">\' + $(\'<div/>\').text($(\'#addclientfilter\').val()).html() + \'&nbsp;<a style=\"float: right; margin-right: 2px; text-decoration: none;\" href=\"#\" class=\"delagentfilter\">&nbsp;<img  src=\"");
            
            #line 1433 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/delete.png\" alt=\"\" width=\"10\" height=\"10\"/></a></li>\');\r\n        $(\'#clientfilters li:last-child\').effect(\'highlight\', 1500);\r\n        $(\'#addclientfilter\').val(\'\');\r\n        $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n        clearTimeout(window.clientstimeout);\r\n        $(\'#clientslist\').hide();\r\n    }\r\n\r\n    if ($(\'#datefromon\').prop(\'checked\') && $(\'#datefromfilter\').val() != \'\' && (($(\'#datefromfilter\').val().indexOf(\'-\') == -1 && $(\'#datefromfilter\').val().indexOf(\'/\') == -1) || isNaN(jQuery.datepicker.parseDate(\'");
            
            #line 1439 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // A date is accepted only when it contains '-' or '/' and parses with the user's
            // JDateFormat to a time at or after the epoch. That format string is written straight
            // into each parseDate call.
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datefromfilter\').val())) || jQuery.datepicker.parseDate(\'");
            
            #line 1439 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datefromfilter\').val()).getTime() < 0)) {\r\n        CustomAlert(\'");
            
            #line 1440 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Invalid start date", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write(".\', \'Info\', \'info\');\r\n    }\r\n    else if ($(\'#datetoon\').prop(\'checked\') && $(\'#datetofilter\').val() != \'\' && (($(\'#datetofilter\').val().indexOf(\'-\') == -1 && $(\'#datetofilter\').val().indexOf(\'/\') == -1) || isNaN(jQuery.datepicker.parseDate(\'");
            
            #line 1442 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datetofilter\').val())) || jQuery.datepicker.parseDate(\'");
            
            #line 1442 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datetofilter\').val()).getTime() < 0)) {\r\n        CustomAlert(\'");
            
            #line 1443 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Invalid end date", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // The start-after-end check applies only when both range boxes are checked, both dates
            // are filled, and #DialogLoader2 is absent.
            __w.Write(".\', \'Info\', \'info\');\r\n    }\r\n    else if (($(\'#datefromon\').prop(\'checked\') && $(\'#datetoon\').prop(\'checked\') && $(\'#datefromfilter\').val() != \'\' && $(\'#datetofilter\').val() != \'\' && $(\'#DialogLoader2\').html() === undefined) && (jQuery.datepicker.parseDate(\'");
            
            #line 1445 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datefromfilter\').val()) > jQuery.datepicker.parseDate(\'");
            
            #line 1445 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datetofilter\').val()))) {\r\n        CustomAlert(\'");
            
            #line 1446 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Start date should be lower than end date", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Search text must have at least three characters once % and * are removed, so 'a%b'
            // leaves 'ab' and is refused. Passing validation sets isfilter true, which tryUpdate
            // needs, then reloads and disables Run until something changes.
            __w.Write(".\', \'Info\', \'info\');\r\n    } else {\r\n        if ($(\'#ticketsearchleft\').val().length != 0 && $(\'#ticketsearchleft\').val().replace(/[%*]/g,\'\').length < 3) {\r\n            $(\'#ticketsearcherr\').text(\'");
            
            #line 1448 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Not enough characters", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Any change or keystroke in the filters re-enables Run, with a highlight when it was
            // disabled, and re-enables Clear.
            __w.Write("!\');\r\n            $(\'#ticketsearcherr\').show();\r\n            return;\r\n        } else {\r\n            $(\'#ticketsearcherr\').hide();\r\n        }\r\n        isfilter = true;\r\n        getTickets();\r\n        $(\'#newtabdiv\').remove();\r\n        $(\'#executefilters\').attr(\'disabled\', \'disabled\');\r\n    }\r\n});\r\n    \r\n$(document).on(\'change\', \'#ticketfilters input, #ticketfilters select\', function() {\r\n    if($(\'#executefilters\').attr(\'disabled\') === \'disabled\') {\r\n        $(\'#executefilters\').removeAttr(\'disabled\');\r\n        $(\'#executefilters\').effect(\'highlight\', 1000);\r\n    }\r\n    $(\'#clearfilters\').removeAttr(\'disabled\');\r\n});\r\n\r\n$(document).on(\'keyup\', \'#ticketsearchleft, #customfieldsfilters input\', function() {\r\n    if($(\'#executefilters\').attr(\'disabled\') === \'disabled\') {\r\n        $(\'#executefilters\').removeAttr(\'disabled\');\r\n        $(\'#executefilters\').effect(\'highlight\', 1000);\r\n    }\r\n    $(\'#clearfilters\').removeAttr(\'disabled\');\r\n});\r\n\r\n$(document).on(\'change\', \'#datefromfilter, #datetofilter\', function() {\r\n    if (!$(this).datepicker(\"widget\").is(\":visible\")) {\r\n        if ($(this).val() != \'\' && (($(this).val().indexOf(\'-\') == -1 && $(this).val().indexOf(\'/\') == -1) || isNaN(jQuery.datepicker.parseDate(\'");
            
            #line 1474 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(this).val())) || jQuery.datepicker.parseDate(\'");
            
            #line 1474 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(this).val()).getTime() < 0)) {\r\n            CustomAlert(\'");
            
            #line 1475 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Invalid date", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // A typed date is validated only while the date picker is hidden, so choosing from the
            // calendar is not interrupted. Whatever the result, the handler ends by checking the
            // range box beside the field.
            __w.Write(".\', \'Info\', \'info\');\r\n        }\r\n        else if ($(\'#datefromfilter\').val() != \'\' && $(\'#datetofilter\').val() != \'\' && $(\'#DialogLoader2\').html() === undefined) {\r\n            if (jQuery.datepicker.parseDate(\'");
            
            #line 1477 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datefromfilter\').val()) > jQuery.datepicker.parseDate(\'");
            
            #line 1477 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.User.Current().JDateFormat);
            
            #line default
            #line hidden
            __w.Write("\', $(\'#datetofilter\').val())) {\r\n                CustomAlert(\'");
            
            #line 1478 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Start date should be lower than end date", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Clear removes agent and client entries, empties and unchecks inputs, collapses open
            // sections through their headers, clicks the first follow-up option, and leaves Run
            // enabled to apply the empty state. When the tab regains focus, window.isActive is set
            // and tryUpdate runs after 150 ms.
            __w.Write(".\', \'Info\', \'info\');\r\n            }\r\n            if($(this).val() != \'\') $(this).parent().prev().find(\'input\').prop(\'checked\', true);\r\n        }\r\n        else if($(this).val() != \'\') $(this).parent().prev().find(\'input\').prop(\'checked\', true);\r\n    }\r\n    $(this).parent().prev().find(\'input\').prop(\'checked\', true);\r\n});\r\n\r\n$(document).on(\'click\', \'#clearfilters\', function(e) {\r\n    e.preventDefault();\r\n    $(\'#agentfilters li\').remove();\r\n    $(\'#agentfilters\').parent().hide();\r\n    $(\'#clientfilters li\').remove();\r\n    $(\'#clientfilters\').parent().hide();\r\n    $(\'#ticketfilters input[type!=\"radio\"][type!=\"checkbox\"]\').val(\'\');\r\n    $(\'#ticketfilters input\').prop(\'checked\', false);\r\n    $(\'#ticketfilters dd\').each(function() {\r\n        if ($(this).css(\'display\') != \'none\') $(this).prev().trigger(\'click\');\r\n    });\r\n    $(\'#followupfilters li:first-child input\').trigger(\'click\');\r\n    $(\'#clearfilters\').attr(\'disabled\', \'disabled\');\r\n    $(\'#executefilters\').removeAttr(\'disabled\');\r\n    $(\'.filtercatfilled\').hide();\r\n    $(\'#ticketsearcherr\').hide();\r\n});\r\n\r\n$(window).TabWindowVisibilityManager({\r\n    onFocusCallback: function() {\r\n        window.isActive = true;\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate,150);\r\n    }\r\n});\r\n\r\n$(document).off(\'click\', \'#showncustomfields\');\r\n$(document).on(\'click\', \'#showncustomfields\', function(e) {\r\n    e.preventDefault();\r\n    StandardDialog(\'");
            
            #line 1519 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("helpdesk/HelpdeskActions.aspx?action=selectcustomfields&current=\' + customfieldsshown, \'");
            
            #line 1519 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Select columns shown", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // Column choices come back in AddedRows[0][0], pipe-joined, and an empty value counts
            // as 0 columns. Saving them re-runs the filters through Run. A save error goes into a
            // block sized to the dialog pane's width minus 155 px, and the callback returns false.
            __w.Write("\', function(ret) {\r\n        ret = JSON.parse(ret);\r\n        if (ret.Error) {\r\n            var width = Math.round($(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").width() - 155);\r\n            $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane .verror\").remove();\r\n            $(\"div[aria-describedby=\'DialogLoader\'] .ui-dialog-buttonpane\").prepend(\"<div style=\'float: left;width: \" + width + \"px;\' class=\'verror\' data-cy=\'errormessage\'><span class=\'rred\'>Error while saving:<br /> \" + ret.Emsg + \"</span><br/></div>\");\r\n            return false;\r\n        } else {\r\n            customfieldsshown = ret.AddedRows[0][0];\r\n            $(\'#showncustomfields span\').html(customfieldsshown == \'\' ? \'0\' : customfieldsshown.split(\'|\').length);\r\n            if($(\'#executefilters\').attr(\'disabled\') === \'disabled\') {\r\n                $(\'#executefilters\').removeAttr(\'disabled\');\r\n                $(\'#executefilters\').effect(\'highlight\', 1000);\r\n            }\r\n            $(\'#clearfilters\').removeAttr(\'disabled\');\r\n            $(\'#addcustomfilter\').attr(\'disabled\', \'disabled\');\r\n            $(\'#executefilters\').trigger(\'click\');\r\n        }\r\n    });\r\n});\r\n    \r\nfunction showMessage(message, type) {\r\n    var messageBlock = $(\"#errorMessage\");\r\n    messageBlock.css(\'width\', ($(window).width() - $(\'#hdMenuLeft\').width() - 21) + \'px\');\r\n    if(type == \"error\") {\r\n        messageBlock.css(\"color\",\"tomato\");\r\n        messageBlock.css(\"background\",\"rgba(248, 205, 205, 1)\");\r\n    }else if(type == \"info\") {\r\n        messageBlock.css(\"color\",\"tomato\");\r\n        messageBlock.css(\"background\",\"tomato\");\r\n    }\r\n    messageBlock.html(message);\r\n    messageBlock.show(\"blind\", 500);\r\n    setTimeout(function() {\r\n        messageBlock.hide(\"blind\", 500);\r\n    }, 5000);\r\n}\r\n\r\n// function which loads tickets in the table\r\nfunction getTickets(samepage) {\r\n    clearTimeout(window.t);\r\n\r\n    if (!gettingtickets && deletingtickets != 1) {\r\n        gettingtickets = true;\r\n        $(\'#hdMenuLeft *\').prop(\'disabled\', true);\r\n        if (!samepage) window.currentpage = 1;\r\n        $(\"#ticketstable\").html(\'\');\r\n        $(\'#selectalltickets\').prop(\'checked\', false);\r\n        $.ajaxSetup(({ cache: false }));\r\n        ShowLoading();\r\n        lastupdate = new Date();\r\n        $(\'#ticketdescription\').addClass(\'hide\');\r\n        filteredOptions = getFilteredOptions();\r\n\r\n\r\n        $.post(\'");
            
            #line 1565 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // getTickets clears the poll timer and does nothing, with no retry, while
            // gettingtickets is set or deletingtickets is 1. lastupdate is stamped before the
            // request. filteredOptions keeps this snapshot, which tryUpdate reuses. The action is
            // alltickets for empty search text and fullsearch otherwise. Turning off jQuery
            // caching here applies to every later ajax call on the page.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=\' + (filteredOptions[\'search\'] == \'\' ? \'alltickets\' : \'fullsearch\') + \'&page=\' + window.currentpage + \'&top=\' + $(\'#ticketsperpage\').val() + \'&sort=\' + $(\'#sortcolumn\').val() + \'&order=\' + $(\'#sortorder\').attr(\'data-sortorder\') + \'&fid=\' + filtertabid + \'&isnew=1\', filteredOptions, function(data) {\r\n            data = JSON.parse(data);\r\n            if (!data.Error || data.ErrorType == \'known\') {\r\n                var ticketstable = $(\"#ticketstable\");\r\n                var buffer = \"\";\r\n                $.each(data.AddedRows, function(key, val) {\r\n                    if(buffer.length === 0) buffer += \'<thead>\' + val + \'<\\/thead><tbody>\';\r\n                    else buffer += val;\r\n                });\r\n                buffer == \'<\\/tbody>\';\r\n                      \r\n                if (data.AddedRows.length < 2) {\r\n                    buffer = \'<tr id=\"nothingtodisplaytr\"><td><p class=\"rred\">\' + (data.Error ? data.Emsg.split(\',\')[0] : \'");
            
            #line 1583 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Nothing to display.", LS.Tr.TranslationEncoding.JavascriptHTML));
            
            #line default
            #line hidden
            // The reply is used when it has no error or ErrorType 'known'. The first row becomes
            // the thead and later rows are appended into the tbody. Fewer than two rows shows a
            // single message row. Quoted search phrases stay whole for highlighting, so 'printer
            // "paper jam"' highlights printer and paper jam. With 120 total, page 2 and 50 per
            // page, Next stays enabled because 120 > 100, the range reads (51-100/120), and a
            // 3-page select appears. A single page shows a plain number.
            __w.Write("\') + \'<\\/p><\\/td><\\/tr>\';\r\n                    ticketstable.append(buffer);\r\n                    $(\'#fakeheader\').hide();\r\n                }\r\n                else {\r\n                    ticketstable.append(buffer);\r\n                    if(HIGHLIGHT == \'1\' && filteredOptions.search != \"\")\r\n                    {\r\n                        $(\'#ticketstable\').removeHighlight();\r\n                        if(filteredOptions.search.indexOf(\'\"\') != -1) {\r\n                            var searchsplits = filteredOptions.search.match( /(?:[^\\s\"]+|\"[^\"]*\")+/g );\r\n                            for (var j = 0; j < searchsplits.length; j++)\r\n                            {\r\n                                $(\'#ticketstable\').highlight(searchsplits[j].replace( /\\\"/g , \'\'));\r\n                            }\r\n                        }\r\n                        else $(\'#ticketstable\').highlight(filteredOptions.search);\r\n                    }\r\n                }\r\n\r\n                if (!data.Error) {\r\n                    if (window.currentpage == 1) $(\'#prevtickets\').addClass(\'disabled\');\r\n                    else $(\'#prevtickets\').removeClass(\'disabled\');\r\n                    if (data.Emsg.split(\',\')[0] > (window.currentpage * $(\'#ticketsperpage\').val())) $(\'#nexttickets\').removeClass(\'disabled\');\r\n                    else $(\'#nexttickets\').addClass(\'disabled\');\r\n                    $(\'#ticketsshown\').html(\'(\' + ((window.currentpage - 1) * $(\'#ticketsperpage\').val() + 1) + \'-\' + ((window.currentpage - 1) * $(\'#ticketsperpage\').val() + $(\'#ticketstable > tbody > tr\').length) + \'/\' + data.Emsg.split(\',\')[0] + \')\');\r\n                    var pageselect = \'<select id=\"pageselect\">\';\r\n                    for (var i = 1; i <= Math.ceil(data.Emsg.split(\',\')[0] / $(\'#ticketsperpage\').val()); i++) {\r\n                        pageselect += \'<option value=\"\' + i + \'\"\' + (window.currentpage == i ? \'selected=\"selected\"\' : \'\') + \'>\' + i + \"</option>\";\r\n                    }\r\n                    var selcomp = Math.ceil(data.Emsg.split(\',\')[0] / $(\'#ticketsperpage\').val());\r\n                    $(\'#pagetickets\').html((selcomp - 1 < 1 ? selcomp : (pageselect + \'</select>\')) + \'&nbsp;/&nbsp;\' + Math.ceil(data.Emsg.split(\',\')[0] / $(\'#ticketsperpage\').val()));\r\n\r\n                    $(\'#ticketstable\').attr(\'data-amount\', data.Emsg.split(\',\')[0]);\r\n                            \r\n                    $(\'.selectedtab .otherfilteramount\').html(\' (\' + data.Emsg.split(\',\')[0] + \')\');\r\n                }\r\n\r\n                $.post(\'");
            
            #line 1617 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // A second request stores the filter state for the session. Its reply names the active
            // filter, which displayFilter applies, sets the document title with the total, and
            // picks the 'book-open-bookmark.png' icon for ids above -2.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=refreshsessionfilter&page=\' + window.currentpage + \'&top=\' + $(\'#ticketsperpage\').val() + \'&sort=\' + $(\'#sortcolumn\').val() + \'&order=\' + $(\'#sortorder\').attr(\'data-sortorder\') + \'&fid=\' + filtertabid, filteredOptions, function(sfdata) {\r\n                    sfdata = JSON.parse(sfdata);\r\n                    if(!sfdata.Error){\r\n                        displayFilter(sfdata.AddedRows[0][0]);\r\n                        document.title = sfdata.AddedRows[0][1] + \' (\' + data.Emsg.split(\',\')[0] + \')\';\r\n                        var img = (sfdata.AddedRows[0][0] > -2 ? \"book-open-\" : \"\") + \'bookmark.png\';\r\n                        setTicketsFavicon(img);\r\n                        ");
            
            #line 1622 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            // For users who are not agents, the server writes an override, so the tab icon is
            // always layers-stack.png.
            if ((LS.User.Current().IsAgent() == false)) {
                
                #line default
                #line hidden
                __w.Write("img = \"layers-stack.png\";");
                
                #line 1622 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            }
            
            #line default
            #line hidden
            __w.Write("\r\n                        $(\'.selectedtab a:first-child\').html(\'<img width=\"16\" height=\"16\" align=\"absbottom\" alt=\"\" src=\"");
            
            #line 1623 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            __w.Write("images/\' + img + \'\">\' + sfdata.AddedRows[0][1] + \'&nbsp;<span class=\"otherfilteramount\">(\' + $(\'#ticketstable\').attr(\'data-amount\') + \')</span>\');\r\n                        ");
             // For users who are not agents, the title is also fixed to the my-tickets label,
             // whatever filter the session reports.
             if ((LS.User.Current().IsAgent() == false)) {
                
                #line default
                #line hidden
                __w.Write("$(\'#ticketstitle\').html(\'");
                
                #line 1624 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
                __w.Write(LS.Tr.Do("My tickets", LS.Tr.TranslationEncoding.Javascript));
                
                #line default
                #line hidden
                __w.Write("\');\r\n                        $(\'#ticketstitle\').attr(\'title\', \'");
                
                #line 1625 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
                __w.Write(LS.Tr.Do("My tickets", LS.Tr.TranslationEncoding.Javascript));
                
                #line default
                #line hidden
                __w.Write("\');");
                
#line 1626 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
}
            
            #line default
            #line hidden
            // Only this inner reply hides the loader and restores #addcustomfilter, and only when
            // enablefilter is true. enablefilter then returns to true for the next reload.
            // setFakeHeader runs whether the refresh succeeded or failed.
            __w.Write("\r\n                        if(enablefilter) $(\'#addcustomfilter\').removeAttr(\'disabled\');\r\n                        enablefilter = true;\r\n                        HideLoading();\r\n                        \r\n                        $(window).trigger(\'resize\');\r\n                    }else{\r\n                        CustomAlert(\"");
            
            #line 1632 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Something went wrong while refreshing your filter", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // The outer callback does not wait for the session refresh. It clears gettingtickets,
            // re-enables the menu, and schedules the next poll 60 seconds out while the inner
            // request may still be running.
            __w.Write(".\", \'Error\', \'error\');\r\n                    }\r\n                    \r\n                    setFakeHeader();\r\n                });\r\n            }\r\n\r\n            if (data.Error) {\r\n                CustomAlert(data.ErrorType === \'known\' ? data.Emsg.split(\',\')[0] : \'");
            
            #line 1638 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("An error occurred while getting the data from the database", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            // On an error the alert shows the first comma part of Emsg for known errors and a
            // general message otherwise, and the loader is hidden there because the session
            // refresh is never sent.
            __w.Write(".\', \'\', \'error\');\r\n                HideLoading();\r\n            }\r\n                    \r\n            isfilter = true;\r\n            $(\'#newtabdiv\').remove();\r\n            $(\'#sortbtn\').removeAttr(\'disabled\');\r\n            $(\'#ticketsperpage\').removeAttr(\'disabled\');\r\n            $(\'#sortorder\').css(\'visibility\', \'visible\');\r\n\r\n            $(\'#hdMenuLeft *\').prop(\'disabled\', false);\r\n\r\n            window.t = setTimeout(tryUpdate, 60000);\r\n            $(\".tooltip\").tooltip();\r\n\r\n            gettingtickets = false;\r\n            $(\"#ticketdescription\").addClass(\"hide\");\r\n        });\r\n    }\r\n}\r\n\r\nfunction tryUpdate() {\r\n\r\n    if(filteredOptions.search != \'\') {\r\n        $(\'#executefilters\').removeAttr(\'disabled\');\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate, 60000);\r\n    }\r\n    else if(isfilter && pageloaded && !ticketupdating && !gettingtickets && window.isActive && ($(\'#ticketactionslist\').length == 0 || $(\'#ticketactionslist\').css(\'display\') == \'none\')) {\r\n        ticketupdating = true;\r\n        var currenttickets = \'\';\r\n        $(\'#ticketstable tr\').each(function() {\r\n            if(currenttickets != \'\') currenttickets += \',\';\r\n            currenttickets += $(this).attr(\'data-id\');\r\n        });\r\n        filteredOptions[\"currenttickets\"] = currenttickets;\r\n        filteredOptions[\"lastupdated\"] = JSON.parse(JSON.stringify(lastupdate));\r\n        $.post(\'");
            
            #line 1675 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // tryUpdate does not poll during a text search, and only re-enables Run. Otherwise it
            // posts only when isfilter and pageloaded are set, no load or update is running, the
            // window is active, and the action menu is closed. Each returned row is [html, id, id
            // of the row before it]. An old copy is replaced while its checkbox state is kept, and
            // '0' places the row at the top. ErrorType lists comma-separated ids to remove.
            __w.Write("helpdesk/HelpdeskActions.aspx?action=lastupdatedtickets&page=\' + window.currentpage + \'&top=\' + $(\'#ticketsperpage\').val() + \'&sort=\' + $(\'#sortcolumn\').val() + \'&order=\' + $(\'#sortorder\').attr(\'data-sortorder\') + \'&fid=\' + filtertabid, filteredOptions, function(data) {\r\n            data = JSON.parse(data);\r\n            if (!data.Error && !gettingtickets) {\r\n                $.each(data.AddedRows, function(key, val) {\r\n                    var chkd = false;\r\n                    if ($(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"]\') != undefined) {\r\n                        chkd = $(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"] .checkticket\').prop(\'checked\');\r\n                        $(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"]\').remove();\r\n                    }\r\n\r\n                    if (val[2] == \'0\') $(\'#ticketstable > tbody\').prepend(val[0]);\r\n                    else $(\'#ticketstable tr[data-id=\"\' + val[2] + \'\"]\').after(val[0]);\r\n\r\n                    $(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"] .checkticket\').prop(\'checked\', chkd);\r\n                    $(\'#ticketstable tr[data-id=\"\' + val[1] + \'\"]\').effect(\'highlight\', 1500);\r\n                });\r\n\r\n                var remove = data.ErrorType.split(\',\');\r\n                for (var i = 0; i < remove.length; i++) {\r\n                    $(\'#ticketstable tr[data-id=\"\' + remove[i] + \'\"]\').remove();\r\n                }\r\n                        \r\n                if ($(\'.selectedtab a:first-child .otherfilteramount\').length == 0) {\r\n                    $(\'.selectedtab a:first-child\').append(\'<span class=\"otherfilteramount\"> (\' + parseInt(data.Emsg.split(\',\')[0]) + \')</span>\');\r\n                }\r\n                else {\r\n                    $(\'.selectedtab a:first-child .otherfilteramount\').html(\'(\' + parseInt(data.Emsg.split(\',\')[0]) + \')\');\r\n                }\r\n                var clo = $(\'.selectedtab a\').clone();\r\n                clo.find(\'img\').remove();\r\n                document.title = $(\"<div/>\").html(clo.html().replace(/&nbsp;/g, \'\')).text();\r\n\r\n                $(\'#ticketstable #nothingtodisplaytr\').remove();\r\n                if ($(\'#ticketstable tr\').length == 0) $(\'#ticketstable tbody\').append(\'<tr id=\"nothingtodisplaytr\"><td><p class=\"rred\">");
            
            #line 1713 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Nothing to display.", LS.Tr.TranslationEncoding.JavascriptHTML));
            
            #line default
            #line hidden
            // After a successful poll, the range text, highlights, fake header and tooltips are
            // rebuilt and lastupdate is stamped. The next poll is scheduled 60 seconds out whether
            // the poll ran, failed or was skipped, so exactly one timer stays in window.t.
            __w.Write("<\\/p><\\/td><\\/tr>\');\r\n\r\n                $(\'#ticketsshown\').html(\'(\' + ((window.currentpage - 1) * $(\'#ticketsperpage\').val() + 1) + \'-\' + ((window.currentpage - 1) * $(\'#ticketsperpage\').val() + $(\'#ticketstable > tbody > tr\').length) + \'/\' + data.Emsg.split(\',\')[0] + \')\');\r\n                if(HIGHLIGHT)\r\n                {\r\n                    if(filteredOptions.search != \"\")\r\n                    {\r\n                        $(\'#ticketstable\').removeHighlight();\r\n                        if(filteredOptions.search.indexOf(\'\"\') != -1) {\r\n                            var searchsplits = filteredOptions.search.match( /(?:[^\\s\"]+|\"[^\"]*\")+/g );\r\n                            for (var j = 0; j < searchsplits.length; j++)\r\n                            {\r\n                                $(\'#ticketstable\').highlight(searchsplits[j].replace( /\\\"/g , \'\'));\r\n                            }\r\n                        }\r\n                        else $(\'#ticketstable\').highlight(filteredOptions.search);\r\n                    }\r\n                }\r\n                \r\n                setFakeHeader();\r\n\r\n                $(\".tooltip\").tooltip();\r\n                lastupdate = new Date();\r\n            }\r\n            clearTimeout(window.t);\r\n            window.t = setTimeout(tryUpdate, 60000);\r\n            ticketupdating = false;\r\n        });\r\n    }\r\n    else {\r\n        clearTimeout(window.t);\r\n        window.t = setTimeout(tryUpdate, 60000);\r\n    }\r\n}\r\n\r\n$(document).on(\'click\', \'#delcustomfilter\', function(e) {\r\n    e.preventDefault();\r\n    e.stopPropagation();\r\n    CustomConfirmdialog(htmlEncode(\'");
            
            #line 1755 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.Tr.Do("Are you sure you want to delete this filter", LS.Tr.TranslationEncoding.Javascript));
            
            #line default
            #line hidden
            __w.Write("?\'), function(data) {\r\n        if (data) {\r\n            $.post(\'");
            
            #line 1757 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // Deleting the shown filter posts its id with the tab id and, on success, reloads
            // Tickets.aspx without parameters instead of patching the menu in place.
            __w.Write("helpdesk/HelpdeskActions2.aspx?action=delcustomticketfilter&id=\' + $(\'#ticketstitle\').attr(\'data-id\') + \'&fid=\' + filtertabid, \'\', function (data) {\r\n                data = JSON.parse(data);\r\n                if(data.Error) {\r\n                    CustomAlert(data.Emsg, \'Error\', \'error\');\r\n                }\r\n                else {\r\n                    window.location = \'");
            
            #line 1761 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            __w.Write(LS.General.PathPrefix());
            
            #line default
            #line hidden
            // An asset popup stays open while the pointer moves from the cell into it. Both
            // mouseout handlers wait 100 ms and hide it only if data-mover is not '1'. The shared
            // assetshover holds the cell whose popup each pending timeout checks.
            __w.Write("helpdesk/Tickets.aspx\';\r\n                }\r\n            });\r\n        }\r\n        else return false;\r\n    });\r\n});\r\n\r\n$(document).on(\'mouseover\', \'.ticketassets\', function() {\r\n    $(\'.ticketassetslist2\').hide();\r\n    $(\'.ticketassetslist\').css(\'visibility\', \'visible\');\r\n    if($(this).find(\'.ticketassetslist2\').html() != undefined) {\r\n        $(this).find(\'.ticketassetslist2\').show();\r\n        $(this).find(\'.ticketassetslist\').css(\'visibility\', \'hidden\');\r\n    }\r\n});\r\n$(document).on(\'mouseout\', \'.ticketassets\', function() {\r\n    if($(this).find(\'.ticketassetslist2\').html() != undefined ) {\r\n        assetshover = $(this);\r\n        setTimeout(function() {\r\n            if(assetshover.find(\'.ticketassetslist2\').attr(\'data-mover\') != \'1\') {\r\n                assetshover.find(\'.ticketassetslist2\').hide();\r\n                assetshover.find(\'.ticketassetslist\').css(\'visibility\', \'visible\');\r\n            }\r\n        }, 100);\r\n    }\r\n});\r\n$(document).on(\'mouseover\', \'.ticketassetslist2\', function() {\r\n    $(this).attr(\'data-mover\', \'1\');\r\n});\r\n$(document).on(\'mouseout\', \'.ticketassetslist2\', function(e) {\r\n    $(this).attr(\'data-mover\', \'0\');\r\n    assetshover = $(this).parent();\r\n    setTimeout(function() {\r\n        if(assetshover.find(\'.ticketassetslist2\').attr(\'data-mover\') != \'1\') {\r\n            assetshover.find(\'.ticketassetslist2\').hide();\r\n            assetshover.find(\'.ticketassetslist\').css(\'visibility\', \'visible\');\r\n        }\r\n    }, 100);\r\n});\r\n");
        }
        
        #line default
        #line hidden
        /// <summary>
        /// Order matters here. The base setup runs first, then __BuildControlTree installs the
        /// render delegate, the cached dependencies are attached, and request validation is turned
        /// on before rendering reads any Request value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            
            #line 1 "C:\Miletra\Files\areas\helpdesk\js\Tickets.js.aspx"
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.js_tickets_js_aspx.__fileDependencies);
            // ValidateInput makes later reads of form, query string and cookie values raise
            // HttpRequestValidationException when they hold markup-like input. Render reads
            // Request["aa"], Request["agent"] and Request["otheragentstates"] through that check.
            this.Request.ValidateInput();
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Fixed hash that the framework uses to identify this page type. It returns the same
        /// number for every instance.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 1721383292;
        }
        
        /// <summary>
        /// Request handling goes straight to Page.ProcessRequest, which runs FrameworkInitialize
        /// and the page life cycle that ends in the render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
