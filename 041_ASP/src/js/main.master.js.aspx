<%@ Page Language="C#" AutoEventWireup="false" ContentType="text/javascript" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.Enums" %>
<%
    Response.Expires = 10080;
    
    License ls = (License)CacheController.GetFromCache(CacheItem.License);
    
    %>

var div;
var menucalculated = false;
var menucalculated2 = false;
var dashmenucalculated = false;
var menuscroll = 0;
var shorcutignore = false;
var eventsOpen = false;
var first = true;
window.isActive = true;

var CloudConfigurationErrorStatuses = [5, 8, 9];

var kbsearchpr2 = new Object();
var kbsearchclose2 = new Object();
var kbsearchbusy2 = false;

$(document).ready(function () {
    $.ajaxSetup({ cache: false });

    if (window.updatecheck || window.sendData){
        //Upgrade miletra
        $.ajax({
            url: 'https://update.vendor.example/updatejson.aspx?state=<%=HttpUtility.HtmlEncode(HttpUtility.UrlEncode(ls.Status.ToString()))%>&type=<%=HttpUtility.HtmlEncode(HttpUtility.UrlEncode(ls.Edition.ToString()))%>&orderedby=<%=HttpUtility.HtmlEncode(HttpUtility.UrlEncode(ls.Orderedby))%>&orderref=<%=HttpUtility.HtmlEncode(HttpUtility.UrlEncode(ls.OrderReference))%>&assetstate=' + window.assetstate + '&ver=<%=HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Request["webversion"]))%>&sqlv=' + window.sqlv + '&wserver=' + window.wserver + '&OS=' + window.OS + '&dnet=' + window.DotNetVersion + '&trversion=2&callback=?',
            dataType: "jsonp",
            jsonpCallback: 'callback',
            success: function(data) {
        
                var website = data.website;
                var service = data.service;
                var thisw = "<%=HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Request["webversion"]))%>";
                var thiss = window.serviceversions;
                var serviceOutDated = false;
                    
                <%if (Request["canconfigure"] == "1"){
                %>
                    if(window.updatecheck) {
                        $.each(thiss, function () {
                            if(version_compare(service, this.Version) == 1) serviceOutDated = true;
                        });
                 
                        if((version_compare(website, thisw) == 1) || serviceOutDated) {
                            Standardpopup("<%=LS.General.PathPrefix()%>Upgrade.aspx?action=upgrade&w=<%=HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Request["webversion"]))%>&s="+encodeURIComponent(JSON.stringify(thiss))+"&nw="+website + "&ns="+service, "Miletra update detected", undefined, 600);
                        }
                    }
                <%} %> 
                //update last check
                $.get("<%=LS.General.PathPrefix()%>Upgrade.aspx?action=lastupdatecheck");
            }
        });
    }
    else if(window.showrolechanges) 
    {
        Standardpopup("<%=LS.General.PathPrefix()%>WebrolesChanges.aspx", "Web Role Changes");
    }
    else if(window.LoginPopup !== '') {
        Standardpopup("<%=LS.General.PathPrefix()%>MainMaster/LoginPopup.aspx", window.LoginPopup);
    }

    /* Start main menu */

    $("a#userdetails").on("click", function (event) {
        event.preventDefault();


        if ($("#userdetailsdiv").css("display") == "none") {
            $("#userdetailsdiv").load("<%=LS.General.PathPrefix()%>usersettings.aspx", function (data) {
                $("#userdetailsdiv").css('right', '10px');
                $("#userdetailsdiv").show();
            });
        } else {
            $("#userdetailsdiv").hide();
        }
             
    });

    //hide userdetailspopup
    $(document).mouseup(function (e) {
        var container = $("#userdetailsdiv");

        if (container.has(e.target).length === 0) {
            container.hide();
        }
    });
    var headerleft = parseInt($('#MenuTOP').css('left'));
    $(window).scroll(function () {
        $('#navLeft').css({ 'left': 0 - $(this).scrollLeft() });
        $('#MenuTOP').css({ 'left': headerleft - $(this).scrollLeft() });

    });

    $(".maindropdown").hover(function (parameters) {
        var self = this;

        clearTimeout(window.openMenuTimeout);
        clearTimeout(window.resetMainMenuTimeout);

        if($(this).position().top > 20) {
            resetMainMenuPopups(div);
            return;
        }

        // If re-entering the same menu that's already open, just cancel the close
        var localMenubox = $(self).find(".menubox");
        if (div != undefined && div.is(localMenubox) && div.is(':visible')) {
            return;
        }

        // Hide any previously open menu immediately
        if (div != undefined) {
            $(".wspan", div.parent()).first().css({
                "background-color": "", "display": "", "position": "", "z-index": "9999"
            });
            div.hide();
            div = undefined;
        }

        // Delay opening so fast cursor sweeps don't trigger the menu
        window.openMenuTimeout = setTimeout(function () {
        var localDiv = $(self).find(".menubox");
        div = localDiv;
        var menuboxleft = $(self).offset().left - $(document).scrollLeft();
        div.css({'right':'0px', 'left':''});
        div.css("top", $(self).position().top + parseInt('<%=HttpUtility.HtmlEncode(LS.General.GetMenuHeight())%>') - 1);
        div.show();
        if(menuboxleft + div.find('> table').width() > $(window).width()) div.css({'right':'0px', 'left':''});
        else div.css({'left':menuboxleft, 'right':''});

        $(".wspan", div.parent()).first().css({
            "display": "block", "position": "relative", "z-index": "9999"
        });

        var maxMenuHeight = parseInt($(window).height()) - parseInt('<%=HttpUtility.HtmlEncode(LS.General.GetMenuHeight())%>') - 30;
        $('.navbar-frames-holder').css('max-height', maxMenuHeight + 'px');
        var minMenuHeight = div.attr('data-minheight');
        if(minMenuHeight !== undefined && parseInt(minMenuHeight) > maxMenuHeight) {
            div.css('min-height', maxMenuHeight);
        }
        var menuSearchInput = div.find('.left-navbar-column .navbar-search');
        if(menuSearchInput !== undefined) {
            menuSearchInput.val('');
            menuSearchInput.trigger('focus');
        }

        $(document).off('mouseenter', '#Maincontent');
        $(document).on('mouseenter', '#Maincontent', function() {
            clearTimeout(window.resetMainMenuTimeout);
            resetMainMenuPopups(localDiv);
        });

        $(document).off('mouseenter', '#Header');
        $(document).on('mouseenter', '#Header', function() {
            clearTimeout(window.resetMainMenuTimeout);
            resetMainMenuPopups(localDiv);
        });

    $(document).off('scroll.menuLock');
    var scrolltop = $(window).scrollTop();
    $(document).on('scroll.menuLock', window, function(e) {
        $(window).scrollTop(scrolltop);
    });

        localDiv.off('mouseenter.menuLogic mouseleave.menuLogic');
        localDiv.on('mouseenter.menuLogic', function () {
            clearTimeout(window.resetMainMenuTimeout);
        }).on('mouseleave.menuLogic', function () {
            clearTimeout(window.resetMainMenuTimeout);
            resetMainMenuPopups(localDiv);
        });

        }, 200); // open delay: require 200ms dwell before showing menu
    }, function () {
        clearTimeout(window.openMenuTimeout);
        clearTimeout(window.resetMainMenuTimeout);
        resetMainMenuPopups(div);
    }); // out
    $("body").unbind('mouseenter mouseleave');
    $("body").hover(function (parameters) { }, function (parameters) { // hover out of page
        clearTimeout(window.openMenuTimeout);
        clearTimeout(window.resetMainMenuTimeout);
        resetMainMenuPopups(div);
    });
    $(".hidem").unbind('mouseenter mouseleave');
    $(".hidem").hover(function (parameters) {
        clearTimeout(window.openMenuTimeout);
        clearTimeout(window.resetMainMenuTimeout);
        resetMainMenuPopups(div);
    }, function (parameters) {
    });

    $(".menuitemstext").unbind('mouseenter mouseleave');
    $(".menuitemstext").hover(function (parameters) {

    }, function (parameters) {
        clearTimeout(window.openMenuTimeout);
        clearTimeout(window.resetMainMenuTimeout);
        resetMainMenuPopups(div);
    });

    function resetMainMenuPopups(element) {
        if (element == undefined) return;
        window.resetMainMenuTimeout = setTimeout(
            function() {
                $(".wspan", element.parent()).first().css({
                    "background-color": "", "display": "", "position": "", "z-index": "9999"
                });

                $(document).off('mouseenter', '#Maincontent');
                $(document).off('mouseenter', '#Header');

                element.hide();
                $(document).off('scroll.menuLock');
        }, 300);
    }

    $(document).on('mouseenter', '.navbar-frame', function() {
        clearTimeout(window.rightColumnTimeout);
        var frameLink = $(this).find('> a');
        var menubox = $(this).closest('.menubox');
        var leftColumn = menubox.find('.left-navbar-column');
        var rightColumn = menubox.find('.right-navbar-column');
        var flyoutId = frameLink.attr('data-flyoutId');
        var flyoutWidth = frameLink.attr('data-flyoutWidth');
        if(flyoutId === undefined) {
            var menubox = $(this).closest('.menubox');
            var rightColumn = menubox.find('.right-navbar-column');
            slowHideRightColumn(rightColumn);
        }
        else if(rightColumn.attr('data-target') !== flyoutId) {
            $('.navbar-frame > a').removeClass('active');
            rightColumn.find('> div').hide();
            var rightList = rightColumn.find('#' + flyoutId);
            rightColumn.attr('data-target', flyoutId);
            rightList.css('height', '0px');
            var listHeight = menubox.height() - 80;
            rightList.css({'height': listHeight + 'px', 'max-height': listHeight + 'px'});
            var rightColumnSearchBox = menubox.find('.navbar-search');

            rightColumn.show();
            rightList.show();
            rightList.find('> div').show();
            if(flyoutWidth !== undefined) {
                rightColumn.css('width', flyoutWidth + 'px');
                rightColumnSearchBox.css('width', (parseInt(flyoutWidth) - 20) + 'px');
                rightColumn.find('.navbar-link > a').css('width', (parseInt(flyoutWidth) - 30) + 'px');
            }
            else {
                rightColumn.css('width', '220px');
                rightColumnSearchBox.css('width', '200px');
                rightColumn.find('.navbar-link > a').css('width', '190px');
            }
            rightColumn.css('width', rightColumn.width() + 'px');
            
            if(leftColumn.next().attr('class') === 'right-navbar-column' && (parseInt(menubox.position().left) + 550) > parseInt($(window).width())) {
                rightColumn.css({
                    'position': 'fixed',
                    'top': menubox.css('top')+'px',
                    'left': (parseInt(menubox.position().left) - parseInt(rightColumn.width()) - 16) + 'px',
                    'border': '1px solid var(--global-neutral-30)',
                    'border-right': '1px solid var(--global-neutral-60)',
                    'border-color': 'var(--border-soft-strong)',
                    'box-shadow': '<%=LS.User.Current().DarkMode ? "none" : "-15px 4px 25px rgba(176, 178, 181, 0.25)"%>'
                });
                /* quickfix: setting left twice in case menubox is set to the right */
                rightColumn.css({
                    'left': (parseInt(menubox.position().left) - parseInt(rightColumn.width()) - 16) + 'px'
                });
            }

            frameLink.addClass('active');
            var rightSearch = rightList.attr('data-search');
            if(rightSearch !== undefined && rightSearch !== '') {
                rightColumnSearchBox.val(rightSearch);
                rightColumnSearch(rightColumnSearchBox);
            }
            else {
                rightColumnSearchBox.val('');
            }
            rightColumnSearchBox.trigger('focus');
            rightColumnSearchBox.get(0).focus();

            $('.navigation-popup-list .navbar-link a').removeClass('selected');
            var defaultSelected = rightList.find('a[data-defaultselected="1"]');
            rightList.scrollTop(0);
            if(defaultSelected !== undefined && defaultSelected.length > 0) {
                defaultSelected.addClass('selected');
                rightList.scrollTop(defaultSelected.parent().position().top);
            }
            else {
                rightList.find('.navbar-link:first-child a').addClass('selected');
            }
        }
    });

    $(document).on('mouseleave', '.navbar-frame', function() {
        var menubox = $(this).closest('.menubox');
        var rightColumn = menubox.find('.right-navbar-column');
        slowHideRightColumn(rightColumn);
    });

    $(document).on('mouseover', '.right-navbar-column', function() {
        clearTimeout(window.rightColumnTimeout);
    });

    $(document).on('mouseout', '.right-navbar-column', function() {
        slowHideRightColumn($(this));
    });

    function slowHideRightColumn(element) {
        clearTimeout(window.rightColumnTimeout);
        window.rightColumnTimeout = setTimeout(
            function() {
                $('.navbar-frame > a').removeClass('active');
                element.removeAttr('data-target');
                element.hide();

                var menubox = element.closest('.menubox');
                var possibleMainInput = menubox.find('.navbar-search');
                if(possibleMainInput !== undefined) {
                    possibleMainInput.trigger('focus');
                }

                var rightColumn = menubox.find('.right-navbar-column');
                rightColumn.css({
                    'position': '',
                    'top': '',
                    'left': '',
                    'border': '',
                    'box-shadow': 'none'
                });
            }, 500);
    }

    $(document).on('mouseover', '.navigation-popup-list .navbar-link a', function() {
        $('.navigation-popup-list .navbar-link a').removeClass('selected');
        $(this).addClass('selected');
    });

    $(document).on('keyup input', '.navbar-search', function (e) {
        if(e.keyCode !== 40 && e.keyCode !== 39 && e.keyCode !== 38 && e.keyCode !== 37 && e.keyCode !== 40) {
            var element = $(this);
            clearTimeout(window.rightColumnSearch);
            window.rightColumnSearch = setTimeout(function () { rightColumnSearch(element); }, 500);
        }
    });

    function rightColumnSearch(element) {
        var search = element.val();
        var flyoutId = element.parent().attr('data-target')
        var rightColumnList = element.parent().find('#' + flyoutId);
        rightColumnList.attr('data-search', search);

        $('.navigation-popup-list .navbar-link a').removeClass('selected');
        if (search === '') {
            rightColumnList.find('> div').show();
            rightColumnList.find('> div:first a').addClass('selected');
        }
        else {
            rightColumnList.find('> div').hide();
            rightColumnList.find('> div:Contains("' + search + '")').show();
            rightColumnList.find('> div:Contains("' + search + '"):first a').addClass('selected');
        }
        rightColumnList.scrollTop(0);
    }

    $(document).on('mouseenter', '.right-navbar-column > div', function() {
        window.onRightNavBarDiv = true;
    });
    $(document).on('mouseleave', '.right-navbar-column > div', function() {
        window.onRightNavBarDiv = false;
    });

    $(document).on('input keydown', '.navbar-search', function (e) {
        var flyoutId = $(this).parent().attr('data-target')
        var rightColumnList = $(this).parent().find('#' + flyoutId);
        var navbarSearchLinks = rightColumnList.find('> div:visible');
        if(navbarSearchLinks.length > 0) {
            if(e.which === 13) {
                var selectedLink = navbarSearchLinks.find('.selected');
                if(selectedLink !== undefined && selectedLink.length > 0) {
                    if (e.ctrlKey) window.open(selectedLink.attr('href'), '_blank');
                    else window.location = selectedLink.attr('href');
                }
                else {
                    if (e.ctrlKey) window.open(navbarSearchLinks.first().find('a').attr('href'), '_blank');
                    else window.location = navbarSearchLinks.first().find('a').attr('href');
                }
            }
            else if(e.keyCode === 40 && !window.onRightNavBarDiv) {
                var selectedItem = navbarSearchLinks.find('.selected');
                if(selectedItem !== undefined && selectedItem.length > 0) {
                    var selectedItemDiv = selectedItem.closest('div');
                    var nextItemDiv = selectedItemDiv.next();
                    while(nextItemDiv !== undefined && nextItemDiv.length > 0 && nextItemDiv.css('display') === 'none') {
                        nextItemDiv = nextItemDiv.next();
                    }
                    if(nextItemDiv !== undefined && nextItemDiv.length > 0) {
                        selectedItem.removeClass('selected');
                        nextItemDiv.find('a').addClass('selected');
                        rightColumnList.scrollTop(rightColumnList.scrollTop() + nextItemDiv.position().top - 70);
                    }
                }
            }
            else if(e.keyCode === 38 && !window.onRightNavBarDiv) {
                var selectedItem = navbarSearchLinks.find('.selected');
                if(selectedItem !== undefined && selectedItem.length > 0) {
                    var selectedItemDiv = selectedItem.closest('div');
                    var previousItemDiv = selectedItemDiv.prev();
                    while(previousItemDiv !== undefined && previousItemDiv.length > 0 && previousItemDiv.css('display') === 'none') {
                        previousItemDiv = previousItemDiv.prev();
                    }
                    if(previousItemDiv !== undefined && previousItemDiv.length > 0) {
                        selectedItem.removeClass('selected');
                        previousItemDiv.find('a').addClass('selected');
                        rightColumnList.scrollTop(rightColumnList.scrollTop() + previousItemDiv.position().top - 70);
                    }
                }
            }
        }
    });

    $(document).on('mousedown', '.navbar-frame', function(e) {
        if((e.which === 1 || e.which === 2) && $(this).find('> span').length === 0) {
            var menubox = $(this).closest('.menubox');
            var rightColumn = menubox.find('.right-navbar-column');
            var flyoutId = rightColumn.attr('data-target')
            var rightColumnList = rightColumn.find('#' + flyoutId);
            var navbarSearchLinks = rightColumnList.find('> div:visible');
            if(navbarSearchLinks.length > 0) {
                var selectedLink = navbarSearchLinks.find('.selected');
                if(selectedLink !== undefined && selectedLink.length > 0) {
                    selectedLink = selectedLink.attr('href');
                }
                else {
                    selectedLink = navbarSearchLinks.first().find('a').attr('href');
                }

                if(e.which === 2) {
                    window.open(selectedLink);
                }
                else {
                    window.location = selectedLink;
                }
            }
        }
    });

    $(document).on('mouseenter', '#TrialMessage img', function() {
        $('.menubox').hide();
        window.licensePopupHover = true;
        $('#LicensePopup').show();
    });

    $(document).on('mouseenter', '#LicensePopup', function() {
        window.licensePopupHover = true;
    });

    $(document).on('mouseleave', '#LicensePopup', function(e) {
        $('#LicensePopup').hide();
        window.licensePopupHover = false;
    });

    $(document).on('mouseleave', '#TrialMessage img', function() {
        window.licensePopupHover = false;
        setTimeout(function() {
            if(!window.licensePopupHover) {
                $('#LicensePopup').hide();
            }
        }, 1000);
    });

    $(document).on('mouseenter', '.maindropdown .menubox', function() {
        // Keep the menu visible while cursor is inside an already-open menubox
        clearTimeout(window.resetMainMenuTimeout);
    });

    /* End main menu */

    if(window.bannershown)
    {
        $.get('<%=LS.General.PathPrefix()%>customdata/' + window.banner, function(data) {
            CustomConfirmdialog(data, function(conf) {
                if (conf) {
                    $.post('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=bannershown');
                } else window.location = '<%=LS.General.PathPrefix()%>login.aspx?lo=1';
            }, '<%=LS.User.Current().CustomAuth ? "3" : "2"%>');
        });
    }

Visibility.change(function (e, state) {
    window.isActive = 'visible' == Visibility.state();
    if(window.isActive) {
        heartbeat();
    }
});
            
    setInterval(function () {
    heartbeat();
    }, 60000);

    setInterval(function () {
        checkIdleTime();
    }, 180000);


    notificationsListDisplay();
    notificationsInit();

    //datepicker translated
    $.datepicker.setDefaults($.datepicker.regional["variable"]);
});
// END DOC READY

