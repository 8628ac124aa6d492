<%@ Page Language="C#" AutoEventWireup="true" Inherits="Deployment_DeploymentActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (Request["action"] == "loadPackages")
    {
%>
    <style type="text/css">
        #sharebtn {
            background: rgb(255, 238, 214);
            color: var(--global-dark-10) !important;
        }
        #sharebtn:hover {
            background: rgb(255, 226, 185);
        }
        .packagesTopBar {
            padding-bottom: 0px;
            padding-top: 6px;
            border-left: 1px solid #b6b6b6;
            border-top-left-radius: 4px;
            border-bottom-left-radius: 4px;
        }
        .packagesTopBarNoSteps {
            border-right: 1px solid #b6b6b6;
            border-top-right-radius: 4px;
            border-bottom-right-radius: 4px;
        }
        .packagesScrolling {
            float: left;
            margin: 10px 0px 7px 0px;
            width: 462px;
        }
        .prevBtnPackages {
            float: left;
            margin-right: 7px;
            margin-top: 3px !important;
            display: inline-block;
        }
        .nextBtnPackages {
            float: left;
            margin-left: 7px;
            margin-top: 3px !important;
            display: inline-block;
        }
        .numPackagesText {
            font-weight: bold;
            margin-top: 7px;
            display: inline-block;
            width: 51%;
            float: left;
            text-align: center;
        }
        .checkboxAlign {
            vertical-align: middle;
            margin-bottom: 5px;
        }
    </style>
    <script type="text/javascript">
        var timeOut;
        var packagesPage = 0;
        var packagesFilter;
        var packagesSort = 2;
        var packagesOrder = 'asc';
        var totalPackagesCount = <%: TotalPackagesCount %>;

        $(document).ready(function () {
            window.tables = new Array();

            //Highlight current page
            $("#installLink").addClass("active");

            //Load Package
            <% if (FirstPackageId.HasValue)
               {
                   if (Request["packageID"] == null)
                   { %>
                    currentPackageID = "<%: FirstPackageId %>";
                <% }
                   else
                   { %>
                    currentPackageID = "<%: Request["packageID"] %>";
                <% } %>

                $("#packageTbl td[axis='packageID']").filter(function() {
                    return $(this).text() == currentPackageID;
                }).parent().addClass("selectedrow");
            <% } %>

            $(document).on("change", "#packageTbl input[type='checkbox']",function() {
                var row = $(this).parents().eq(1);
                var img = row.children().eq(0).find("img");
                if ($(this).is(":checked")) {
                    row.removeClass("disabledRow");
                    img.attr("src", "<%= LS.General.PathPrefix() %>images/package.png");
                }else {
                    row.addClass("disabledRow");
                    img.attr("src", "<%= LS.General.PathPrefix() %>images/package_disabled.png");
                }
            });

            $(document).on("click", "#packageTbl tbody td", function() {
                var row = $(this).parent();
                if (!$(this).parent().hasClass("dummy")) {
                    id = row.attr('data-packageId');
                    window.clearTimeout(timeOut);
                    timeOut = window.setTimeout(function() {
                        $("#packageDetails").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=getSteps&id=" + id, function() {
                            currentPackageID = id;
                            $(".selectedrow").removeClass("selectedrow");
                            row.addClass("selectedrow");
                            $('.packagesTopBar').removeClass('packagesTopBarNoSteps');
                        });
                    },25);
                } else {
                    $("#packageDetails").empty();
                    $('.packagesTopBar').addClass('packagesTopBarNoSteps');
                }
            });

            $("#importBtn").on("click", function (e) {
                e.preventDefault();
                $("body").append("<div id='DialogLoader'></div>");
                $("#DialogLoader").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=LoadImportPackage", function () {
                    $("#DialogLoader").dialog({
                        maxHeight: $(window).height(),
                        modal: "true",
                        title: "Import",
                        width: "450px",
                        resizable: false,
                        close: function () {
                            $("#DialogLoader").dialog('destroy');
                            $("#DialogLoader").remove();
                        },
                        buttons: {
                            "OK": function () {
                                $("#importForm").submit();
                            },"Cancel" : function (){
                                $("#DialogLoader").dialog('destroy');
                                $("#DialogLoader").remove();
                            }
                        }
                    });
                });
            });
        });

        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }

        function ReloadPackagesTable(packageId) {
            ShowLoading();
            $('#packagesholder').load('<%: LS.General.PathPrefix() %>deployment/CurrentPackages.aspx?page=' + encodeURI(packagesPage) + '&totalpackagescount=' + encodeURI(totalPackagesCount) + '&packagessort=' + encodeURI(packagesSort) + '&packagesorder=' + encodeURI(packagesOrder) + '&selectedpackageid=' + encodeURI(packageId), function () {
                HideLoading();
                packagesPage = parseInt($('#packagespage').val());
                if (packagesPage === 0) {
                    $('.prevpackagespage').attr('disabled', 'disabled');
                    $('.prevpackagespage').addClass('disabled');
                } else {
                    $('.prevpackagespage').removeAttr('disabled');
                    $('.prevpackagespage').removeClass('disabled');
                }
                if (packagesPage * <%: MaxPackagesPerPage %> >= totalPackagesCount - <%: MaxPackagesPerPage %>) {
                    $('.nextpackagespage').attr('disabled', 'disabled');
                    $('.nextpackagespage').addClass('disabled');
                }
                else {
                    $('.nextpackagespage').removeAttr('disabled');
                    $('.nextpackagespage').removeClass('disabled');
                }

                var packageIdWasSelected = false;
                if (packageId !== undefined) {
                    var selectedPackage = $('#packageTbl tr[data-packageid="' + packageId + '"]');
                    if (selectedPackage !== undefined && selectedPackage.length > 0) {
                        selectedPackage.find('td:first-child').trigger('click');
                        packageIdWasSelected = true;
                    }
                }

                if (!packageIdWasSelected) {
                    var selectedRow = $('#packageTbl tr.selectedrow');
                    if (selectedRow === undefined || selectedRow.length === 0) {
                        $('#packageTbl tbody tr:first-child td:first-child').trigger('click');
                    }
                }
            });
        }

        $(document).on('click', '.prevpackagespage', function (e) {
            e.preventDefault();
            if ($(this).attr('disabled') != 'disabled') {
                if (packagesPage > 0) {
                    packagesPage--;
                    $('.prevpackagespage').removeAttr('disabled');
                    $('.prevpackagespage').removeClass('disabled');
                    clearTimeout(packagesFilter);
                    packagesFilter = setTimeout(function() {
                        ReloadPackagesTable();
                    }, 100);
                } else {
                    $('.prevpackagespage').attr('disabled', 'disabled');
                    $('.prevpackagespage').addClass('disabled');
                }
            }
        });

        $(document).on('click', '.nextpackagespage', function (e) {
            e.preventDefault();
            if ($(this).attr('disabled') != 'disabled') {
                if (packagesPage * <%: MaxPackagesPerPage %> >= totalPackagesCount - <%: MaxPackagesPerPage %>) {
                    $('.nextpackagespage').attr('disabled', 'disabled');
                    $('.nextpackagespage').addClass('disabled');
                }
                else {
                    packagesPage++;
                    $('.nextpackagespage').removeAttr('disabled');
                    $('.nextpackagespage').removeClass('disabled');
                    clearTimeout(packagesFilter);
                    packagesFilter = setTimeout(function () {
                        ReloadPackagesTable();
                    }, 100);
                }
            }
        });

        $(document).on('click', '.packagessortrow th', function () {
            var rel = $(this).attr('rel');
            if (rel != undefined && rel != '') {
                if (rel == packagesSort) {
                    if (packagesOrder === 'asc') packagesOrder = 'desc';
                    else packagesOrder = 'asc';
                }
                else {
                    packagesOrder = 'asc';
                }
                packagesSort = rel;
                ReloadPackagesTable();
            }
        });

        $(document).on('click', '.actDelPackage', function (e) {
            e.preventDefault();
            var row = new Object();
            $(this).closest('tr').find('td').each(function () {
                if ($(this).attr('axis') != undefined) row[$(this).attr('axis')] = $(this).html();
            });

            CustomConfirmdialog('Are you sure you want to delete this deployment package?', function (data) {
                if (data) {
                    $.post('<%: LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=actDelPackage&page=' + encodeURI(packagesPage), row, function (response) {
                        response = JSON.parse(response);
                        if (response.Error) {
                            CustomConfirmdialog(response.Emsg, function (data) {
                                if (data) {
                                    $.post('<%: LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=' + response.Action + '&page=' + encodeURI(packagesPage), row, function (newResponse) {
                                        totalPackagesCount--;
                                        if ((totalPackagesCount) % 25 === 0) {
                                            packagesPage--;
                                        }
                                        ReloadPackagesTable();
                                        $('.packagesTopBar').addClass('packagesTopBarNoSteps');
                                        $("#packageDetails").empty();
                                    }).fail(function () {
                                        CustomAlert("An error occurred while processing the action.", "Error", "error");
                                    });
                                }
                            });
                        } else {
                            totalPackagesCount--;
                            if ((totalPackagesCount) % 25 === 0) {
                                packagesPage--;
                            }
                            ReloadPackagesTable();
                            $('.packagesTopBar').addClass('packagesTopBarNoSteps');
                            $("#packageDetails").empty();
                        }
                    }).fail(function () {
                        CustomAlert("An error occurred while removing this row.", "Error", "error");
                    });
                }
                else return false;
            });
        });

       $(document).on('click', '.actDupPackage', function (e) {
           e.preventDefault();
           var packageId = $(this).closest('tr').attr('data-packageId');
           $.post('<%: LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=duplicatepackage&packageid=' + encodeURI(packageId), '',
               function (data) {
                   var d = $.parseJSON(data);
                   if (d.Error) {
                       CustomAlert(d.Emsg, "Error", "error");
                   } else {
                       totalPackagesCount++;
                       ReloadPackagesTable(d.AddedRows[0][3]);
                   }
               }).fail(function() {
                    CustomAlert("An error occurred while duplicating this row.", "Error", "error");
               }
           );
       });

       $(document).on('click', '.addPackage', function (e) {
           e.preventDefault();
           StandardDialog('<%: LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=addPackage', "Add new deployment package", function (data) {
               var d = $.parseJSON(data);
               if (d.Error) {
                   $.each(d.ReturnValues, function (key, value) {
                       $('#addpackagefrm #' + key).addClass('verror');
                   });
                   $(".ui-dialog-buttonpane .verror").remove();
                   $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> " + d.Emsg + "</span><br></div>");

                   return false;
               }
               totalPackagesCount++;
               ReloadPackagesTable(d.AddedRows[0][3]);
           });
       });

    </script>
        <div>
            <a rel="packageTbl" class="AddForm btn addPackage" title="Add package" href="#" data-cy="deployment-newpackage">
                <img class="icon" src="<%= LS.General.PathPrefix() %>images/plus.png" /><span> New package</span>
            </a>
            <a class="btn" title="Import package" href="#" id="importBtn" style="margin-left: 5px">
                <img src="<%= LS.General.PathPrefix() %>images/import.png" style="width: 13px"/><span>&nbsp;Import</span>
            </a>
            <a class="btn" title="Download more packages" href="https://community.example/deployment-packages" id="sharebtn" style="margin-left: 5px;" target="_blank"><img src="<%= LS.General.PathPrefix() %>images/community2.png" width="13"/><span>&nbsp;Download more packages</span>
            </a>
        </div>
        <div class="leftContent" style="background-image: none;">
            <div class="topBar packagesTopBar"><span class="bold" style="padding-left: 11px;">Deployment packages</span></div>
            <div class="packagesScrolling">
                <a class="prevpackagespage notshown prevbtn disabled prevBtnPackages" href="#" disabled="disabled">
                    <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
                </a>
                <p class="packagesshown numPackagesText">&nbsp;</p>
                <a class="nextpackagespage nextbtn notshown nextBtnPackages" href="#">
                    Next
                    <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
                </a>
                <br/>
            </div>
            <div id="packagesholder">
                <% Server.Execute(LS.General.PathPrefix() + "deployment/CurrentPackages.aspx"); %>
            </div>
            <br class="clear"/>
            <br/>
            <div style="margin-top: 5px;" class="packagesScrolling">
                <a class="prevpackagespage notshown prevbtn disabled prevBtnPackages" href="#" disabled="disabled">
                    <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
                </a>
                <p class="packagesshown numPackagesText">&nbsp;</p>
                <a class="nextpackagespage nextbtn notshown nextBtnPackages" href="#">
                    Next
                    <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
                </a>
            </div>
        </div>
    <%
    }
    else if (Request["action"] == "addStep" || Request["action"] == "editStep")
    {
        if (!IsPostBack)
        {
            bool isEdit = Request["action"] == "editStep";
%>
    <script type="text/javascript">
        $(document).ready(
            function () {
                displayMsi($('#pathTxt'),$('#msiRow'));
                $(".spinner").spinner();
                $(".spinner").numeric();
                <% if (Request["stepId"] != null)
                   { %>
                setTypeForm("<%: steps.Rows.Find(Request["stepId"])["StepType"] %>",$(".typeSection"),".conditionTypeSection");
                <% }
                   else
                   { %>
                setTypeForm("installer", $(".typeSection"),".conditionTypeSection");
                <% } %>

                $(document).on("change", "#typeDrp", function () {
                    var type = $.trim($(this).find("option:selected").text());
                    setTypeForm(type, $(".typeSection"), ".conditionTypeSection");
                    resetInput();
                    conditionOpen = false;
                    $('#addCondition').hide();
                });

                <% if (isEdit && bool.Parse(CurrentStep["editmode"].ToString()))
                   {
                       switch (int.Parse(CurrentStep["StepType"].ToString()))
                       {
                           case 1: %>
                $("#installCustomCheck").prop("checked",true);
                $("#installCommandTxt").val("<%= HttpUtility.JavaScriptStringEncode(CurrentStep["Commandline"].ToString()) %>");
                enableField(true, $('#installCommandTxt'));
                enableField(false, $('#pathTxt, #paramTxt'));
                $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').prop("disabled",true);
                $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').addClass("disabled");
                createKillCommand();
                createScriptCommand();
                      <% break;
                           case 3: %>
                $("#killCustomCheck").prop("checked",true);
                $("#killCommandTxt").val("<%= HttpUtility.JavaScriptStringEncode(CurrentStep["Commandline"].ToString()) %>");
                enableField(true, $('#killCommandTxt'));
                enableField(false, $('#processTxt'));
                $('#forceCheck, #childKillCheck').prop("disabled",true);
                $('#forceCheck, #childKillCheck').addClass("disabled");
                createInstallCommand();
                createScriptCommand();
                        <% break;
                           case 4: %>
                $("#scriptCustomCheck").prop("checked",true);
                $("#scriptCommandTxt").val("<%= HttpUtility.JavaScriptStringEncode(CurrentStep["Commandline"].ToString()) %>");
                enableField(true, $('#scriptCommandTxt'));
                enableField(false, $('#scriptPathTxt, #scriptParamsTxt'));
                createInstallCommand();
                createKillCommand();
                        <% break;
                       }
                   }
                   else
                   { %>
                createInstallCommand();
                createKillCommand();
                createScriptCommand();
                <% } %>
            }
        );
    </script>
<div id="StepDialogContent" class="smallGeneralMargin" style="font-size:12px;">
<form id="stepFrm" runat="server">
    <% bool isEdit = Request["action"] == "editStep"; %>
<input type="hidden" name="packageID" value="<%: Request["packageID"] %>" />
<input type="hidden" name="stepID" value="<%: Request["stepId"] %>" />
<div id="stepTypeSection">
    <table class="contentTbl addStepTbl Tbl" style="border-collapse: collapse;">
        <tr>
            <td>
                <span class="bold">Action</span>
            </td>
            <td>
                <select id="typeDrp" name="type" data-testid="select-typeDrp" class="stylish verySmallLeftMargin">
                    <% foreach (System.Data.DataRow stepType in stepTypes.Rows)
                       { %>
                    <option value="<%: stepType["StepType"] %>" data-testid="option-<%: stepType["StepType"] %>" <% if (isEdit && CurrentStep["StepType"].ToString() == stepType["StepType"].ToString()) Response.Write("selected"); %>>
                        <%: stepType["StepTypeName"] %>
                    </option>
                    <% } %>
                </select>
            </td>
        </tr>
    </table>
    <div class="lijntje smallVerticalMargin"></div>
</div>




<div id="installer" class="typeSection" title="New Install">
    <script type="text/javascript">

        $(document).on('keyup cut paste dragend dropend', '#pathTxt',
            function () {
                displayMsi($(this), $('#msiRow'));
                createInstallCommand();
            }
        );

        $(document).on('keyup cut paste dragend dropend dragstop', '#paramTxt',
            function () {
                createInstallCommand();
            }
        );

        $(document).on('change', '#installRbtn, #repairRbtn, #uninstallRbtn, #quietChk, #noRestartChk',
            function () {
                createInstallCommand();
            }
        );

        $(document).on('change', '#installCustomCheck',
            function () {
                var dit = $(this);
                if (!$(this).prop("checked")) {
                    CustomConfirmdialog("Differences in the command field will be reset if you disable the edit mode. <br/> Are you sure?", function (success) {
                        if (success) {
                            createInstallCommand();
                            enableField(false, $('#installCommandTxt'));
                            enableField(true, $('#pathTxt, #paramTxt'));
                            $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').prop("disabled", false);
                            $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').removeClass("disabled");
                        } else {
                            dit.prop("checked", true);
                        }
                    });

                } else {
                    enableField(true, $('#installCommandTxt'));
                    enableField(false, $('#pathTxt, #paramTxt'));
                    $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').prop("disabled", true);
                    $('#noRestartChk, #quietChk, #installRbtn, #repairRbtn, #uninstallRbtn').addClass("disabled");
                }
            }
        );

        $(document).on("change", "#noRestartChk", function () {
            if ($(this).prop("checked")) {
                $("#noRestartHdn").val("/norestart");
            } else {
                $("#noRestartHdn").val("");
            }
        });

        $(document).on("change", "#quietChk", function () {
            if ($(this).prop("checked")) {
                $("#quietHdn").val("/qn");
            } else {
                $("#quietHdn").val("");
            }
        });

        $(document).on("change", "#installRbtn, #repairRbtn, #uninstallRbtn", function () {
            $("#msiOperationHdn").val($(this).val());
        });

        $(document).on("keydown", "#pathTxt, #installCommandTxt", function (event) {
            if (event.keyCode == 13) {
                event.preventDefault();
            }
        });

        $(document).on("keyup", "#installCommandTxt", function () {
            checkLength($(this));
        });

    </script>
    <table class="contentTbl addStep Tbl">
        <tr>
            <td>
                <span class="bold">Step name</span>
            </td>
            <td>
                <input type="text" class="dialogTxt stylish nospecialsigns" name="stepName" data-testid="input-stepName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["StepName"].ToString())); %>" spellcheck="false">
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Install file</span>
            </td>
            <td>
                <textarea class="dialogTxtarea stylish" id="pathTxt" name="path" rows="3" spellcheck="false" spellcheck="false"><% if (isEdit && !string.IsNullOrEmpty(CurrentStep["Path"].ToString())) Response.Write(HttpUtility.HtmlEncode(CurrentStep["Path"].ToString())); else Response.Write("{PackageShare}\\"); %></textarea>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Parameters</span>
            </td>
            <td>
                <input type="text" class="dialogTxt stylish" id="paramTxt" name="parameters" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Parameters"].ToString())); %>" spellcheck="false" />
            </td>
        </tr>
        <tr id="msiRow" style="display: none;">
            <td>
                <span class="bold">MSI options</span>
            </td>
            <td>
                <input type="hidden" name="msiOperation" id="msiOperationHdn" <%
                    if (isEdit)
                    {
                        if (CurrentStep["MSIParameters"].ToString().Contains("/i")) Response.Write("value='/i'");
                        else if (CurrentStep["MSIParameters"].ToString().Contains("/f")) Response.Write("value='/f'");
                        else if (CurrentStep["MSIParameters"].ToString().Contains("/x")) Response.Write("value='/x'");
                    }
                    else
                    {
                        Response.Write("value='/i'");
                    } %>/>
                <table>
                    <tr>
                        <td>
                            <input type="radio" name="msiOp" id="installRbtn" value="/i" <% if (!isEdit || CurrentStep["MSIParameters"].ToString().Contains("/i")) Response.Write("checked"); %> />
                        </td>
                        <td>
                            <label for="installRbtn">Install</label>
                        </td>
                        <td>
                            <input type="radio" name="msiOp" id="repairRbtn" value="/f" <% if (isEdit && CurrentStep["MSIParameters"].ToString().Contains("/f")) Response.Write("checked"); %> />
                        </td>
                        <td>
                            <label for="repairRbtn">Repair</label>
                        </td>
                        <td>
                            <input type="hidden" name="msiNoRestart" id="noRestartHdn" <% if (!isEdit || CurrentStep["MSIParameters"].ToString().Contains("/norestart")) Response.Write("value='/norestart'"); %>>
                            <input type="checkbox" id="noRestartChk" <% if (!isEdit || CurrentStep["MSIParameters"].ToString().Contains("/norestart")) Response.Write("checked"); %> />
                        </td>

                        <td>
                            <label for="noRestartChk">No restart</label>
                        </td>
                        <td>
                            <input type="hidden" name="msiQuiet" id="quietHdn" <% if (!isEdit || CurrentStep["MSIParameters"].ToString().Contains("/qn")) Response.Write("value='/qn'"); %>>
                            <input type="checkbox" id="quietChk" <% if (!isEdit || CurrentStep["MSIParameters"].ToString().Contains("/qn")) Response.Write("checked"); %> />
                        </td>
                        <td>
                            <label for="quietChk">Quiet</label>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Result command</span>
            </td>
            <td>
                <textarea id="installCommandTxt" name="command" class="dialogTxtarea readOnly stylish" style="vertical-align: middle;" rows="8" maxlength="1000" readonly="readonly" spellcheck="false"></textarea>
                <br /><span class="limitMessage" style="display: none;"></span>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><input type="checkbox" id="installCustomCheck" name="editMode" value="on" class="checkboxAlign" /><label for="installCustomCheck" style="margin-left: 4px;">Edit mode</label></td>
        </tr>
        <tr>
            <td></td>
            <td><img src="/images/warning.gif" style="vertical-align: top;margin-right: 10px;"><span class="rred" style="width: 350px;display: inline-block;font-style: italic;font-size: 11px;">Make sure there are quotes around the path and parameters if they contain spaces. Also don't replace '{PackageShare}' unless you don't want to use the share.</span></td>
        </tr>
        <tr>
            <td>
                <span class="bold">Success codes</span>
            </td>
            <td>
                <input type="text" name="succesCodes" data-testid="input-succesCodes" class="dialogTxt stylish"
                    value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Exitcodes"].ToString())); else Response.Write("0,1641,3010"); %>" spellcheck="false" />
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold" style="white-space: nowrap;">Action on success</span>
            </td>
            <td>
                <select name="success"  data-testid="select-action-success" class="stylish maxWidth">
                    <option value="-1" data-testid="option-next" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-stop-success" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-stop-failure" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                            <% }
                       } %>
                </select>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Action on failure</span>
            </td>
            <td>
                <select name="fail" data-testid="select-action-fail" class="stylish maxWidth">
                    <option value="-1" data-testid="option-fail-next" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-fail-stop-success" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-fail-stop-failure" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnFailure"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
    </table>
