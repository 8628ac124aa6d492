/*
 * Renders the asset edit form, either for an existing asset or, when the query value new is 1, for
 * a new one. Two render methods fill content areas of asset.master. One writes no-cache headers,
 * scripts, client validation and styles. The other writes the fields from the master's
 * ViewModel.DsAsset together with the lookup sets the page base supplies. Saving runs in the
 * browser: the script validates the form, asks AssetActions.aspx with action=checkAssetValidity
 * whether the unique key is free, fills hidden fields and then posts the form. Static fields keep
 * a file dependency list that the first instance builds and FrameworkInitialize attaches to every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace ASP {
    
    
    /// <summary>
    /// Page handler for editasset.aspx. The base global::editasset supplies the lookup sets read
    /// during render: DsStatelist, DsAssetTypes, DsScanservers, DsGroups, DsAllGroups,
    /// DsManufacturers and DsModels. The asset row is reached by casting the master page to
    /// global::assetmaster. The choice between existing and new is not stored anywhere; each branch
    /// below reads Request["new"] again on its own, and not all of them test it the same way.
    /// </summary>
    public class editasset_aspx : global::editasset, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call so that later instances skip building the dependency
        /// list. Being static, it is shared by every request to this page for the lifetime of the
        /// application domain.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped list that GetWrappedFileDependencies returns. It is built once and
        /// handed to AddWrappedFileDependencies in FrameworkInitialize for each new instance, so
        /// ASP.NET watches those files and a change to any of them invalidates the compiled page.
        /// </summary>
        private static object @__fileDependencies;

        /// <summary>
        /// Sets the app-relative path on every instance. On the first construction only, it lists
        /// the six files the page depends on (the page markup and code, plus both master pages and
        /// their code) and stores them in the static field. FrameworkInitialize reads that field
        /// later, so the flag is set only after the list is stored; reversing the two lines could
        /// let an instance see the flag as true while the list is still null.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public editasset_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/editasset.aspx";
            if ((ASP.editasset_aspx.@__initialized == false)) {
                dependencies = new string[6];
                dependencies[0] = "~/editasset.aspx";
                dependencies[1] = "~/asset.master";
                dependencies[2] = "~/asset.master.cs";
                dependencies[3] = "~/main.master";
                dependencies[4] = "~/main.master.cs";
                dependencies[5] = "~/editasset.aspx.cs";
                // GetWrappedFileDependencies turns the six virtual paths into the form that
                // AddWrappedFileDependencies accepts. Every later instance reuses this one result
                // instead of converting the paths again.
                ASP.editasset_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.editasset_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Runs when the assethead content template is built. It adds no child controls; it only
        /// gives the container a render delegate, so the container's output at render time is
        /// whatever __RenderContent1 writes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }

        /// <summary>
        /// Writes the head content: cache headers, script and stylesheet links, the inline script
        /// for validation, saving, deleting, group moves, date checks and the image upload dialog,
        /// and the page styles. Server data enters the script at fixed spots: the AssetID, the
        /// user's date format and first weekday, the form's client id, and the manufacturer and
        /// model suggestion lists. Branches on Request["new"] decide whether the delete handler is
        /// written and which of the two save paths is written.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n    ");
            // These three headers ask browsers and proxies not to cache the form, so going back to
            // it reloads current values. Response.Expires is counted in minutes, so -1 marks the
            // page as already expired. They are set during render, which works only while the
            // response is still buffered; after output has been flushed, ASP.NET throws when
            // headers are changed.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            @__w.Write("\r\n    <script src=\"");
            // The PathPrefix value goes in front of every relative script, style, image and action
            // URL on this page. The value from GetWebversion(false) is added as a query string, so
            // a different version value gives a different URL and browsers fetch the files again.
            // The version is HTML-encoded because it sits inside an attribute.
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/jquery.smooth-scroll.min.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/lightbox.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <link href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("css/lightbox.css?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            @__w.Write("\" rel=\"stylesheet\" />\r\n    <script src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("js/globalize.js?");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // The script block opens by defining three date patterns, indexed 0 to 2, for
            // day/month/year, month/day/year and year-month-day; checkDate later picks one by the
            // user's format. It also draws a temporary negative id. Math.random() lies in [0,1),
            // so multiplying by -10000, subtracting 1 and rounding gives a whole number from
            // -10001 to -1; for example, 0.48 gives -4801. New assets keep this id for the image
            // upload.
            @__w.Write("\" type=\"text/javascript\"></script>\r\n    <script type=\"text/javascript\">\r\n\r\n        var dateRegex = new Array();\r\n        dateRegex[0] = /^(0?[1-9]|[12][0-9]|3[01])[\\/](0?[1-9]|1[012])[\\/]\\d{4}$/ ; // dd/mm/yy\r\n        dateRegex[1] = /^(0?[1-9]|1[012])[\\/](0?[1-9]|[12][0-9]|3[01])[\\/]\\d{4}$/ ; // mm/dd/yy\r\n        dateRegex[2] = /^\\d{4}[-](0?[1-9]|1[012])[-](0?[1-9]|[12][0-9]|3[01])$/ ; // yy-mm-dd\r\n\r\n        var tempid;\r\n\r\n        $(document).ready(function () {\r\n            $(\".numeric\").numeric({ altDecimal: \",\"});\r\n\r\n            tempid = Math.round(Math.random()*(-10000) - 1);\r\n            ");
            // For an existing asset the script then overwrites the random id with the real AssetID
            // in quotes, so tempid holds a string such as '42'. The thumbnail and temporary image
            // URLs built from tempid then point at that asset. This read of DsAsset.Rows[0] has no
            // guard, so an edit request needs the asset row to be present.
            if (Request["new"] != "1") {
                @__w.Write(" tempid = '");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]));
                @__w.Write("';");
            }
            // Still inside the ready handler, the tempid value is copied into the hidden tempid
            // input, which is posted with the form. The domain row is shown only while the type
            // select holds -1. The select change handler further down repeats the same test
            // whenever any select in the form changes.
            @__w.Write("\r\n            $('#tempid').val(tempid);\r\n                  //hide domain if not windows\r\n                  if ($(\"#assettype\").val() == \"-1\") {\r\n                    $(\"#rowdomain\").show();\r\n                } else {\r\n                    $(\"#rowdomain\").hide();\r\n                }\r\n            //serverform\r\n            \r\n            ");
            // The scan server row is hidden only when exactly one scan server exists and the asset
            // is not an existing one with an empty Scanserver. In that empty case the select below
            // gets an extra blank option, so the row stays visible and offers two choices: the
            // blank one and the single server. With zero servers, or with two or more, the row is
            // always shown.
            if (DsScanservers.Rows.Count == 1) {
                if (!(Request["new"] != "1" && ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows.Count > 0 && string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Scanserver"].ToString()))) {
                    @__w.Write("\r\n            $(\"#scanserver\").closest(\"tr\").hide();\r\n            ");
                }
            }
            @__w.Write("\r\n\r\n            $('.cfMultiSelect').each(function () {\r\n                $(this).LSSlimSelect(false, 'width: 250px;');\r\n            });\r\n\r\n     ");
            // The delete handler is written only for existing assets. On click it shows a confirm
            // dialog, and types 73 and 76 add an extra warning line to the message. If the user
            // confirms, it covers the page with a loading overlay, posts to AssetActions.aspx with
            // action=delete and the AssetID, and parses the reply as JSON. When Error is set it
            // shows Emsg; otherwise it clears the leave-page prompt and goes to default.aspx. A
            // failed request shows the response text, and the overlay is removed on every path.
            if (Request["new"] != "1") {
                // For an existing asset whose type is -1, the type select is disabled on load so
                // the type cannot be changed from there. Disabled controls are left out of
                // form.serialize and form submission, so both save paths enable the select again
                // just before posting.
                @__w.Write("\r\n            //Als type=windows dan moeten assetname en domain ingevuld worden (domain zonder spaties, punten),\r\n            //assetunique = domain\\assetname\\1 \r\n            if ($(\"#assettype\").val() == \"-1\") {\r\n\r\n                $(\"#assettype\").prop(\"disabled\", true);\r\n\r\n\r\n            } else {\r\n                //hide domain field\r\n                $(\"#rowdomain\").hide();\r\n            }\r\n\r\n\r\n            //onclick delete\r\n            $(\"#deleteasset\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n\r\n                var assetTypeNumber = $('#assettype').val();\r\n                var hasAzureRgSelected = (assetTypeNumber && parseInt(assetTypeNumber) === ");
                // The two type numbers are written into the comparisons as bare numbers, and
                // parseInt of the select value must equal them. A select value of '73' matches,
                // and so does '073', because parseInt reads it as 73.
                @__w.Write(System.Web.HttpUtility.HtmlEncode((object)73));
                @__w.Write(");\r\n                var hasAwsVpcSelected = (assetTypeNumber && parseInt(assetTypeNumber) === ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode((object)76));
                @__w.Write(");\r\n\r\n                var assetid = ");
                // The AssetID is written without quotes here, so it becomes a bare script literal.
                // It is then joined into the delete URL, giving for example
                // action=delete&assetid=42.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]));
                @__w.Write(";\r\n                var message = 'Are you sure you want to delete this asset?';\r\n\r\n                if (hasAzureRgSelected) {\r\n                    message += '</br><img width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/warning.gif\"/> Deleting an Azure Resource Group results in the removal of all associated VM\\'s.';\r\n                }\r\n                if (hasAwsVpcSelected) {\r\n                    message += '</br><img width=\"16\" height=\"16\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/warning.gif\"/> Deleting an AWS EC2 VPC results in the removal of all associated instances.';\r\n                }\r\n\r\n                CustomConfirmdialog(message, function (data) {\r\n                    if (data) {\r\n                        $(\"body\").append(\"<div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'></div>\");\r\n                        $(\"body\").append(\"<div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009;'><img class='loadingGif' style='float:left;margin-right:5px;' src='");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/loading.gif' /><div style='float:left;'>Removing asset from database...</div></div>\");\r\n                        $.post(\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=delete&assetid=\" + assetid, \"\", function(data) {\r\n                            data = JSON.parse(data);\r\n                            $('#loadingDialog2').remove();\r\n                            $('#loadingDialog').remove();\r\n                            if(data.Error) {\r\n                                CustomAlert(data.Emsg, 'Error', 'error');\r\n                            }\r\n                            else {\r\n                                window.onbeforeunload = null;\r\n                                window.location = \"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("default.aspx\";\r\n                            }\r\n                         }).fail(function (xhr, status, error) {\r\n                            $('#loadingDialog2').remove();\r\n                            $('#loadingDialog').remove();\r\n                            CustomAlert(xhr.responseText, \"error\", \"error\");\r\n                        });\r\n                    }\r\n                    else return false;\r\n                });\r\n            });\r\n      \r\n      ");
            } else {
                // For a new asset the upload link is extended with the temporary id. When no asset
                // row exists, the href rendered further down ends with assetid= because the
                // AssetID write there falls into its empty catch. Appending tempid -4801 then
                // gives ...imgupload&assetid=-4801, which ties the uploaded image to this unsaved
                // form.
                @__w.Write("\r\n            $('#imgUpload').attr('href', $('#imgUpload').attr('href') + tempid);   \r\n       ");
            }
            // The save handler first runs the validate plugin on the form, then re-checks every
            // datepicker except the two relation start date fields with checkDate, and then builds
            // the unique key that the server checks. Type -1 gives domain\name\1, so CORP and PC1
            // give CORP\PC1\1. Other types except 208 use the MAC in upper case, or failing that
            // the IP plus \1. Type 208 with a three-character manufacturer and a serial gives
            // Mon:manufacturer:serial. Otherwise the placeholder $$$$ is sent. The server check
            // runs only if all checks passed.
            @__w.Write("\r\n\r\n            //onclick Save\r\n            $(\"#asaveasset\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                //validation rules\r\n                var assetType = $(\"#assettype\").val();\r\n\r\n                //validate\r\n                var form = $(\"#");
            // The form's ClientID is written in, so the script selects the actual server form
            // element whatever id ASP.NET gives it. The same value is written again later for the
            // change, keyup and focus handlers.
            @__w.Write(this.Page.Form.ClientID);
            @__w.Write("\");\r\n                //add no special signs\r\n                //  $(\"input[type='text']\", form).addClass(\"nospecialsigns\");\r\n                \r\n                form.validate();\r\n                var isValid = form.valid();\r\n                \r\n                $('.datepicker:not(#addAssetRelationStartDate, #addUserRelationStartDate)').each(function(e) {\r\n                    if(!checkDate($(this))) isValid = false;\r\n                });\r\n\r\n                 //Validate PK's (domain/assetname/1) || (ipaddress/1)\r\n                var assetunique = \"$$$$\";\r\n                if ($(\"#assettype\").prop(\"value\") == -1) assetunique = $(\"#domain\").prop(\"value\") + \"\\\\\" + $(\"#assetname\").prop(\"value\") + \"\\\\1\";\r\n                else if ($(\"#assettype\").prop(\"value\") != 208 && $(\"#macaddress\").prop(\"value\") != \"\") assetunique = $(\"#macaddress\").prop(\"value\").toUpperCase();\r\n                else if ($(\"#assettype\").prop(\"value\") != 208 && $(\"#ipaddress\").prop(\"value\") != \"\") assetunique = $(\"#ipaddress\").prop(\"value\") + \"\\\\1\";\r\n                else if ($(\"#assettype\").prop(\"value\") == 208 && $(\"#manufacturer\").prop(\"value\").length == 3 && $(\"#serial\").prop(\"value\") != \"\") assetunique = 'Mon:' + $(\"#manufacturer\").prop(\"value\") + ':' + $(\"#serial\").prop(\"value\");\r\n                if (isValid) {\r\n                ");
            // On the edit path, group selections are set before the server check. In #assetgroups,
            // only options without the notnew class end up selected: those added during this visit
            // plus the default group with value 0. In #assetgroupsavailable, only notnew options,
            // the removed ones, are selected. For an asset in groups 3 and 5 where the user moves
            // 5 out and 8 in, the post carries assetgroups 8 and 0 and assetgroupsavailable 5.
            if (Request["new"] != "1") {
                @__w.Write("\r\n                \r\n\r\n                    //select only new groups\r\n                    $(\"#assetgroups option\").prop(\"selected\", false);\r\n                    $(\"#assetgroups option:not(.notnew)\").prop(\"selected\", true);\r\n                    //select groups to delete\r\n                    $(\"#assetgroupsavailable option\").prop(\"selected\", false);\r\n                    $(\"#assetgroupsavailable option.notnew\").prop(\"selected\", true);\r\n                    //show assettype\r\n                    $(\"#assettype\").prop(\"disabled\", false);\r\n                    \r\n                    \r\n                    //Validate on server\r\n                    $.post(\"");
                @__w.Write(LS.General.PathPrefix());
                // The server check receives the type, the unique key, this AssetID and the raw MAC
                // text. The reply is parsed as JSON. When Error is set, the reply goes to
                // setErrors and nothing is saved.
                @__w.Write("AssetActions.aspx?action=checkAssetValidity\", {assettype: assetType, assetunique: assetunique, assetid: ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]));
                // On success a checksum is built from the hidden au value. The character codes are
                // joined as decimal text, the result is divided by 15, the dot and comma are
                // removed, and the first ten characters are kept. For au 'AB' the codes give
                // '6566', and 6566/15 is 437.7333..., which becomes '4377333333'. The form is then
                // posted by AJAX to its own action, and the browser moves to the asset page only
                // after that post returns.
                @__w.Write(", mac: $(\"#macaddress\").val()}, function(data) {\r\n                        data = $.parseJSON(data);\r\n                        if (!data.Error) {\r\n                            var chksm = $('#au').val();\r\n                            var chksm2 = '';\r\n\t                        for(var j = 0; j < chksm.length; j++) {\r\n\t\t                        chksm2 += chksm.charCodeAt(j);\r\n\t                        }\r\n\t\t\r\n                            $('#chksm').val(((chksm2 / 15) + \"\").replace('.', '').replace(',', '').substring(0, 10));\r\n                            // Save Dialog\r\n                            $.post(form.prop(\"action\"), form.serialize(), function(data) {\r\n                                window.onbeforeunload = null;\r\n                                window.location = \"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("asset.aspx?assetid=");
                // The redirect goes to asset.aspx with the AssetID written into the query, for
                // example asset.aspx?assetid=42. The leave-page prompt is cleared just before
                // this, so the navigation is not stopped by the confirm question.
                @__w.Write(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]);
                @__w.Write("\";\r\n                            });\r\n                        }\r\n                        else {\r\n                            setErrors(data);\r\n                        }  \r\n                    });\r\n                   \r\n                ");
            } else {
                // On the new path the server check is sent without an assetid. The checksum comes
                // from the reply, as ReturnValues.Checksum. The group selections and the type
                // re-enabling happen only after the check succeeds. The form is then submitted
                // normally rather than posted by AJAX, so the browser follows the response of the
                // form's own action.
                @__w.Write("\r\n                             //Validate on server\r\n                $.post(\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("AssetActions.aspx?action=checkAssetValidity\", {assettype: assetType, assetunique: assetunique, mac: $(\"#macaddress\").val()}, function (data) {\r\n                        data = $.parseJSON(data);\r\n\r\n                        if (!data.Error) {//Save\r\n                            $('#chksm').val(data.ReturnValues.Checksum);\r\n                            //select only new groups\r\n                            $(\"#assetgroups option\").prop(\"selected\", false);\r\n                            $(\"#assetgroups option:not(.notnew)\").prop(\"selected\", true);\r\n                            //select groups to delete\r\n                            $(\"#assetgroupsavailable option\").prop(\"selected\", false);\r\n                            $(\"#assetgroupsavailable option.notnew\").prop(\"selected\", true);\r\n                            //show assettype\r\n                            $(\"#assettype\").prop(\"disabled\", false);\r\n                            // Save Dialog\r\n                            window.onbeforeunload = null;\r\n                            form.submit();\r\n                        } else {\r\n                            setErrors(data);\r\n                        }\r\n                    });\r\n                    ");
            }
            // setErrors first removes earlier error labels beside the name, IP, MAC and serial
            // fields, so repeated saves do not stack them. For AssetUniqueExisting it picks the
            // field by the same priority used to build the key, so the message lands on the input
            // that formed the key. For the MAC case, a non-empty ReturnValue turns the text into a
            // link to asset.aspx for that AssetID; an empty ReturnValue gives the plain words
            // already exists.
            @__w.Write("\r\n                }\r\n            });\r\n\r\n            function setErrors(data) {\r\n                $(\"#assetname\").parent().find(\".error\").remove();\r\n                $(\"#ipaddress\").parent().find(\".error\").remove();\r\n                $(\"#macaddress\").parent().find(\".error\").remove();\r\n                $(\"#serial\").parent().find(\".error\").remove();\r\n\r\n                //display serverside errors\r\n                if (data.ErrorType == \"AssetUniqueExisting\") {\r\n                    if ($(\"#assettype\").prop(\"value\") == -1) $(\"#assetname\").parent().append(\"<label class='error' for='assetname' generated='true' style='display: inline-block'>This Assetname already exists in this domain.</label>\");\r\n                    else if ($(\"#assettype\").prop(\"value\") != 208 && $(\"#macaddress\").prop(\"value\") != \"\") $(\"#macaddress\").parent().append(\"<label class='error' for='macaddress' generated='true' style='display: inline-block'>This MAC address\" + (data.ReturnValue === \"\" ? \"already exists\" : (\"is <a target='_blank' href='");
            @__w.Write(LS.General.PathPrefix());
            // MacExisting is handled apart from the unique key: it always targets the MAC field,
            // with the same choice between a link to the other asset and plain text. Typing in
            // #macaddress later hides these labels again.
            @__w.Write("asset.aspx?AssetID=\" + data.ReturnValue + \"'>already in use</a>\")) + \".</label>\");\r\n                    else if($(\"#assettype\").prop(\"value\") != 208 && $(\"#ipaddress\").prop(\"value\") != \"\") $(\"#ipaddress\").parent().append(\"<label class='error' for='ipaddress' generated='true' style='display: inline-block'>This Ip address already exists.</label>\");\r\n                    else if($(\"#assettype\").prop(\"value\") == 208) $(\"#serial\").parent().append(\"<label class='error' for='serial' generated='true' style='display: inline-block'>This combination of Manufacturer and Serial already exists for a monitor.</label>\");\r\n                }else if (data.ErrorType == \"MacExisting\") {\r\n                    $(\"#macaddress\").parent().append(\"<label class='error' for='macaddress' generated='true' style='display: inline-block'>This MAC address \" + (data.ReturnValue === \"\" ? \"already exists\" : (\"is <a target='_blank' href='");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("asset.aspx?AssetID=\" + data.ReturnValue + \"'>already in use</a>\")) + \".</label>\");\r\n                }\r\n            } \r\n\r\n            //onchange set checkboxes\r\n           $(\"#");
            @__w.Write(this.Page.Form.ClientID);
            // After any select in the form changes, the inputs in the same cell are ticked; beside
            // a select this is its lock checkbox. The domain row is also shown or hidden again
            // from the type select, using the same -1 rule as on load.
            @__w.Write("\").find(\"select\").on(\"change\", function (event) {\r\n                $(this).parent().find(\"input\").prop(\"checked\", true);\r\n\r\n                //Veld \"domain\" mag enkel zichtbaar zijn als assettype=windows. \r\n                if ($(\"#assettype\").val() == \"-1\") {\r\n                    $(\"#rowdomain\").show();\r\n                } else {\r\n                    $(\"#rowdomain\").hide();\r\n                }\r\n            });\r\n            $(\"#");
            @__w.Write(this.Page.Form.ClientID);
            // Text boxes and textareas tick the neighbouring checkbox only when the value differs
            // from data-lastval, which the focus handler stores. Typing and then deleting back to
            // the value held on focus leaves the box unticked. Before any focus, data-lastval is
            // undefined, so nothing is ticked.
            @__w.Write("\").find(\"input:text, textarea\").on(\"keyup\", function (event) {\r\n                if ($(this).attr('data-lastval') != undefined && $(this).val() != $(this).attr('data-lastval')) {\r\n                    $(this).parent().find(\"input\").prop(\"checked\",true);\r\n                }\r\n            });\r\n\r\n            $(\"#");
            @__w.Write(this.Page.Form.ClientID);
            @__w.Write("\").find(\"input:text, textarea\").on(\"focus\", function (event) {\r\n                $(this).attr('data-lastval', $(this).val());\r\n            });\r\n\r\n            //set datepickers\r\n            $(\".datepicker\").datepicker({ dateFormat: '");
            // Datepickers take the user's jQuery UI date format from JDateFormat and the first
            // weekday from Firstdayofweek. checkDate compares the same JDateFormat string, so
            // typed dates are judged against the format the picker itself writes. A change on a
            // datepicker also ticks its lock checkbox.
            @__w.Write(LS.User.Current().JDateFormat);
            @__w.Write("', firstDay: '");
            @__w.Write(LS.User.Current().Firstdayofweek);
            // The group buttons move selected options between the two lists; removing skips value
            // 0, so the default group stays in #assetgroups. A non-empty currency field gets the
            // verror class if it matches none of three patterns: comma thousands with dot decimals
            // ('1,234.56'), dot thousands with comma decimals ('1.234,56'), or at most one
            // separator ('12.5', '12,5'). The upload dialog's Ok button clicks #btnOKimg inside
            // the iframe, which works only while the iframe page has the same origin. The
            // description counter shows from 300 characters: at 320 it reports 130 of 450 left.
            @__w.Write("' });\r\n            $(\".datepicker\").on(\"change\", function(event) {\r\n                $(this).parent().find(\"input\").prop(\"checked\", true);\r\n            });\r\n\r\n            //add-remove groups\r\n\r\n            $(\"#removegroup\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                $(\"#assetgroups option:selected:not([value='0'])\").appendTo(\"#assetgroupsavailable\");\r\n            });\r\n            $(\"#addgroup\").on(\"click\", function (event) {\r\n                event.preventDefault();\r\n                $(\"#assetgroupsavailable option:selected\").appendTo(\"#assetgroups\");\r\n            });\r\n            \r\n            // validate date\r\n            $(document).on('change', '.datepicker', function(e) {\r\n                checkDate($(this));\r\n            });\r\n            \r\n            $(document).on('keyup', '.datepicker', function(e) {\r\n                checkDate($(this));\r\n            });\r\n\r\n            $(document).on('keyup', '.currency', function (e) {\r\n                if ($(this).val() != \"\" && !isValidCurrencyValue($(this))) {\r\n                    $(this).addClass('verror');\r\n                } else $(this).removeClass('verror');\r\n            });\r\n\r\n            function isValidCurrencyValue(inputfield) {\r\n                value = inputfield.val();\r\n                if (value != \"\") {\r\n                    return (\r\n                        /^-?(?!0+\\.00)(?=.{1,9}(\\.|$))(?!0(?!\\.))\\d{1,3}(\\,\\d{3})*(\\.\\d+)?$/\r\n                            .test(value) || // '.' before last x digits, all the others ',' between 3 numbers\r\n                            /^-?(?!0+\\,00)(?=.{1,9}(\\,|$))(?!0(?!\\,))\\d{1,3}(\\.\\d{3})*(\\,\\d+)?$/\r\n                            .test(value) || // ',' before last x digits, all the others '.' between 3 numbers\r\n                            /^-?(0|[1-9]\\d*)((\\.|\\,)\\d+)?$/\r\n                            .test(value) // maximum 1 of '.' or ',', no zero at start unless only number before separator\r\n                    );\r\n                }\r\n             }\r\n            \r\n\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\")); //reload iframe FIX\r\n            $(\"#frfileupload\").dialog({\r\n                autoOpen: false,\r\n                title: \"Upload asset image\",\r\n                width: \"440px\",\r\n                close: function (event, ui) { UploadImg(event, ui); },\r\n                modal: true,\r\n                draggable: false,\r\n                buttons: {\r\n                    \"Ok\": function () {\r\n                        //access iframe trick\r\n                        $('#frfileupload iframe').contents().find('#btnOKimg').click();\r\n                        $('#frfileupload iframe').contents().find('#loading').css(\"visibility\", \"visible\");\r\n\r\n                    },\r\n                    \"Cancel\": function () {\r\n                        $(this).dialog(\"close\");\r\n                    }\r\n                }\r\n            });\r\n            \r\n            $(document).off('click', '#imgUpload');\r\n            $(document).on('click', '#imgUpload', function (event) {\r\n                event.preventDefault();\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#imgUpload\").attr(\"href\"));\r\n                $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n                $(\"#frfileupload\").dialog('open');\r\n            });\r\n\r\n            $(\".time\").LSTimePicker();\r\n            \r\n            setManufacturerSuggestions();\r\n            setModelSuggestions();\r\n        });\r\n        //END READY\r\n\r\n        $(document).on('keyup', '#description', function() {\r\n            var description = $(\"#description\").val();\r\n            var counter = 450 - description.length;\r\n            if (description.length >= 300) {\r\n                $('#descriptionValidationLabel').text('Description has a 450 character limit! (' + counter + ' character(s) left.)');\r\n                $('#descriptionValidationLabel').show();\r\n            } else $('#descriptionValidationLabel').hide();\r\n        });\r\n\r\n        function setManufacturerSuggestions() {\r\n            var list = new Array();\r\n            ");
            // Manufacturer suggestions are written as one list.push per entry inside
            // setManufacturerSuggestions. Each value goes through JavaScriptStringEncode because
            // it sits in a single-quoted script string, so a'b is written as a\'b. When
            // DsManufacturers is null the loop is skipped, and the autocomplete is still set up,
            // with an empty list.
            if (DsManufacturers != null) {
                foreach (string s in DsManufacturers) {
                    @__w.Write("\r\n                list.push('");
                    @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(s));
                    @__w.Write("');\r\n            ");
                }
            }
            @__w.Write("\r\n            $( \"#manufacturer\" ).autocomplete({\r\n              source: list\r\n            });\r\n        }\r\n        \r\n        function setModelSuggestions() {\r\n            var list = new Array();\r\n            ");
            // Model suggestions follow the same pattern for #model. DsModels is iterated directly,
            // and an empty set leaves that autocomplete with no entries.
            foreach (string x in DsModels) {
                @__w.Write("\r\n                list.push('");
                @__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(x));
                @__w.Write("');\r\n            ");
            }
            // checkDate maps the user's format to a pattern: 'dd/mm/yy' uses index 0, 'mm/dd/yy'
            // uses index 1, and anything else uses the year-month-day pattern. With dd/mm/yy,
            // 31/12/2020 passes and 12/31/2020 fails. Empty fields always pass. The hint label
            // after the field is toggled only for fields outside the two relation sections and
            // other than purchased and warranty. Those two are excluded because the element right
            // after them is their lock checkbox, not a hint label.
            @__w.Write("\r\n            $( \"#model\" ).autocomplete({\r\n              source: list\r\n            }); \r\n        }\r\n        \r\n        function checkDate(inputfield) {\r\n            //not on addUserRelation addAssetRelation\r\n            if(inputfield.val() != '') {\r\n                var nr = 0;\r\n                switch('");
            @__w.Write(LS.User.Current().JDateFormat);
            // The upload iframe reports back through closeIframe with a status text; each of the
            // three error texts shows a message and resets the iframe. Any other text counts as
            // success. The thumbnail switches to the temporary image for tempid with temp=1 and a
            // random ddd value, its link points at assetpictures/<tempid>(temp).jpg for the
            // lightbox, a delete icon appears, and delimg is set back to 0. For tempid -4801 the
            // link is assetpictures/-4801(temp).jpg.
            @__w.Write("') {\r\n                    case 'dd/mm/yy':\r\n                        nr = 0;\r\n                        break;\r\n                    case 'mm/dd/yy':\r\n                        nr = 1;\r\n                        break;\r\n                    default:\r\n                        nr = 2;\r\n                        break;\r\n                }\r\n                if(!inputfield.val().match(dateRegex[nr])) {\r\n                    inputfield.addClass('verror');\r\n                    if(inputfield.parent().prop(\"id\") != \"addUserRelation\" && inputfield.parent().prop(\"id\") != \"addAssetRelation\" && inputfield.prop(\"id\") != 'purchased' && inputfield.prop(\"id\") != 'warranty')   \r\n                        inputfield.next().removeClass('hide');\r\n                    return false;\r\n                }\r\n                else {\r\n                    inputfield.removeClass('verror');\r\n                     if(inputfield.parent().prop(\"id\") != \"addUserRelation\" && inputfield.parent().prop(\"id\") != \"addAssetRelation\" && inputfield.prop(\"id\") != 'purchased' && inputfield.prop(\"id\") != 'warranty')  \r\n                         inputfield.next().addClass('hide');\r\n                    return true;\r\n                }\r\n            }\r\n            else {\r\n                inputfield.removeClass('verror');\r\n                if(inputfield.parent().prop(\"id\") != \"addUserRelation\" && inputfield.parent().prop(\"id\") != \"addAssetRelation\" && inputfield.prop(\"id\") != 'purchased' && inputfield.prop(\"id\") != 'warranty')   \r\n                    inputfield.next().addClass('hide');\r\n                return true;\r\n            }\r\n        }\r\n        \r\n        //IE contains fix\r\n        jQuery.expr[':'].Contains = function (a, i, m) {\r\n            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n    \r\n        // handles a change in an html element\r\n        function watch(targetElement, triggerFunction) {\r\n            /// store the original html to compare with later\r\n            var val = targetElement.val();\r\n            /// start our constant checking function\r\n            setInterval(function () {\r\n                /// compare the previous html with the current\r\n                if (val != targetElement.val()) {\r\n                    /// trigger our function when a change occurs\r\n                    triggerFunction();\r\n                    /// update html so that this doesn't keep triggering\r\n                    val = targetElement.val();\r\n                }\r\n            }, 1000);\r\n        }\r\n\r\n        function UploadImg(event, ui) {\r\n            //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            //var json = $.parseJSON(data);\r\n            // alert(data);\r\n        }\r\n\r\n\r\n        function closeIframe(data) {\r\n\r\n            if (data == \"error: no file selected\") {\r\n                CustomAlert(\"please select file\", \"Error\", \"error\");\r\n                //reload iframe\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n            } else if (data == \"Error: during uploading script\") {\r\n                CustomAlert(\"error during uploading file\", \"Error\", \"error\");\r\n                //reload iframe\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n            } else if (data == \"Error: filesize exeeded\") {\r\n                CustomAlert(\"Max size exceeded(standard 4MB)\", \"Error\", \"error\");\r\n                $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n                $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n            }\r\n            else {\r\n                $('#imgInfo').html('<a id=\"imgDel\" href=\"#\"><img alt=\"delete\" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/delete.png\"/></a>');\r\n                $('#assetPicture').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/loading.gif');\r\n                $('#assetPicture').attr('src', 'Thumbnail.aspx?assetid=' + tempid + '&size=100&temp=1&ddd=' + Math.round(Math.random()*10000));\r\n                $('#assetPicture').parent().attr('href', '");
            @__w.Write(LS.General.PathPrefix());
            // Confirming an image delete sets delimg to 1, which is posted with the form. It also
            // clears the delete icon and the lightbox link and reloads the thumbnail with temp=0.
            // The leave-page prompt is installed at page load and stays until a save or delete
            // clears it.
            @__w.Write("assetpictures/' + tempid + '(temp).jpg');\r\n                $('#assetPicture').parent().attr('rel', 'lightbox');\r\n                $('#delimg').val('0');\r\n                $('#frfileupload').dialog('close');\r\n            }\r\n        }\r\n\r\n        $(document).on('click', '#imgDel', function(e) {\r\n            e.preventDefault();\r\n            CustomConfirmdialog('Are you sure you want to delete this image?', function (data) {\r\n                if (data) {\r\n                    $('#delimg').val('1');\r\n                    $('#imgInfo').html('');\r\n                    $('#assetPicture').attr('src', '");
            @__w.Write(LS.General.PathPrefix());
            // The timespinner widget steps by 60*60*1000, which is 3,600,000: one hour when the
            // values are millisecond timestamps, as _parse returns them. Its stop callback fires
            // change, so the lock-ticking handlers also run after spinner edits.
            @__w.Write("images/loading.gif');\r\n                    $('#assetPicture').parent().attr('href', '#');\r\n                    $('#assetPicture').parent().attr('rel', '');\r\n                    $('#assetPicture').attr('src', 'Thumbnail.aspx?assetid=' + tempid + '&size=100&temp=0&ddd=' + Math.round(Math.random()*10000));\r\n                }\r\n                else return false;\r\n            });\r\n        });\r\n        \r\n        window.onbeforeunload = function() {\r\n            return \"Continue without saving?\";\r\n        };\r\n        \r\n    $.widget(\"ui.timespinner\", $.ui.spinner, {\r\n        options: {\r\n            // seconds\r\n            step: 60*60 * 1000,\r\n            // hours\r\n            page: 60,\r\n             stop: function( event, ui ) {\r\n                 $(this).trigger(\"change\");\r\n             }\r\n        },\r\n        _parse: function (value) {\r\n            if (typeof value === \"string\") {\r\n                // already a timestamp\r\n                if (Number(value) == value) {\r\n                    return Number(value);\r\n                }\r\n                return +Globalize.parseDate(value);\r\n            }\r\n            return value;\r\n        },\r\n\r\n        _format: function (value) {\r\n            return Globalize.format(new Date(value), \"t\");\r\n        }\r\n    });\r\n\r\n    $(document).on('click', '#assetcontent img', function() {\r\n        $(this).prev().trigger('click');\r\n    });\r\n\r\n    $(document).on('keyup', '#macaddress', function() {\r\n        $(this).siblings(\".error\").hide();\r\n     });\r\n    </script>\r\n    <style type=\"text/css\">\r\n        .editablefield {\r\n            background: url(\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/editArrow.png\") no-repeat scroll right bottom rgba(0, 0, 0, 0);\r\n        }\r\n        \r\n        #assetgroups, #assetgroupsavailable {\r\n            width: 180px;\r\n        }\r\n        .redborder {\r\n            border: 1px solid red;\r\n        }\r\n        .loadingInput {\r\n            background: #FFF url(\"");
            @__w.Write(LS.General.PathPrefix());
            // The hide class moves an element 9999 pixels off screen with !important rather than
            // removing it from layout. checkDate toggles this class on the date hint labels.
            @__w.Write("images/loading16.gif\") no-repeat right;\r\n        }\r\n        .hide {\r\n           position: absolute !important;\r\n           top: -9999px !important;\r\n           left: -9999px !important;\r\n        }\r\n        select.verror {\r\n            border: 1px solid red;\r\n        }\r\n        \r\n        #addtogroupfrm.verror {\r\n            margin-left: 10px;\r\n        }\r\n        #yellowlabel \r\n        {\r\n            border: dashed 1px grey;\r\n            padding: 2px;\r\n            z-index: 1000;\r\n        }\r\n        \r\n        #tempInput \r\n        {\r\n            z-index: 1000;   \r\n        }\r\n        \r\n        #frfileupload iframe {\r\n            border: none;\r\n            width: 100%;\r\n            height: 130px;\r\n            overflow: hidden;  \r\n            border:0;\r\n            width: 100%;\r\n            height: 100%; \r\n        }\r\n        \r\n    /* UI SPINNER TIME */\r\n\r\n    .ui-spinner {\r\n        display: inline-block;\r\n        overflow: hidden;\r\n        padding: 0;\r\n        position: relative;\r\n        vertical-align: middle;\r\n        width: 80px;\r\n    }\r\n    .ui-spinner-input {\r\n        background: none repeat scroll 0 0 transparent;\r\n        border: medium none;\r\n        margin: 0px 2px 0px 2px;\r\n        padding: 0;\r\n        vertical-align: middle;\r\n    }\r\n    .ui-spinner-button {\r\n        cursor: default;\r\n        display: block;\r\n        font-size: 0.5em;\r\n        height: 50%;\r\n        margin: 0;\r\n        overflow: hidden;\r\n        padding: 0;\r\n        position: absolute;\r\n        right: 0;\r\n        text-align: center;\r\n        width: 16px;\r\n        z-index: 97;\r\n    }\r\n    .ui-spinner a.ui-spinner-button {\r\n        border-bottom: medium none;\r\n        border-right: medium none;\r\n        border-top: medium none;\r\n    }\r\n    .ui-spinner .ui-icon {\r\n        left: 0;\r\n        margin-top: -8px;\r\n        position: absolute;\r\n        top: 50%;\r\n    }\r\n    .ui-spinner-up {\r\n        top: 0;\r\n    }\r\n    .ui-spinner-down {\r\n        bottom: 0;\r\n    }\r\n    span.ui-spinner {\r\n        background: none repeat scroll 0 0 transparent;\r\n        overflow: visible;\r\n    }\r\n    .ui-spinner .ui-icon-triangle-1-s {\r\n        background-position: -65px -16px;\r\n    }\r\n    \r\n    .ui-autocomplete {\r\n        max-height: 300px;\r\n        overflow-y: auto;\r\n        overflow-x: hidden;\r\n    }\r\n\r\n    .cfMultiSelect {\r\n        height: auto;\r\n    }\r\n\r\n    .mcontentpc .verror {\r\n        white-space: pre;\r\n    }\r\n    </style>\r\n    \r\n");
        }

        /// <summary>
        /// Runs when the assetdetail content template is built. Like the head template, it only
        /// installs __RenderContent2 as the container's render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent2(System.Web.UI.Control @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Writes the form body in three columns. The left column holds the core fields with their
        /// lock boxes, the groups, the relations and the free text; the middle holds dates,
        /// location data and the picture; the right holds twenty custom fields. Hidden inputs for
        /// the save script follow at the end. Most values come from DsAsset.Rows[0], and most reads
        /// sit in try blocks with empty catches, so a missing row or column renders an empty value
        /// instead of failing the page. Reads outside those blocks, such as the state and type
        /// selection, need the row.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n      <div>\r\n      \r\n      <div>\r\n    <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"width: 435px;\">\r\n            <tr>\r\n              <td align=\"left\" valign=\"top\">\r\n                <div class=\"mcontentpc\" style=\"border-right: 1px dotted #E1E1E1;\">\r\n                  <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                   ");
            // The unique key is shown read-only, and only when the asset set has at least one row.
            if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows.Count != 0) {
                @__w.Write("\r\n                    <tr>\r\n                      <td height=\"18\" align=\"right\" valign=\"middle\"><strong>Unique key:</strong>&nbsp;</td>\r\n                      <td height=\"18\" align=\"left\" valign=\"middle\" class=\"stippel\"><span class=\"lgr\">");
                try {
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Assetunique"].ToString()));
                } catch (Exception) {
                }
                @__w.Write("</span></td>\r\n                    </tr>\r\n                    ");
            }
            @__w.Write("\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>State:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\"><select name=\"state\" id=\"state\"  style=\"width: 220px;\">\r\n                        ");
            // For states, the selected attribute comes from comparing the asset's state with each
            // row's state as text, so '2' matches '2'. This branch runs only when the new
            // parameter is absent altogether. Any value, even '0', takes the plain branch with no
            // selection, and the browser then shows the first option.
            foreach (DataRow dr in DsStatelist.Rows) {
                if (Request["new"] == null) {
                    @__w.Write("\r\n                        <option ");
                    if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["state"].ToString() == dr["state"].ToString()) {
                        @__w.Write(" selected=\"selected\" ");
                    }
                    @__w.Write(" value=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(dr["state"]));
                    @__w.Write("\" >");
                    @__w.Write(Server.HtmlEncode(dr["statename"].ToString()));
                    @__w.Write(" </option>\r\n                        ");
                } else {
                    @__w.Write("\r\n                        <option value=\"");
                    @__w.Write(dr["state"]);
                    @__w.Write("\" >");
                    @__w.Write(Server.HtmlEncode(dr["statename"].ToString()));
                    @__w.Write("</option>\r\n                        ");
                }
            }
            @__w.Write("\r\n                      </select>\r\n                   </td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Asset Type:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                            <select name=\"assettype\" id=\"assettype\" style=\"width: 220px;\">\r\n                  ");
            // For new forms, typeIndex marks only the first type row as selected: it is
            // incremented on each row, so index 0 gets selected and later rows do not. For
            // existing assets, the asset's own type is selected by text comparison instead.
            var typeIndex = 0;
            foreach (DataRow dr in DsAssetTypes.Rows) {
                if (Request["new"] == null) {
                    @__w.Write("\r\n                  <option ");
                    if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["assettype"].ToString() == dr["assettype"].ToString()) {
                        @__w.Write(" selected=\"selected\" ");
                    }
                    @__w.Write(" value=\"");
                    @__w.Write(dr["assettype"]);
                    @__w.Write("\" >");
                    @__w.Write(Server.HtmlEncode(dr["assettypename"].ToString()));
                    @__w.Write("</option>\r\n                  ");
                } else {
                    @__w.Write("\r\n\r\n                  <option value=\"");
                    @__w.Write(dr["assettype"]);
                    @__w.Write("\" ");
                    if (typeIndex++ == 0) {
                        @__w.Write(" selected=\"selected\" ");
                    }
                    @__w.Write(" >");
                    @__w.Write(Server.HtmlEncode(dr["assettypename"].ToString()));
                    @__w.Write("</option>\r\n                  ");
                }
            }
            // Lock checkboxes follow one rule: checked only when the stored flag's text is exactly
            // True, which is how a boolean prints. A null database value prints as an empty string
            // and leaves the box unchecked. A missing row or column is caught and also leaves it
            // unchecked.
            @__w.Write("\r\n                </select>\r\n                        <input name=\"assettypelock\" id=\"assettypelock\" type=\"checkbox\"  ");
            try {
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["assettypelock"].ToString() == "True") {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write("  />\r\n                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // Assetname carries the required class, so the validate plugin refuses an empty name
            // on save for every type.
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                      </td>\r\n                    </tr>\r\n                               \r\n                    \r\n\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Assetname:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"assetname\" type=\"text\" id=\"assetname\" class=\"required stylish\" style=\"width:220px;\" value=\"");
            try {
                @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Assetname"].ToString()));
            } catch (Exception) {
            }
            @__w.Write("\" />\r\n                        <input ");
            // For existing type -1 assets, the name lock checkbox and its icon are hidden; the
            // checkbox is still posted if it is checked. With new=1 the condition stops before
            // reading the row, so a new form never touches Rows[0] here.
            if (Request["new"] != "1" && ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["assettype"].ToString() == "-1") {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(" name=\"assetnamelock\" id=\"assetnamelock\" type=\"checkbox\" ");
            try {
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetNameLock"].ToString() == "True") {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write(" />\r\n                        <img ");
            if (Request["new"] != "1" && ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["assettype"].ToString() == "-1") {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(" src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>IP Address:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\"><input type=\"text\" name=\"ipaddress\" style=\"width:220px;\" id=\"ipaddress\" class=\"ipv4 stylish\" value=\"");
            try {
                @__w.Write(System.Net.IPAddress.Parse(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["ip address"].ToString()).ToString());
            } catch (Exception) {
            }
            @__w.Write("\" />\r\n                    </tr>\r\n                    <tr ");
            // For existing type -1 assets the whole MAC row is hidden, but its inputs stay in the
            // form and are still posted.
            if (Request["new"] != "1" && ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Assettype"].ToString() == "-1") {
                @__w.Write("style=\"display: none;\"");
            }
            @__w.Write(">\r\n                        <td align=\"right\" valign=\"top\"><strong>MAC Address:</strong>&nbsp;</td>\r\n                        <td align=\"left\" class=\"stippel\">\r\n                            <input type=\"text\" name=\"macaddress\" style=\"width:220px;\" id=\"macaddress\" class=\"mac stylish\" value=\"");
            try {
                @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Mac"].ToString()));
            } catch (Exception) {
            }
            @__w.Write("\" />\r\n                            <input name=\"manualmac\" id=\"manualmac\" type=\"checkbox\" ");
            try {
                // ManualMAC is cast straight to bool, so a null database value throws an invalid
                // cast, which the catch turns into an unchecked box.
                if ((bool)((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["ManualMAC"]) {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write(" />\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/block--pencil.png\" title=\"Manual entry (ignores scanning errors)\" width=\"16\" height=\"16\"/>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Manufacturer:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                      <input class=\"stylish nospecialsigns\" type=\"text\" name=\"manufacturer\" id=\"manufacturer\" style=\"width:220px;\" value=\"");
            try {
                @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Manufacturer"].ToString()));
            } catch (Exception) {
            }
            @__w.Write("\" />\r\n                      <input name=\"manufacturerlock\" id=\"manufacturerlock\" type=\"checkbox\" ");
            try {
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["ManufacturerLock"].ToString() == "True") {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write(" />\r\n                      <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr>\r\n                 \r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Model:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input class=\"stylish nospecialsigns\"  name=\"model\" type=\"text\" style=\"width:220px;\" id=\"model\" value=\"");
            try {
                @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Model"].ToString()));
            } catch (Exception) {
            }
            @__w.Write("\" />\r\n                        <input name=\"modellock\" id=\"modellock\" type=\"checkbox\" ");
            try {
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["ModelLock"].ToString() == "True") {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write(" />\r\n                      <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            // The domain input always carries the required class, and the script hides its row
            // when the type is not -1. jQuery Validate ignores hidden fields by default, which is
            // what lets other types save with an empty domain.
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr> \r\n                  \r\n                    <tr id=\"rowdomain\">\r\n                      <td width=\"90\" align=\"right\" valign=\"top\"><strong>Domain:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input class=\"required stylish nospecialsigns\" style=\"width: 220px;\" name=\"domain\" type=\"text\" id=\"domain\" value=\"");
            try {
                @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Domain"].ToString()));
            } catch (Exception) {
            }
            @__w.Write("\" /></td>\r\n                    </tr> \r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Serial:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\">\r\n                        <input name=\"serial\" class=\"stylish\"  type=\"text\" style=\"width:220px;\" id=\"serial\" maxlength=\"100\" value=\"");
            // The serial is limited to 100 characters. Together with a three-character
            // manufacturer, it forms the type 208 key built on save.
            try {
                @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["serialnumber"].ToString()));
            } catch (Exception) {
            }
            @__w.Write("\" />\r\n                        <input name=\"SerialnumberLock\" type=\"checkbox\" ");
            try {
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["serialnumberLock"].ToString() == "True") {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write(" />\r\n                        <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                      </td>\r\n                    </tr>\r\n    ");
            // Existing assets also get DNS name and FQDN inputs, plus read-only rows for the
            // scanned server and header values. Each of those rows appears only when its column is
            // non-empty. These reads are not in try blocks, so an edit request needs every one of
            // these columns in the asset row.
            if (Request["new"] != "1") {
                @__w.Write("\r\n                    <tr>\r\n                      <td width=\"90\" align=\"right\" valign=\"top\"><strong>DNS name:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"DNSName\" class=\"stylish\" type=\"text\" id=\"DNSName\" style=\"width:220px;\" value=\"");
                try {
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["DNSName"].ToString()));
                } catch (Exception) {
                }
                @__w.Write("\" /></td>\r\n                    </tr> \r\n                    <tr>\r\n                      <td width=\"90\" align=\"right\" valign=\"top\"><strong>FQDN:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"FQDN\" class=\"stylish\"  type=\"text\" id=\"FQDN\" style=\"width:220px;\" value=\"");
                try {
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["FQDN"].ToString()));
                } catch (Exception) {
                }
                @__w.Write("\" /></td>\r\n                    </tr>\r\n                     ");
                if (!string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["sshserver"].ToString())) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>SSH Server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["sshserver"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if (!string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["snmpoid"].ToString())) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Snmp OID:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["snmpoid"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if (!string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["httpserver"].ToString())) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Http server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["httpserver"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if (!string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["httptitle"].ToString())) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Http title:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["httptitle"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if (!string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["httpsserver"].ToString())) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Https server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["httpsserver"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if (!string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["smtpheader"].ToString())) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Smtp header:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["smtpheader"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
                if (!string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["ftpheader"].ToString())) {
                    @__w.Write("\r\n                     <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Ftp header:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" class=\"stippel\">");
                    @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["ftpheader"].ToString()));
                    @__w.Write("</td>\r\n                    </tr>");
                }
            }
            // PreventCleanup uses the same True-text rule as the lock boxes. The label's for
            // attribute makes a click on its text toggle the checkbox.
            @__w.Write("\r\n\r\n                    <tr>\r\n                        <td align=\"right\" valign=\"top\"><input id=\"PreventCleanup\" name=\"PreventCleanup\" type=\"checkbox\" ");
            try {
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["PreventCleanup"].ToString() == "True") {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write("/>&nbsp;</td>\r\n                        <td align=\"left\" style=\"max-width:320px; white-space: nowrap;\" class=\"stippel\"><label for=\"PreventCleanup\"><strong>Not affected by cleanup options</strong></label></td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td align=\"right\" valign=\"top\"><label for=\"lockSystemSKU\"><strong>SystemSKU: &nbsp;</strong></label></td>\r\n                        <td align=\"left\" style=\"max-width:320px; white-space: nowrap;\" class=\"stippel\">\r\n                            <input name=\"systemSKU\" type=\"text\" style=\"width:220px;\" class=\"stylish\" id=\"systemSKU\" value=\"");
            try {
                @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["SystemSKU"].ToString()));
            } catch (Exception) {
            }
            @__w.Write("\" />\r\n                            <input type=\"checkbox\" name=\"lockSystemSKU\" id=\"lockSystemSKU\" ");
            try {
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["LockSystemSKU"].ToString() == "True") {
                    @__w.Write(" checked=\"checked\" ");
                }
            } catch (Exception) {
            }
            @__w.Write("/>&nbsp;\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                      <td align=\"right\" valign=\"top\"><strong>Scan server:</strong>&nbsp;</td>\r\n                      <td align=\"left\" style=\"white-space: wrap;max-width:320px\" >\r\n                          <select name=\"scanserver\" id=\"scanserver\" style=\"width: 220px;\">\r\n                              ");
            // A blank, preselected option is added only for an existing asset whose Scanserver is
            // empty, so the select shows no server rather than the first one in the list. The
            // hiding rule in the head script checks the same condition.
            if (Request["new"] != "1" && ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows.Count > 0 && string.IsNullOrEmpty(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Scanserver"].ToString())) {
                @__w.Write("\r\n                                        <option value=\"\" selected=\"selected\"></option>\r\n                              ");
            }
            foreach (DataRow dr in DsScanservers.Rows) {
                @__w.Write("\r\n                                        <option ");
                // Server names are matched after ToLowerInvariant on both sides, so a stored
                // SCAN01 selects the option for scan01. Each name is HTML-encoded for both value
                // and text, so the browser posts the raw name.
                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows.Count > 0 && ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Scanserver"].ToString().ToLowerInvariant() == dr["Servername"].ToString().ToLowerInvariant()) {
                    @__w.Write(" selected=\"selected\" ");
                }
                @__w.Write(" value=\"");
                @__w.Write(Server.HtmlEncode(dr["Servername"].ToString()));
                @__w.Write("\">");
                @__w.Write(Server.HtmlEncode(dr["Servername"].ToString()));
                @__w.Write("</option>\r\n                                 ");
            }
            @__w.Write("\r\n                             \r\n                          </select>\r\n                         \r\n                      </td>\r\n                    </tr>  \r\n                  </table>\r\n                </div>\r\n                <table border=\"0\" cellspacing=\"0\" cellpadding=\"10\" style=\"border-right: 1px dotted #E1E1E1; margin-bottom: 30px;\">\r\n                  <tr>\r\n                    <td valign=\"top\"><strong><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tag-label.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Asset groups</strong><br />\r\n                      <select name=\"assetgroups\" id=\"assetgroups\" size=\"12\" multiple=\"multiple\">\r\n                        ");
            // In the current groups, rows with id 0 are skipped, and a single Default group option
            // with value 0 is appended last, so it appears once. Each real group gets the notnew
            // class, which the save script uses to tell groups already assigned from groups moved
            // in during this visit.
            foreach (DataRow dr in DsGroups.Rows) {
                if ((int)dr["assetgroupid"] != 0) {
                    @__w.Write("\r\n                        <option value=\"");
                    @__w.Write(dr["assetgroupid"]);
                    @__w.Write("\" title=\"");
                    @__w.Write(Server.HtmlEncode(dr["assetgroup"].ToString()));
                    @__w.Write("\" class=\"notnew\">");
                    @__w.Write(Server.HtmlEncode(dr["assetgroup"].ToString()));
                    @__w.Write("</option>\r\n                        ");
                }
            }
            @__w.Write("\r\n                        <option value=\"0\">Default group</option>\r\n                      </select></td>\r\n                    <td><a href=\"#\" class=\"btn\" id=\"removegroup\">&gt;&gt;</a><br />\r\n                      <br />\r\n                    <a href=\"#\" class=\"btn\" id=\"addgroup\">&lt;&lt;</a></td>\r\n                    <td valign=\"top\"><strong><img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/tag-label.png\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" /> Available groups</strong><br />\r\n                \r\n                      <select name=\"assetgroupsavailable\" id=\"assetgroupsavailable\" size=\"10\" multiple=\"multiple\">\r\n                        ");
            // The available groups also skip id 0, so the default group cannot be added from this
            // side. These options have no notnew class, so any option moved into the current list
            // counts as a new addition on save.
            foreach (DataRow dr in DsAllGroups.Rows) {
                if ((int)dr["assetgroupid"] != 0) {
                    @__w.Write("\r\n                        <option title=\"");
                    @__w.Write(Server.HtmlEncode(dr["assetgroup"].ToString()));
                    @__w.Write("\" value=\"");
                    @__w.Write(dr["assetgroupid"]);
                    @__w.Write("\">");
                    @__w.Write(Server.HtmlEncode(dr["assetgroup"].ToString()));
                    @__w.Write("</option>\r\n                        ");
                }
            }
            @__w.Write("\r\n                      </select>\r\n                  \r\n                      <br/>");
            // The edit groups link is written only for users in the Configuration role.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) {
                @__w.Write("<div style=\"float:right\"><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("configuration/AssetGroups/\" class=\"sml\">edit groups</a></div>");
            }
            @__w.Write("\r\n                      </td>\r\n                  </tr>\r\n                </table>\r\n          \r\n                ");
            // The relations editor is a separate page, run through Server.Execute with the assetid
            // from the query string. Its output goes into the current response at this point, so
            // it appears between the group table and the description.
            Server.Execute(LS.General.PathPrefix() + "Asset/Relations/EditRelations.aspx?AssetID=" + Request["assetid"]);
            @__w.Write("\r\n\r\n                <div style=\"margin-left: 10px; margin-bottom: 15px; position: relative; height: 140px; margin-top: 35px;\">\r\n                    <div style=\"width: 730px; position: absolute;\">\r\n                        <div style=\"float: left;\">\r\n                            <strong>Description: </strong><br />\r\n                \r\n                            <div>\r\n                            <textarea class=\"stylish\" name=\"description\" id=\"description\" cols=\"39\" rows=\"5\" maxlength=\"450\">");
            // Description and comments are read with LS.Utils.GetFirstRowData by column name and
            // HTML-encoded inside the textareas. The description's maxlength of 450 matches the
            // counter in the head script.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "Description")));
            @__w.Write("</textarea>\r\n                            <br/>\r\n                            <input id=\"descriptionlock\" name=\"descriptionlock\" type=\"checkbox\" ");
            // The description, purchase date, warranty date, contact and location locks use
            // GetFirstRowData<bool> outside try blocks, unlike the earlier lock boxes, which
            // compare against the text True.
            if (LS.Utils.GetFirstRowData<bool>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "DescriptionLock")) {
                @__w.Write(" checked=\"checked\" ");
            }
            @__w.Write(" />\r\n                            <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /><br />\r\n                            </div>\r\n                            <span id=\"descriptionValidationLabel\" style=\"color: tomato; display: none;\"></span>\r\n                        </div>\r\n\r\n                        <div style=\"float: left; margin-left: 30px;\">\r\n                            <strong>Comments: </strong><br />\r\n                \r\n                            <div>\r\n                            <textarea class=\"stylish\" name=\"comments\" id=\"comments\" cols=\"39\" rows=\"5\">");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "comments")));
            @__w.Write("</textarea>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n</td>\r\n              <td align=\"center\" valign=\"top\"><table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" style=\"min-width: 275px;\"> \r\n                   \r\n                  \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Purchased:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"purchased\" style=\"width:84px;\" class=\"stylish datepicker\" type=\"text\" id=\"purchased\" value=\"");
            try {
                // Stored dates become field text through LS.WS.EditAsset.FormatDateTime inside a
                // try block, so if the read or the formatting throws, the field is left blank.
                @__w.Write(LS.WS.EditAsset.FormatDateTime(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "PurchaseDate")));
            } catch (Exception) {
            }
            @__w.Write("\"/> \r\n                    <input name=\"PurchaseDateLock\" id=\"PurchaseDateLock\" type=\"checkbox\" ");
            if (LS.Utils.GetFirstRowData<bool>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "PurchaseDateLock")) {
                @__w.Write(" checked=\"checked\" ");
            }
            @__w.Write(" />\r\n                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                  </td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Warranty:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"warranty\" class=\"stylish datepicker\" style=\"width:84px;\" type=\"text\" id=\"warranty\" value=\"");
            try {
                @__w.Write(LS.WS.EditAsset.FormatDateTime(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "Warrantydate")));
            } catch (Exception) {
            }
            @__w.Write("\"/>\r\n                    <input name=\"WarrantyDateLock\" id=\"WarrantyDateLock\" type=\"checkbox\" ");
            if (LS.Utils.GetFirstRowData<bool>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "WarrantyDateLock")) {
                @__w.Write(" checked=\"checked\" ");
            }
            @__w.Write(" />\r\n                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" />\r\n                  </td>\r\n                </tr>\r\n                  <tr style=\"white-space: nowrap;\">\r\n                      <td width=\"84\" align=\"right\" valign=\"top\"><strong>Country code:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"warrantyCountryCode\" class=\"stylish\" maxlength=\"2\" style=\"width: 36px;\" type=\"text\" id=\"warrantyCountryCode\" value=\"");
            // The country code box accepts two characters at most. Like the location fields below
            // it, its value is HTML-encoded because it sits in a value attribute.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "WarrantyCountryCode")));
            @__w.Write("\"/>\r\n                      </td>\r\n                    </tr>\r\n                \r\n                    <tr style=\"white-space: nowrap;\">\r\n                      <td width=\"84\" align=\"right\" valign=\"top\"><strong>Contact:</strong>&nbsp;</td>\r\n                      <td align=\"left\" class=\"stippel\">\r\n                        <input name=\"contact\" class=\"stylish\" type=\"text\" id=\"contact\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "Contact")));
            @__w.Write("\" />\r\n                        <input name=\"contactlock\" id=\"contactlock\" type=\"checkbox\" ");
            if (LS.Utils.GetFirstRowData<bool>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "ContactLock")) {
                @__w.Write(" checked=\"checked\" ");
            }
            @__w.Write(" />\r\n                      <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                    </tr>\r\n                  \r\n              <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Location:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"location\" class=\"stylish\" type=\"text\" id=\"location\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "Location")));
            @__w.Write("\" />\r\n                    <input name=\"locationlock\" id=\"locationlock\" type=\"checkbox\" ");
            if (LS.Utils.GetFirstRowData<bool>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "LocationLock")) {
                @__w.Write(" checked=\"checked\" ");
            }
            @__w.Write(" />\r\n                  <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/lockedit.png\" title=\"Lock against scanning\" width=\"16\" height=\"16\" /></td>\r\n                </tr> \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Building:</strong>&nbsp;</td>\r\n                 <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"building\" class=\"stylish\" type=\"text\" id=\"building\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "Building")));
            @__w.Write("\" /></td>\r\n                </tr>              \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Department:</strong>&nbsp;</td>\r\n                 <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"department\" class=\"stylish\" type=\"text\" id=\"department\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "Department")));
            @__w.Write("\" /></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Branch Office:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"branchoffice\" class=\"stylish\" type=\"text\" id=\"branchoffice\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "Branchoffice")));
            @__w.Write("\" /></td>\r\n                </tr>              \r\n               <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Barcode:</strong>&nbsp;</td>\r\n                 <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"barcode\" type=\"text\" class=\"stylish\" id=\"barcode\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "BarCode")));
            @__w.Write("\" /></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Order:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"order\" type=\"text\" id=\"order\" class=\"stylish\" value=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "OrderNumber")));
            @__w.Write("\" /></td>\r\n                </tr>              \r\n              <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Last patched:</strong>&nbsp;</td>\r\n                <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"lastpatched\" type=\"text\" class=\"stylish datepicker\" id=\"lastpatched\" style=\"width:84px;\" value=\"");
            try {
                @__w.Write(LS.WS.EditAsset.FormatDateTime(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "LastPatched")));
            } catch (Exception) {
            }
            @__w.Write("\"/></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Last backup:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"lastbackup\" type=\"text\" class=\"stylish datepicker\" id=\"lastbackup\" style=\"width:84px;\" value=\"");
            try {
                @__w.Write(LS.WS.EditAsset.FormatDateTime(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "LastFullbackup")));
            } catch (Exception) {
            }
            @__w.Write("\"/></td>\r\n                </tr>              \r\n                <tr style=\"white-space: nowrap;\">\r\n                  <td width=\"84\" align=\"right\" valign=\"top\"><strong>Last image:</strong>&nbsp;</td>\r\n                  <td align=\"left\" class=\"stippel\">\r\n                    <input name=\"lastimage\" type=\"text\" class=\"stylish datepicker\" id=\"lastimage\" style=\"width:84px;\" value=\"");
            try {
                @__w.Write(LS.WS.EditAsset.FormatDateTime(LS.Utils.GetFirstRowData<string>(((global::assetmaster)(this.Master)).ViewModel.DsAsset, "LastFullimage")));
            } catch (Exception) {
            }
            @__w.Write("\" /></td>\r\n                </tr>              \r\n               \r\n              </table>\r\n\r\n                <div align=\"center\" style=\"margin-top: 15px; position: relative\">\r\n                    ");
            // The picture path starts as assetpictures\void, so a new form checks a fixed name
            // rather than an id. Existing assets check assetpictures\<AssetID>.jpg, for example
            // assetpictures\42.jpg. Server.MapPath turns the path into a disk path, and the same
            // File.Exists test decides both the lightbox link and the delete icon below.
            string path = "assetpictures\\void";
            if (Request["new"] != "1") {
                path = "assetpictures\\" + ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]?.ToString() + ".jpg";
            }
            @__w.Write("\r\n                    <a ");
            if (File.Exists(Server.MapPath(path))) {
                @__w.Write("href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("assetpictures/");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]));
                @__w.Write(".jpg\" rel=\"lightbox\" ");
            } else {
                @__w.Write(" href=\"#\" ");
            }
            @__w.Write(">\r\n                        <img src=\"Thumbnail.aspx?assetid=");
            // If the AssetID cannot be read, the thumbnail URL falls back to the fixed id
            // -9999999. The ddd parameter is a new random number from 0 to 9999 on every render,
            // so the URL changes and the browser fetches the current thumbnail instead of reusing
            // a cached one.
            try {
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]));
            } catch {
                @__w.Write("-9999999");
            }
            @__w.Write("&size=100&ddd=");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((object)new Random().Next(0, 10000)));
            @__w.Write("\" alt=\"\"  hspace=\"6\" class=\"picbox\" id=\"assetPicture\" />\r\n                    </a>\r\n                    <br />\r\n                    <div>\r\n                        <p id=\"imgInfo\" style=\"width: 16px;\">");
            // The delete icon appears only when the picture file exists, which matches the
            // lightbox link above.
            if (File.Exists(Server.MapPath(path))) {
                @__w.Write("<a id=\"imgDel\" href=\"#\"><img alt=\"delete\" src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/delete16.png\"/></a>");
            }
            @__w.Write("</p>\r\n                        <a id=\"imgUpload\" href=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("AssetActions.aspx?action=imgupload&assetid=");
            // The catch here writes nothing, so when there is no row the link ends in assetid=,
            // and for new forms the head script appends tempid to it.
            try {
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["AssetID"]));
            } catch {
            }
            @__w.Write("\" class=\"btn\">Upload</a>\r\n                    </div>\r\n                    <div id=\"frfileupload\">\r\n                        <iframe marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\"></iframe>\r\n                    </div>\r\n                    <input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n                </div>\r\n            \r\n            </td>\r\n              <td align=\"center\" valign=\"top\" class=\"stipleft\">\r\n                  <table id=\"customfieldstable1\" width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n                ");
            // Custom fields 1 to 20 use DsCustomNames rows 0 to 19, so that set must hold at least
            // twenty rows; a missing row is not caught. An empty display name falls back to Custom
            // plus a two-digit number, so i=7 gives Custom07 and i=12 gives Custom12. The Type
            // column must parse as an integer, because Int32.Parse throws otherwise.
            for (int i = 1; i < 21; i++) {
                @__w.Write("\r\n              \r\n                <tr>\r\n                  <td width=\"84\" align=\"right\" valign=\"top\" style=\"white-space: nowrap; vertical-align: middle;\">\r\n                        ");
                var cfustomName = ((global::assetmaster)(this.Master)).ViewModel.DsCustomNames.Rows[i - 1]["Displayname"].ToString();
                @__w.Write("\r\n                        <strong>");
                @__w.Write(Server.HtmlEncode(cfustomName == "" ? "Custom" + (i > 9 ? "" : "0") + i.ToString() : cfustomName));
                @__w.Write(":</strong>\r\n                  </td>\r\n                  <td align=\"left\" class=\"stippel\" style=\"white-space: nowrap;\">\r\n                    ");
                var type = Int32.Parse(((global::assetmaster)(this.Master)).ViewModel.DsCustomNames.Rows[i - 1]["Type"].ToString());
                @__w.Write("\r\n                    <div ");
                // Types 2, 5 and 9, which render as date, radio list and time, get a 250-pixel
                // wrapper width.
                if (new List<int> { 2, 5, 9 }.Contains(type)) {
                    @__w.Write("style=\"width: 250px;\"");
                }
                @__w.Write(">\r\n                    ");
                // values holds the comma-separated choices for the select, radio and multi-select
                // types; for example, 'Red,Green' gives two options. customData splits the stored
                // value of the matching Custom column the same way for the multi-select; when
                // there is no row it is an empty list.
                string[] values = ((global::assetmaster)(this.Master)).ViewModel.DsCustomNames.Rows[i - 1]["Values"].ToString().Split(new char[] { ',' });
                List<string> customData = ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows.Count > 0 ? ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString().Trim().Split(new char[] { ',' }).ToList() : new List<string>();
                var tt = Int32.Parse(((global::assetmaster)(this.Master)).ViewModel.DsCustomNames.Rows[i - 1]["Type"].ToString());
                // Each type number picks one input kind: 0 text, 1 textarea, 2 date with a hint
                // label, 3 checkbox, 4 single select, 5 radio list, 7 currency, 8 numeric, 9 time,
                // 12 multi-select, and any other number a plain text box with the customLink
                // class. Every posted name is customfield plus the field number, mirroring the
                // Custom column the value was read from.
                switch (tt) {
                    case 0:
                        @__w.Write("\r\n                                    <input name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" type=\"text\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" class=\"stylish\" style=\"width:250px;\" maxlength=\"255\" value=\"");
                        try {
                            @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
                        } catch (Exception) {
                        }
                        @__w.Write("\" />\r\n                                ");
                        break;
                    case 1:
                        @__w.Write("\r\n                                    <textarea name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" multiple=\"true\" rows=\"5\" type=\"text\" class=\"stylish\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:228px;\"  maxlength=\"255\">");
                        try {
                            @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
                        } catch (Exception) {
                        }
                        @__w.Write("</textarea>\r\n                                ");
                        break;
                    case 2:
                        @__w.Write("\r\n                                        <input class=\"datepicker stylish\" type=\"text\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:100px;\" value=\"");
                        try {
                            @__w.Write(LS.WS.EditAsset.FormatDateTime(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
                        } catch (Exception) {
                        }
                        @__w.Write("\"/>\r\n                                        <label style=\"width: 65px;\" class=\"hide rred\">Please enter a valid date.</label>\r\n                                 ");
                        break;
                    case 3:
                        @__w.Write("\r\n                                    <input type=\"checkbox\" style=\"margin-left: 1px;\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" ");
                        try {
                            // The checkbox is ticked only when the stored text is exactly yes. Any
                            // other value, including Yes, leaves it clear.
                            if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString() == "yes") {
                                @__w.Write("checked=\"checked\"");
                            }
                        } catch (Exception) {
                        }
                        @__w.Write("/>\r\n                                ");
                        break;
                    case 5:
                        // Radio ids are built from customfield, the field number, r and the choice
                        // index, for example customfield3r0 and customfield3r1, so each label's
                        // for attribute points at its own button. All buttons share one name, so
                        // only one value is posted. Stored and offered values are compared after
                        // both are trimmed.
                        for (int k = 0; k < values.Length; k++) {
                            @__w.Write("<div style=\"width:250px; float: left; margin-bottom: 5px; min-height: 15px;\"><input type=\"radio\" style=\"margin-left: 1px; float: left;\" name=\"customfield");
                            @__w.Write(i);
                            @__w.Write("\" value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[k]));
                            @__w.Write("\" id=\"customfield");
                            @__w.Write(i);
                            @__w.Write("r");
                            @__w.Write(k);
                            @__w.Write("\" ");
                            try {
                                if (((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString().Trim() == values[k].ToString().Trim()) {
                                    @__w.Write("checked=\"checked\"");
                                }
                            } catch (Exception) {
                            }
                            @__w.Write("/><label style=\"margin-right: 10px; margin-left:2px; clear:none; display:block;\" for=\"customfield");
                            @__w.Write(i);
                            @__w.Write("r");
                            @__w.Write(k);
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[k]));
                            @__w.Write("</label></div>");
                        }
                        break;
                    case 4:
                        @__w.Write("\r\n                                   <select id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" name=\"customfield");
                        @__w.Write(i);
                        // The select starts with an empty None selected option, so an unset field
                        // posts an empty value. A choice is selected when it equals the stored
                        // value after both sides are trimmed.
                        @__w.Write("\" style=\"max-width:250px; width: 250px;\">\r\n                                       <option value=\"\">None selected...</option>\r\n                                       ");
                        for (int k = 0; k < values.Length; k++) {
                            @__w.Write("\r\n                                              <option value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[k]));
                            @__w.Write("\" ");
                            try {
                                if (values[k].Trim() == ((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString().Trim()) {
                                    @__w.Write(" selected='selected'");
                                }
                            } catch (Exception) {
                            }
                            @__w.Write(">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[k]));
                            @__w.Write("</option>\r\n                                          ");
                        }
                        @__w.Write("\r\n                                   </select>\r\n                               ");
                        break;
                    case 7:
                        // Currency places the current culture's symbol according to
                        // CurrencyPositivePattern: patterns 0 and 2 put it before the number, and
                        // 1 and 3 put it after, so only one side gets the symbol. For a culture
                        // with pattern 0 and symbol $, the symbol comes first and then the box;
                        // with pattern 3, the symbol follows the box. Input is capped at 20
                        // characters.
                        System.Globalization.NumberFormatInfo numberFormatCurrent = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(numberFormatCurrent.CurrencyPositivePattern == 0 || numberFormatCurrent.CurrencyPositivePattern == 2 ? numberFormatCurrent.CurrencySymbol : ""));
                        @__w.Write("&nbsp;<input class=\"currency stylish\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\"  type=\"text\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:100px;\" maxlength=\"20\" value=\"");
                        try {
                            @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
                        } catch (Exception) {
                        }
                        @__w.Write("\" />&nbsp;");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(numberFormatCurrent.CurrencyPositivePattern == 1 || numberFormatCurrent.CurrencyPositivePattern == 3 ? numberFormatCurrent.CurrencySymbol : ""));
                        break;
                    case 8:
                        // Numeric fields get the numeric class, which the head script hooks up
                        // with the numeric plugin so that a comma is accepted as an alternative
                        // decimal sign.
                        @__w.Write("\r\n                                    <input class=\"numeric stylish\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" type=\"text\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width:110px;\" maxlength=\"255\" value=\"");
                        try {
                            @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
                        } catch (Exception) {
                        }
                        @__w.Write("\" />\r\n                                ");
                        break;
                    case 9:
                        // Time fields get the time class, which the ready handler passes to
                        // LSTimePicker, plus a hidden Invalid Time hint label.
                        @__w.Write("\r\n                                    <input class=\"time stylish\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"width: 80px;\" value=\"");
                        try {
                            @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
                        } catch (Exception) {
                        }
                        @__w.Write("\"/>\r\n                                    <label style=\"width: 65px;\" class=\"hide rred\">Invalid Time.</label>\r\n                                ");
                        break;
                    case 12:
                        @__w.Write("\r\n                                    <select id=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" style=\"max-width:177px;\" class=\"cfMultiSelect\" rel=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\" multiple>\r\n                                        ");
                        for (int k = 0; k < values.Length; k++) {
                            @__w.Write("\r\n                                            <option value=\"");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[k]));
                            @__w.Write("\" ");
                            try {
                                if (customData.Contains(values[k].Trim())) {
                                    @__w.Write(" selected='selected'");
                                }
                            } catch (Exception) {
                            }
                            @__w.Write(">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(values[k]));
                            @__w.Write("</option>\r\n                                        ");
                        }
                        @__w.Write("\r\n                                    </select>\r\n                                ");
                        break;
                    default:
                        @__w.Write("\r\n                                <input class=\"customLink stylish\" type=\"text\" style=\"color:var(--text-info); width:250px;\" name=\"customfield");
                        @__w.Write(i);
                        @__w.Write("\"id=\"Text1\" style=\"width:175px;\" maxlength=\"255\" value=\"");
                        try {
                            @__w.Write(Server.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Custom" + i.ToString()].ToString()));
                        } catch (Exception) {
                        }
                        @__w.Write("\"/>\r\n                               ");
                        break;
                }
                // When the field has Info text, a help icon is added, with the HTML-encoded text
                // placed after the character 1 in its rel attribute.
                if (((global::assetmaster)(this.Master)).ViewModel.DsCustomNames.Rows[i - 1]["Info"].ToString() != "") {
                    @__w.Write("\r\n                            <span><img class=\"infoImageBalloon\" style=\"cursor: help;\" src=\"");
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsCustomNames.Rows[i - 1]["Info"].ToString()));
                    @__w.Write("\"/></span>\r\n                        ");
                }
                @__w.Write("\r\n                    </div>\r\n                  </td>\r\n                </tr>\r\n                ");
            }
            @__w.Write("\r\n                \r\n              </table>");
            // The edit display names link is written only for users in the Configuration role.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Configuration)) {
                @__w.Write("<div style=\"float:right\"><a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Configuration/AssetPages/#customfields\" class=\"sml\">edit display names</a></div>");
            }
            @__w.Write("\r\n              </td>\r\n      </tr>\r\n    </table>\r\n    </div>\r\n\r\n    </div>\r\n    <input type=\"hidden\" id=\"tempid\" name=\"tempid\"/>\r\n    <input type=\"hidden\" id=\"chksm\" name=\"chksm\"/>\r\n    ");
            // Hidden inputs close the form. The script fills tempid and chksm before posting. au
            // is written only for existing assets and carries the stored Assetunique, which the
            // edit-path save script turns into the chksm value. A new form has no au field, which
            // is why its checksum comes from the server reply instead.
            if (Request["new"] != "1") {
                @__w.Write("\r\n    <input type=\"hidden\" id=\"au\" name=\"au\" value=\"");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((global::assetmaster)(this.Master)).ViewModel.DsAsset.Rows[0]["Assetunique"].ToString()));
                @__w.Write("\"/>\r\n    ");
            }
        }

        /// <summary>
        /// Configures the page before it runs: asset.master as the master page, UTF-8 output, view
        /// state and event validation off, and the culture set through InitializeCulture, which the
        /// currency symbol placement at render depends on. It registers __BuildControlContent1 and
        /// __BuildControlContent2 as the templates for the assethead and assetdetail areas, which
        /// is how the two render methods are attached. The two literal controls are the whitespace
        /// between the content blocks.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.editasset_aspx @__ctrl) {
            @__ctrl.Title = "";
            @__ctrl.MasterPageFile = "~/asset.master";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n  "));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }

        /// <summary>
        /// Runs the base setup, builds the control tree, and then attaches the static dependency
        /// list. The constructor has already filled that list, because the instance is constructed
        /// before this method is called.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.editasset_aspx.@__fileDependencies);
            // Request validation is off for this page, so values containing markup can be posted.
            // (Mono has no Control.ValidateRequestMode: request validation is off in web.config)
        }

        /// <summary>
        /// Returns a fixed number for this page type. ASP.NET compares it when reading page state,
        /// so it must stay the same for the type.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -262928584;
        }

        /// <summary>
        /// Hands the request straight to the page base class, which runs the page life cycle and
        /// finally the two render methods above.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
