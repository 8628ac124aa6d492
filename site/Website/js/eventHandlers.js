/* What the pages on the main master call from js/Miletra.js.aspx, whose render method is lost from the first commit
   (the master loads this plain file too): dialogs (jQuery UI), htmlEncode and the LSSlimSelect plugin.
   htmlEncode(text)                            text with &, <, >, " and ' as HTML entities
   $(select).LSSlimSelect(search, style)       turns each select into a SlimSelect (1.27.1) box, with a search field
                                               when search is true, the style (e.g. 'width: 250px;') on its box
   CustomAlert(message, title, type)           a message with an OK button (type: info, warning, error)
   CustomConfirmdialog(message, callback)      Yes / No; callback(true | false)
   htmlDecode(text)                            the text of HTML with entities (htmlEncode's reverse)
   fixedEncodeURIComponent(text)               encodeURIComponent that also encodes ! ' ( ) *
   $(input).LSTimePicker()                     turns each input into a time picker (jquery-ui-timepicker-addon), HH:mm
   $(window).TabWindowVisibilityManager(o)     o.onFocusCallback() each time the window gets the focus or its tab is
                                               shown again (the ticket list's refresh)
   cleditorOptions(width, height)              the rich text editor's options at that size
   createCLeditor(id, list, inline, w, h)      makes textarea #id an editor of w x h in a #dropeditor<id> box with a
                                               #dropzone<id> shown while a file is dragged over it: a dropped picture
                                               is uploaded (cleditor/CleditorActions.aspx) and put into the text
   StandardDialog(url, title, callback, button, items)
                                               loads url into #DialogLoader; Save (or button's text) posts the dialog's
                                               form (to its action, else to url), with the list's chosen items as
                                               AssetIDS (JSON) when given, and hands the answer to callback; the dialog
                                               stays open when callback returns false
   initiateColorpicker(element, callback)      a click on element opens the colour picker (js/colorpickerv2.js) at its
                                               background colour; a colour picked becomes its background; when the
                                               picker closes callback(colpkr) gets the picker (the callers post the
                                               colour, rgb2hex of the background, and fade colpkr out)
   validateLicenseOnChange(selector)           the licence key box (a required field, written after the call) is
                                               checked by jQuery validate as it changes
   collisionDetection(x, y)                    whether a pin placed at left x, top y of the map would overlap one of
                                               the map's .assetpin boxes (taken at that pin's size)
   It also loads js/ajlist.js, the top bar's suggestion list (hainraja.ajlist, stand-in stubs/AjList). */
document.write('<script src="' + document.currentScript.src.replace(/eventHandlers\.js.*$/, 'ajlist.js') + '" type="text/javascript"><\/script>');

function CustomAlert(message, title, type) {
    $('<div class="customalert"></div>').addClass(type ? 'customalert-' + String(type).toLowerCase() : '').html(message).dialog({
        title: title || '', modal: true, width: 400,
        buttons: [{ text: 'OK', click: function () { $(this).dialog('close'); } }],
        close: function () { $(this).dialog('destroy').remove(); }
    });
}

function CustomConfirmdialog(message, callback) {
    var answered = false;
    $('<div class="customconfirm"></div>').html(message).dialog({
        title: 'Confirm', modal: true, width: 400,
        buttons: [
            { text: 'Yes', click: function () { answered = true; $(this).dialog('close'); callback(true); } },
            { text: 'No', click: function () { $(this).dialog('close'); } }
        ],
        close: function () { $(this).dialog('destroy').remove(); if (!answered) callback(false); }
    });
}

function StandardDialog(url, title, callback, button, items) {
    $('#DialogLoader').dialog('destroy').remove();
    var dialog = $('<div id="DialogLoader"></div>').appendTo('body');
    dialog.dialog({
        title: title || '', modal: true, width: 500,
        buttons: [
            { text: button || 'Save', click: function () {
                var form = dialog.find('form').first();
                if (form.length && $.fn.validate && !form.valid()) return;
                // a form with file fields (the knowledge base article dialogs) is posted with its files
                var files = form.find('input[type=file]').length > 0;
                var body = files ? new FormData(form[0]) : (form.length ? form : dialog.find(':input')).serialize() + (items ? '&AssetIDS=' + encodeURIComponent(JSON.stringify(items)) : '');
                if (files && items) body.append('AssetIDS', JSON.stringify(items));
                $.ajax({ url: form.attr('action') || url, type: 'POST', data: body, processData: !files, contentType: files ? false : 'application/x-www-form-urlencoded; charset=UTF-8' }).done(function (data) {
                    if (callback(data) !== false) dialog.dialog('close');
                });
            } },
            { text: 'Cancel', click: function () { dialog.dialog('close'); } }
        ],
        close: function () { dialog.dialog('destroy').remove(); }
    });
    dialog.load(url);
}