function setCookie(c_name,value,exdays)
{
    var exdate=new Date();
    exdate.setDate(exdate.getDate() + exdays);
    var c_value=escape(value) + ((exdays==null) ? "" : "; expires="+exdate.toUTCString());
    document.cookie=c_name + "=" + c_value + "<%=Request.IsSecureConnection ? "; secure" : ""%>";
}
function getCookie(c_name)
{
    var i,x,y,ARRcookies=document.cookie.split(";");
    for (i=0;i<ARRcookies.length;i++)
    {
        x=ARRcookies[i].substr(0,ARRcookies[i].indexOf("="));
        y=ARRcookies[i].substr(ARRcookies[i].indexOf("=")+1);
        x=x.replace(/^\s+|\s+$/g,"");
        if (x==c_name)
        {
            return unescape(y);
        }
    }
                 
}
     
// reports filter
$(document).on('keyup', '#mainreportssearch', function () {
    clearTimeout(window.timeout);
    window.timeout = setTimeout(function () { getReportsMain(); }, 500);
});
    
function getReportsMain() {
    var search = $('#mainreportssearch').val();
    if(search == '') $("#mainreports tbody tr").show();
    else {
        $("#mainreports tbody tr").hide();
        $("#mainreports tbody tr td:nth-child(2):Contains('" + search + "')").parent().show();
    }
}
    
