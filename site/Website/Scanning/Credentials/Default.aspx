<%@ Page Title="" Language="C#" MasterPageFile="~/Scanning/Scanning.master" Inherits="scanning_Credentials_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
<%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

    <title>Credentials | Scanning</title>
    <script type="text/javascript">
        
        var mappingspage = 0;
        var mappingssort = 0;
        var mappingsorder = "asc";

        var credentialspage = 0;
        var credentialssort = 2;
        var credentialsorder = "asc";

        $(document).ready(function () {
            window.tables = new Array();

            $("#navigationLeft a#credentials").addClass("active");

            if ($("#CredentialsTable tbody tr").length === 1) $("#CredentialsTable").hide();

            $(document).on("click", ".editcred", function (event) {
                event.preventDefault();
                <% if (MigrateToNetworkDiscovery) { %> 
                    return false;
                <% } %>
                var row = $(this).closest("tr");
                var element = $(this);

                StandardDialog(this.href + "&id=" + encodeURI(row.attr("id")), element.attr('title'), function (data) {
                    var r = $.parseJSON(data);
                    if (r.Error) {
                        $.each(r.ReturnValues, function (key, value) {
                            $('#frmEditCredentials #' + key).addClass('verror');
                        });
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> " + r.Emsg + "</span><br></div>");


                        return false;
                    }
                    RefreshCredentials(true);
                });
            });

            $(document).on("click", "#CredentialsTable a.table-action-deletelink", function (event) {
                event.preventDefault();
                <% if (MigrateToNetworkDiscovery) { %> 
                    return false;
                <% } %>
                var element = this;
                var credType = $(this).closest('tr').attr('data-credtype');
                CustomConfirmdialog('Are you sure you want to delete this credential?' + (credType === '<%: 12 %>' || credType === '<%: 13 %>' || credType === '<%: 14 %>'  || credType === '<%: 15 %>' ? '<br/> This will also delete the associated scanning target.' : ''), function (data) {
                    if (data) {
                        var row = $(element).closest("tr");
                        $.post(element.href + "&id=" + row.attr("id"), function (data) {
                            RefreshCredentials(true);
                        }).fail(function (error) {
                            CustomAlert("Error while removing credential from database", "Error", "error");
                        });
                    }
                    else return false;
                });
            });


            $(document).on("click", ".addcred", function (event) {
                event.preventDefault();
                if ($(this).attr('disabled') === 'disabled') return false;
                StandardDialog(this.href, "Add new credential", function (data) {
                    var d = $.parseJSON(data);

                    if (d.Error) {
                        $.each(d.ReturnValues, function (key, value) {
                            $('#addcredfrm #' + key).addClass('verror');
                        });
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> " + d.Emsg + "</span><br></div>");


                        return false;
                    }
                    RefreshMappings(true);
                });
            });

            /*///////////////////////////             
            Sortable Credential lists
            //////////////////////////*/

            MakeSortable();



            //Move Credential Up
            $('.SortCredentialList .moveUp').on('click', function (event) {
                event.preventDefault();
                var current = $(this).parent();
                current.prev().before(current); //Change Places
                $(current.parent()).trigger('sortupdate'); //trigger update

                //animation
                current.effect("highlight", 2000);


            });
            //Move Credential Down
            $('.SortCredentialList .moveDown').on('click', function (event) {
                event.preventDefault();
                var current = $(this).parent();
                //check if next isnot global 
                if (!current.next().hasClass("ui-state-disabled")) {
                    current.next().after(current); //Change Places
                    $(current.parent()).trigger('sortupdate'); //trigger update
                    current.effect("highlight", 2000); //animation
                }
            });
            $(".SortCredentialList").disableSelection();
            //Disable ui-state-disabled links
            $(".ui-state-disabled a:not(.addCredential)").hide();

            /*////////////////////////////////////             
            Buttons Sortable Credential lists
            //////////////////////////////////*/

            //Add Credential
            $(document).on('click', '.addCredential', function (event) {
                event.preventDefault();
                <% if (MigrateToNetworkDiscovery) { %>  
                    return false; 
                <% } %> 
                var id = $(this).closest("tr").find("td[axis='id']").html();
                var dit = this;
                id = id.replace(/ /g, "%20"); //replace spaces by %20 .....
                var mtype = $(this).closest("tr").find("td[axis='type']").data("value");

                var url = this.href;
                url += "&id=" + id + "&mtype=" + mtype;

                


                if (mtype === "<%: LS.Enums.CredentialMappingType.Windows %>") url += '&currentCred=' + $(this).closest('tr').find('.CredentialBlock ul li ').attr('id').split('_')[1];

                //ADD credential
                StandardDialog(url, mtype === "<%: LS.Enums.CredentialMappingType.Windows %>" ? 'Change Credential' : 'Add Credential', function (data) {
                    data = jQuery.parseJSON(data);
                    if (data.Error) {
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> " + data.Emsg + "</span><br></div>");


                        return false;
                    }
                    var teller = 500; // SET START ID @500 
                    $(data.AddedRows).each(function () {
                        var ul = $(dit).parent().prev().find('ul');

                        var original = ul.find('li:first-child');
                        var newLi = original.clone();

                        newLi.removeClass("ui-state-disabled");
                        newLi.attr("id", teller++ + "_" + this[0]); //set ID
                        newLi.find('.litypeimg').attr("src", "<%= LS.General.PathPrefix() %>images/" + this[6]); //SET IMAGE
                        newLi.find(".liText").html(this[2]); //set TEXT
                        newLi.find(".liText").addClass("credname" + this[0]); //addclassID
                        newLi.find(".liDelete").attr("rel", this[0]); //addclassID
                        newLi.show();

                        ul.prepend(newLi); //Add new LI
                        if (mtype === "<%: LS.Enums.CredentialMappingType.Windows %>") {
                            original.remove();
                        }
                        $(newLi).find("a").show(); //show links  
                        newLi.find(".addCredential").hide();

                        //search cred and set to "in use"
                        $("#CredentialsTable tr#" + this[0]).find("td:nth-child(6)").html("<img style='margin: 0 auto;' src='<%= LS.General.PathPrefix() %>images/online.png'>");

                    });

                    //IF NEW CREDENTIAL ALSO ADD TO CRED TABLE

                    if (data.Emsg == "new credential") {
                        var newrow = $("#CredentialsTable tr.dummy").clone();
                        newrow.removeClass("dummy");
                        newrow.attr("id", data.AddedRows[0][0]);
                        $("td:nth-child(1) img", newrow).attr("src", "../../images/" + data.AddedRows[0][1] + "16.png");
                        $("td:nth-child(2)", newrow).html(data.AddedRows[0][1]);
                        $("td:nth-child(3)", newrow).html(data.AddedRows[0][2]);
                        $("td:nth-child(4)", newrow).html(data.AddedRows[0][3]);
                        $("td:nth-child(5)", newrow).html("<img style='margin: 0 auto;' src='<%= LS.General.PathPrefix() %>images/online.png'>");
                        $("#CredentialsTable tbody").append(newrow);
                        $("#CredentialsTable").show();
                    }

                    $(dit).parent().prev().find(".SortCredentialList").sortable("refresh"); //REFRESH SORTABLE
                    $(dit).parent().prev().find(".SortCredentialList").trigger("sortupdate"); //REFRESH SORTABLE
                });
            });
            //Delete Credential (sortable LI)
            $(document).on('click', '.liDelete', function (event) {
                event.preventDefault();
                <% if (MigrateToNetworkDiscovery) { %>  
                    return false; 
                <% } %>
                var element = this;
                CustomConfirmdialog('Are you sure you want to unassign this credential?', function (data) {
                    if (data) {
                        //POST DELETE
                        var id = $(element).closest("tr").find("td[axis='id']").html();


                        var CredID = element.rel;

                        var mtype = $(element).closest("tr").find("td[axis='type']").data("value");

                        var type = getCredentialMappingType(mtype);

                        var li = $(element).closest("li");
                        var varUrl = "&type=" + mtype;
                        varUrl += "&id=" + id;
                        varUrl += "&CredID=" + CredID;
                        $.post("<%= LS.General.PathPrefix() %>Scanning/Credentials/credentialsactions.aspx?action=DeleteAssignedCred" + varUrl, "", function (data) {
                            //On success
                            li.remove();
                            RefreshCredentials(true);
                        }).fail(function (data) {
                            //on error
                            CustomAlert("Error while deleting from the database", "Error", "error");
                        });
                    }
                    else return false;
                });
            });

            //Clear credentials

            $(document).on('click', 'a.clearglob', function (event) {
                event.preventDefault();
                <% if (MigrateToNetworkDiscovery) { %> 
                    return false;
                <% } %>
                var element = this;
                CustomConfirmdialog('Are you sure you want to clear this credential?', function (data) {
                    if (data) {
                        $.post(element.href, function (data) {
                            $(element).closest("tr").addClass("problemrow");
                            $(element).closest("tr").find("td.login").html("<span class='rred'>no login assigned</span>");
                        });
                    }
                    else return false;
                });
            });

            $("#importBtn").on("click", function (e) {
                e.preventDefault();
                <% if (MigrateToNetworkDiscovery) { %> 
                    return false;
                <% } %>
                $("body").append("<div id='DialogLoader'></div>");
                $("#DialogLoader").load("<%= LS.General.PathPrefix() %>Scanning/Credentials/credentialsactions.aspx?action=loadimportcredentials", function () {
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
                            },
                            "Cancel": function () {
                                $("#DialogLoader").dialog('destroy');
                                $("#DialogLoader").remove();
                            }
                        }
                    });
                });
            });

            setCredentialsTitle();
            setMappingsTitle();
        });

        function MakeSortable() {
            <% if (MigrateToNetworkDiscovery) { %>  
                return false; 
            <% } %>
            //sortable List
            $(".SortCredentialList").sortable({
                placeholder: "ui-state-highlight",
                items: "li:not(.ui-state-disabled)",
                zIndex: 5,
                beforeStop: function (event, ui) {
                    $(ui.item).effect("highlight", 2000); //animation
                }
            });
        }

        //Sortable Credentials Save to DB after sortupdate
        $(document).on('sortupdate', '.SortCredentialList', function (event, ui) {
            var orderCredID = $(this).sortable("serialize");
            var DomainName = $(this).closest('tr').find('td[axis="id"]').html();
            
            var mtype = $(this).closest('tr').find('td[axis="type"]').data("value");

            
            if (!mtype) mtype = 'All';

            //save to DB
            $.post("<%= LS.General.PathPrefix() %>Scanning/Credentials/credentialsactions.aspx?action=CredDomainPrior&domain=" + DomainName + "&type=" + mtype, orderCredID).fail(function (data) {
                CustomAlert("Error while saving priority to the database", "Error", "error");
                RefreshMappings(false);
            });
        });

        function getCredentialMappingType(mappingType) {
            var type = undefined;

            switch (mappingType) {
                case "<%: LS.Enums.CredentialMappingType.Domain %>":
                    type = 'dom';
                    break;
                case "<%: LS.Enums.CredentialMappingType.Windows %>":
                    type = 'windows';
                    break;
                case "<%: LS.Enums.CredentialMappingType.IPRange %>":
                    type = 'ipr';
                    break;
                case "<%: LS.Enums.CredentialMappingType.Aws %>":
                    type = 'aws';
                    break;
                case "<%: LS.Enums.CredentialMappingType.Office365 %>":
                    type = 'office365';
                    break;
                case "<%: LS.Enums.CredentialMappingType.Azure %>":
                    type = 'azure';
                    break;
                case "<%: LS.Enums.CredentialMappingType.Intune %>":
                    type = 'intune';
                    break;
                case "<%: LS.Enums.CredentialMappingType.Sccm %>":
                    type = 'sccm';
                    break;
                case "<%: LS.Enums.CredentialMappingType.Office365V2 %>":
                    type = 'office365v2';
                    break;
                case "<%: LS.Enums.CredentialMappingType.IntuneV2 %>":
                    type = 'intunev2';
                    break;
                case "<%: LS.Enums.CredentialMappingType.AzureAd %>":
                    type = 'azureAd';
                    break;
                case "<%: LS.Enums.CredentialMappingType.IP %>":
                    type = 'ip';
                    break;
            }

            return type;
        }

        function Checkcredinuse(CredID) {

            if(window.ipcredids.indexOf(CredID) != -1) return true;
            if($(".credname"+CredID).length != 0) return true;
            

            return false;
        }
        if(!Array.prototype.indexOf) {
            Array.prototype.indexOf = function(needle) {
                for(var i = 0; i < this.length; i++) {
                    if(this[i] === needle) {
                        return i;
                    }
                }
                return -1;
            };
        }
        
        $(document).on("click", ".addmapping", function (event) {
            event.preventDefault();
            <% if (MigrateToNetworkDiscovery) { %> 
                return false;
            <% } %>

            StandardDialog(this.href, this.title, function(data) {
                data = $.parseJSON(data);
                if (data.Error) {
                    $(".ui-dialog-buttonpane .verror").remove();
                    $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> " + data.Emsg + "</span><br></div>");

                    return false;
                }
                else RefreshMappings(true);
            });
        });
                    
        function RefreshMappings(refreshCredentials) {
            ShowLoading();
            var activefilter = $(document.activeElement);
            $('#mappingsholder').load('<%= LS.General.PathPrefix() %>Scanning/Credentials/CredentialsMappings.aspx?page=' + mappingspage,
                {mappingtypefilter: encodeURI($('#mappingtypefilter').val()), mappingtargetfilter: htmlDecode($('#mappingtargetfilter').val()), mappingcredentialfilter: encodeURI($('#mappingcredentialfilter').val()), mappingsorder: mappingsorder, mappingssort: mappingssort}, 
                function () {

                setMappingsTitle();

                $('#' + activefilter.attr('id')).focus();
                if ($('#' + activefilter.attr('id')).get(0) != undefined) {
                    try{
                        if ($('#' + activefilter.attr('id')).get(0).setSelectionRange) {
                            var len = $('#' + activefilter.attr('id')).val().length * 2;
                            $('#' + activefilter.attr('id')).get(0).setSelectionRange(len, len);
                        } else {
                            $('#' + activefilter.attr('id')).val($('#' + activefilter.attr('id')).val());
                        }
                    } catch (eee) { }
                }

                MakeSortable();
                if (refreshCredentials) RefreshCredentials(false);
                else HideLoading();
                $('.nextmappingspage').removeAttr('disabled');
                $('.prevmappingspage').removeAttr('disabled');
            });
        }

        function setMappingsTitle()
        {
            $('.mappingsshown').html(1 + mappingspage * 100 + '-' + (mappingspage * 100 + ($('#mapcredentials tbody > tr').length)) + ' of ' + $('#countmappings').html() + ' shown');
            if (parseInt($('#countmappings').html()) > (mappingspage * 100 + ($('#mapcredentials tbody > tr').length))) $('.nextmappingspage').removeClass('notshown');
            else $('.nextmappingspage').addClass('notshown');
            if (mappingspage === 0) $('.prevmappingspage').addClass('notshown');
            else $('.prevmappingspage').removeClass('notshown');

            if($($('.prevmappingspage').get(0)).hasClass('notshown') && $($('.nextmappingspage').get(0)).hasClass('notshown')) $('.mappingsscrolling').hide();
            else $('.mappingsscrolling').show();
        }

        $(document).on('change', '#mappingtypefilter', function() {
            mappingspage = 0;
            RefreshMappings(false);
        });

        $(document).on('keyup', '#mapcredentials .filtercol', function() {
            clearTimeout(window.timeout);
            mappingspage = 0;
            window.timeout = setTimeout(function () { RefreshMappings(false); }, 1000);
        });

        $(document).on('click', '.delMapping', function(e) {
            e.preventDefault();
            <% if (MigrateToNetworkDiscovery) { %> 
                return false;
            <% } %>
            var element = $(this);
            CustomConfirmdialog('Are you sure you want to delete this row?', function(data) {
                if (data) {
                    $.post(element.attr('href'), { DomainName: element.closest('tr').find('td[axis="DomainName"]').html(), type: element.closest('tr').find('td[axis="type"]').data("value"), id: element.closest('tr').find('td[axis="id"]').html()}, function(data) {
                        data = JSON.parse(data);
                        if(data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                        else RefreshMappings(true);
                    });
                }
                else return false;
            });
        });

        $(document).on('click', '.prevmappingspage', function(e) {
            e.preventDefault();
            if($(this).attr('disabled') != 'disabled') {
                $('.prevmappingspage').attr('disabled', 'disabled');
                $('.nextmappingspage').attr('disabled', 'disabled');
                mappingspage--;
            RefreshMappings(false);
            }
        });
        $(document).on('click', '.nextmappingspage', function(e) {
            e.preventDefault();
            if($(this).attr('disabled') != 'disabled') {
                $('.prevmappingspage').attr('disabled', 'disabled');
                $('.nextmappingspage').attr('disabled', 'disabled');
                mappingspage++;
            RefreshMappings(false);
            }
        });

        $(document).on('click', '.mappingssort', function() {
            if ($(this).hasClass('sorting_desc')) {
                mappingsorder = 'asc';
            }
            else if ($(this).hasClass('sorting_asc')) {
                mappingsorder = 'desc';
            }
            mappingssort = $(this).index();
            RefreshMappings(false);
        });

        function RefreshCredentials(refreshMappings) {
            ShowLoading();
            var activefilter = $(document.activeElement);
            $('#credentialsholder').load('<%= LS.General.PathPrefix() %>Scanning/Credentials/CurrentCredentials.aspx?page=' + credentialspage,
                { credentialstypefilter: encodeURI($('#credentialstypefilter').val()), credentialsnamefilter: htmlDecode($('#credentialsnamefilter').val()), credentialsloginfilter: htmlDecode($('#credentialsloginfilter').val()), credentialsapiurlfilter: htmlDecode($('#credentialsapiurlfilter').val()), credentialsorder: credentialsorder, credentialssort: credentialssort },
                function () {

                setCredentialsTitle();

                $('#' + activefilter.attr('id')).focus();
                if ($('#' + activefilter.attr('id')).get(0) != undefined) {
                    try{
                        if ($('#' + activefilter.attr('id')).get(0).setSelectionRange) {
                            var len = $('#' + activefilter.attr('id')).val().length * 2;
                            $('#' + activefilter.attr('id')).get(0).setSelectionRange(len, len);
                        } else {
                            $('#' + activefilter.attr('id')).val($('#' + activefilter.attr('id')).val());
                        }
                    } catch (eee) { }
                }
                
                MakeSortable();
                if(refreshMappings) RefreshMappings(false);
                else HideLoading();

                $('.prevcredentialspage').removeAttr('disabled');
                $('.nextcredentialspage').removeAttr('disabled');
            });
        }

        function setCredentialsTitle()
        {
            $('.credentialsshown').html(1 + credentialspage * 100 + '-' + (credentialspage * 100 + ($('#CredentialsTable tbody > tr').length)) + ' of ' + $('#countcredentials').html() + ' shown');
            if (parseInt($('#countcredentials').html()) > (credentialspage * 100 + ($('#CredentialsTable tbody > tr').length))) $('.nextcredentialspage').removeClass('notshown');
            else $('.nextcredentialspage').addClass('notshown');
            if (credentialspage === 0) $('.prevcredentialspage').addClass('notshown');
            else $('.prevcredentialspage').removeClass('notshown');

            if($($('.prevcredentialspage').get(0)).hasClass('notshown') && $($('.nextcredentialspage').get(0)).hasClass('notshown')) $('.credentialsscrolling').hide();
            else $('.credentialsscrolling').show();
        }

        $(document).on('change', '#credentialstypefilter', function() {
            credentialspage = 0;
            RefreshCredentials();
        });

        $(document).on('keyup', '#CredentialsTable .filtercol', function() {
            clearTimeout(window.timeout);
            credentialspage = 0;
            window.timeout = setTimeout(function () { RefreshCredentials(); }, 1000);
        });

        $(document).on('click', '.credentialssort', function() {
            if ($(this).hasClass('sorting_desc')) {
                credentialsorder = 'asc';
            }
            else if ($(this).hasClass('sorting_asc')) {
                credentialsorder = 'desc';
            }
            credentialssort = $(this).index();
            RefreshCredentials();
        });

        $(document).on('click', '.prevcredentialspage', function(e) {
            e.preventDefault();
            if($(this).attr('disabled') != 'disabled') {
                $('.prevcredentialspage').attr('disabled', 'disabled');
                $('.nextcredentialspage').attr('disabled', 'disabled');
                credentialspage--;
                RefreshCredentials();
            }
        });
        $(document).on('click', '.nextcredentialspage', function(e) {
            e.preventDefault();
            if($(this).attr('disabled') != 'disabled') {
                $('.prevcredentialspage').attr('disabled', 'disabled');
                $('.nextcredentialspage').attr('disabled', 'disabled');
                credentialspage++;
                RefreshCredentials();
            }
        });

        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }
    </script>
    
    <style type="text/css">
        
        
        li.ui-state-disabled {
            float: left;
            width: 100%;
           
           
        }
        li.ui-state-disabled>.addCredential {
            margin-right: 6px;           
        } 
        li.ui-state-disabled .liText {

            opacity: 0.4;
            
        }
        
        .addCredential 
        {
            font-size: 11px;
            line-height: 11px;   
            height: 10px;
        }
        
        #mapcredentials td 
        {
            vertical-align: top;   
        }
        
        .SortWrap ul {
            list-style: none;
            padding-left: 0px;
            vertical-align: top;
            margin: 0px;
        }


        .SortWrap ul li{
            padding: 3px;
        }
        
        .nodisplay
        {
            display: none;
        }
        
        #mapcredentials tr td .selectnewiprange {
	        width: 210px;
        }
        
        #CredentialsTable tbody tr:nth-child(2n), #mapcredentials tbody tr:nth-child(2n) {
            background: #f0f0f0 none repeat scroll 0 0;
        }

        .SortCredentialList li {
            width: 100%;
        }
        
        .filtercol 
        {
            width: 98%;   
        }
        
        .CredentialBlock {
            width: 235px;
        }
        
        .notshown 
        {
            visibility: hidden;   
        }
        
        .sorting_asc {
           background: url("<%= LS.General.PathPrefix() %>images/sort_desc.png") no-repeat scroll right center transparent !important;
        }
        
        .sorting_desc {
            background: url("<%= LS.General.PathPrefix() %>images/sort_asc.png") no-repeat scroll right center transparent !important;
        }

        <% if (MigrateToNetworkDiscovery) { %> 
            .editcred img, .clearglob img, #CredentialsTable .table-action-deletelink img, .delMapping img, .liDelete img {
                filter: opacity(0.3);
                cursor: default;
            }
            .SortCredentialList li:hover {
                cursor: default;
                background-color: inherit !important;
            }
        <% } %>
    </style>