</div>




<script type="text/javascript">
    $(document).on("keydown", "#commandCommandTxt", function (event) {
        if (event.keyCode == 13) {
            event.preventDefault();
        }
        });

    $(document).on("keyup", "#commandCommandTxt", function () {
        checkLength($(this));
    });



</script>
<div id="command" class="typeSection">
    <table class="contentTbl addStepTbl">
        <tr>
            <td>
                <span class="bold">Step name</span>
            </td>
            <td>
                <input type="text" class="dialogTxt stylish nospecialsigns" name="stepName" data-testid="input-stepName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["StepName"].ToString())); %>" spellcheck="false">
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Command</span>
            </td>
            <td>
                <textarea class="dialogTxtarea stylish" rows="8" maxlength="1000" name="command" spellcheck="false" id="commandCommandTxt"><% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Commandline"].ToString())); %></textarea>
                <br /><span class="limitMessage" style="display: none;"></span>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Success codes</span>
            </td>
            <td>
                <input type="text" data-testid="input-succesCodes" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Exitcodes"].ToString())); else Response.Write("0,1641,3010"); %>" name="succesCodes" class="dialogTxt stylish" spellcheck="false"/>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold" style="white-space: nowrap;">Action on success</span>
            </td>
            <td>
                <select name="success" data-testid="select-action-success" class="stylish maxWidth">
                    <option value="-1" data-testid="option-next" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-stop-success" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-stop-failure" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                         <% }
                       } %>
                </select>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Action on failure</span>
            </td>
            <td>
                <select name="fail" data-testid="select-action-fail" class="stylish maxWidth">
                    <option value="-1" data-testid="option-fail-next" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-fail-stop-success" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-fail-stop-failure" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnFailure"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
    </table>