jQuery.expr[':'].Contains = function (a, i, m) {
    return (a.textContent || a.innerText || "").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
};
    
if(/chrome/.test(navigator.userAgent.toLowerCase())) $('#mainreportssearch a').css('display', 'inline-block');
     
// menu reset
$(window).resize(function() {
    menucalculated = false;
    menucalculated2 = false;
    dashmenucalculated = false;
    $("#userdetailsdiv").hide();
});
$(window).resize();

        function checkIdleTime(){
            $.getJSON('<%=LS.General.PathPrefix()%>helpdesk/CheckIdleTimeLogoutNeeded.aspx', function(data) {
                if (data === true) {
                    window.location = '<%=LS.General.PathPrefix()%>login.aspx';
                }
            });
        }

        
        function heartbeat() {
        if (window.isActive) {
            <%if (Request["agent"] == "1" || Request["canconfigure"] == "1") { %>
                if(!$('#licensewarningsdiv').is(":visible") && !$('#scanservernotificationsdiv').is(":visible") && !$('#unassignedticketsdiv').is(":visible") && !$('#eventremindersdiv').is(":visible") && !$('#notificationsdiv').is(":visible")) {
                    $('#BarTool').load('<%=LS.General.PathPrefix()%>MainMaster/MenuNotifications.aspx', function() {
                        notificationsListDisplay();
                    });
                }
                
                $.getJSON('<%=LS.General.PathPrefix()%>helpdesk/RefreshCache.aspx', function(data) {
                    <%if (Request["agent"] == "1") { %>
                        /* filtertabs */
                        data.TabTicketCount = JSON.stringify(data.TabTicketCount).replace( /\"/g , '').replace('{', '').replace('}', '').split(',');
                        for (var i = 0; i < data.TabTicketCount.length; i++) {
                            data.TabTicketCount[i] = data.TabTicketCount[i].split(':');
                            if ($('#filtertab' + data.TabTicketCount[i][0]).length > 0) {
                                if ($('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').length == 0) {
                                    if (!$('#filtertab' + data.TabTicketCount[i][0]).parent().hasClass('selectedtab')) $('#filtertab' + data.TabTicketCount[i][0]).append('<span class="otherfilteramount"> (' + data.TabTicketCount[i][1] + ')</span>');
                                }
                                else {
                                    $('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').html('(' + data.TabTicketCount[i][1] + ')');
                                }
                            }
                        }
                    <%}%>

                    if (data.BuildingIndex) 
                    {
                        $('.buildingindex').show();
                    }
                    else 
                    {
                        $('.buildingindex').hide();
                    }
                });
            <%}else{ %>
                $.get('<%=LS.General.PathPrefix()%>helpdesk/SessionHeartbeat.ashx');
            <%}%>
        }
        else $.get('<%=LS.General.PathPrefix()%>helpdesk/SessionHeartbeat.ashx');
}
    
$(document).on('click', '#ticketsearchbtninmenu', function(e) {
    e.preventDefault();
    performTicketSearch();
});
    
$(document).on('keypress', '#ticketsearchinmenu', function(e) {
    if (e.which == 13) {
        e.preventDefault();
        performTicketSearch();
    }
});

function performTicketSearch() {
    if($('#ticketsearchinmenu').val()[0] == '#' && $.isNumeric($('#ticketsearchinmenu').val().substring(1, $('#ticketsearchinmenu').val().length))) {
        var srchlnk = '<%=LS.General.PathPrefix()%>helpdesk/ticket.aspx?tid=' + $('#ticketsearchinmenu').val().substring(1, $('#ticketsearchinmenu').val().length);
        window.location = srchlnk;
    }
    else if($('#ticketsearchinmenu').val().replace(/[%*]/g,'').length > 2) {
        var srchlnk = '<%=LS.General.PathPrefix()%>helpdesk/Tickets.aspx?srch=' + encodeURIComponent($('<div/>').text($('#ticketsearchinmenu').val()).html());
        window.location = srchlnk;
    }
    else {
        if ($('#ticketsearchinmenu').val().length > 0) {
            $('#ticketsearcherrinmenu').text('<%=LS.Tr.Do("Not enough characters", LS.Tr.TranslationEncoding.HTML)%>!');
        } else {
            $('#ticketsearcherrinmenu').text('<%=LS.Tr.Do("Empty", LS.Tr.TranslationEncoding.HTML)%>!');
        }
        $('#ticketsearcherrinmenu').show();
        $('#ticketsearcherrinmenu').fadeOut(5000, function () {$('#ticketsearcherrinmenu').hide();});
    }
}
    
$(document).on('click', '#kbsearchinmenubtn', function (e) {
    e.preventDefault();
    doKBSearch();
});
$(document).on('keypress', '#kbsearchinmenu', function(e) {
    if (e.which == 13) {
        e.preventDefault();
        doKBSearch();
    }
}); 
function doKBSearch() {
    if($('#kbsearchinmenu').val().length < 3) {
        $('#kbsearchinmenuerr').html('3-letter minimum');
        $('#kbsearchinmenuerr').show();
        $('#kbsearchinmenuerr').fadeOut(5000, function () {$('#kbsearchinmenuerr').hide();});
    }
    else {
        $('#kbsearchinmenuerr').html('<img alt="" src="<%=LS.General.PathPrefix()%>img/spinnerSmall.gif"/>');
        $('#kbsearchinmenuerr').show();
        $.post('<%=LS.General.PathPrefix()%>Knowledgebase/KnowledgebasePageActions.aspx?action=setkbsearch', 
        {
            search: encodeURIComponent($('<div/>').text($('#kbsearchinmenu').val()).html())
        }).done( function(msg) { 
                window.location = '<%=LS.General.PathPrefix()%>Knowledgebase/Default.aspx?srch=1';
        }).fail( function(xhr, textStatus, errorThrown) {
            CustomAlert(xhr.responseText, 'Error', 'error');
        });
    }
}
    
var down = false;
$(document).mousedown(function() {
    down = true;
}).mouseup(function() {
    down = false;  
});
$(document).mousemove(function(e){
    if(down) menuscroll = 0;
    else if(e.pageX < 35 && e.pageY > 40 && e.pageY < 70) menuscroll = -1;
    else if($(window).width() > e.pageX && ($(window).width() - e.pageX) < 30 && e.pageY > 40 && e.pageY < 70) menuscroll = 1;
    else menuscroll = 0;
    if(menuscroll == 1 || menuscroll == -1) movemenu();
});
$('#mainlsmenu').mouseout(function() {
    menuscroll = 0;
});
            
function movemenu() {
    $('.menubox').hide();
    if(menuscroll == 1 && $('#mainlsmenu li:last').offset().left + $('#mainlsmenu li:last').width() > $(window).width()) {
        $('#mainlsmenu').css('margin-left', parseInt($('#mainlsmenu').css('margin-left')) - 3 + 'px');
    }
    else if(menuscroll == -1 && $('#mainlsmenu li:first-child').offset().left < 0) {
        $('#mainlsmenu').css('margin-left', parseInt($('#mainlsmenu').css('margin-left')) + 3 + 'px');
    }
    if(menuscroll == 1 || menuscroll == -1) setTimeout(movemenu, 45);
}

$(document).on('dragstart', '.btn, img:not(.ui-draggable):not(.draggable), .nextbtn, .prevbtn', function() {
    return false;
});

$(document).on('mouseover', '#kbmenutbl a', function() {
    $(this).parent().parent().find('.kbmenudot').css({ 'width': '9px', 'height': '9px' });
});
$(document).on('mouseout', '#kbmenutbl a', function() {
    $(this).parent().parent().find('.kbmenudot').css({ 'width': '7px', 'height': '7px' });
});
                        
$(document).on('mouseenter', '#cloudTab', function(e) {
    $("#cloudTab").css("background-color", "rgb(51, 51, 51)").css("display", "block").css("position", "relative");
});
$(document).on('mouseleave', '#cloudTab', function(e) {
    $("#cloudTab").css("background-color", "inherit").css("display", "inherit").css("position", "inherit");
});
     
$(document).on('mousedown', '#gototicket', function(e) {
    e.preventDefault();
    StandardDialog('<%=LS.General.PathPrefix()%>helpdesk/HelpdeskActions.aspx?action=jumptoticket', '<%=LS.Tr.Do("Go to ticket", LS.Tr.TranslationEncoding.HTML)%>', function (data) {
        var dat = JSON.parse(data);
        if (!dat.Error) {
            if(e.which == 2) window.open('<%=LS.General.PathPrefix()%>helpdesk/ticket.aspx?tid=' + dat.Emsg, '_blank');
            else window.location = '<%=LS.General.PathPrefix()%>helpdesk/ticket.aspx?tid=' + dat.Emsg;
        }  
        else {
            $('.verror').html('');
            if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class="rred">' + dat.Emsg + '</span>');
            else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class="verror" data-cy="errormessage" style="float: left;"><span class="rred">' + dat.Emsg + '</span><br></div>');
            return false;
        }
    });
});

$(document).on('click', '#inactiveagenterror a.btn', function(e) {
    e.preventDefault();
    $.post('<%=LS.General.PathPrefix()%>helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror');
    $(this).parent().remove();
});

$(document).on('keyup', '#kbsearchinmenu', function() {
    clearTimeout(kbsearchpr2);
    clearTimeout(kbsearchclose2);
    if($('#kbsearchinmenu').val().length > 2) kbsearchpr2 = setTimeout(KBSearchPreviewInMenu, 700);
    else $('#kbsearchpreviewinmenu').hide();
});

$(document).on('click', '#kbsearchinmenu', function() {
    clearTimeout(kbsearchclose2);
    if($('#kbsearchpreviewinmenu table').attr('data-amount') > 0) {
        $('#kbsearchpreviewinmenu').css('left', $('#kbsearchinmenu').offset().left + 'px').show();
    }
});

function KBSearchPreviewInMenu() {
}

function KBSearchCloseinMenu() {
    if($('#kbsearchpreviewinmenu').css('z-index') != '5') $('#kbsearchpreviewinmenu').hide();
    else kbsearchclose2 = setTimeout(KBSearchCloseinMenu, 5000);
}

$(document).on('click', function (e) {
    if (e.target.id != 'kbsearchinmenu') {
        $('#kbsearchpreviewinmenu').hide();
    }
});
                    
$(document).on('click', '#closeLicenseWarning', function() {
    $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=hidelicensewarning');
    $('#licenseWarningBar').remove();
});

$(document).on('click', '.closeFeatureInfo', function(e) {
    var element = $(this);
    var featureId = element.attr('data-featureid');
    var thisTable = element.closest('table');

    $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=closefeatureinfo&featureid=' + featureId, function(data) {
        data = JSON.parse(data);
        if(data.Error) {
            CustomAlert('Error', 'error', 'An error occurred');
        }
        else {
            element.closest('tr').remove();
            if(thisTable.find('tr').length === 0) {
                thisTable.prev().remove();
                thisTable.remove();
            }
            UpdateLicenseWarningCounter();
        }
    }); 
});

