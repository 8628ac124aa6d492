/*
 * Serves a jQuery script as a JavaScript response rather than an HTML page. FrameworkInitialize
 * sets up the response, and Render writes the script text, inserting LS.General.PathPrefix() where
 * the script builds URLs for configuration/WebsiteAccessGroups.aspx. The script keeps each table's
 * sort, order, page and role in data attributes on a header inside its div.dynamicTableWrapper.
 * The only shared global is the filter debounce timer.
 */
using System.Web.UI;

public class WebsiteAccessGroupsScript : Page
{
    /// <summary>
    /// Returning false stops handlers such as Page_Load from being wired automatically, so Render
    /// produces all of the output.
    /// </summary>
    protected override bool SupportAutoEvents
    {
        get { return false; }
    }

    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ContentType = "text/javascript";
        ResponseEncoding = "utf-8";
        // Only script text is written, so view state and event validation are turned off.
        EnableViewState = false;
        EnableEventValidation = false;
        Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // Expires is in minutes, so 10080 lets the script be cached for 7 days (7 × 24 × 60).
        Response.Expires = 10080;
        // Handlers are attached to document, so they still fire on table markup that later loads
        // replace. Typing resets data-page to 0 and reloads 1500 ms after the last key. Each
        // reload clears that timer first, so a pending typed reload cannot fire after a select
        // change or a sort. Clicking the current sort column flips between asc and desc, and
        // clicking another column sorts it asc.
        writer.Write(@"

var websiteGroupsFilterTimeout;

$(document).on('change', '.fakeWebsiteAccessGroupsHeader select', function () {
    ReloadWebsiteAccessGroups($(this).closest('div.dynamicTableWrapper'));
});
$(document).on('keyup', '.fakeWebsiteAccessGroupsHeader input', function () {
    clearTimeout(websiteGroupsFilterTimeout);
    var wrapper = $(this).closest('div.dynamicTableWrapper');
    wrapper.find('.fakeWebsiteAccessGroupsHeader').attr('data-page', '0');
    websiteGroupsFilterTimeout = setTimeout(function () {
        ReloadWebsiteAccessGroups(wrapper, 1);
    }, 1500);
});
$(document).on('click', '.fakeWebsiteAccessGroupsHeader .websiteAccessGroupsSortrow th', function () {
    var wrapper = $(this).closest('div.dynamicTableWrapper');
    var header = wrapper.find('.fakeWebsiteAccessGroupsHeader');
    var sort = header.attr('data-sort');
    var order = header.attr('data-order');
    if (sort === $(this).attr('rel')) {
        if (order === 'asc') order = 'desc'
        else order = 'asc';
    }
    else {
        sort = $(this).attr('rel');
        order = 'asc';
    }
    header.attr('data-sort', sort);
    header.attr('data-order', order);
    ReloadWebsiteAccessGroups(wrapper);
});

function ReloadWebsiteAccessGroups(wrapper, filterSelected) {
    clearTimeout(websiteGroupsFilterTimeout);
    var header = wrapper.find('.fakeWebsiteAccessGroupsHeader');
    if(header === undefined || header.length === 0) {
        wrapper.load('");
        // When the wrapper has no header yet, the table loads with only includewebsiteaccess=1.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"configuration/WebsiteAccessGroups.aspx?includewebsiteaccess=1');
    }
    else {
        var sort = header.attr('data-sort');
        var order = header.attr('data-order');
        var namefilter = header.find('.websiteAccessGroupsNameFilter').val();
        var foundfilter = header.find('.websiteAccessGroupsFoundFilter').val();
        var uacfilter = header.find('.websiteAccessGroupsUacFilter').val();
        var includewebsiteaccess = header.attr('data-includewebsiteaccess');
        var filterwrapper = filterSelected === 1 ? wrapper.attr('id') : '';
        var page = header.attr('data-page');
        var roleid = header.attr('data-roleid');
        wrapper.load('");
        writer.Write(LS.General.PathPrefix());
        // filterwrapper carries the wrapper id only for the typed-filter reload (filterSelected
        // 1). The checkbox handler stops propagation, so the row handler's forwarded click does
        // not bubble back and fire again. Each selection change joins the checked rows'
        // data-groupid values into .selectedAccesGroups, for example "3,7". Paging adds or
        // subtracts 1 from data-page.
        writer.Write(@"configuration/WebsiteAccessGroups.aspx?includewebsiteaccess=' + includewebsiteaccess + '&sort=' + sort + '&order=' + order + '&namefilter=' + namefilter + '&foundfilter=' + foundfilter + '&uacfilter=' + uacfilter + '&filterwrapper=' + filterwrapper + '&page=' + page + '&roleid=' + roleid);
    }
}

$(document).on('click', '.websiteAccessGroupsTable .websiteAccessGroupsCheckbox', function (e) {
    e.stopPropagation();
    if ($(this).prop('checked')) {
        $(this).closest('tr').addClass('selectedrow');
    }
    else {
        $(this).closest('tr').removeClass('selectedrow');
    }
    setSelectedAccessGroups($(this).closest('form'));
});

$(document).on('click', '.websiteAccessGroupsTable tr', function () {
    $(this).find('.websiteAccessGroupsCheckbox').trigger('click');
});

function setSelectedAccessGroups(form) {
    var groups = '';
    form.find('.websiteAccessGroupsCheckbox:checked').each(function () {
        if (groups !== '') groups += ',';
        groups += $(this).closest('tr').attr('data-groupid');
    });
    form.find('.selectedAccesGroups').val(groups);
}

$(document).on('click', '.prevAccessGroupsPage', function (e) {
    e.preventDefault();
    var wrapper = $(this).closest('div.dynamicTableWrapper');
    var header = wrapper.find('.fakeWebsiteAccessGroupsHeader');
    var newPage = parseInt(header.attr('data-page')) - 1;
    header.attr('data-page', newPage);
    ReloadWebsiteAccessGroups(wrapper);
});

$(document).on('click', '.nextAccessGroupsPage', function (e) {
    e.preventDefault();
    var wrapper = $(this).closest('div.dynamicTableWrapper');
    var header = wrapper.find('.fakeWebsiteAccessGroupsHeader');
    var newPage = parseInt(header.attr('data-page')) + 1;
    header.attr('data-page', newPage);
    ReloadWebsiteAccessGroups(wrapper);
});

$(document).on('click', '.websiteAccessGroupsSelectAll', function() {
    var wrapper = $(this).closest('div.dynamicTableWrapper');
    wrapper.find('.websiteAccessGroupsCheckbox').prop('checked', $(this).prop('checked'));
    if ($(this).prop('checked')) {
        wrapper.find('.websiteAccessGroupsTable tr').addClass('selectedrow');
    }
    else {
        wrapper.find('.websiteAccessGroupsTable tr').removeClass('selectedrow');
    }
    setSelectedAccessGroups(wrapper);
});
");
    }
}