</div>




<div id="killprocess" class="typeSection">
    <script type="text/javascript">

        $(document).on('keyup cut paste dragend dropend', '#processTxt',
            function () {
                createKillCommand();
            }
        );

        $(document).on('change', '#forceCheck, #childKillCheck',
            function () {
                createKillCommand();
            }
        );

        $(document).on('change', '#killCustomCheck',
            function () {
                if (!$(this).prop("checked")) {
                    CustomConfirmdialog("Your changes will be reset if you disable the edit mode. Are you sure?", function (success) {
                        if (success) {
                            createKillCommand();
                            enableField(false, $('#killCommandTxt'));
                            enableField(true, $('#processTxt'));
                            $('#forceCheck, #childKillCheck').prop("disabled", false);
                            $('#forceCheck, #childKillCheck').removeClass("disabled");
                        } else {
                            $('#killCustomCheck').prop("checked", true);
                        }
                    });

                } else {
                    enableField(true, $('#killCommandTxt'));
                    enableField(false, $('#processTxt'));
                    $('#forceCheck, #childKillCheck').prop("disabled", true);
                    $('#forceCheck, #childKillCheck').addClass("disabled");

                }
            }
        );

        $(document).on("change", "#forceCheck", function () {
            if ($(this).prop("checked")) {
                $("#forceHdn").val("/f");
            } else {
                $("#forceHdn").val("");
            }
        });

        $(document).on("change", "#childKillCheck", function () {
            if ($(this).prop("checked")) {
                $("#childKillHdn").val("/t");
            } else {
                $("#childKillHdn").val("");
            }
        });

        $(document).on("keydown", "#killCommandTxt", function (event) {
            if (event.keyCode == 13) {
                event.preventDefault();
            }
        });

        $(document).on("keyup", "#killCommandTxt", function () {
            checkLength($(this));
        });
    </script>
    <table class="contentTbl addStepTbl">
        <tr>
            <td>
                <span class="bold">Step name</span>
            </td>
            <td>
                <input type="text" class="dialogTxt stylish nospecialsigns" name="stepName" data-testid="input-stepName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["StepName"].ToString())); %>" spellcheck="false">
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Process name</span>
            </td>
            <td>
                <input type="text" id="processTxt" class="dialogTxt stylish" data-testid="input-processTxt" name="processName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Path"].ToString())); %>" spellcheck="false"/>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Parameters</span>
            </td>

            <td style="padding-top: 8px;">
                <input type="hidden" id="forceHdn" name="forceParam" <% if (isEdit && CurrentStep["Parameters"].ToString().Contains("/f")) Response.Write("value='/f'"); %>/>
                <input type="hidden" id="childKillHdn" name="childKillParam" <% if (isEdit && CurrentStep["Parameters"].ToString().Contains("/t")) Response.Write("value='/t'"); %>/>
                <input type="checkbox" class="checkboxAlign" data-testid="chackbox-forceCheck" id="forceCheck" <% if (isEdit && CurrentStep["Parameters"].ToString().Contains("/f")) Response.Write("checked"); %>/> <label for="forceCheck">Kill forcefully</label>
                <input type="checkbox" class="checkboxAlign" data-testid="chackbox-childKillCheck" id="childKillCheck" <% if (isEdit && CurrentStep["Parameters"].ToString().Contains("/t")) Response.Write("checked"); %>/> <label for="childKillCheck">Kill child processes</label>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Command</span>
            </td>
            <td>
                <textarea rows="8" maxlength="1000" name="command" class="dialogTxtarea readOnly stylish" style="vertical-align: middle;" id="killCommandTxt" spellcheck="false" readonly><% if (isEdit) Response.Write(HttpUtility.HtmlEncode(CurrentStep["Commandline"])); %></textarea>
                <br /><span class="limitMessage" style="display: none;"></span>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><input type="checkbox" id="killCustomCheck" name="editMode" data-testid="chackbox-editMode" value="on" class="checkboxAlign" /><label for="killCustomCheck" style="margin-left: 4px;">Edit mode</label></td>
        </tr>
        <tr>
            <td>
                <span class="bold">Success codes</span>
            </td>
            <td>
                <input type="text" data-testid="input-succesCodes" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Exitcodes"].ToString())); else Response.Write("0,1641,3010"); %>" name="succesCodes" class="dialogTxt stylish" spellcheck="false"/>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold" style="white-space: nowrap;">Action on success</span>
            </td>
            <td>
                <select name="success" data-testid="select-action-success" class="stylish maxWidth">
                    <option value="-1" data-testid="option-next" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-stop-success" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-stop-failure" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                         <% }
                       } %>
                </select>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Action on failure</span>
            </td>
            <td>
                <select name="fail" data-testid="select-action-fail" class="stylish maxWidth">
                    <option value="-1" data-testid="option-fail-next" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-fail-stop-success" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-fail-stop-failure" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnFailure"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
    </table>
</div>



<div id="script" class="typeSection">
<script type="text/javascript">
    $(document).on('keyup cut paste dragend dropend', '#scriptPathTxt',
        function () {
            createScriptCommand();
        }
    );

    $(document).on('keyup cut paste dragend dropend', '#scriptParamsTxt',
        function () {
            createScriptCommand();
        }
    );

    $(document).on('change', '#scriptCustomCheck',
        function () {

            if (!$("#scriptCustomCheck").prop("checked")) {
                CustomConfirmdialog("Your changes will be reset if you disable the edit mode. Are you sure?", function (success) {
                    if (success) {
                        createScriptCommand();
                        enableField(false, $('#scriptCommandTxt'));
                        enableField(true, $('#scriptPathTxt, #scriptParamsTxt'));
                    } else {
                        $("#scriptCustomCheck").prop("checked", true);
                    }
                });

            } else {
                enableField(true, $('#scriptCommandTxt'));
                enableField(false, $('#scriptPathTxt, #scriptParamsTxt'));
            }
        }
    );

    $(document).on("keydown", "#scriptPathTxt, #scriptCommandTxt", function (event) {
        if (event.keyCode == 13) {
            event.preventDefault();
        }
    });

    $(document).on("keyup", "#scriptCommandTxt", function () {
        checkLength($(this));
    });
</script>
    <table class="contentTbl addStepTbl">
        <tr>
            <td>
                <span class="bold">Step name</span>
            </td>
            <td>
                <input type="text" class="dialogTxt stylish nospecialsigns" name="stepName" data-testid="input-stepName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["StepName"].ToString())); %>" spellcheck="false">
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Script path</span>
            </td>
            <td>
                <textarea class="dialogTxtarea stylish" id="scriptPathTxt" name="path" rows="3" spellcheck="false" ><% if (isEdit && !string.IsNullOrEmpty(CurrentStep["Path"].ToString())) Response.Write(HttpUtility.HtmlEncode(CurrentStep["Path"])); else Response.Write("{PackageShare}\\"); %></textarea>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Parameters</span>
            </td>
            <td>
                <input type="text" class="dialogTxt stylish" id="scriptParamsTxt" name="parameters" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Parameters"].ToString())); %>" spellcheck="false"/>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Result command</span>
            </td>
            <td>
                <textarea id="scriptCommandTxt" name="command" class="dialogTxtarea readOnly stylish" style="vertical-align: middle;"  rows="8" maxlength="1000" spellcheck="false" readonly></textarea>
                <br /><span class="limitMessage" style="display: none;"></span>
            </td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type="checkbox" id="scriptCustomCheck" name="editMode" value="on" class="checkboxAlign" /><label for="scriptCustomCheck" style="margin-left: 4px;">Edit Mode</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><img src="/images/warning.gif" style="vertical-align: top;margin-right: 10px;"><span class="rred" style="width: 350px;display: inline-block;font-style: italic;font-size: 11px;">Make sure there are quotes around the path and parameters if they contain spaces. Also don't replace '{PackageShare}' unless you don't want to use the share.</span></td>
        </tr>
        <tr>
            <td>
                <span class="bold">Success codes</span>
            </td>
            <td>
                <input type="text" name="succesCodes" data-testid="input-succesCodes" class="dialogTxt stylish"
                    value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Exitcodes"].ToString())); else Response.Write("0,1641,3010"); %>" spellcheck="false"/>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold" style="white-space: nowrap;">Action on success</span>
            </td>
            <td>
                <select name="success" data-testid="select-action-success" class="stylish maxWidth">
                    <option value="-1" data-testid="option-next" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-stop-success" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-stop-failure" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Action on failure</span>
            </td>
            <td>
                <select name="fail" data-testid="select-action-fail" class="stylish maxWidth">
                    <option value="-1" data-testid="option-fail-next" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-fail-stop-success" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-fail-stop-failure" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnFailure"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
    </table>
</div>