$(document).on('click', '.closeLocalInstallationNotification', function() {
    var element = $(this);
    var id = element.attr('data-id');
    var thisTable = element.closest('table');
                    
    $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=closelocalinstallationnotificationinfo&localinstallationnotificationId=' + id, function(data) {
        data = JSON.parse(data);
        if(data.Error) {
            CustomAlert('Error', 'error', 'An error occurred');
        }
        else {
            element.closest('tr').remove();
            if(thisTable.find('tr').length === 0) {
                thisTable.prev().remove();
                thisTable.remove();
            }
            UpdateLicenseWarningCounter();
        }
    });
});

function UpdateLicenseWarningCounter(thisTable)
{
    var licenseWarningCount = $('#licensewarningsdiv tr:not(#noInstallationStatusesRow)').length;
    if(licenseWarningCount > 0) {
        $('.licenseWarningCount').text(licenseWarningCount);
        var firstParagraph = $('#licensewarningsdiv > div p:not(#noInstallationStatusesParagraph)').first();
        if(firstParagraph !== undefined) {
            firstParagraph.css({'background-color':'', 'border-bottom':'', 'padding-top':'', 'padding-bottom':''});
        }
    }
    else {
        $('.licenseWarningCount').remove();
        $('#noInstallationStatusesTable').show();
        $('#noInstallationStatusesParagraph').show();
        $('#licensewarningsdiv').hide();
    }
    notificationsListDisplay();
}

