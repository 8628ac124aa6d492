/*
 * Renders one dialog fragment of the scanning-server actions page, chosen by the request's action
 * value on a first, non-postback request. The render method first marks the response as
 * uncacheable. It then tests the action against a fixed sequence of names, and every matching
 * branch renders exactly one child of the container by index. Most branches first write inline
 * script and style that drive that child's form. Server-side values are written straight into the
 * generated script, so they are fixed for the life of the fragment: the current scan server, the
 * credential counts, the database time, the license check and the IP boxes' client IDs. All
 * branches except the first and last return at once, so the order of the checks decides which
 * fragment wins.
 */
using System;
using System.Web;
using System.Web.UI;
using Newtonsoft.Json;

namespace ASP
{
    public partial class scanning_scanningmethods_scanningserveractions_aspx : global::Scanning_ScanningMethods_ScanningServerActions, System.Web.IHttpHandler
    {
        /// <summary>
        /// Receives the container whose children are the prebuilt fragments, with indices 0 to 8
        /// used in the order the branches appear. The container's child order and the index
        /// constants here must stay in step, or an action renders another action's form. Indexing
        /// past the last child throws ArgumentOutOfRangeException and aborts the render.
        /// </summary>
        private void __Render__control1(HtmlTextWriter writer, Control container)
        {
            // Fragments are fetched repeatedly into dialogs, so caching is switched off in three
            // ways. Without these headers, reopening a dialog could show lists, credentials or
            // exclusions from an earlier response.
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            // Response.Expires is measured in minutes, so -1 dates the expiry one minute before
            // now and marks the content as already stale.
            this.Response.Expires = -1;

            // This check reads the Action property, while every later check reads
            // Request["action"] directly. It is also the only early branch that does not return,
            // so after the body wrapper is written the remaining checks still run in order.
            if (IsPostBack == false && Action == "addscanningtext")
            {
                // The current user's DarkMode flag picks the colour pair on the server, because
                // this fragment is wrapped in its own body element and does not use the page's
                // stylesheet variables.
                bool darkMode = LS.User.Current().DarkMode;
                // Worked example: with DarkMode true this writes background #1D2125 and color
                // #ffffff; with false it writes background #ffffff and color #000000.
                writer.Write("\r\n<body style=\"background: " + (darkMode ? "#1D2125" : "#ffffff") + "; color: " + (darkMode ? "#ffffff" : "#000000") + ";\">\r\n    ");
                // Controls[0] is written between the opening and closing body tags, so it inherits
                // the inline colours chosen above.
                container.Controls[0].RenderControl(writer);
                writer.Write("\r\n</body>\r\n");
            }

            // The add-exclusion form is written as Controls[1] with no inline script of its own.
            // The return that follows stops any later check from also matching.
            if (!IsPostBack && Request["action"] == "frmaddexclusion") 
            {
                container.Controls[1].RenderControl(writer);
                writer.Write("\r\n\r\n  ");
                // Returning here, and in the branches below, makes the first matching action the
                // only fragment in the response.
                return;
            }

            //import scanningtargets
            if (Request["action"] == "loadimportranges" && !IsPostBack)
            {
                // The import script sends the form into the hidden iframe named upload_target, so
                // submitting does not replace the page. On every submit it first removes and then
                // re-adds the iframe's load handler, so uploadDone runs once per upload rather
                // than once for each earlier submit. uploadDone reads the iframe body as JSON
                // carrying Error and Emsg. When Error is false it reloads the scanning targets and
                // shows an info alert with Emsg appended. Otherwise it shows an error alert that
                // includes Emsg. An empty body skips parsing and shows no alert.
                writer.Write(@"
        <script type=""text/javascript"">
            $(document).ready(function () {
                document.getElementById('importForm').onsubmit = function () {
                    document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                    $(""#upload_target"").off('load');
                    $(""#upload_target"").on('load', function () { uploadDone(); });
                };
            });

            function uploadDone() {
                var ret = frames['upload_target'].document.getElementsByTagName(""body"")[0].innerHTML;
                if (ret != """") {
                    var r = $.parseJSON(ret); //Parse JSON
                    var succes = true;

                    if (!r.Error) {
                        ReloadScanningTargets();
                        CustomAlert(""The csv file was successfully imported."" + r.Emsg, ""Import"", ""info"");
                    } else {
                        success = false;
                        CustomAlert(""The csv could not be imported. </br> "" + r.Emsg, ""Import"", ""error"");
                    }

                }
                if (succes) {
                    $(""#DialogLoader"").dialog('destroy');
                    $(""#DialogLoader"").remove();
                }
            }

        </script>
 
");
                // The script looks up importForm by id and the iframe by the frame name
                // upload_target, so Controls[2] must supply both. If importForm is missing,
                // getElementById returns null and assigning onsubmit throws.
                container.Controls[2].RenderControl(writer);
                writer.Write("   \r\n  ");
                // Returning here prevents the exclusion-edit and target branches from appending
                // their scripts to the import fragment.
                return;
            }

            //scanningexclusions editscanningexclusions
            if (!IsPostBack && Request["action"] == "acteditexclusion")
            {
                // Drives the exclusion editor in several parts. Clicking a data row of the event
                // table marks it selected and unmarks the previous row held in prev. It copies the
                // row's id (event id), title (source name) and last cell (source name id) into
                // both the visible and hidden fields, then fetches the event details text into
                // dialogpart. Handlers bound on document are removed with off before being added,
                // so loading this fragment again into the same page does not stack duplicate
                // handlers.
                writer.Write(@"
<script type=""text/javascript"">


    var prev;
    $(document).ready(function () {        
        $('#ExclusionType').LSSlimSelect(false);
        $('#AssetExclusionReason').LSSlimSelect(false);
        sorttable.makeSortable($(""#tbleventlogalert"")[0]);

        $(""#tbleventlogalert tr:not(:has(th))"").click(function (sender) {

            //add class
            if (!$(this).hasClass(""selected"")) {
                $(this).addClass(""selected"");
                if (prev != undefined) prev.removeClass(""selected"");
                prev = $(this);
                $(""#eventsourceEdit"").val(this.title);
                $(""#eventidEdit"").val(this.id);

                $(""#EventID"").val(this.id);
                $(""#Sourcename"").val(this.title);
                $(""#SourcenameID"").val($(""td:last-child"", this).text());

                var src = """);
                // PathPrefix is HTML-encoded and placed inside a JavaScript string literal,
                // forming the start of the event-details URL. The query is completed client-side.
                // For example, with a prefix of "/app/", clicking a row with id 4625 requests
                // "/app/Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails&EventID=4625&SourcenameID="
                // followed by that row's last-cell text.
                writer.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                // The three sort links cancel their default action and trigger clicks on header
                // cells 2, 3 and 4, so sorttable still does the sorting while the real thead stays
                // hidden. Changing ExclusionType first hides every type-specific row, clears the
                // domain, model, IP and Windows inputs, and resets the reason list to its first
                // option. It then shows rows by value: "1" Windows computer, "2" domain, "3" the
                // type checkboxes, "4" IP range. Value "5" switches to event mode, hiding the
                // server chooser and reason list, showing the event table and comment, and
                // selecting the first event row. Value "6" shows the Intune rows with the model
                // row first. Any other value leaves only the reasons and server list visible.
                writer.Write(@"Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails"";
                src += ""&EventID="" + this.id;
                src += ""&SourcenameID="" + $(""td:last-child"", this).text();

                $.get(src, function (data) {
                    $(""#dialogpart"").text(data);
                });
            }
        });

        //catch and redirect th clicks
        $(""#sortevent"").on(""click"", function (event) {
            event.preventDefault();
            $(""#tbleventlogalert thead tr th:nth-child(2)"").trigger(""click"");
        });
        $(""#sorteventid"").on(""click"", function (event) {
            event.preventDefault();
            $(""#tbleventlogalert thead tr th:nth-child(3)"").trigger(""click"");
        });
        $(""#sorteventtotal"").on(""click"", function (event) {
            event.preventDefault();
            $(""#tbleventlogalert thead tr th:nth-child(4)"").trigger(""click"");
        });
        $(""#tbleventlogalert thead"").hide();
    });

    $(document).off('change', '#AssetExclusionReason');
    $(document).on('change', '#AssetExclusionReason', function() {
        document.getElementById('comment').value = """";

        $(""#AssetExclusionReasonCommentLabel"").css(""display"", ""none"");

        if ($(this).val() == '-1') {
            $(""#AssetExclusionReasonComment"").css(""display"", ""table-row"");
        } else {
            $(""#AssetExclusionReasonComment"").css(""display"", ""none"");
        }
    });  

    $(document).off('change', '#ExclusionType');
    $(document).on('change', '#ExclusionType', function () {
        $(""#WindowsExclusions"").css(""display"", ""none"");
        $(""#excludewindows"").val("""");
        $(""#DomainExclusions"").css(""display"", ""none"");
        $(""#TypeExclusions"").hide();
        $(""#IpAddressExclusions"").css(""display"", ""none"");
        $("".IntuneExclusions"").css(""display"", ""none"");
        $(""#IntuneModelRow"").css(""display"", ""none"");
        $(""#IntuneAssetTypeRow"").css(""display"", ""none"");
        $(""#eventignoreExclusions"").css(""display"", ""none"");
        $(""#dialogpart"").css(""display"", ""none"");
        $(""#AllScanningServers"").css(""display"", ""table-row"");
        $(""#editevents"").css(""display"", ""none"");
        $("".verror"").html("""");
        $('#Sourcename').val('');
        $('#EventID').val('');
        $('#dialogpart').html('');
        $('#chooseScanningServers').show();
        $('#selectExclusionDetails').css('border-right', 'solid 1px #dddddd');
        $('#addScanningExclusionFrm #domainNameTxt').val('');
        $('#addScanningExclusionFrm #IntuneModelTxt').val('');
        $('#addScanningExclusionFrm #IPaddress').val('');
        $('#addScanningExclusionFrm #excludewindows').val('');

        $(""#AssetExclusionReasons"").css(""display"", ""table-row"");
        document.getElementById('AssetExclusionReason').selectedIndex = 0;
        $(""#AssetExclusionReasonComment"").css(""display"", ""none"");
        document.getElementById('comment').value = """";

        switch ($(""#ExclusionType"").val()) {
            case ""1"": // Windows Computer
                $(""#WindowsExclusions"").css(""display"", ""table-row"");
                break;
            case ""2"": // Workgroup or Domain
                $(""#DomainExclusions"").css(""display"", ""table-row"");
                break;
            case ""3"": // Asset Type
                $(""#TypeExclusions"").show();
                break;
            case ""4"": // IP Address or Range
                $(""#IpAddressExclusions"").css(""display"", ""table-row"");
                break;
            case ""5"": // Windows Event
                $('#chooseScanningServers').hide();
                $('#selectExclusionDetails').css('border-right', 'none');
                $(""#eventignoreExclusions"").css(""display"", ""table-row"");
                $(""#dialogpart"").css(""display"", ""inline-block"");
                $(""#AllScanningServers"").css(""display"", ""none"");
                $(""#editevents"").css(""display"", ""inherit"");
                setEventSelected($('#tbleventlogalert tbody tr:first-child'));
                $(""#AssetExclusionReasons"").css(""display"", ""none"");
                document.getElementById('AssetExclusionReason').selectedIndex = 0;
                $(""#AssetExclusionReasonComment"").css(""display"", ""table-row"");
                break;
            case ""6"": // Intune
                $(""#IntuneExclusionTypeRow"").css(""display"", ""table-row"");
                // Show the correct row based on the default selected value (Model)
                $(""#IntuneModelRow"").css(""display"", ""table-row"");
                $(""#IntuneAssetTypeRow"").css(""display"", ""none"");
                break;
        }
     });

    $(document).off('change', '#IntuneExclusionType');
    $(document).on('change', '#IntuneExclusionType', function () {
        if ($(this).val() === 'AssetType') {
            $(""#IntuneAssetTypeRow"").css(""display"", ""table-row"");
            $(""#IntuneModelRow"").css(""display"", ""none"");
            $(""#IntuneModelTxt"").val('');
        } else if ($(this).val() === 'Model') {
            $(""#IntuneAssetTypeRow"").css(""display"", ""none"");
            $(""#IntuneModelRow"").css(""display"", ""table-row"");
            $(""#IntuneAssetTypeExclusion"").val('');
        }
    });

    $(""#tblTypeExclusion :checkbox"").click(function () {
        var allVals = """";
        $(this).parent().parent().css(""background"", """");
        $('#tblTypeExclusion :checked').each(function () {
            allVals = allVals + "","" + $(this).val();
            $(this).parent().parent().css(""background"", ""var(--surface-highlight)"");
        });

        $(""#excludedTypes"").attr(""value"", allVals);

    });

    function setEventSelected(element) {
        if (prev != undefined) prev.removeClass(""selected"");
        prev = element;
        element.addClass(""selected"");

        $(""#EventID"").val(element.attr('id'));
        $(""#Sourcename"").val(element.attr('title'));

        var src = """);
                // setEventSelected takes the source name id from the fifth cell, while the row
                // click handler takes it from the last cell. Both give the same value only while
                // event rows have exactly five cells.
                writer.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                // Beyond building the URL, setEventSelected clears earlier validation errors on
                // Sourcename and EventID, so choosing the first row on a type change leaves no
                // stale error. Checking a type checkbox rebuilds excludedTypes from every checked
                // box in DOM order, each value preceded by a comma. For example, checking boxes
                // with values 3 and 7 stores ",3,7". A reason value of '-1' reveals the comment
                // row; any other value hides it. isGlobal checks or clears every server box. Each
                // server box in turn sets isGlobal to checked only when no server box is left
                // unchecked.
                writer.Write(@"Configuration/Emailalerts/Emailactions.aspx?action=geteventdetails"";
        src += ""&EventID="" + element.attr('id');
        src += ""&SourcenameID="" + element.find('td:nth-child(5)').text();

        $("".verror"").html("""");
        $('#Sourcename').removeClass('verror');
        $('#EventID').removeClass('verror');

        //add SourcenameID
        $.get(src, function (data) {
            $(""#dialogpart"").text(data);
        });
    }

    $(document).off('change', '#isGlobal');
    $(document).on('change', '#isGlobal', function () {
        if ($(this).prop('checked')) $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', true).parent().parent().css(""background"", ""var(--surface-highlight)"");
        else $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', false).parent().parent().css(""background"", ""none"");
    });
    $(document).off('change', '#chooseScanningServers input:not(""#isGlobal"")');
    $(document).on('change', '#chooseScanningServers input:not(""#isGlobal"")', function () {
        if ($(this).prop('checked')) $(this).parent().parent().css(""background"", ""var(--surface-highlight)"");
        else $(this).parent().parent().css(""background"", ""none"");

        if ($('#chooseScanningServers input:not(""#isGlobal""):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);
        else $('#isGlobal').prop('checked', false);
    });
</script>

 <style type=""text/css"">
     #dialogpart {
         background-color: var(--surface-raised);
         padding: 5px;
         height: 70px;
         overflow-y: auto;
         width: 500px;
     }

     #lsteventlogalertslist {
         width: 500px;
         float: left;
         max-height: 150px;
     }

     #eventalertdetail {
         width: 100%;
         float: left;
         height: 60px;
     }

     #tbleventlogalert {
         padding: 0px;
         margin: 0px;
         table-layout: fixed;
         width: 492px;
     }

         #tbleventlogalert td {
             overflow: hidden;
             text-overflow: ellipsis;
             white-space: nowrap;
         }

         #tbleventlogalert th {
             text-align: right;
         }

         #tbleventlogalert td:nth-child(3), #tbleventlogalert td:nth-child(4) {
             text-align: right;
         }

     #DialogLoader {
         padding: 0;
         overflow-x: hidden;
         overflow-y: hidden;
         border-bottom: 1px solid grey;
         display: none;
     }

     #tblheader span {
         cursor: pointer;
         user-select: none;
     }

     #eventignoreExclusions {
         display: none;
     }

     #dialogpart {
         display: none;
     }

     #editevents {
         padding-top: 10px;
         background-color: var(--surface-raised);
         display: none;
         border-top: 1px solid grey;
         border-color: var(--border-muted);
     }

     #addscanningexclusionfrm label {
         margin-right: 5px;
     }
 </style>


  ");
                // Controls[3] must contain the elements the script addresses by id: ExclusionType,
                // AssetExclusionReason, tbleventlogalert, comment, chooseScanningServers and
                // isGlobal. Missing ids make getElementById calls such as the comment reset throw.
                container.Controls[3].RenderControl(writer);
                writer.Write("\r\n");
                // Returning keeps the add-target script below from being written into the
                // exclusion editor, where its ScanningTarget and schedule handlers would also
                // bind.
                return;
            }

            //add scanningtarget actions
            if (!IsPostBack && Request["action"] == "actaddscanningtarget")
            {
                // The add-target script starts with two flags computed on the server. Every case
                // of the ScanningTarget switch reads these flags, so the flags must be declared
                // before the switch runs.
                writer.Write(@"
<script type=""text/javascript"">

    var has64BitScanningService = ");
                // The flag is true only when a current scan server exists and its Is64bit is
                // false. When CurrentScanServer is null it is false. JsonConvert turns the bool
                // into the bare literal true or false, which HtmlEncode leaves unchanged, so the
                // output is valid JavaScript. Case 13 reads this flag.
                writer.Write(System.Web.HttpUtility.HtmlEncode(JsonConvert.SerializeObject(CurrentScanServer != null && !CurrentScanServer.Is64bit)));
                writer.Write(@";
    var restrictFeatureAccess = ");
                // restrictFeatureAccess is the negation of the license check. When it is true, the
                // cloud cases below reveal the unlimited-assets warning; case 13 does so only in
                // its else branch.
                writer.Write(System.Web.HttpUtility.HtmlEncode(JsonConvert.SerializeObject(!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures())));
                // The script then initialises the time picker and slim selects and hides every
                // type-specific row, leaving the initial change trigger to show the right ones.
                // Checking chRecurring unchecks and disables the day boxes in the row just before
                // the row found four ancestors up; unchecking re-enables them, so this traversal
                // depends on the form's nesting. Length handlers prepend an error when a
                // description reaches 1000 characters or a credname reaches 100. For example, 1000
                // description characters show the message, and deleting one removes it. The
                // resource group handler does the same at 255 characters.
                writer.Write(@";

    $('.time').LSTimePicker();
    $('#ScanningTarget').LSSlimSelect(true, 'width: 305px;', true);
    $('#assetGroupSelect').LSSlimSelect(true, 'width: 250px;');
    $('#assetType').LSSlimSelect(true, 'width: 250px;');
    $('#report').LSSlimSelect(true, 'width: 250px;');
    $('#awsCredential').LSSlimSelect(true, 'width: 250px;');
    $('.balloonoufilter, .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .assetReport, .Recurring, .AdsiOrNetbios, .DomainAS, .Target, .ActiveScanning, .assetGroup, .AddOUFilter, .AddSiteFilter, #scanTime, .awsregions, .azureSubscription, .azureResourceGroup, .AddResourceGroupFilter, .balloonsubscriptionfilter, .office365info, .intuneinfo, .chromeosinfo, .office365error, .ResourceGroupFilter, .vmwareworkspaceoneueminfo, .sccminfo, .office365v2info, .intunev2info, .azureadinfo, .awsinfo').hide();

    $(document).on('click', '#chRecurring', function () {
        if ($(this).prop('checked')) {
            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                $(this).children().first().prop('checked', false);
                $(this).children().first().prop('disabled', true);
            });
        }
        else {
            $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                $(this).children().first().prop('disabled', false);
            });
        }
    });

    $(""#Scantype"").off(""change"");
    $(""#Scantype"").on(""change"", function (event) {
        if (this.value == ""2"") {
            $(""#Scantarget"").addClass(""adsi"");
            $(""#example1"").text(""OU=my organisational unit,dc=domain,dc=local"");

        } else {
            $(""#Scantarget"").removeClass(""adsi"");
            $(""#example1"").text(""mycomputer"");
        }
    });

    $(document).off(""keyup change"", '.ResourceGroupValidation');
    $(document).on(""keyup change"", '.ResourceGroupValidation', function () {
        var currentTarget = $(this);
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if (inputLength >= 255) {
            $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>"");
        }
    });

    $(document).off(""keyup change"", '#description, #credname, #awscredname');
    $(document).on('keyup change', '#description, #credname, #awscredname', function () {
        var currentTarget = $(this);
        var targetName = currentTarget.attr('id');
        var inputLength = currentTarget.val().length;
        $("".ui-dialog-buttonpane .verror"").remove();

        if ((targetName === ""description"" && inputLength >= 1000) || (targetName === ""credname"" && inputLength >= 100)) {
            var error = """";
            if (targetName === ""description"") error = ""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>"";
            else if (targetName === ""credname"") error = ""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the name is 100 characters.<br /></span><br></div>"";
            $("".ui-dialog-buttonpane"").prepend(error);
        }
    });

    $(document).off('change', '#ScanningTarget');
    $(document).on('change', '#ScanningTarget', function () {
        resetAll();
        switch (parseInt($(""#ScanningTarget"").val())) {
            case ");
                // Case labels are integers written by the server, and the switch compares them
                // against parseInt of the select value. A selected value of "3" therefore runs
                // case 3. HtmlEncode(1) outputs just "1". resetAll runs before the switch, so each
                // case only has to show the rows it needs.
                writer.Write(System.Web.HttpUtility.HtmlEncode(1));
                // Case 1 shows the domain, NetBIOS and active-scanning rows plus the OU and site
                // filter adders. It then sets the NetBIOS label text, which cases 7 to 11 also
                // overwrite with their own wording.
                writer.Write(@":
                $("".assetCollection"").css('display', 'none');
                $("".DomainAS, .DomainNetbios, .addbuttons, .ActiveScanning"").show();
                $("".AddOUFilter, .AddSiteFilter, .balloonoufilter"").show();
                $("".AdsiPath, .SiteAS"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(2));
                // Case 2 only reveals the workgroup row; the asset collection rows stay hidden.
                writer.Write(@":
                $("".Workgroup"").css('display', 'table-row');
                $("".assetCollection"").css('display', 'none');
                break;
            case ");
                // recheckSchedule resolves a clash between day boxes and the recurring option
                // before the rows appear. If any day is checked, chRecurring is unchecked; if none
                // is checked and chRecurring is checked, the day boxes are disabled.
                writer.Write(System.Web.HttpUtility.HtmlEncode(3));
                // Case 3 hides #scanTime together with assetCollection, then sets #scanTime to
                // table-cell. The later call wins, so the estimated scan time cell ends up visible
                // while the asset collection rows stay hidden.
                writer.Write(@":
                recheckSchedule();
                $("".IPAddress, .Schedule, .Recurring,  #chRecurring"").css('display', 'table-row');
                $("".assetCollection, #scanTime"").css('display', 'none');
                $(""#scanTime"").css('display', 'table-cell');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(4));
                // Cases 4, 5 and 6 differ only in which selector row they show: asset group, asset
                // type or report. Each also shows the schedule, recurring and asset collection
                // rows.
                writer.Write(@":
                recheckSchedule();
                $("".assetGroup, .Schedule, .Recurring,  .assetCollection, #chRecurring"").css('display', 'table-row');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(5));
                writer.Write(@":
                recheckSchedule();
                $("".assetType, .Schedule, .Recurring,  .assetCollection, #chRecurring"").css('display', 'table-row');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(6));
                writer.Write(@":
                recheckSchedule();
                $("".assetReport, .Schedule, .Recurring,  .assetCollection, #chRecurring"").css('display', 'table-row');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(7));
                // enableScheduleDay re-enables every day box and hides chRecurring, so case 7
                // targets are scheduled only by weekday.
                writer.Write(@":
                $("".Target, .DomainNetbios, .Schedule"").css('display', 'table-row');
                enableScheduleDay();
                $("".assetCollection"").css('display', 'none');
                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(8));
                // Cases 8 and 9 write identical client-side branches: both show the ADSI path,
                // NetBIOS domain and schedule rows.
                writer.Write(@":
                $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                enableScheduleDay();
                $("".assetCollection"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(9));
                writer.Write(@":
                $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                enableScheduleDay();
                $("".assetCollection"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(10));
                // Case 10 shows the Recurring row but hides the chRecurring box inside it.
                // Together with enableScheduleDay not being called, the day boxes keep resetAll's
                // state: enabled and all checked.
                writer.Write(@":
                $("".Target, .DomainNetbios, .Recurring"").css('display', 'table-row');
                $("".assetCollection, #chRecurring"").css('display', 'none');
                $('.DomainNetbios label').html('Domain/Workgroup (Netbios): ');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(11));
                // Case 11 mirrors case 10 with the ADSI path row in place of the target row.
                writer.Write(@":
                $("".AdsiPath, .DomainNetbios, .Recurring"").css('display', 'table-row');
                $("".assetCollection, #chRecurring"").css('display', 'none');
                $('.DomainNetbios label').html('Domain (Netbios): ');
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(12));
                // Case 12 shows the AWS region and schedule rows and the AWS info text. Credential
                // mode is then chosen from the server-side count below.
                writer.Write(@":
                recheckSchedule();
                $("".awsregions, .Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.awsinfo').show();

                if (");
                // AwsCredentials.Count is written as a literal. With zero credentials the test
                // becomes "0 == 0", so the new-credential radio is checked and its name, access
                // key and secret key inputs are enabled, because there is nothing to pick from the
                // existing list.
                writer.Write(System.Web.HttpUtility.HtmlEncode(AwsCredentials.Count));
                // updateDefaultScheduleDaysToCreationDay runs last in this case so it overrides
                // resetAll's all-checked days, leaving only the database date's weekday checked.
                writer.Write(@" == 0) {
                    $('#newAwsCredential').prop('checked','true');
                    $('.awscredentials').hide();
                    $('#awscredname').prop('disabled', false);
                    $('#accesskey').prop('disabled', false);
                    $('#secretkey').prop('disabled', false);

                }

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(13));
                // When has64BitScanningService is true, case 13 shows office365error and hides the
                // description, enabled flag and OK button, so the dialog cannot be confirmed.
                // Otherwise it shows the schedule rows and the info text and clears username and
                // password. The default schedule day is set in both paths.
                writer.Write(@":
                if (has64BitScanningService) {
                    $('.office365error').show();
                    $('.Description').hide();
                    $('.enabled').hide();
                    $('#dialogOK').hide();
                }
                else {
                    recheckSchedule();
                    $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                    $('.office365info').show();
                    $('#username').val('');
                    $('#password').val('');

                    if (restrictFeatureAccess) {
                        $('.unlimitedassetswarning').removeClass('hide');
                    }
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(14));
                // Case 14 reveals the subscription and resource group rows and the button that
                // appends resource group filter rows. Those rows carry the ResourceGroupValidation
                // class, so the 255-character check applies to them.
                writer.Write(@":
                recheckSchedule();
                $("".AddResourceGroupFilter, .balloonsubscriptionfilter"").show();
                $("".azureSubscription, .azureResourceGroup, .Schedule, .Recurring, #chRecurring"").css('display', 'table-row');

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(15));
                // Cases 15 to 18 clear username and password so credentials typed for one type are
                // not carried into another. Only case 15 then sets the default schedule day.
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.intuneinfo').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }

                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(16));
                // Case 16 does not call updateDefaultScheduleDaysToCreationDay, so its day boxes
                // stay as resetAll left them: every day checked.
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.chromeosinfo').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(17));
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.vmwareworkspaceoneueminfo').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(18));
                // Case 18 also reveals the .sccm elements, which the style block below hides by
                // default.
                writer.Write(@":
                recheckSchedule();
                $('#username').val('');
                $('#password').val('');
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.sccminfo, .sccm').show();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(19));
                // Cases 19, 20 and 21 hide .display-none elements. They then let
                // setInitialVisibilityMicrosoftCloudServiceCredential choose between new and
                // existing credential mode from the server-side count.
                writer.Write(@":
                recheckSchedule();
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.office365v2info').show();
                $('.display-none').hide();

                setInitialVisibilityMicrosoftCloudServiceCredential(); 

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                updateDefaultScheduleDaysToCreationDay();
                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(20));
                writer.Write(@":
                recheckSchedule();
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.intunev2info').show();
                $('.display-none').hide();

                setInitialVisibilityMicrosoftCloudServiceCredential();             

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                updateDefaultScheduleDaysToCreationDay();


                break;
            case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(21));
                // After the switch, disableCheckbox reapplies the pairwise locks between ping and
                // save-pinged and between Windows and new-Windows-only, since resetAll may have
                // changed which boxes are visible.
                writer.Write(@": /*Microsoft Entra ID (Azure Active Directory)*/
                recheckSchedule();
                $("".Schedule, .Recurring, #chRecurring"").css('display', 'table-row');
                $('.azureadinfo').show();
                $('.display-none').hide();

                setInitialVisibilityMicrosoftCloudServiceCredential();

                if (restrictFeatureAccess) {
                    $('.unlimitedassetswarning').removeClass('hide');
                }
                updateDefaultScheduleDaysToCreationDay();
                break;
        }

        disableCheckbox();
    });

    function enableScheduleDay() {
        $('.scheduleDay')
            .each(function () {
                $(this).children().first().prop('disabled', false);
            });
        $(""#chRecurring"").hide();
    };

    function resetAll() {
        $("".rred"").empty();
        var textInputs = $(""#scanningTargetsTable"").find(""input[type=text]"");
        $.each(textInputs, function () {
            $(this).removeClass(""verror"");
            $(this).val($(this).attr(""value"")); //set back to default
        });
        textInputs = $(""#scanningTargetsTable "").find(""textarea"");
        textInputs.val("""");
        textInputs.removeClass(""verror"");
        $('.scheduleDay input:checkbox').each(function () {
            $(this).prop('disabled', false);
            $(this).prop('checked', true);
        });
        $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');
        $('.balloonoufilter, .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .assetGroup, .AddOUFilter, .AddSiteFilter, #scanTime, .awsregions, .azureSubscription, .azureResourceGroup, .AddResourceGroupFilter, .balloonsubscriptionfilter, .office365info, .intuneinfo, .chromeosinfo, .office365error, .ResourceGroupFilter, .vmwareworkspaceoneueminfo, .sccminfo, .office365v2info, .intunev2info, .azureadinfo, .awsinfo').hide();
        $('#dialogOK, .Description, .enabled').show();
        $('.OUFilter,.SiteFilter').remove();
        $('#password').val('');
    }

    function recheckSchedule() {
        if ($("".scheduleDay input:checkbox:checked"").length > 0) {
            $('#chRecurring').prop('checked', false);
        }
        else if ($('#chRecurring').prop('checked') == true) {
            $("".scheduleDay input:checkbox"").prop('disabled', true);
        }
    };

    $("".AddOUFilter"").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class=""OUFilter""><td>OU Filter</td><td><input type=""text"" name=""OUFilter"" style=""width: 230px;"" class=""OUFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
    });

    $("".AddResourceGroupFilter"").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class=""ResourceGroupFilter""><td>Resource Group Filter</td><td><input type=""text"" name=""ResourceGroupFilter"" style=""width: 230px;"" class=""ResourceGroupFilter ResourceGroupValidation nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
    });

    $("".AddSiteFilter"").on('click', function (event) {
        event.preventDefault();
        $(this).closest('tr').after('<tr class=""OUFilter""><td>Site Filter</td><td><input type=""text"" name=""SiteFilter"" style=""width: 230px;"" class=""SiteFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
    });
    $(document).on('click', '.deleteinputfieldrow', function (event) {
        event.preventDefault();
        $(this).closest('tr').remove();
    });

    function disableCheckbox() {
        if ($('#chPing').prop('checked') == true) {
            document.getElementById('savePingedId').disabled = true;
        }
        else
            document.getElementById('savePingedId').disabled = false;

        if ($('#savePingedId').prop('checked') == true) {
            document.getElementById('chPing').disabled = true;
        }
        else
            document.getElementById('chPing').disabled = false;

        if ($('#chWindows').prop('checked') == true) {
            document.getElementById('chNewWindowsOnly').disabled = true;
        }
        else
            document.getElementById('chNewWindowsOnly').disabled = false;

        if ($('#chNewWindowsOnly').prop('checked') == true) {
            document.getElementById('chWindows').disabled = true;
        }
        else
            document.getElementById('chWindows').disabled = false;
    }

    $(document).on('click', '#chPing', function (e) {
        disableCheckbox();
    });
    $(document).on('click', '#savePingedId', function (e) {
        disableCheckbox();
    });
    $(document).on('click', '#chWindows', function (e) {
        disableCheckbox();
    });
    $(document).on('click', '#chNewWindowsOnly', function (e) {
        disableCheckbox();
    });

    $(document).ready(function () {
        $(""#");
                // The IP boxes' ClientIDs are HTML-encoded into one selector, "#start, #end", so
                // the keydown handler binds to the ids the server controls actually render with.
                // The handler then cancels keyCode 32, so spaces cannot be typed into either box.
                writer.Write(System.Web.HttpUtility.HtmlEncode(txtIpStart.ClientID)); writer.Write(", #"); writer.Write(System.Web.HttpUtility.HtmlEncode(txtIpend.ClientID));
                writer.Write(@""").keydown(function (event) {
            if (event.keyCode == 32) {
                event.preventDefault();
            }
        });

        $(""#");
                // The same ClientID selector binds a focusout handler.
                writer.Write(System.Web.HttpUtility.HtmlEncode(txtIpStart.ClientID)); writer.Write(", #"); writer.Write(System.Web.HttpUtility.HtmlEncode(txtIpend.ClientID));
                // On focusout, the handler trims both values by looking the fields up by their
                // literal ids. Afterwards, triggering ScanningTarget change once on ready runs
                // resetAll and the matching case for the initially selected type, so the form
                // opens with the right rows.
                writer.Write(@""").focusout(function (event) {
            var trimmedStartIp = $.trim($(""#txtIpStart"").val());
            var trimmedEndIp = $.trim($(""#txtIpend"").val());
            $(""#txtIpStart"").val(trimmedStartIp);
            $(""#txtIpend"").val(trimmedEndIp);
        });

        $('#ScanningTarget').trigger('change');

        $("".jsonKeyInfoIcon"").tooltip({
            content: ""<img src='");
                // PathPrefix is HTML-encoded into the src of the JSON-key example image shown by
                // the info icon tooltip.
                writer.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                // Spinner fields cancel every keydown and take their values only from the numeric
                // spinner. A second ScanningTarget change handler, bound without off, clears the
                // client secret and thumbprint and resets authentication to option 1 on every type
                // change. The region handler rebuilds awsregions from checked boxes in DOM order,
                // joined by commas; for example, boxes valued a, b and c with a and c checked give
                // "a,c". The three show toggles switch their input between password and text type.
                writer.Write(@"images/exampleJSONKey.png'/>""
        });
        $("".infoIconIntuneScanAll"").tooltip({
            content: ""This setting makes sure all Intune data always gets saved to an asset. However, Intune records with no MAC/serial-information may cause duplicate assets.""
        });

        $(document).off('keydown', '#addscanningtargetfrm .spinner');
        $(document).on('keydown', '#addscanningtargetfrm .spinner', function (event) {
            event.preventDefault();
        });
        $('#addscanningtargetfrm .spinner').numeric();
        $('#addscanningtargetfrm .spinner').spinner();
    });

    $(document).on('change', '#ScanningTarget', function() {
        $('#microsoftcloudserviceclientsecret').val('');
        $('#microsoftcloudservicecertificatethumbprint').val('');
        $('#microsoftcloudserviceauthenticationselect').val('1');
    });

    $(document).off('change', '.awsregionchk');
    $(document).on('change', '.awsregionchk', function () {
        var regions = '';
        $('.awsregionchk').each(function () {
            if ($(this).prop('checked')) {
                if (regions != '') regions += ',';
                regions += $(this).attr('value');
            }
        });

        $('#awsregions').val(regions);
    });

    $(document).off('change', '#togglepassword');
    $(document).on('change', '#togglepassword', function () {
        if ($(this).prop('checked')) {
            $('#password').attr('type', 'text');
        } else {
            $('#password').attr('type', 'password');
        }
    });

    
    $(document).off('change', '#showsecret');
    $(document).on('change', '#showsecret', function () {
        if ($(this).prop('checked')) {
            $('#microsoftcloudserviceclientsecret').attr('type', 'text');
        } else {
            $('#microsoftcloudserviceclientsecret').attr('type', 'password');
        }
    });

    $(document).off('change', '#showcertificatethumbprint');
    $(document).on('change', '#showcertificatethumbprint', function () {
        if ($(this).prop('checked')) {
            $('#microsoftcloudservicecertificatethumbprint').attr('type', 'text');
        } else {
            $('#microsoftcloudservicecertificatethumbprint').attr('type', 'password');
        }
    });

    $('#microsoftcloudserviceauthenticationselect').val('1');

    $(""#microsoftcloudserviceauthenticationselect"").change(function (event) {
        if (event.currentTarget.value == ");
                // The authentication select compares its string value with the number literals 1
                // and 2 using loose equality. "1" shows the client secret row, and "2" shows the
                // certificate thumbprint row.
                writer.Write(System.Web.HttpUtility.HtmlEncode(1));
                writer.Write(@") {
            $('#microsoftcloudserviceclientsecretrow').show();
            $('#microsoftcloudservicecertificatethumbprintrow').hide();
        } else if (event.currentTarget.value == ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(2));
                // Whatever the choice, both secret inputs are cleared, so a value entered under
                // one method is never submitted under the other. The thumbprint row starts hidden
                // to match option 1, which was just selected.
                writer.Write(@") {
            $('#microsoftcloudserviceclientsecretrow').hide();
            $('#microsoftcloudservicecertificatethumbprintrow').show();
        }
        $('#microsoftcloudserviceclientsecret').val('');
        $('#microsoftcloudservicecertificatethumbprint').val('');
    });

    $('#microsoftcloudservicecertificatethumbprintrow').hide();

    ");
                // This server-side test writes the line only when no Microsoft cloud credentials
                // exist. In that case the credential fields are marked required as soon as the
                // script runs, instead of waiting for a change on the credential select.
                if (MicrosoftCloudServiceCredentials.Count == 0) {
                    writer.Write(@"
        $('.microsoftCloudServiceCredRequiredField').addClass(""required"");
    ");
                }
                // Choosing an empty credential option marks the new-credential fields required
                // again; choosing an existing credential removes the requirement.
                writer.Write(@"

    $(""#microsoftcloudservicecredentialselect"").change(function (event) {
        if (event.currentTarget.value == '') {
            $('.microsoftCloudServiceCredRequiredField').addClass(""required"");
        }
        else {
            $('.microsoftCloudServiceCredRequiredField').removeClass(""required"");
        }
        
    });

    $(document).off('keyup', '#addscanningtargetfrm #credname #awscredname');
    $(document).on('keyup', '#addscanningtargetfrm #credname #awscredname', function () {
        if ($(this).val() != '') $(this).removeClass('verror');
    });

    function updateDefaultScheduleDaysToCreationDay() {
        var databaseDateTime = '");
                // DatabaseDateTime is HTML-encoded into a JavaScript string and parsed with new
                // Date. If the browser cannot parse the format, getDay returns NaN, no comparison
                // matches and every day box ends unchecked.
                writer.Write(System.Web.HttpUtility.HtmlEncode(DatabaseDateTime));
                // getDay numbers weekdays from the parsed date. For example, a database date
                // falling on a Tuesday gives 2, which checks chTue and clears the other boxes. New
                // AWS credential mode enables its three inputs, and existing mode disables them.
                writer.Write(@"';
        var dayNumber = (new Date(databaseDateTime)).getDay();

        document.getElementById(""chMon"").checked = (dayNumber === 1);
        document.getElementById(""chTue"").checked = (dayNumber === 2);
        document.getElementById(""chWed"").checked = (dayNumber === 3);
        document.getElementById(""chThu"").checked = (dayNumber === 4);
        document.getElementById(""chFri"").checked = (dayNumber === 5);
        document.getElementById(""chSat"").checked = (dayNumber === 6);
        document.getElementById(""chSun"").checked = (dayNumber === 7);
    }

    $(document).off('click', '#newAwsCredential');
    $(document).on('click', '#newAwsCredential', function () {
        $('#awscredname').prop('disabled', false);
        $('#accesskey').prop('disabled', false);
        $('#secretkey').prop('disabled', false);
    });

    $(document).off('click', '#existingAwsCredential');
    $(document).on('click', '#existingAwsCredential', function () {
        $('#awscredname').prop('disabled', true);
        $('#accesskey').prop('disabled', true);
        $('#secretkey').prop('disabled', true);
    });

    $(document).off('click', '#newMicrosoftCloudServiceCredential');
    $(document).on('click', '#newMicrosoftCloudServiceCredential', function () {
        setVisibilityMicrosoftCloudServiceCredential(true);   
    });

    $(document).off('click', '#existingMicrosoftCloudServiceCredential');
    $(document).on('click', '#existingMicrosoftCloudServiceCredential', function () {
        setVisibilityMicrosoftCloudServiceCredential(false);
    });

    function setVisibilityMicrosoftCloudServiceCredential(isNew)
    {
        $('#microsoftcloudservicecredentialselect').prop('disabled', isNew);
        $('#microsoftcloudservicecredentialname').prop('disabled', !isNew);
        $('#microsoftcloudserviceapplicationid').prop('disabled', !isNew);
        $('#microsoftcloudservicedirectoryid').prop('disabled', !isNew);
        $('#microsoftcloudserviceauthenticationselect').prop('disabled', !isNew);
        $('#microsoftcloudserviceclientsecret').prop('disabled', !isNew);
        $('#showsecret').prop('disabled', !isNew);
    }

    function setInitialVisibilityMicrosoftCloudServiceCredential()
    {
        if (");
                // MicrosoftCloudServiceCredentials.Count is written as a literal. With zero
                // credentials the new-credential radio is checked and new mode is forced.
                // Otherwise existing mode is applied: the select is enabled and the name,
                // application id, directory id, authentication, secret and show-secret inputs are
                // disabled.
                writer.Write(System.Web.HttpUtility.HtmlEncode(MicrosoftCloudServiceCredentials.Count));
                // setVisibilityMicrosoftCloudServiceCredential always gives the
                // existing-credential select the opposite disabled state to the new-credential
                // inputs, so only one source can be edited at a time.
                writer.Write(@" == 0) {
            $('#newMicrosoftCloudServiceCredential').prop('checked','true');
            setVisibilityMicrosoftCloudServiceCredential(true);
        }
        else
        {
            setVisibilityMicrosoftCloudServiceCredential(false);
        }  
    }
</script>
<style>
    .ui-tooltip {
        min-width: 440px;
    }

    .assetCollection, .SiteAS, .Workgroup, .IPAddress, .assetType, .assetReport, .Recurring, .AdsiOrNetbios, .Target, .assetGroup, .awsregions, .sccm {
        display: none;
    }

    #chRecurring, #DNSCheck, #enabledcheck {
        margin-left: 1px;
    }

    #DNSCheck, #enabledcheck {
        margin-left: 7px;
    }

    .deleteinputfieldrow {
        text-decoration: none !important;
    }

    #addscanningtargetfrm input[type='checkbox'] {
        margin-top: 2px;
    }

    #addscanningtargetfrm label {
        white-space: nowrap;
    }

    #addscanningtargetfrm label {
        white-space: nowrap;
    }

    #addscanningtargetfrm .ui-spinner {
        float: left;
    }
</style>

    ");
                // Controls[4] is the add-target form, and it must hold every id and class the
                // script above uses. The script's direct bindings on AddOUFilter and similar
                // elements attach only to elements present when it runs.
                container.Controls[4].RenderControl(writer);
                writer.Write("\r\n");
                return;
            }
            //edit scanningtarget actions
            if (!IsPostBack && Request["action"] == "actEditScanTarget")
            {
                // The edit script disables the time pickers, then re-enables them in a 1 ms
                // timeout and moves focus. Types 4, 5, 6 and 15 focus the Description textarea;
                // any other type focuses the form's first input. The chRecurring, resource group
                // and description handlers repeat the add dialog's rules: days are disabled while
                // recurring is checked, and errors appear at 255 and 1000 characters.
                writer.Write(@"
        <script type=""text/javascript"">

            $(document).ready(function () {
                $('.time').LSTimePicker();
                $('.time').timepicker('disable');

                setTimeout(function () {
                    $('.time').timepicker('enable');

                    var scanningTargetType = ");
                // int.Parse throws on a missing or non-numeric type parameter, which aborts the
                // render. Only the parsed integer reaches the script. For example, a type of "07"
                // is written as 7.
                writer.Write(System.Web.HttpUtility.HtmlEncode(int.Parse(Request["type"])));
                writer.Write(@";
                    if (scanningTargetType == 4 || scanningTargetType == 5 || scanningTargetType == 6 || scanningTargetType == 15) $('textarea[name=""Description""]').focus();
                    else $('#acteditscantargetFrm input').first().focus();
                }, 1);


                $(document).off('click', '#chRecurring');
                $(document).on('click', '#chRecurring', function () {
                    if ($(this).prop('checked')) {
                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                            $(this).children().first().prop('checked', false);
                            $(this).children().first().prop('disabled', true);
                        });
                    }
                    else {
                        $(this).parent().parent().parent().parent().prev().find('.scheduleDay').each(function () {
                            $(this).children().first().prop('disabled', false);
                        });
                    }

                });

                $(document).off(""keyup change"", '.ResourceGroupValidation');
                $(document).on(""keyup change"", '.ResourceGroupValidation', function () {
                    var currentTarget = $(this);
                    var inputLength = currentTarget.val().length;
                    $("".ui-dialog-buttonpane .verror"").remove();

                    if (inputLength >= 255) {
                        $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the resource group name is 255 characters.<br /></span><br></div>"");
                    }
                });

                $(document).off(""keyup change"", '#description');
                $(document).on('keyup change', '#description', function () {
                    var currentTarget = $(this);
                    var inputLength = currentTarget.val().length;
                    $("".ui-dialog-buttonpane .verror"").remove();

                    if (inputLength >= 1000) {
                        $("".ui-dialog-buttonpane"").prepend(""<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>The allowed max. length of the description is 1000 characters.<br /></span><br></div>"");
                    }
                });

                $(""#hiddenTarget"").val(");
                // The same parsed type is stored in hiddenTarget so it is posted back with the
                // edit form.
                writer.Write(System.Web.HttpUtility.HtmlEncode(int.Parse(Request["type"])));
                writer.Write(@");
                switch (");
                // The switch subject is a constant written by the server, so exactly one case
                // runs, and it runs once on ready. Any type outside 1 to 21 matches no case and
                // leaves the CSS defaults, which hide every type-specific row.
                writer.Write(System.Web.HttpUtility.HtmlEncode(int.Parse(Request["type"])));
                writer.Write(@") {
                    case ");
                // Each case starts with HideAll, which hides the type-specific rows and resets the
                // warning's class to hidden, before showing its own rows.
                writer.Write(System.Web.HttpUtility.HtmlEncode(1));
                writer.Write(@":
                        HideAll();
                        $("".ActiveScanning, .DomainNetbios, .DomainAS"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(2));
                writer.Write(@":
                        HideAll();
                        $("".Workgroup"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(3));
                // Case 3 posts a getscantime action to this same page with the start IP, end IP,
                // ping timeout and server name. It expects a reply of the form "time,colour". For
                // example, "3 hours,#FF0000" sets confirmmessage.confirm to ask the user to
                // confirm the range and colours the estimate red. Any other colour clears the
                // confirmation.
                writer.Write(@":
                        HideAll();
                        $("".IPAddress, .Schedule, .Recurring"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $.post(""");
                writer.Write(System.Web.HttpUtility.HtmlEncode(LS.General.PathPrefix()));
                writer.Write(@"Scanning/ScanningMethods/ScanningServerActions.aspx"", { action: ""getscantime"", ipstart: $('#IpstartEdit').val(), ipend: $('#IpendEdit').val(), timeout: $('#PingTimeoutEdit').val(), servername: """);
                // The Servername query value is HTML-encoded before being placed inside the
                // JavaScript string literal of the post data.
                writer.Write(System.Web.HttpUtility.HtmlEncode(Request["Servername"]));
                writer.Write(@""" }, function (data) {
                            var dataarr = data.split(',');
                            if (dataarr[1] == ""#FF0000"") {
                                confirmmessage.confirm = ""The estimated time frame to scan this ip range is: "" + dataarr[0] + "" Are you sure you want to add this range?"";
                            } else {
                                confirmmessage.confirm = undefined;
                            }
                            $(""#scanTimeEdit"").html(""Estimated scan time: "" + dataarr[0]);
                            $(""#scanTimeEdit"").css('color', dataarr[1]);
                        });
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(4));
                // Cases 4, 5 and 6 turn their selector into a slim select only after revealing its
                // row, so the widget is built on a visible element.
                writer.Write(@":
                        HideAll();
                        $("".assetGroup, .Schedule, .Recurring, .assetCollection"").css('display', 'table-row');
                        $('#assetGroupSelect').LSSlimSelect();
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(5));
                writer.Write(@":
                        HideAll();
                        $("".assetType, .Schedule, .Recurring"").css('display', 'table-row');
                        $('#assetType').LSSlimSelect();
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(6));
                writer.Write(@":
                        HideAll();
                        $("".assetReport, .Schedule, .Recurring"").css('display', 'table-row');
                        $('#report').LSSlimSelect();
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(7));
                writer.Write(@":
                        HideAll();
                        $("".Target, .DomainNetbios, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(8));
                writer.Write(@":
                        HideAll();
                        $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(9));
                writer.Write(@":
                        HideAll();
                        $("".AdsiPath, .DomainNetbios, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(10));
                writer.Write(@":
                        HideAll();
                        $("".Target, .DomainNetbios, .Recurring"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(11));
                writer.Write(@":
                        HideAll();
                        $("".AdsiPath, .DomainNetbios, .Recurring"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(12));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                // This test runs on the server, so the warning line is either written into the
                // case or left out entirely. When the license check passes, nothing is written,
                // and the warning stays hidden by HideAll.
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(13));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(14));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule, .azureSubscription"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(15));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(16));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                    ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                    ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(17));
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(18));
                // Case 18 writes "18" into hiddenTarget again, overwriting the value set before
                // the switch with the same number. Cases 19, 20 and 21 do the same with their own
                // numbers.
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $(""#hiddenTarget"").val(""18"");
                        ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(19));
                // Case 19 reveals the office365v2info text. Cases 20 and 21 reveal their own info
                // elements in the same way.
                writer.Write(@":
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                            $('.office365v2info').show();
                        $(""#hiddenTarget"").val(""19"");
                        ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                            $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break;
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(20));
                writer.Write(@": 
                       HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $('.intunev2info').show();
                        $(""#hiddenTarget"").val(""20"");
                        ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                        $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                writer.Write(@"
                        break; 
                    case ");
                writer.Write(System.Web.HttpUtility.HtmlEncode(21));
                writer.Write(@": /* Microsoft Entra ID (Azure Active Directory) */
                        HideAll();
                        $("".Recurring, .Schedule"").css('display', 'table-row');
                        $("".assetCollection"").css('display', 'none');
                        $('.azureadinfo').show();
                        $(""#hiddenTarget"").val(""21"");
                        ");
                if (!Miletra.FeatureToggles.LsLicense.HasAccessToFeatures()) {
                    writer.Write(@"
                            $('.unlimitedassetswarning').removeClass('hide');
                        ");
                }
                // After the switch, disableEditCheckbox applies the edit form's pairwise locks: a
                // checked ping box disables save-pinged and vice versa, and the same holds for the
                // Windows pair. Spinners block typed keys here as well. Filter rows added by the
                // OU, resource group and site buttons can be deleted through the document-level
                // handler. On focusout, the IP edit boxes are trimmed only when both hold a value.
                writer.Write(@"
                        break;
                }

                disableEditCheckbox();

                $(document).off('keydown', '#acteditscantargetFrm .spinner');
                $(document).on('keydown', '#acteditscantargetFrm .spinner', function (event) {
                    event.preventDefault();
                });
                $('#acteditscantargetFrm .spinner').numeric();
                $('#acteditscantargetFrm .spinner').spinner();
            });

            function HideAll() {
                $('.assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath,  .DomainAS, .Target, .DomainNetbios, .ActiveScanning, .azureSubscription, .office365v2info, .intunev2info').css('display', 'none');
                $('.unlimitedassetswarning').attr('class', 'unlimitedassetswarning hide');
            }

            $("".AddOUFilter"").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>OU Filter:</td><td><input type=""text"" name=""OUFilter"" style=""width: 230px;"" class=""OUFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
            });

            $("".AddResourceGroupFilter"").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>Resource Group Filter:</td><td><input type=""text"" name=""ResourceGroupFilter"" style=""width: 230px;"" class=""ResourceGroupFilter ResourceGroupValidation nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
            });

            $("".AddSiteFilter"").on('click', function (event) {
                event.preventDefault();
                $(this).closest('tr').after('<tr><td>Site Filter:</td><td><input type=""text"" name=""SiteFilter"" style=""width: 230px;"" class=""SiteFilter nospecialsigns""/><a href=""#"" class=""deleteinputfieldrow"">&nbsp;<img src=""../../images/delete16.png""/></a></td></tr>');
            });

            $(document).on('click', '.deleteinputfieldrow', function (event) {
                event.preventDefault();
                $(this).closest('tr').remove();
            });

            function disableEditCheckbox() {
                if ($('#chPingId').prop('checked') == true) {
                    document.getElementById('chSavePingedId').disabled = true;
                }
                else
                    document.getElementById('chSavePingedId').disabled = false;

                if ($('#chSavePingedId').prop('checked') == true) {
                    document.getElementById('chPingId').disabled = true;
                }
                else
                    document.getElementById('chPingId').disabled = false;

                if ($('#chWindowsId').prop('checked') == true) {
                    document.getElementById('chNewWindowsOnlyId').disabled = true;
                }
                else
                    document.getElementById('chNewWindowsOnlyId').disabled = false;

                if ($('#chNewWindowsOnlyId').prop('checked') == true) {
                    document.getElementById('chWindowsId').disabled = true;
                }
                else
                    document.getElementById('chWindowsId').disabled = false;
            }

            $(document).on('click', '#chPingId', function (e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chSavePingedId', function (e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chWindowsId', function (e) {
                disableEditCheckbox();
            });
            $(document).on('click', '#chNewWindowsOnlyId', function (e) {
                disableEditCheckbox();
            });

            $(document).ready(function () {
                $(""#IpstartEdit, #IpendEdit"").keydown(function (event) {
                    if (event.keyCode == 32) {
                        event.preventDefault();
                    }
                });

                $(""#IpstartEdit, #IpendEdit"").focusout(function (event) {
                    if ($(""#IpstartEdit"").val() != '' && $(""#IpendEdit"").val() != '') {
                        var trimmedStartIp = $.trim($(""#IpstartEdit"").val());
                        var trimmedEndIp = $.trim($(""#IpendEdit"").val());
                        $(""#IpstartEdit"").val(trimmedStartIp);
                        $(""#IpendEdit"").val(trimmedEndIp);
                    }
                });
            });

        </script>

        <style>
            .DomainNetbios, .DomainAS, .ActiveScanning, .assetGroup, .SiteAS, .Workgroup, .IPAddress, .assetType, .Schedule, .assetReport, .Recurring, .AdsiOrNetbios, .AdsiPath, .Target {
                display: none;
            }

            .deleteinputfieldrow {
                text-decoration: none !important;
            }

            #scanTimeEdit {
                position: absolute;
                left: 23px;
                margin-bottom: 10px;
                margin-top: -15px;
            }

            @-moz-document url-prefix() {
                #scanTimeEdit {
                    position: absolute;
                    left: 0px;
                    margin-bottom: 10px;
                    margin-top: -15px;
                }
            }

            #acteditscantargetFrm input[type='checkbox'] {
                margin-top: 2px;
            }

            #acteditscantargetFrm .ui-spinner { 
                float: left; 
            } 
        </style>

    ");
                // Controls[5] is the edit-target form, and its ids must match those the script
                // uses, such as IpstartEdit, IpendEdit, scanTimeEdit and hiddenTarget.
                container.Controls[5].RenderControl(writer);
                writer.Write("\r\n\r\n    \r\n");
                return;
            }

            // The preferred domain controller check is nested under the non-postback test, so both
            // the add and edit actions render the same fragment, Controls[6].
            if (!IsPostBack)
            {
                if (Request["action"] == "AddPreferredDomainController" || Request["action"] == "EditPreferredDomainController")
                {
                    container.Controls[6].RenderControl(writer);
                    writer.Write("\r\n");
                    return;
                }
            }

            //change exclusion type and scanningservers
            if (!IsPostBack && Request["action"] == "changeExclusionServers")
            {
                // In the exclusion-servers script, each per-server reason select finds its comment
                // box by id. substring(20) drops the first 20 characters of the select's id and
                // appends the rest to "comment". For example, an id of "assetexclusionreasonSRV1"
                // gives "SRV1" and looks up "commentSRV1". The value '-1' shows that comment;
                // other values hide and clear it. If no such element exists, the lookup returns
                // null and the style access throws.
                writer.Write(@"
    <style type=""text/css"">
        #editExclusionfrm tr {
            border-bottom: solid 1px #cccccc;
        }

        #editExclusionfrm label {
            float: left;
            width: 200px;
        }
    </style>
    <script type=""text/javascript"">
        $(document).off('change', '#isGlobal');
        $(document).on('change', '#isGlobal', function () {
            if ($(this).prop('checked')) $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', true).parent().parent().css(""background"", ""var(--surface-highlight)"");
            else $('#chooseScanningServers input:not(""#isGlobal"")').prop('checked', false).parent().parent().css(""background"", ""none"");
        });
        $(document).off('change', '#chooseScanningServers input:not(""#isGlobal"")');
        $(document).on('change', '#chooseScanningServers input:not(""#isGlobal"")', function () {
            if ($(this).prop('checked')) {
                $(this).parent().parent().css(""background"", ""var(--surface-highlight)"");
            } else {
                $(this).parent().parent().css(""background"", ""none"");
            }

            if ($('#chooseScanningServers input:not(""#isGlobal""):not(:checked)').length === 0) $('#isGlobal').prop('checked', true);
            else $('#isGlobal').prop('checked', false);
        });

        $(document).off('change', '.assetexclusionreason_multipleservers');
        $(document).on('change', '.assetexclusionreason_multipleservers', function () {
            var id = $(this).attr('id');
            var e = $(this).get(0);
            var value = e.options[e.selectedIndex].value;
            var servername = id.substring(20);
            var comment = document.getElementById(""comment"" + servername);

            if (value != '-1') {
                comment.style.display = 'none';
                comment.value = """";
            } else {
                comment.style.display = 'table-row';
            }
        });

    </script>
    ");
                // Controls[7] must contain chooseScanningServers, isGlobal and the per-server
                // reason selects with their matching comment elements.
                container.Controls[7].RenderControl(writer);
                writer.Write("\r\n");
                return;
            }

            //Delete Exclusion
            if (!IsPostBack && Request["action"] == "delExclude")
            {
                // The delete-exclusion fragment, Controls[8], is rendered without script. It needs
                // no return because this is the last statement of the method.
                container.Controls[8].RenderControl(writer);
                writer.Write("\r\n");
            }
        }
    }
}