<div id="condition" class="typeSection">
    <script type="text/javascript">
        var createdConditions = {};

        var indexes = {
            conditionType: 0,
            conditionID: 1,
            specificationOne: 2,
            specificationTwo: 3,
            condition: 4,
            value: 5,
            edit: 6,
            del: 7
        };

        $(document).ready(function () {
                window.tables["conditionTbl"] = MakeConfigtablesArray("#conditionTbl", "DeploymentActions.aspx", {
                    "aoColumnDefs": [
                        {
                            "mRender": function () {
                                var temp = $("<div/>");
                                var link = $("<a/>").addClass("editlink");
                                var img = $("<img />", { src: '<%= LS.General.PathPrefix() %>images/edit.png' }).addClass("left icon2");
                            img.appendTo(link);
                            img.appendTo(link);
                            link.appendTo(temp);
                            return temp.html();
                        },
                        "aTargets": [indexes["edit"]]
                        },
                        {
                            "mRender": function () {
                                var temp = $("<div/>");
                                var link = $("<a/>").addClass("deletelink");
                                var img = $("<img />", { src: '<%= LS.General.PathPrefix() %>images/delete16.png' }).addClass("left icon2");
                                img.appendTo(link);
                                link.appendTo(temp);
                                return temp.html();
                            },
                            "aTargets": [indexes["del"]]
                        }
                ],
                "aaSorting": [[1, "asc"]]
            }, "")["conditionTbl"];

            window.tables["conditionTbl"].newRowCount = 0;
            $('#addCondition').hide();
            setTypeForm("conditionTypeSection1", $(".conditionTypeSection"));

            <% if (Request["action"] == "editStep")
               {
                   foreach (System.Data.DataRow stepCondition in StepConditions.Rows)
                   { %>
            var condition = ["<%: stepCondition["ConditionTypeID"] %>", <%: stepCondition["ConditionID"] %>,
                "<%= HttpUtility.JavaScriptStringEncode(stepCondition["SpecificationOne"].ToString()) %>",
                "<%= (string)stepCondition["ConditionType"] == "Registry" && stepCondition["SpecificationTwo"] == DBNull.Value ? "(Default)" : HttpUtility.JavaScriptStringEncode(stepCondition["SpecificationTwo"].ToString()) %>",
                <%: stepCondition["ConditionNameID"] %>,
                "<%= HttpUtility.JavaScriptStringEncode(stepCondition["Value"].ToString()) %>", ''];
            createdConditions[<%: stepCondition["ConditionID"] %>] = condition;
            <% }
               } %>
            $("#conditionHdn").val(JSON.stringify(createdConditions));
        });

        $(document).off("change", "#conditionTypeDrp");
        $(document).on("change", "#conditionTypeDrp", function () {
            var type = $(this).find("option:selected").val();
            setTypeForm("conditionTypeSection" + type, $(".conditionTypeSection"));
            swapCondition("#conditionTypeSection" + type + " select");
        });

        $(document).off('click', '#addBtn');
        $(document).on('click', '#addBtn', function () {
            $('#addCondition').hide();
            resetInput();
            conditionOpen = true;
            $('#addCondition').show();
        }
        );

        $(document).off('click', '#close');
        $(document).on('click', '#close', function () {
            $('#addCondition').hide();
            conditionOpen = false;
            resetInput();
        });

        $(document).off('click', '.deletelink');
        $(document).on('click', '.deletelink', function () {
            doDelete(this);
        });

        $(document).off('click', '.editlink');
        $(document).on('click', '.editlink', function () {
            showEdit(this);
        });

        $(document).off('click', '.addConditionBtn');
        $(document).on('click', '.addConditionBtn', function (event) {
            var success;
            event.preventDefault();
            success = saveCondition();
            if (success) {
                conditionOpen = false;
                $('#addCondition').hide();
                resetInput();
            }
        });

        function saveCondition() {
            var valid = true;

            var conditionTypeID = $("#addConditionTbl #conditionTypeDrp").val();
            var conditionType = $("#addConditionTbl #conditionTypeDrp option:selected").text();

            var textBars = $("#conditionTypeSection" + conditionTypeID + " input:enabled");
            var drpdwns = $("#conditionTypeSection" + conditionTypeID + " select:enabled");
            var values = {};
            textBars.each(function () {
                values[this.name] = $(this).val();
            });

            drpdwns.each(function () {
                var selected = $(this).find("option:selected");
                values[this.name] = selected.text();
                values[this.name + "ID"] = selected.val();
            });

            var specificationOne;
            var specificationTwo;
            var value;
            var conditionName = values.conditionID;

            if (values.specificationOne != undefined) {
                specificationOne = values.specificationOne;
            } else {
                specificationOne = "";
            }
            if (values.specificationTwo != undefined) {
                specificationTwo = values.specificationTwo;
            } else {
                specificationTwo = "";
            }
            if (values.value != undefined) {
                value = values.value;
            } else {
                value = "";
            }

            if (conditionTypeID == 1 || conditionTypeID == 2) {
                var message = "";
                if (specificationOne == "") {
                    valid = false;
                    if (conditionTypeID == 1) {
                        message = "Path must be filled in. ";
                    } else {
                        message = "Key name must be filled in. ";
                    }
                }
                if (specificationTwo == "") {
                    valid = false;
                    if (conditionTypeID == 1) {
                        message += "File name must be filled in. ";
                    } else {
                        message += "Value name must be filled in. ";
                    }
                }


                if (conditionTypeID == 1) {
                    if ((conditionName == 7 || conditionName == 8 || conditionName == 9 || conditionName == 10) && value == "") {
                        valid = false;
                        message += "Version must be filled in.";
                    }
                } else {
                    if ((conditionName == 3 || conditionName == 4) && value == "") {
                        valid = false;
                        message += "Value must be filled in. ";
                    }
                }

                $(".errorMessage").html(message);
            }

            if (valid) {
                if ($('#conditionIDHdn').val() == "" || $('#conditionIDHdn').val() == {}) {
                    var rowCount = window.tables["conditionTbl"].newRowCount + 1;
                    var condition = [conditionTypeID, "new_" + rowCount, values.specificationOne, values.specificationTwo, values.conditionID, values.value, ''];
                    createdConditions["new_" + rowCount] = condition;
                    var row = { "AddedRows": [[conditionType, "new_" + rowCount, htmlEncode(specificationOne), htmlEncode(specificationTwo), values.condition != undefined ? values.condition : "", htmlEncode(value), '']] };
                    AddtoTable(window.tables["conditionTbl"], row);
                } else {
                    condition = [conditionTypeID, $('#conditionIDHdn').val(), values.specificationOne, values.specificationTwo, values.conditionID, values.value, ''];
                    createdConditions[$('#conditionIDHdn').val()] = condition;
                    var editrow = $("#conditionTbl td[axis='conditionID']:contains(" + $('#conditionIDHdn').val() + ")").parent();
                    editrow.find("td[axis='conditionType']").text(conditionType);
                    editrow.find("td[axis='specificationOne']").text(specificationOne);
                    editrow.find("td[axis='specificationTwo']").text(specificationTwo);
                    editrow.find("td[axis='condition']").text(values.condition != undefined ? values.condition : "");
                    editrow.find("td[axis='value']").text(value);
                }

                $("#conditionHdn").val(JSON.stringify(createdConditions));

                $(".deletelink").unbind().on("click", function () {
                    doDelete(this);
                });

                $(".editlink").unbind().on("click", function () {
                    showEdit(this);
                });

            }
            return valid;
        }

        $(document).off('change', '.conditionDrp');
        $(document).on('change', '.conditionDrp', function () {
            swapCondition(this);
        });

        function swapCondition(selectBox) {
            var val = $(selectBox).val();
            var txt = $(selectBox).parents().eq(2).find(".valueTxt");
            var title = $(selectBox).parents().eq(2).find(".valueTitle");
            if (val == 1 || val == 2) {
                txt.prop("disabled", true);
                txt.addClass("disabled");
                txt.hide();
                title.hide();
            } else {
                txt.prop("disabled", false);
                txt.removeClass("disabled");
                txt.show();
                title.show();
            }
        }

        function doDelete(deleteLink) {
            var data = GetSubmitJSONrow($(deleteLink).parent(), deleteLink.rel);
            var datatble = $(deleteLink).closest('#conditionTbl').dataTable();
            var row = $(deleteLink).closest("tr").get(0);
            datatble.fnDeleteRow(row);
            if (datatble.fnGetData().length == 1) {
                $('#conditionTbl').hide();
            }
            delete createdConditions[data.conditionID];
            $("#conditionHdn").val(JSON.stringify(createdConditions));
        }

        function showEdit(editLink) {
            var data = GetSubmitJSONrow($(editLink).parent(), editLink.rel);
            var typeOption = $("#conditionTypeDrp option").filter(function () {
                return $(this).html() == data.conditionType;
            });

            var type = typeOption.val();

            var conditionOption = $("#conditionTypeSection" + type + " .conditionDrp option").filter(function () {
                return $(this).html() == data.condition;
            });

            var valueOption = $("#conditionTypeSection" + type + " .valueDrp option").filter(function () {
                return $(this).html() == data.value;
            });

            $('#addCondition').hide();
            typeOption.prop("selected", true);
            conditionOption.prop("selected", true);
            valueOption.prop("selected", true);
            $("#conditionTypeSection" + type + " .specificationOneTxt").val(htmlDecode(data.specificationOne));
            $("#conditionTypeSection" + type + " .specificationTwoTxt").val(htmlDecode(data.specificationTwo));
            $("#conditionTypeSection" + type + " .valueTxt").val(htmlDecode(data.value));
            setTypeForm("conditionTypeSection" + type, $(".conditionTypeSection"));
            swapCondition("#conditionTypeSection" + type + " select");
            $('#conditionIDHdn').val(data.conditionID);
            conditionOpen = true;
            $('#addCondition').show();
        }

        function resetInput() {
            $("#conditionTypeDrp").val(1);
            $(".conditionDrp").val(1);
            $('#addCondition').find("input").val("");
            $(".errorMessage").empty();
            setTypeForm("conditionTypeSection1", $(".conditionTypeSection"));
            swapCondition("#conditionTypeSection1 select");
        }

    </script>

    <style>
        .editlink, .deletelink {
            cursor: pointer;
        }
    </style>
    <input id="packageID" type="hidden" name="packageID" value="<%: Request["packageID"] %>" />
    <input id="stepID" type="hidden" name="stepId" value="<%: Request["stepId"] %>" />
    <table class="contentTbl addStepTbl">
        <tr>
            <td>
                <span class="bold">Step name</span>
            </td>
            <td>
                <input type="text" class="dialogTxt stylish nospecialsigns" name="stepName" data-testid="input-stepName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["StepName"].ToString())); %>" spellcheck="false">
            </td>
        </tr>
        <tr>

        </tr>
        <tr>
            <td>
                <label class="bold">Conditions</label>
            </td>
        </tr>
        <tr>
            <td>
                <a id="addBtn" class="btn" >
                    <img width="10" height="10" style="padding-top: 2px" src="<%= LS.General.PathPrefix() %>images/plus.png"> &nbsp;Add Condition
                </a>
            </td>
        </tr>
        <tr>
            <td colspan="2" style="padding-top:0px">
                <input type="hidden" name="conditions" id="conditionHdn" />
                <div id="addCondition" style="border: 1px solid #999999; padding: 10px; margin-top: 10px; width: 98.5%;">
                    <input type="hidden" id="conditionIDHdn" />
                        <table id="addConditionTbl" style="width: 100%;">
                            <tr>
                                <td colspan="2"><a id="close" style="float: right; cursor: pointer"><img  src="<%= LS.General.PathPrefix() %>images/closesmall.png" /></a></td>
                            </tr>
                            <tr>
                                <td style="width: 86px;">
                                    <label class="bold">Condition type</label>
                                </td>
                                <td colspan="2">
                                    <select name="conditionType" id="conditionTypeDrp" class="stylish">
                                         <% foreach (System.Data.DataRow conditionType in ConditionTypes.Rows)
                                            { %>
                                            <option  value="<%: conditionType["ConditionTypeID"] %>"><%: conditionType["TypeName"] %></option>
                                         <% } %>
                                    </select>

                                </td>
                            </tr>
                            <tr>
                                <td colspan="2">
                                    <div class="lijntje verySmallVerticalMargin" style="width: 100%;"></div>
                                    <div id="conditionTypeSection1" class="conditionTypeSection">
                                        <table style="width: 100%">
                                            <tr><td style="width: 100px" class="bold">Path</td></tr>
                                            <tr><td colspan="2"><input type="text" class="specificationOneTxt stylish dialogTxt verySerySmallBottomMargin" name="specificationOne" spellcheck="false"/></td></tr>
                                            <tr><td style="width: 100px" class="bold">File name</td></tr>
                                            <tr><td colspan="2"><input type="text" class="specificationTwoTxt stylish dialogTxt verySerySmallBottomMargin" name="specificationTwo" spellcheck="false"/></td></tr>
                                            <tr><td class="bold">Condition</td></tr>
                                            <tr><td><select name="condition" class="conditionDrp stylish">
                                                        <% foreach (System.Data.DataRow conditionName in ConditionNames[1].Rows)
                                                           { %>
                                                            <option value="<%: conditionName["ConditionNameID"] %>"><%: conditionName["ConditionName"] %></option>
                                                        <% } %>
                                                    </select>
                                                </td>
                                            </tr>
                                            <tr><td><span class="valueTitle bold">Version</span></td></tr>
                                            <tr><td colspan="2"><input type="text" class="valueTxt stylish" name="value" style="width: 437px;" spellcheck="false"/></td></tr>
                                            <tr><td><span style="white-space: nowrap" class="errorMessage"></span></td><td><a class="AddForm btn verySmallTopMargin addConditionBtn" title="Add Condition" href="#" rel="" style="float: right; margin-right: 2px;">Save</a></td></tr>
                                        </table>
                                    </div>
                                    <div id="conditionTypeSection2" class="conditionTypeSection">
                                        <table style="width: 100%">
                                            <tr><td style="width: 100px" class="bold">Key name</td></tr>
                                            <tr><td colspan="2"><input type="text" class="specificationOneTxt stylish dialogTxt verySerySmallBottomMargin" name="specificationOne" spellcheck="false"/></td></tr>
                                            <tr><td style="width: 100px" class="bold">Value name</td></tr>
                                            <tr><td colspan="2"><input type="text" class="specificationTwoTxt stylish dialogTxt verySerySmallBottomMargin" name="specificationTwo" spellcheck="false"/></td></tr>
                                            <tr><td class="bold">Condition</td></tr>
                                            <tr><td><select name="condition" class="conditionDrp stylish">
                                                        <% foreach (System.Data.DataRow conditionName in ConditionNames[2].Rows)
                                                           { %>
                                                            <option value="<%: conditionName["ConditionNameID"] %>"><%: conditionName["ConditionName"] %></option>
                                                        <% } %>
                                                    </select>
                                                </td>
                                            </tr>
                                            <tr><td><span class="valueTitle bold">Value</span></td></tr>
                                            <tr><td colspan="2"><input type="text" class="valueTxt stylish" name="value" style="width: 437px;" spellcheck="false"/></td></tr>
                                            <tr><td><span style="white-space: nowrap" class="errorMessage rred"></span></td><td><a class="AddForm btn verySmallTopMargin addConditionBtn" title="Add Condition" href="#" style="float: right; margin-right: 2px;">Save</a></td></tr>
                                        </table>
                                    </div>
                                    <div id="conditionTypeSection3" class="conditionTypeSection">
                                        <table style="width: 100%">
                                            <tr><td class="bold">Condition</td></tr>
                                            <tr><td><select name="condition" class="conditionDrp stylish">
                                                        <% foreach (System.Data.DataRow conditionName in ConditionNames[3].Rows)
                                                           { %>
                                                            <option value="<%: conditionName["ConditionNameID"] %>"><%: conditionName["ConditionName"] %></option>
                                                        <% } %>
                                                    </select>
                                                </td>
                                            </tr>
                                            <tr><td><span style="white-space: nowrap" class="errorMessage rred"></span></td><td><a class="AddForm btn verySmallTopMargin addConditionBtn" title="Add Condition" href="#" rel="" style="float: right; margin-right: 2px;">Save</a></td></tr>
                                        </table>
                                    </div>
                                    <div id="conditionTypeSection4" class="conditionTypeSection">
                                        <table style="width: 100%">
                                            <tr><td class="bold">Value</td></tr>
                                            <tr><td>
                                                    <select name="value" class="valueDrp stylish">
                                                        <% foreach (string os in oss)
                                                           { %>
                                                            <option value="<%: os %>"><%: os %></option>
                                                        <% } %>
                                                    </select>
                                                </td>
                                            </tr>
                                            <tr><td><span style="white-space: nowrap" class="errorMessage rred"></span></td><td><a class="AddForm btn verySmallTopMargin addConditionBtn" title="Add Condition" href="#" rel="" style="float: right; margin-right: 2px;">Save</a></td></tr>
                                        </table>
                                    </div>
                                </td>
                            </tr>
                        </table>
                </div>
            </td>
        </tr>
        <tr>
            <td colspan="2" style="padding-top:0px;padding-right: 0px;">
                <table id="conditionTbl" class="configtable dataTable smallTopMargin" style="width:504px">
                    <thead class="tableHeader">
                        <tr>
                            <th>
                                <span>Condition type</span>
                            </th>
                            <th class="dummy">
                            </th>
                            <th>
                                <span>Path / Key name</span>
                            </th>
                            <th>
                                <span>File name / Name value</span>
                            </th>
                            <th>
                                <span>Condition</span>
                            </th>
                            <th>
                                <span>Value</span>
                            </th>
                            <th></th>
                            <th>
                            </th>
                        </tr>
                    </thead>
                    <tbody>
                        <% if (StepConditions != null)
                           {
                               foreach (System.Data.DataRow stepCondition in StepConditions.Rows)
                               { %>
                        <tr id="<%: stepCondition["ConditionID"] %>">
                            <td class="lock" axis="conditionType"><%: stepCondition["ConditionType"] %></td>
                            <td class="dummy" axis="conditionID"><%: stepCondition["ConditionID"] %></td>
                            <td class="lock shortendText bigTd" style="max-width: 300px" axis="specificationOne"><%: stepCondition["SpecificationOne"].ToString() %></td>
                            <td class="lock shortendText mediumTd" style="max-width: 150px" axis="specificationTwo"><% if ((string)stepCondition["ConditionType"] == "Registry" && stepCondition["SpecificationTwo"] == DBNull.Value) Response.Write("(Default)"); else Response.Write(HttpUtility.HtmlEncode(stepCondition["SpecificationTwo"].ToString())); %></td>
                            <td class="lock" axis="condition"><%: stepCondition["ConditionName"] %></td>
                            <td class="lock shortendText mediumTd" axis="value"><%: stepCondition["Value"] %></td>
                            <td></td>
                            <td></td>
                        </tr>
                        <% }
                           } %>
                        <tr class="dummy">
                            <td class="lock" axis="conditionType"></td>
                            <td class="dummy" axis="conditionID"></td>
                            <td class="lock shortendText bigTd" axis="specificationOne"></td>
                            <td class="lock shortendText mediumTd" axis="specificationTwo"></td>
                            <td class="lock" axis="condition"></td>
                            <td class="lock shortendText mediumTd" axis="value"></td>
                            <td></td>
                            <td></td>
                        </tr>
                    </tbody>
                </table>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold" style="white-space: nowrap;">Action on success</span>
            </td>
            <td>
                <select name="success" data-testid="select-action-success" class="stylish maxWidth">
                    <option value="-1" data-testid="option-next" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-stop-success" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-stop-failure" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %></option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Action on failure</span>
            </td>
            <td>
                <select name="fail" data-testid="select-action-fail" class="stylish maxWidth">
                    <option value="-1" data-testid="option-fail-next" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-1") Response.Write("selected"); %>>
                        Next</option>
                    <option value="-2" data-testid="option-fail-stop-success" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-2") Response.Write("selected"); %>>
                        Stop (Success)</option>
                    <option value="-3" data-testid="option-fail-stop-failure" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-3") Response.Write("selected"); %>>
                        Stop (Failure)</option>
                    <% foreach (System.Data.DataRow step in steps.Rows)
                       {
                           if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                           { %>
                    <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnFailure"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                        <%: step["StepName"] %>
                    </option>
                    <% }
                       } %>
                </select>
            </td>
        </tr>
    </table>
