/* Stand-in for the autosuggest library the top bar's search box calls as new hainraja.ajlist(id, param) (its library
   is named nowhere; the lost js/Miletra.js.aspx brought it). Written from TopBar.aspx's call only: typing in input #id
   asks param.script(input) (a URL; autosuggest.aspx answers <results><rs t i s l e>first line</rs>…</results>) and
   lists the answers in div #as_<id> under the box (first line, l as the second, icon param.imageBase + i); choosing one
   (click, or arrow keys and Enter, which then sends the form) puts its text in the box and calls
   param.callback({ value, t, i, s, l, e }); typing again calls param.callback(null). */
var hainraja = hainraja || {};
hainraja.ajlist = function (id, param) {
    var self = this, timer = null, asked = 0, items = [], chosen = -1;
    var list = $('<div id="as_' + id + '" class="autosuggest"></div>')
        .css({ position: 'absolute', zIndex: 10000, display: 'none', background: '#fff', border: '1px solid #999', minWidth: '250px' });
    $(function () { list.appendTo('body'); });

    function show() {
        var box = $('#' + id), o = box.offset();
        list.empty().css({ left: o.left, top: o.top + box.outerHeight() });
        $.each(items, function (n, item) {
            var row = $('<div class="as_item" style="padding: 3px 5px; cursor: pointer; white-space: nowrap"></div>').attr('data-n', n);
            if (item.i) row.append($('<img width="16" height="16" style="vertical-align: middle; margin-right: 4px" alt=""/>').attr('src', (param.imageBase || '') + item.i));
            row.append($('<span></span>').text(item.value));
            if (item.l) row.append($('<div style="font-size: 0.85em; color: #666"></div>').text(item.l));
            list.append(row);
        });
        list.toggle(items.length > 0);
        mark(-1);
    }
    function mark(n) {
        chosen = n;
        list.children().css('background', '').eq(n < 0 ? items.length : n).css('background', '#ddd');
    }
    function choose(n) {
        var item = items[n];
        $('#' + id).val(item.value);
        list.hide();
        param.callback(item);
    }
    function ask() {
        var input = $('#' + id).val(), mine = ++asked;
        if (input === '') { items = []; list.hide(); return; }
        $.ajax({ url: param.script(input), dataType: 'xml' }).done(function (xml) {
            if (mine !== asked) return;
            items = $(xml).find('rs').map(function () {
                var rs = $(this);
                return { value: rs.text(), t: rs.attr('t'), i: rs.attr('i'), s: rs.attr('s'), l: rs.attr('l'), e: rs.attr('e') };
            }).get();
            show();
        });
    }

    $(document).on('input', '#' + id, function () {
        param.callback(null);
        clearTimeout(timer);
        timer = setTimeout(ask, 250);
    });
    $(document).on('keydown', '#' + id, function (e) {
        if (!list.is(':visible')) return;
        if (e.which === 40) { mark(Math.min(chosen + 1, items.length - 1)); e.preventDefault(); }
        else if (e.which === 38) { mark(Math.max(chosen - 1, 0)); e.preventDefault(); }
        else if (e.which === 13 && chosen >= 0) choose(chosen);
        else if (e.which === 27) list.hide();
    });
    list.on('mousedown', '.as_item', function (e) { e.preventDefault(); choose(+$(this).attr('data-n')); });
    $(document).on('click', function (e) { if (!$(e.target).closest(list).length && e.target.id !== id) list.hide(); });
    return self;
};