$(document).on('click', '.closeAbove95Percent', function() {
    var thisTable = $('#above95PercentTable');
    UpdateLicenseWarningCounter();
    thisTable.prev('table').remove();  
    thisTable.remove();
});

$(document).on('click', '.closeinfoblock', function(e) {
    e.preventDefault();
    var parent = $(this).closest('.infoBlock').parent();
    var func = parent.attr('data-func');
    $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=closeinfoblock', {infoblockid: $(this).attr('data-infoblockid'), global: $(this).attr('data-global')}, function(data) {
        data = JSON.parse(data);
        if(data.Error) {
            CustomAlert('Error', 'error', 'An error occurred');
        }
        else {
            parent.remove();
            if(func !== undefined && func !== '' && typeof window[func] === 'function') {
                window[func]();
            }
        }
    });
});

function cloudInfoLinkClick(href, rel, text, newTab, localInfo) {
    var clickType = localInfo ? '<%=HttpUtility.HtmlEncode((int)WebsiteClickType.MainFrameLocalMessageClick)%>' : '<%=HttpUtility.HtmlEncode((int)WebsiteClickType.MainFrameClick)%>';
    if (href === '#') {
        StandardDialog('<%=LS.General.PathPrefix()%>MainMaster/CloudInfo.aspx?type=' + rel);
    }
    else if (rel) {
        $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=addwebsiteclick&section=' + htmlEncode(rel) + '&clicktype=' + clickType + '&isNotification=false', function () {
            if(!newTab) window.location = href;
        });
    }
    else {
        $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=addwebsiteclick&section=' + htmlEncode(text.trim()) + '&clicktype=' + clickType + '&isNotification=false', function () {
            if(!newTab) window.location = href;
        });
    }
}