</div>
 
<div id="MSIUninstaller" class="typeSection">
    <script type="text/javascript">
        var softTable = $('#softTable').dataTable({
            "bPaginate":   false,
            "bServerSide": true,
            "sAjaxSource": "DeploymentActions.aspx?action=getsoftwarelist",
            "bScrollCollapse": true,
            "width": 450,
            "bAutoWidth": false, //speed boost
            "bDeferRender": true, //speed boost
            "iDisplayLength": -1,
            "sScrollY": 125,
            "fnInitComplete": function (oSettings, json) {
                <% if (isEdit)
                   { %>
                $("#softTable.selecttable tbody tr").filter(function(){return ($(this).find("td:nth-child(2)").text()=="<%: HttpUtility.JavaScriptStringEncode(CurrentStep["MSIVersion"].ToString()) %>" && $(this).find("td:nth-child(1)").text()=="<%: HttpUtility.JavaScriptStringEncode(CurrentStep["MSIName"].ToString()) %>")}).addClass("selectedrow");
                <% } %>

                $(".colsearch").on("keyup cut paste", function (parameters) { softTable.fnFilter(this.value, $(this).parent().index()); });

                $(document).off("click", "#softTable.selecttable tbody tr");
                $(document).on("click", "#softTable.selecttable tbody tr", function (event) {
                    $("#softTable.selecttable tbody tr").removeClass("selectedrow");
                    if (!$(this).hasClass("selectedrow")) $(this).addClass("selectedrow");
                    $("#softNameTxt").val($(this).find("td:nth-child(1)").html());
                    $("#versionTxt").val($(this).find("td:nth-child(2)").html());
                });
            },
            "aoColumns": [
                { "sWidth": "250px" },
                { "sWidth": "200px" }
            ]
        });

        $(document).ready(function () {
            $(".info").tooltip();
        });
    </script>
    <table class="contentTbl addStepTbl">
            <tr>
                <td>
                    <span class="bold">Step name</span>
                </td>
                <td>
                    <input type="text" class="dialogTxt stylish nospecialsigns" name="stepName" data-testid="input-stepName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["StepName"].ToString())); %>" spellcheck="false"/>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <span class="bold">Software</span>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <div class="lijntje"></div>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                        <table class="dataTable selecttable" id="softTable">
                            <thead>
                                <tr>
                                    <th style="white-space: nowrap; width: 300px;">Software name</th>
                                    <th>Software version</th>
                                </tr>
                                <tr>
                                    <th><input type="text" id="softNameSearch" class="colsearch stylish" data-testid="input-colsearch-softNameSearch" style="width:285px" spellcheck="false"/></th>
                                    <th><input type="text" id="versionSearch" class="colsearch stylish" data-testid="input-colsearch-versionSearch" style="width: 197px" spellcheck="false"/></th>
                                </tr>
                            </thead>
                            <tbody>
                            </tbody>
                        </table>
                </td>
            </tr>
            <tr>
                <td>
                    <span class="bold">Software name</span>
                </td>
                <td>
                    <input id="softNameTxt" class="dialogTxt stylish" style="width: 80%" name="MSIName" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["MSIName"].ToString())); %>"/>
                    <img class="info" style="position: relative; top: 5px;margin-left: 5px;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" title="You can use '%' as wildcard in the software name and version. When multiple softwares are found, only one will be uninstalled. e.g: %firefox 5.%"/>
                </td>
            </tr>
            <tr>
                <td>
                    <span class="bold">Software version</span>
                </td>
                <td>
                    <input id="versionTxt" class="dialogTxt stylish" name="MSIVersion" value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["MSIVersion"].ToString())); %>"/>
                </td>
            </tr>
            <tr>
                <td colspan="2">
                    <div class="lijntje"></div>
                </td>
            </tr>
            <tr>
                <td>
                    <span class="bold">Success codes</span>
                </td>
                <td>
                    <input type="text" name="succesCodes" data-testid="input-succesCodes" class="dialogTxt stylish"
                        value="<% if (isEdit) Response.Write(HttpUtility.HtmlAttributeEncode(CurrentStep["Exitcodes"].ToString())); else Response.Write("0,1641,3010"); %>" spellcheck="false"/>
                </td>
            </tr>
            <tr>
                <td>
                    <span class="bold" style="white-space: nowrap;">Action on success</span>
                </td>
                <td>
                    <select name="success" data-testid="select-action-success" class="stylish maxWidth">
                        <option value="-1" data-testid="option-next" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-1") Response.Write("selected"); %>>
                            Next</option>
                        <option value="-2" data-testid="option-stop-success" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-2") Response.Write("selected"); %>>
                            Stop (Success)</option>
                        <option value="-3" data-testid="option-stop-failure" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == "-3") Response.Write("selected"); %>>
                            Stop (Failure)</option>
                        <% foreach (System.Data.DataRow step in steps.Rows)
                           {
                               if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                               { %>
                        <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnSuccess"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                            <%: step["StepName"] %></option>
                        <% }
                           } %>
                    </select>
                </td>
            </tr>
            <tr>
                <td>
                    <span class="bold">Action on failure</span>
                </td>
                <td>
                    <select name="fail" data-testid="select-action-fail" class="stylish maxWidth">
                        <option value="-1" data-testid="option-fail-next" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-1") Response.Write("selected"); %>>
                            Next</option>
                        <option value="-2" data-testid="option-fail-stop-success" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-2") Response.Write("selected"); %>>
                            Stop (Success)</option>
                        <option value="-3" data-testid="option-fail-stop-failure" <% if (isEdit && CurrentStep["OnFailure"].ToString() == "-3") Response.Write("selected"); %>>
                            Stop (Failure)</option>
                        <% foreach (System.Data.DataRow step in steps.Rows)
                           {
                               if (isEdit && step["PackageStepID"].ToString() != CurrentStep["PackageStepID"].ToString() || Request["action"] == "addStep")
                               { %>
                                <option value="<%: step["StepNr"] %>" <% if (isEdit && CurrentStep["OnFailure"].ToString() == step["StepNr"].ToString()) Response.Write("selected"); %>>
                                    <%: step["StepName"] %>
                                </option>
                                <% }
                           } %>
                    </select>
                </td>
            </tr>
        </table>