function htmlEncode(text) {
    return String(text == null ? '' : text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;').replace(/'/g, '&#39;');
}

function htmlDecode(text) {
    return $('<textarea/>').html(text == null ? '' : String(text)).text();
}

function fixedEncodeURIComponent(text) {
    return encodeURIComponent(text).replace(/[!'()*]/g, function (c) { return '%' + c.charCodeAt(0).toString(16).toUpperCase(); });
}

(function ($) {
    $.fn.LSTimePicker = function () {
        return this.filter('input').each(function () { if ($.fn.timepicker) $(this).timepicker({ timeFormat: 'HH:mm' }); });
    };
    $.fn.LSSlimSelect = function (search, style) {
        return this.filter('select').each(function () {
            if (this.slim) this.slim.destroy();
            var box = new SlimSelect({ select: this, showSearch: !!search });
            if (style) box.slim.container.setAttribute('style', (box.slim.container.getAttribute('style') || '') + style);
        });
    };
    $.fn.TabWindowVisibilityManager = function (options) {
        var focused = (options || {}).onFocusCallback || $.noop;
        $(document).on('visibilitychange', function () { if (!document.hidden) focused(); });
        return this.on('focus', focused);
    };
})(jQuery);

function cleditorOptions(width, height) {
    return $.extend({}, $.cleditor.defaultOptions, { width: width, height: height });
}

function createCLeditor(id, list, inline, width, height) {
    var area = $('#' + id);
    if (!area.length) return;
    area.wrap('<div id="dropeditor' + id + '" style="position: relative"></div>');
    var editor = area.cleditor(cleditorOptions(width, height))[0];
    var zone = $('<div id="dropzone' + id + '" class="dropzone"></div>').css({ position: 'absolute', left: 0, right: 0, top: '27px', bottom: 0, display: 'none' })
        .appendTo('#dropeditor' + id);
    $(editor.doc).on('dragenter', function () { zone.show(); });
    zone.on('dragleave', function () { zone.hide(); }).on('dragover', function (e) { e.preventDefault(); }).on('drop', function (e) {
        e.preventDefault();
        zone.hide();
        $.each(e.originalEvent.dataTransfer.files, function (i, file) {
            var data = new FormData();
            data.append('imgfile', file);
            $.ajax({ url: (window.pathPrefix || '/') + 'cleditor/CleditorActions.aspx?action=imgupload&in=imgfile', type: 'POST', data: data,
                processData: false, contentType: false, dataType: 'text' })
                .done(function (address) { editor.execCommand('inserthtml', '<img src="' + address + '" alt="' + htmlEncode(file.name) + '"/>'); })
                .fail(function (xhr) { CustomAlert(xhr.responseText, 'Error', 'error'); });
        });
    });
    return editor;
}

// WR-5: the RSS widget (Widgets/RSS.aspx) escapes a feed's texts with escapeHtml
function escapeHtml(text) {
    return htmlEncode(text);
}

function initiateColorpicker(element, callback) {
    element = $(element);
    element.ColorPicker({
        color: String(rgb2hex(element.css('backgroundColor'))).replace('#', ''),
        onHide: function (colpkr) { callback(colpkr); },
        onChange: function (hsb, hex) { element.css('backgroundColor', '#' + hex); }
    });
}

function validateLicenseOnChange(selector) {
    $(document).off('.validateLicense').on('change.validateLicense keyup.validateLicense', selector, function () {
        var form = $(this).closest('form');
        if ($.fn.validate && form.length) { form.validate(); $(this).valid(); }
    });
}

function collisionDetection(x, y) {
    var hit = false;
    $('.assetpin').each(function () {
        var pin = $(this), left = parseInt(pin.css('left'), 10) || 0, top = parseInt(pin.css('top'), 10) || 0;
        if (Math.abs(x - left) < pin.outerWidth() && Math.abs(y - top) < pin.outerHeight()) { hit = true; return false; }
    });
    return hit;
}
