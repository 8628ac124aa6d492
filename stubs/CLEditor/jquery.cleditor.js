/* Stand-in for CLEditor, the jQuery rich text editor the web console loads as cleditor/jquery.cleditor.min.js.aspx
   (not on the npm registry). Written from the console's calls only: $(textarea).cleditor(options) turns each textarea
   into an editor (a .cleditorMain box holding a .cleditorToolbar and an editable iframe) and returns the editors;
   options: width, height, controls (space-separated command names; "|" starts a new .cleditorGroup);
   an editor has updateFrame() (textarea -> iframe), updateTextArea() (iframe -> textarea), focus(),
   execCommand(command, value) and blurred(handler). */
(function ($) {
    var titles = { bold: 'Bold', italic: 'Italic', underline: 'Underline', strikethrough: 'Strikethrough',
        bullets: 'Bullets', numbering: 'Numbering', link: 'Insert Hyperlink', unlink: 'Remove Hyperlink',
        image: 'Insert Image', removeformat: 'Remove Formatting', undo: 'Undo', redo: 'Redo' };
    var commands = { bullets: 'insertunorderedlist', numbering: 'insertorderedlist' };
    $.cleditor = { defaultOptions: { width: 500, height: 250, controls: 'bold italic underline | bullets numbering | link unlink image | removeformat' } };

    function Editor(area, options) {
        var editor = this, $area = $(area);
        editor.$area = $area;
        var $main = $('<div class="cleditorMain"></div>').css({ width: options.width, height: options.height });
        var $toolbar = $('<div class="cleditorToolbar"></div>').appendTo($main);
        var $group = $('<div class="cleditorGroup"></div>').appendTo($toolbar);
        $.each(options.controls.split(/\s+/), function (i, name) {
            if (name === '|') { $group = $('<div class="cleditorGroup"></div>').appendTo($toolbar); return; }
            if (!titles[name]) return;
            $('<div class="cleditorButton"></div>').attr({ title: titles[name], 'data-command': name }).text(titles[name].charAt(0))
                .appendTo($group).on('mousedown', function (e) { e.preventDefault(); editor.button(name); });
        });
        $area.before($main).appendTo($main).hide();
        var $frame = $('<iframe frameborder="0"></iframe>').attr('id', ($area.attr('id') || 'cleditor') + 'iframe')
            .css({ width: '100%', height: (parseInt(options.height, 10) || 250) - 27 + 'px' }).appendTo($main);
        editor.$frame = $frame;
        editor.doc = $frame[0].contentWindow.document;
        editor.doc.open();
        editor.doc.write('<!DOCTYPE html><html><head></head><body style="margin:4px;font:10pt Arial,Verdana"></body></html>');
        editor.doc.close();
        editor.doc.designMode = 'on';
        editor.updateFrame();
        $(editor.doc).on('keyup input blur', function () { editor.updateTextArea(); });
        $area.closest('form').on('submit', function () { editor.updateTextArea(); });
    }
    Editor.prototype.updateFrame = function () { this.doc.body.innerHTML = this.$area.val(); return this; };
    Editor.prototype.updateTextArea = function () { this.$area.val(this.doc.body.innerHTML); return this; };
    Editor.prototype.focus = function () { this.$frame[0].contentWindow.focus(); return this; };
    Editor.prototype.execCommand = function (command, value) {
        this.focus();
        this.doc.execCommand(command, false, value === undefined ? null : value);
        this.updateTextArea();
        return this;
    };
    Editor.prototype.blurred = function (handler) { $(this.doc).on('blur', handler); $(this.$frame[0].contentWindow).on('blur', handler); return this; };
    Editor.prototype.button = function (name) {
        var editor = this;
        if (name === 'link') { var url = window.prompt('URL', 'http://'); if (url) editor.execCommand('createlink', url); return; }
        if (name === 'image') { var src = window.prompt('Image URL', 'http://'); if (src) editor.execCommand('insertimage', src); return; }
        editor.execCommand(commands[name] || name);
    };

    $.fn.cleditor = function (options) {
        var editors = [];
        this.each(function () {
            if (!$(this).data('cleditor')) $(this).data('cleditor', new Editor(this, $.extend({}, $.cleditor.defaultOptions, options)));
            editors.push($(this).data('cleditor'));
        });
        return $(editors);
    };
})(jQuery);