$(document).on('mouseup', 'div.cloudInfo a, article.cloudInfo a', function (e) {
    e.preventDefault();
    var text = $(this).text();
    var localInfo = $(this).parent().hasClass('LocalInfo');
    text = $(this).attr('title');
    var newTab = e.ctrlKey || $(this).attr('target') === '_blank';
    switch (e.which)
    {
        case 1:
            cloudInfoLinkClick($(this).attr('href'), $(this).parent().attr('rel'), text, newTab, localInfo);
            break;
        case 2:
            cloudInfoLinkClick($(this).attr('href'), $(this).parent().attr('rel'), text, true, localInfo);
            break;
        case 3:
            return;
    }
    return true;
});

$(document).on('mouseup', 'a.cloudInfo', function (e) {
    e.preventDefault();
    var text = $(this).text();
    var localInfo = $(this).hasClass('LocalInfo');
    text = $(this).find('span:not(.newMenuItem):not(.cloudMenuItem)').text();
    switch (e.which)
    {
        case 1:
            cloudInfoLinkClick($(this).attr('href'), $(this).attr('rel'), text, e.ctrlKey, localInfo);
            break;
        case 2:
            cloudInfoLinkClick($(this).attr('href'), $(this).attr('rel'), text, true, localInfo);
            break;
        case 3:
            return;
    }
    return true;
});

$(document).on('click', 'a.cloudInfo', function(e) {e.preventDefault();});

$(document).on('mouseup', 'a.websiteClickNotification', function (e) {
    var rel = $(this).attr('rel');
    $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=addwebsiteclick&section=' + htmlEncode(rel) + '&clicktype=<%=HttpUtility.HtmlEncode((int)WebsiteClickType.NotificationClick)%>');
});

$(document).on('mouseup', 'a.websiteClickInfoBlock', function (e) {
    var rel = $(this).attr('rel');
    $.post('<%=LS.General.PathPrefix()%>GlobalActions.aspx?action=addwebsiteclick&section=' + htmlEncode(rel) + '&clicktype=<%=HttpUtility.HtmlEncode((int)WebsiteClickType.InfoblockClick)%>');
});