</div>
</form>
</div>
  <%
        }
    }
    else if (Request["action"] == "addPackage" && !IsPostBack)
    {
%>
    <script type="text/javascript">

        $(document).ready(
            function () {
                $(".spinner").spinner();
                $(".spinner").numeric();
                $(".shutdownSpinner").spinner("disable");
                var tooltip = "WARNING: Don't configure lower than expected execution time or the deployment will be interrupted! The execution of the package will end when this time has passed to make sure no unnecessary processes keep running.";
                $(".infoIcon").attr("title", tooltip);
                $(".infoIcon").tooltip();

            });

        $(".spinner").bind("keydown", function (event) {
            event.preventDefault();
        });

        $("input.shutdownOption:checkbox").click(
                    function () {
                        radioCheckbox($(this));
                    }
                );


        $(".shutdownOption").on("change", function () {
            if ($(".shutdownOption").is(":checked")) {
                $(".shutdownSpinner").spinner("enable");
            } else {
                $(".shutdownSpinner").spinner("disable");
            }
        });

    </script>
        <div class="smallGeneralMargin" style="font-size: 12px">
    <form id="addpackagefrm" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup">
    <table class="contentTblDeployment addStepTbl">
        <tr>
            <td>
                <span class="bold">Deployment package name</span>
            </td>
        </tr>
        <tr>
            <td colspan="2" style="padding-right: 0px">
                <input type="text" name="packageName" class="dialogTxt stylish nospecialsigns" data-testid="input-deployment-package-name" maxlength="255" spellcheck="false" style="width: 100%;"/>
            </td>
        </tr>
        <tr>
            <td>
                <span class="bold">Deployment package description</span>
            </td>
        </tr>
        <tr>
            <td colspan="2" style="padding-right: 0px">
                <textarea name="description" rows="4" class="dialogTxtarea stylish" data-testid="input-deployment-package-description" spellcheck="false" style="width: 100%;"></textarea>
            </td>
        </tr>
        <tr>
            <td>
                <label class="bold">Deployment package options</label>
            </td>
        </tr>
        <tr>
            <td>Maximum duration per asset</td>
            <td>
                <span>
                    <input class="spinner" name="timeOutHours" data-testid="input-spinner-timeOutHours" min="0" max="47" value="0" style="width: 25px;"/>
                    <span>hour(s)</span>
                </span>
                <span>
                    <input class="spinner" name="timeOutMins" data-testid="input-spinner-timeOutMins" min="0" max="59" value="15" style="width: 25px;"/>
                    <span>minute(s)</span>
                </span>
                <img class="infoIcon" style="top: 4px;" src="<%= LS.General.PathPrefix() %>images/warning.gif"/>
            </td>
        </tr>
        <tr>
            <td>
                <label>Final action</label>
            </td>
            <td>
                <div>
                    <div>
                        <input class="shutdownOption" id="shutdownCheck" type="checkbox" name="shutdownOption" value="1" data-testid="checkbox-shutdownOption" /><label for="shutdownCheck" style="margin-top: 3px;">Shutdown</label>
                        <input class="shutdownOption" id="rebootCheck" type="checkbox" name="shutdownOption" value="2" data-testid="checkbox-rebootOption" style="margin-left: 7px;"/><label for="rebootCheck" style="margin-top: 3px;">Reboot</label>
                        <span class="bold italic verySmallLeftMargin" style="float: left; margin-top: 3px;">after</span>
                    </div>
                </div>
            </td>
        </tr>
        <tr>
            <td/>
            <td>
                <div>
                    <span>
                        <input id="addHourSpn" name="shutdownHour" class="spinner shutdownSpinner" min="0" value="0" style="width: 25px;" disabled/>
                        <span>hour(s)</span>
                    </span>
                    <span class="verySmallLeftMargin">
                        <input id="addMinSpn" name="shutdownMin" class="spinner shutdownSpinner" min="0" value="0" style="width: 25px;" disabled/>
                        <span>minute(s)</span>
                    </span>
                    <span class="verySmallLeftMargin">
                        <input id="addSecSpn" name="shutdownSec" class="spinner shutdownSpinner" min="0" value="15" style="width: 25px;" disabled/>
                        <span>second(s)</span>
                    </span>
                </div>
            </td>
        </tr>
        <tr>
            <td><label for="rescanChkbox" >Rescan assets</label></td>
            <td><input id="rescanChkbox" name="rescan" type="checkbox" value="true" data-testid="checkbox-rescanChkbox"/></td>
        </tr>
        <tr>
            <td><span>Run mode</span></td>
            <td><span style="font-weight:bold">User defined</span></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type="radio" name="RunMode" id="chooseRbtn1" data-testid="radio-runMode-chooseRbtn1" value="-1" style="float: left;" checked/>
                <label for="chooseRbtn1" style="padding-top: 3px; margin-left: 3px;">Select on deployment</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><span style="font-weight:bold">Predefined</span></td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type="radio" name="RunMode" id="systemRbtn1" data-testid="radio-runMode-systemRbtn1" value="1" style="float: left;"/>
                <label for="systemRbtn1" style="padding-top: 3px; margin-left: 3px;">System account</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type="radio" name="RunMode" id="credentialsRbtn1" data-testid="radio-runMode-credentialsRbtn1" value="2" style="float: left;"/>
                <label for="credentialsRbtn1" style="padding-top: 3px; margin-left: 3px;">Scanning credentials</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td>
                <input type="radio" name="RunMode" id="loggedOnRbtn1" data-testid="radio-runMode-loggedOnRbtn1" value="3" style="float: left;"/>
                <label for="loggedOnRbtn1" style="padding-top: 3px; margin-left: 3px;">Currently logged on</label>
            </td>
        </tr>
    </table>
    </form>
</div>
<%
    }
    else if (Request["action"] == "getSteps" && Request["id"] != "" && CurrentPackage != null)
    {
%>

<script type="text/javascript">
    var imagePaths = {
        Installer: "<%= LS.General.PathPrefix() %>images/installer2.png",
        Command: "<%= LS.General.PathPrefix() %>images/terminal16.png",
        KillProcess: "<%= LS.General.PathPrefix() %>images/minus.png",
        Script: "<%= LS.General.PathPrefix() %>images/file.png",
        Condition: "<%= LS.General.PathPrefix() %>images/flag_green.png",
        MSIUninstaller: "<%= LS.General.PathPrefix() %>images/uninstaller.png"
    };

    var stepIndexes =
        {
            Icon:0,
            Nr:1,
            ID:2,
            Name:3,
            Type:4,
            Success:5,
            Failure:6,
            Navigation:7,
            Edit:8,
            Delete:9
        };

    var swapReady = true;
    var conditionOpen = false;

    $(document).ready(
        function () {
            window.tables["stepTbl"] = MakeConfigtablesArray("#stepTbl", "DeploymentActions.aspx", {
                "aaSorting": [],
                "aoColumnDefs": [
                    {
                        "aTargets": [stepIndexes.Icon],
                        "mData": "",
                        "mRender": function (data, type, full) {
                            var temp = $("<div/>");
                            var img = $("<img />", { src: imagePaths[full[4]] }).css('margin', 'auto').addClass("icon2");
                            img.appendTo(temp);
                            return temp.html().replace(/"/g, '\'');
                        }

                    },
                    {
                        "aTargets": [stepIndexes.Navigation],
                        "mData": "",
                        "mRender": function() {
                                var temp = $("<div/>");
                                var container = $("<div/>");
                                container.css("width", "35px");
                                var link = $("<a/>", { href: '#' }).addClass("up");
                                var img = $("<img />", { src: '<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_up.png' }).addClass("left icon2");
                                img.appendTo(link);
                                link.appendTo(container);
                                link = $("<a/>", { href: '#' }).addClass("down");
                                img = $("<img />", { src: '<%= LS.General.PathPrefix() %>img/ContextMenu/arrow_down.png' }).addClass("left icon2");
                                img.appendTo(link);
                                link.appendTo(container);
                                container.appendTo(temp);
                                return temp.html();
                        }

                    },
                    {
                        "aTargets": [stepIndexes.Edit],
                        "mData": "",
                        "mRender": function() {
                            var temp = $("<div/>");
                            var link = $("<a/>", { href: '#' }).addClass("editStep");
                            var img = $("<img />", { src: '<%= LS.General.PathPrefix() %>images/edit.png' }).addClass("left icon2");
                            img.appendTo(link);
                            link.appendTo(temp);
                            return temp.html();
                        }
                    },
                    {

                        "aTargets": [stepIndexes.Delete],
                        "mData": "",
                        "mRender": function() {
                            var temp = $("<div/>");
                            var link = $("<a/>", { href: '#', rel: 'delStep' }).addClass("table-action-deletelink");
                            var img = $("<img />", { src: '<%= LS.General.PathPrefix() %>images/delete16.png' }).addClass("left icon2");
                            img.appendTo(link);
                            link.appendTo(temp);
                            return temp.html();
                        }
                    }]

                }, '', function (data, action) {
                    if(action == "insert" || action == "delete") {
                        $("#packageDetails").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=getSteps&id=" + "<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>");
                        $(this).attr('href', '<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editStep&id=' + "<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>" + '&stepId=' + data["stepID"]);
                    }
                },{preSubmitCheck : function () {
                    if(conditionOpen) {
                        var success = saveCondition();
                        if(success) {
                            resetInput();
                            conditionOpen = false;
                            $('#addCondition').hide();
                            return true;
                        }else {
                            CustomAlert("The condition cannot be saved because it is invalid. Please correct it first.","Invalid","error");
                            return false;
                        }
                    }else {
                        return true;
                    }
                }
                })["stepTbl"];

            var title = "<%= HttpUtility.JavaScriptStringEncode(CurrentPackage["PackageName"].ToString()) %>";
            $("#packageTitle").text(title);
            $(".spinner").numeric();
            $(".spinner").spinner();
            if(<%: CurrentPackage["ShutdownOption"] %> == 0) {
                $(".shutdownSpinner").spinner("disable");
            }
            var tooltip = "WARNING: Don't configure lower than expected execution time or the deployment will be interrupted! The execution of the package will end when this time has passed to make sure no unnecessary processes keep running.";
            $(".infoIcon").attr("title",tooltip);
            $(".infoIcon").tooltip();

            if("<%: CurrentPackage["Enabled"] %>" != "True") {
                $("#executeNow").addClass("disabledBtn");
                $("#executeNow").attr("disabled",true);
            }

            $("input.shutdownOption:checkbox").on('click',
                function () {
                    radioCheckbox($(this));
            });

            $(document).on('click', '.executeNow', function(event) {
                event.preventDefault();
                if(!$(this).is(".disabledBtn")) {
                    if ("<%= LS.CF.DeploymentActions.IsShareFilledIn() %>".toLowerCase() == "true") {
                        StandardDialog("<%= LS.General.PathPrefix() %>deployment/ScheduleActions.aspx?action=addConfig&source=package&packageID=<%: Request["id"] %>&runMod=" + $("[name='RunMode']:checked").val(), "Deploy", function(data) {
                            var r = $.parseJSON(data);
                            if (r.Error) {
                                $(".ui-dialog-buttonpane .verror").remove();
                                $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");

                                return false;
                            } else {
                                return true;
                            }
                        }, undefined, undefined, "Are you sure you want to deploy this package?");
                    } else {
                        CustomAlert("Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='<%= LS.General.PathPrefix() %>deployment/packageshares.aspx'>here</a> to enter the details.", "Warning", "warning");
                    }
                }
            });

            $(".spinner").bind("keydown", function (event) {
        event.preventDefault();
    });

    $(".editStep").on("click", function (event) {
        event.preventDefault();
        var stepId = $(this).parents().eq(1).children().eq(stepIndexes.ID).text();
        StandardDialog("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editStep&id="+"<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>"+"&stepId="+ stepId ,"Edit Step", function (data) {
            var r = $.parseJSON(data);
            if (r.Error) {
                $(".ui-dialog-buttonpane .verror").remove();
                $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");

                return false;
            }
            $("#packageDetails").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=getSteps&id=" + "<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>");
            return true;
        },undefined,undefined,undefined, {preSubmitCheck : function () {
            if(conditionOpen) {
                var success = saveCondition();
                if(success) {
                    resetInput();
                    conditionOpen = false;
                    $('#addCondition').hide();
                    return true;
                }else {
                    CustomAlert("The condition cannot be saved because it is invalid. Please correct it first.","Invalid","error");
                    return false;
                }
            }else {
                return true;
            }
        }
        });
    });

    $(".down, .up").on("click", function (event) {
        event.preventDefault();
        swapRow($(event.target));
    });

    $("#packageTbl tr").on("click", function() {
        window.clearTimeout(timeOut);
    });

    $("#packageDescription").on("keyup", function() {
        window.clearTimeout(timeOut);
        timeOut = window.setTimeout(function() {
            var value = $("#packageDescription").val();
            $.post("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editPackageDescription&id="+"<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>", { value: value });
        }, 500);
    });


    $("#packageNameTxt").on("keyup", function() {
        window.clearTimeout(timeOut);

        if($(this).val().indexOf('<') == -1 && $(this).val().indexOf('>') == -1) {
        timeOut = window.setTimeout(function() {
            var value = $("#packageNameTxt").val();
            $.post("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editPackageName&PackageID="+"<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>", { value: value });
            $("#packageTbl tr").filter(function() {
                if( $(this).find("td[axis=PackageID]").html() == "<%: Request["id"] %>"){
                    return true;
                } else {
                    return false;
                }
            }).find("td[axis=PackageName]").text(htmlEncode(value));
        }, 500);
        }else{
            CustomAlert("<%: "'<' and '>' are not allowed." %>","error","error");
        }

    });

    $(".shutdownSpinner").on("spin", function() {
        window.clearTimeout(timeOut);
        timeOut = window.setTimeout(function() {
            var secs = $("#editSecSpn").val();
            var mins = $("#editMinSpn").val();
            var hours = $("#editHourSpn").val();
            if($.isNumeric(secs) && $.isNumeric(mins) && $.isNumeric(hours)) {
                $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editShutdownTime&id=<%: Request["id"] %>', { secs: secs, mins: mins, hours: hours });
            }
        }, 500);
    });

    $(".timeoutSpinner").on("spin", function() {
        window.clearTimeout(timeOut);
        timeOut = window.setTimeout(function() {
            var mins = $("#timeoutMinSpn").val();
            var hours = $("#timeoutHourSpn").val();
            if($.isNumeric(mins) && $.isNumeric(hours)) {
                $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editTimeout&id=<%: Request["id"] %>', { mins: mins, hours: hours });
            }
        }, 500);
    });


    $("#enabledCheck").on("change", function() {
        var enabled;
        var row = $("#packageTbl tr#" + "<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>");
        var img = row.children().eq(0).find("img");
        var checkbox = row.find("input[type='checkbox']");
        if($(this).is(":checked") ) {
            enabled = 1;
            checkbox.prop("checked", true);
            row.removeClass("disabledRow");
            $("#executeNow").removeClass("disabledBtn");
            $("#executeNow").attr("disabled",false);
            img.attr("src", "<%= LS.General.PathPrefix() %>images/package.png");
        }else {
            checkbox.prop("checked", false);
            row.addClass("disabledRow");
            $("#executeNow").addClass("disabledBtn");
            $("#executeNow").attr("disabled",true);
            enabled = 2;
            img.attr("src", "<%= LS.General.PathPrefix() %>images/package_disabled.png");
        }
        $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editEnabled&packageID=<%: Request["id"] %>', { enabled: enabled});
    });

    $("#rescanChk").on("change", function() {
        $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editRescan&id=<%: Request["id"] %>', { value: $(this).is(":checked") });
    });


    $(".shutdownOption").on("change", function() {
        if ($(this).is(":checked")) {
            $(".shutdownSpinner").spinner("enable");
            $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editShutdownOption&id=<%: Request["id"] %>', { value: $(this).val() });
        } else {
            $(".shutdownSpinner").spinner("disable");
            $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editShutdownOption&id=<%: Request["id"] %>', { value: 0 });
        }
    });

    $("[name='RunMode']").on("change", function() {
            $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=editRunMode&id=<%: Request["id"] %>', { value: $(this).val() });
    });
    });



    //Checkboxes which act like radiobuttons but can be unchecked
    function radioCheckbox(element) {
        var checked = element.is(":checked");
        var group = "input:checkbox[name='" + $(element).attr("name") + "']";
        $(group).prop("checked", false);
        if (checked) {
            $(element).prop("checked", true);
        }
    }

    //For swapping the rownumbers
    function swapRow(link) {
        var current = link.parent();
        var currentRow = current.parents().eq(2);
        var currentID = currentRow.children().eq(stepIndexes.ID).text();
        var currentIndex = currentRow.index();
        var currentNr = currentRow.children().eq(stepIndexes.Nr).text();
        var swapRow;
        var swap = false;
        var dummyIndex = $("#stepTbl tbody tr.dummy").index();
        if (current.is(".up")) {
            if (currentIndex - 1 >= 0) {
                if(currentIndex - 1 != dummyIndex) {
                    swapRow = $("#stepTbl tbody tr:nth-child("+(currentIndex)+")");
                    swap = true;
                }else if(currentIndex - 2 >= 0){
                    swapRow = $("#stepTbl tbody tr:nth-child("+(currentIndex-1)+")");
                    swap = true;
                }
            }
        } else if (current.is(".down")) {
            if (currentIndex + 1 != $('#stepTbl tr').length-1) {
                if(currentIndex + 1 != dummyIndex) {
                    swapRow = $("#stepTbl tbody tr:nth-child(" + (currentIndex + 2) + ")");
                    swap = true;
                }else if(currentIndex + 2 != $('#stepTbl tr').length-1){
                    swapRow = $("#stepTbl tbody tr:nth-child("+(currentIndex+3)+")");
                    swap = true;
                }
            }
        }
        if(swap){
            if(swapReady) {
                swapReady = false;
                var swapID = swapRow.children().eq(stepIndexes.ID).text();
                var swapNr = swapRow.children().eq(stepIndexes.Nr).text();

                $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=changeStepNr',
                    { packageID: "<%: Request["id"] %>", stepID: currentID, stepNr: currentNr,
                        swapID: swapID, swapNr: swapNr}, function() {
                            $("#packageDetails").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=getSteps&id=" + "<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>",
                                function() {
                                    currentRow = $("#stepTbl #" + currentRow.attr('id'));
                                    swapRow = $("#stepTbl #" + swapRow.attr('id'));
                                    HighlightObject(currentRow);
                                    HighlightObject(swapRow);
                                    swapReady = true;
                                });
                        });
            }
        }

    }

    $(document).off('click', '#stepTbl th');
    $(document).on('click', '#stepTbl th', function () {
        setTimeout(function () {
            var packageStepNrs = '';
            $('#stepTbl tbody tr').each(function () {
                if (!$(this).hasClass('dummy')) {
                    if (packageStepNrs !== '') {
                        packageStepNrs += ',';
                    }
                    packageStepNrs += $(this).find('td[axis="nr"]').text();
                }
            });
            $.post('<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=changestepsorder', { packageID: '<%: Request["id"] %>', stepNrs: packageStepNrs }, function (data) {
                data = JSON.parse(data);
                if (data.Error) {
                    CustomAlert(data.Emsg, 'Error', 'error');
                }
                else {
                    $("#packageDetails").load("<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=getSteps&id=" + "<%= HttpUtility.JavaScriptStringEncode(Request["id"]) %>");
                }
            });
        }, 1000);
    });