</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
    <div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img class='loadingGif' style='float:left;margin-right:5px;' src='<%= LS.General.PathPrefix() %>images/loading.gif' width="24" height="24"/><div style='float:left;'>Processing ...</div></div>

    <%= new LS.CustomControls.LsConfigBarControl(){Title = "Credentials", OnlineHelp = "https://community.help.example/t5/scanning-your-network/creating-and-mapping-scanning-credentials/ta-p/64328", Top = true} %>

    <% if (ShowAddCredentialsBanner) { Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?id=addScanningCredentialsHere&display=1&type=" + 4.ToString()); } %>

    <div class="scanblockcontent">   
        <a href="<%= LS.General.PathPrefix() %>Scanning/Credentials/credentialsactions.aspx?action=addcred" rel="CredentialsTable" data-cy="btn-add-cred" title="Add new Credential" class="btn addcred" <% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>>
            <img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add new Credential
        </a>            
        <a class="btn" title="Import Credentials" href="#" id="importBtn" style="margin-left: 5px" data-cy="credentials-import" <% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>><img src="<%= LS.General.PathPrefix() %>images/import.png" style="width: 13px"/><span>&nbsp;Import</span></a>
        &nbsp;&nbsp;<a href="<%= LS.General.PathPrefix() %>templates/Credential Import<% if (!Miletra.FeatureToggles.FeatureTogglesProvider.IsLapsEnabled) { %> (old)<% } %>.xlsx?<%: LS.General.GetWebversion(false) %>" target="_blank" download="Credential Import.xlsx"><img alt="" src="<%= LS.General.PathPrefix() %>images/page_excel.png" align="absmiddle"/>&nbsp;Download import template</a>
        <br />
        <div style="float: left; width: 1267px" class="credentialsscrolling">
            <a class="prevcredentialspage notshown prevbtn" href="#" style="float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;">
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
            </a>
            <p class="credentialsshown" style="font-weight: bold; float: left;">&nbsp;</p>
            <a class="nextcredentialspage nextbtn notshown" style="float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;" href="#">
                Next
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
            </a>
            <br/>
        </div>
        <br class="clear"/>
               
        <div id="credentialsholder">
            <% Server.Execute(LS.General.PathPrefix() + "Scanning/Credentials/CurrentCredentials.aspx?page=0&credentialssort=2&credentialsorder=asc"); %>
        </div>
        <br class="clear"/>
        <br/>
        <div style="float: left; margin-top: 5px;" class="credentialsscrolling">
            <a class="prevcredentialspage notshown prevbtn" href="#" style="float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;">
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
            </a>
            <p class="credentialsshown" style="font-weight: bold; float: left;">&nbsp;</p>
            <a class="nextcredentialspage nextbtn notshown" style="float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;" href="#">
                Next
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
            </a>
        </div>
    </div>
    <br class="clear"/>          
    <% if (!((LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License)).HasAccessToFeatures()) { Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + 12.ToString()); } %>
    <br class="clear"/>

    <%= new LS.CustomControls.LsConfigBarControl(){Title = "Credential Mapping", OnlineHelp = "https://community.help.example/t5/scanning-your-network/creating-and-mapping-scanning-credentials/ta-p/64328"} %>

    <div class="scanblockcontent">   
        <a href="<%= LS.General.PathPrefix() %>Scanning/Credentials/SelectCredential.aspx?action=select&type=mapping&new=1" title="Map Credential" class="btn addmapping" rel="mapcredentials" data-cy="btn-map-credentials" <% if (MigrateToNetworkDiscovery) { %>disabled="disabled"<% } %>><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Map Credential</a><br /><br />
        <div style="float: left; width: 1267px" class="mappingsscrolling">
            <a class="prevmappingspage notshown prevbtn" href="#" style="float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;">
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
            </a>
            <p class="mappingsshown" style="font-weight: bold; float: left;">&nbsp;</p>
            <a class="nextmappingspage nextbtn notshown" style="float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;" href="#">
                Next
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
            </a>
            <br/>
        </div>
        <br class="clear"/>
               
        <div id="mappingsholder">
            <% Server.Execute(LS.General.PathPrefix() + "Scanning/Credentials/CredentialsMappings.aspx?page=0&mappingssort=2&mappingsorder=asc"); %>
        </div>
        <br class="clear"/>
        <br/>
        <div style="float: left; margin-top: 5px;" class="mappingsscrolling">
            <a class="prevmappingspage notshown prevbtn" href="#" style="float: left; font-weight: bold; margin-right: 7px; margin-top: 7px;">
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/back_enabled.png" style="margin-left: -1px; margin-right: 5px;"/>
                    Previous
            </a>
            <p class="mappingsshown" style="font-weight: bold; float: left;">&nbsp;</p>
            <a class="nextmappingspage nextbtn notshown" style="float: left; font-weight: bold; margin-left: 7px; margin-top: 7px;" href="#">
                Next
                <img width="12" height="12" align="middle" src="<%= LS.General.PathPrefix() %>css/images/forward_enabled.png" style="margin-right: -1px; margin-left: 5px;"/>
            </a>
        </div>
    </div>
    <br class="clear"/>          

</asp:Content>
