/* The start page's dashboard (Default.aspx): the functions its inline script and the widget boxes it builds call.
   AddWidgetsToggle shows or hides the list of widgets that can be added (.pageHeader); EditWidget opens a widget's
   edit panel; DeleteWidget removes a widget (WidgetHandler.ashx, MethodName DeleteWidgets) after a confirmation;
   RefreshGUI shows the widget list again when the tab holds no widget. */
function AddWidgetsToggle() {
    $('.pageHeader').toggle();
}

function EditWidget(obj) {
    var box = $(obj).closest('.dragbox');
    box.find('.editpanel').toggle();
    box.find('.editpanel').find('input').first().focus();
}

function DeleteWidget(obj) {
    var portlet = $(obj).closest('.dragbox');
    CustomConfirmdialog('Are you sure you want to delete this widget?', function (ok) {
        if (!ok) return;
        $.post('WidgetHandler.ashx', { MethodName: 'DeleteWidgets', ID: portlet.attr('xml:lang'), _: $.now() }, function () {
            if (window.WidgetIntervals) clearInterval(window.WidgetIntervals[portlet.attr('xml:lang')]);
            portlet.remove();
        });
        if (typeof widCount !== 'undefined') widCount--;
        RefreshGUI();
    });
}

function RefreshGUI() {
    if (typeof widCount !== 'undefined' && widCount <= 0 && !$('.pageHeader').is(':visible')) $('.pageHeader').show();
}