</script>
<div class="rightContent">
    <div class="topBar" style="padding-bottom: 0px; padding-top: 6px;"><span id="packageTitle" class="bold" style="padding-left: 34px"></span></div>
    <div id="rightContent" style="margin-left: 20px; overflow-x: auto;">
    <table class="contentTblDeployment addSteptbl noBorderSpacing">
        <tr><td colspan="4">
                <a title="Execute now" href="#" id="executeNow" data-testid="button-executeNow" class="executeNow btn"><img src="<%= LS.General.PathPrefix() %>images/action.png" style="width: 13px;">&nbsp;<span>Deploy now</span></a>
                <a title="Export package" href="<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=ExportPackage&PackageID=<%: Request["id"] %>" class="btn" style="margin-left: 5px"><img src="<%= LS.General.PathPrefix() %>images/export2.png" style="width: 14px;">&nbsp;<span>Export</span></a>
            </td>
        </tr>
        <tr>
            <td colspan="4"><div class="lijntje"></div></td>
        </tr>
        <tr>
            <td colspan="4"></td>
        </tr>
        <tr>
            <td style="padding-top: 0px"><label class="bold">Deployment package name</label></td>
        </tr>
        <tr>
            <td colspan="4"><input type="text" id="packageNameTxt" data-testid="input-deployment-packageNameTxt" class="stylish dialogTxt" value="<%= HttpUtility.HtmlAttributeEncode(CurrentPackage["PackageName"].ToString()) %>" maxlength="255" spellcheck="false"/></td>
        </tr>
        <tr>
            <td><label class="bold">Deployment package description</label></td>
        </tr>
        <tr>
<td colspan="4"><textarea id="packageDescription" data-testid="input-deployment-packageDescription" class="stylish" spellcheck="false"><%: CurrentPackage["Description"].ToString() %></textarea></td>

        </tr>
        <tr>
            <td><label class="bold">Deployment package steps</label></td>
        </tr>
        <tr>
            <td colspan="4">
                <div style="padding: 10px; box-shadow: 1px 1px 2px rgb(175, 175, 175); border-radius:3px; border: 1px solid rgb(170, 170, 170); margin: 5px 0;">
                    <a rel="stepTbl" class="AddForm btn" data-testid="button-AddForm" title="Add step" href="<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=addStep&id=<%: Request["id"] %>">
                    <img width="10" height="10" style="padding-top: 2px" src="<%= LS.General.PathPrefix() %>images/plus.png">&nbsp;Add step
                    </a>
                    <table id="stepTbl" class="configtable editabletable selectable verySmallTopMargin" style="float: none">
                        <thead>
                            <tr class="tableHeader">
                                <th style="width: 17px">
                                </th>
                                <th style="width: 21px">
                                    Nr
                                </th>
                                <th class="dummy">
                                </th>
                                <th style="width: 200px">
                                    Name
                                </th>
                                <th style="width: 50px">
                                    Type
                                </th>
                                <th style="width: 82px">
                                    Success action
                                </th>
                                <th style="width: 58px">
                                    Fail action
                                </th>
                                <th style="width: 40px">
                                </th>
                                <th style="width: 17px">
                                </th>
                                <th style="width: 17px">
                                </th>
                            </tr>
                        </thead>
                        <tbody>
                            <% foreach (System.Data.DataRow step in steps.Rows)
                               { %>
                            <tr id="<%: step["PackageStepID"] %>">
                                <td>
                                </td>
                                <td axis="nr" class="lock"><%: step["StepNr"] %></td>
                                <td axis="stepID" class="dummy"><%: step["PackageStepID"] %></td><td axis="name"><%: step["StepName"] %></td>
                                <td axis="type" class="leftColumn lock"><%: step["StepType"] %></td>
                                <td axis="succes" nr="<%: step["OnSuccess"] %>" class="lock <%
                                    if (int.Parse(step["OnSuccess"].ToString()) == -2) Response.Write("greenText");
                                    else if (int.Parse(step["OnSuccess"].ToString()) == -3) Response.Write("redText"); %>">
                                    <%
                                    switch (int.Parse(step["OnSuccess"].ToString()))
                                    {
                                        case -1:
                                            Response.Write("Next");
                                            break;
                                        case -2:
                                            Response.Write("Stop (Success)");
                                            break;
                                        case -3:
                                            Response.Write("Stop (Failure)");
                                            break;
                                        default:
                                            Response.Write("Step " + step["OnSuccess"]);
                                            break;
                                    } %>
                                </td>
                                <td axis="fail" nr="<%: step["OnFailure"] %>" class="lock <%
                                    if (int.Parse(step["OnFailure"].ToString()) == -2) Response.Write("greenText");
                                    else if (int.Parse(step["OnFailure"].ToString()) == -3) Response.Write("redText"); %>">
                                    <%
                                    switch (int.Parse(step["OnFailure"].ToString()))
                                    {
                                        case -1:
                                            Response.Write("Next");
                                            break;
                                        case -2:
                                            Response.Write("Stop (Success)");
                                            break;
                                        case -3:
                                            Response.Write("Stop (Failure)");
                                            break;
                                        default:
                                            Response.Write("Step " + step["OnFailure"]);
                                            break;
                                    } %>
                                </td>
                                <td>
                                </td>
                                <td>
                                </td>
                                <td>
                                </td>
                            </tr>
                            <% } %>
                            <tr class="dummy">
                                <td>
                                </td>
                                <td axis="nr" class="lock">
                                </td>
                                <td axis="stepID" class="dummy">
                                </td>
                                <td axis="name">
                                </td>
                                <td axis="type" class="leftColumn lock">
                                </td>
                                <td axis="succes" class="lock greenText">
                                </td>
                                <td axis="fail" class="lock redText">
                                </td>
                                <td>
                                </td>
                                <td>
                                </td>
                                <td>
                                </td>
                            </tr>
                        </tbody>
                    </table>
                </div>
            </td>
        </tr>
        <tr>
            <td><label class="bold">Deployment package options</label></td>
        </tr>
        <tr>
            <td style="white-space: normal;"><span>Maximum duration per asset</span></td>
            <td colspan="3">
                <%
                    int timeout = int.Parse(CurrentPackage["Timeout"].ToString());
                    double minutes = Math.Floor(timeout % 3600d / 60d);
                    double hours = Math.Floor(timeout / 3600d);
                %>
                <span>
                    <input class="spinner timeoutSpinner" id="timeoutHourSpn" name="timeOutHours" min="0" max="47" value="<%: hours %>"/>
                    <span>hour(s)</span>
                </span>
                <span class="smallLeftMargin">
                    <input class="spinner timeoutSpinner" id="timeoutMinSpn" name="timeOutMins" min="0" max="59" value="<%: minutes %>"/>
                    <span>minute(s)</span>
                </span>
                <img class="infoIcon" style="top: 4px;" src="<%= LS.General.PathPrefix() %>images/warning.gif" title="WARNING: Don't configure lower than expected execution time or the deployment will be interrupted!
                 The execution of the package will end when this time has passed to make sure no unnecessary processes keep running."/>
            </td>
        </tr>
        <tr>
            <td>Final action</td>
            <td colspan="3">
                <%
                    int shutdownTime = int.Parse(CurrentPackage["ShutdownTime"].ToString());
                    double seconds = shutdownTime % 3600d % 60d;
                    minutes = Math.Floor(shutdownTime % 3600d / 60d);
                    hours = Math.Floor(shutdownTime / 3600d);
                %>
                    <div id="shutdownOptions">
                        <input id="shutdownChk" class="shutdownOption" type="checkbox" name="shutdownOption" data-testid="checkbox-shutdownOption-shutdownChk" value="1" style="vertical-align: middle;" <% if (int.Parse(CurrentPackage["ShutdownOption"].ToString()) == 1) Response.Write("checked"); %>/> <label for="shutdownChk" style="vertical-align: middle;">Shutdown</label>
                        <input id="rebootChk" class="shutdownOption" type="checkbox" name="shutdownOption" data-testid="checkbox-shutdownOption-rebootChk" value="2" style="vertical-align: middle;" <% if (int.Parse(CurrentPackage["ShutdownOption"].ToString()) == 2) Response.Write("checked"); %>/> <label for="rebootChk" style="vertical-align: middle;">Reboot</label>
                        <span class="verySmallLeftMargin" style="vertical-align: middle;">
                            <span class="bold italic">after</span>
                        </span>
                        <span class="verySmallLeftMargin" style="vertical-align: middle;">
                            <input id="editHourSpn" class="spinner shutdownSpinner" min="0" value="<%: hours %>" style="height: 15px;"/>
                            <span class="italic">hour(s)</span>
                        </span>
                        <span class="verySmallLeftMargin" style="vertical-align: middle;">
                            <input id="editMinSpn" class="spinner shutdownSpinner" min="0" value="<%: minutes %>" style="height: 15px;"/>
                            <span class="italic">minute(s)</span>
                        </span>
                        <span class="verySmallLeftMargin" style="vertical-align: middle;">
                            <input id="editSecSpn" class="spinner shutdownSpinner" min="0" value="<%: seconds %>" style="height: 15px;"/>
                            <span class="italic">second(s)</span>
                        </span>
                    </div>
               </td>
        </tr>
        <tr>
            <td><label for="rescanChk">Rescan assets</label></td>
            <td><input id="rescanChk" data-testid="checkbox-rescanChk" type="checkbox" <% if ((bool)CurrentPackage["Rescan"]) Response.Write("checked"); %>/></td>
        </tr>
        <tr>
            <td><label for="enabledCheck">Enabled</label></td>
            <td><input type="checkbox"  data-testid="checkbox-enabledCheck" id="enabledCheck" value="true" <% if ((bool)CurrentPackage["Enabled"]) Response.Write("checked"); %>/></td>
        </tr>
        <tr>
            <td><label for="systemRbtn">Run mode</label></td>
            <td><span style="font-weight:bold">User defined</span></td>
            <td>
                <input type="radio" name="RunMode" id="chooseRbtn" data-testid="radio-runMode-chooseRbtn" value="-1" style="margin-left: 0px" <%: CurrentPackage["RunMode"].ToString() == "-1" ? "checked" : "" %>/>
                <label for="chooseRbtn">Select on deployment</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td><span style="font-weight:bold">Predefined</span></td>
            <td colspan="4">
                <input type="radio" name="RunMode" id="systemRbtn" data-testid="radio-runMode-systemRbtn" value="1" style="margin-left: 0px" <%: CurrentPackage["RunMode"].ToString() == "1" ? "checked" : "" %>/>
                <label for="systemRbtn">System account</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td></td>
            <td>
                <input type="radio" name="RunMode" id="credentialsRbtn" data-testid="radio-runMode-credentialsRbtn" value="2" style="margin-left: 0px" <%: CurrentPackage["RunMode"].ToString() == "2" ? "checked" : "" %>/>
                <label for="credentialsRbtn">Scanning credentials</label>
            </td>
        </tr>
        <tr>
            <td></td>
            <td></td>
            <td>
                <input type="radio" name="RunMode" id="loggedOnRbtn" data-testid="radio-runMode-loggedOnRbtn"  value="3" style="margin-left: 0px" <%: CurrentPackage["RunMode"].ToString() == "3" ? "checked" : "" %>/>
                <label for="loggedOnRbtn">Currently logged on</label>

            </td>
        </tr>
        <tr><td style="padding-bottom: 10px"><label class="bold">Deployment package info</label></td></tr>
        <tr>
            <td style="padding: 0px 20px 10px 0px"><span>Created by</span></td>
            <td style="border-right: 1px solid #999999; padding: 0px 20px 0px 0px; vertical-align: top"><span class="italic"><%: CurrentPackage["Createdby"].ToString() %></span></td>
            <td style="padding: 0px 20px 0px 0px; vertical-align: top"><span style="margin-left:20px;">Last changed by</span></td>
            <td style="padding: 0px 20px 0px 0px; vertical-align: top"><span class="italic"><% if (CurrentPackage["ChangedBy"].ToString() != "") Response.Write(HttpUtility.HtmlEncode(CurrentPackage["ChangedBy"])); else Response.Write("Not Changed"); %></span></td>
        </tr>
        <tr>
            <td style="vertical-align: middle; padding-right: 20px !important"><span >Creation date</span></td>
            <td style="border-right: 1px solid #999999; padding-right: 20px; vertical-align: middle"><span class="italic"><%: ((DateTime)CurrentPackage["Created"]).ToString(LS.User.Current().DateTimeFormat) %></span></td>
            <td><span style="margin-left:20px; padding-right: 20px !important">Change date</span></td>
            <td><span class="italic"><% if (CurrentPackage["Lastchanged"].ToString() != "") Response.Write(((DateTime)CurrentPackage["Lastchanged"]).ToString(LS.User.Current().DateTimeFormat)); else Response.Write("Not Changed"); %></span></td>
        </tr>
    </table>
    </div>
</div>

<%
    }
    else if (Request["action"] == "LoadImportPackage" && !IsPostBack)
    {
%>
    <script type="text/javascript">
        $(document).ready(function () {
            document.getElementById('importForm').onsubmit = function () {
                document.getElementById('importForm').target = 'upload_target'; //'upload_target' is the name of the iframe
                $("#upload_target").off('load');
                $("#upload_target").on('load', function () { uploadDone(); });
            };
        });

        function uploadDone() {
            var ret = frames['upload_target'].document.getElementsByTagName("body")[0].innerHTML;
            if(ret != ""){
                var r = $.parseJSON(ret); //Parse JSON
                var success = true;
                if (!r.Error) {
                    ReloadPackagesTable();
                    CustomAlert("The package was successfully imported.", "Import", "info");
                } else {
                    success = false;
                    CustomAlert("The package could not be imported. </br> " + r.Emsg, "Import", "error");
                }
                if (success) {
                    $("#DialogLoader").dialog('destroy');
                    $("#DialogLoader").remove();
                }
            }
        }
    </script>
    <form id="importForm" method="post" action="<%= LS.General.PathPrefix() %>deployment/DeploymentActions.aspx?action=importPackage" enctype="multipart/form-data" target="upload_target">
       <div>
           <table>
               <tr>
                   <td style="padding-right:10px;"><label>Import File (XML) </label></td>
                   <td><input type="file" style="width: 300px; padding: 1px" class="stylish" name="XML" size="50" accept=".xml"/></td>
               </tr>
               <iframe id="upload_target" name="upload_target" style="width:0;height:0;border:0px solid #fff;"></iframe>
           </table>
       </div>
        <%= LS.General.GetCsrfHtml() %>
   </form>
<%
    }
%>
