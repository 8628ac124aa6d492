/* The colour picker the configuration pages call: $(el).ColorPicker({ color, onShow(picker), onHide(picker),
   onChange(hsb, hex, rgb) }) opens a picker (the browser's colour input) on a click of el; onShow/onHide returning
   false leave the showing/hiding to the caller; hex is without '#'. rgb2hex('rgb(r, g, b)') gives '#rrggbb'. */
function rgb2hex(rgb) {
    var m = /rgba?\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)/.exec(rgb || '');
    if (!m) return rgb;
    return '#' + [m[1], m[2], m[3]].map(function (v) { return ('0' + parseInt(v, 10).toString(16)).slice(-2); }).join('');
}

(function ($) {
    function hsb(r, g, b) {
        var max = Math.max(r, g, b), min = Math.min(r, g, b), d = max - min, h = 0;
        if (d) h = max === r ? ((g - b) / d) % 6 : max === g ? (b - r) / d + 2 : (r - g) / d + 4;
        return { h: Math.round(h * 60 + 360) % 360, s: max ? Math.round(d / max * 100) : 0, b: Math.round(max / 255 * 100) };
    }
    $.fn.ColorPicker = function (options) {
        options = options || {};
        return this.each(function () {
            var el = $(this);
            var picker = $('<div class="colorpicker" style="display:none;position:absolute;z-index:1000;"><input type="color"/></div>').appendTo('body');
            var input = picker.find('input').val(/^#?[0-9a-f]{6}$/i.test(options.color || '') ? '#' + String(options.color).replace('#', '') : '#000000');
            input.on('input change', function () {
                var hex = this.value.substring(1), rgb = { r: parseInt(hex.substr(0, 2), 16), g: parseInt(hex.substr(2, 2), 16), b: parseInt(hex.substr(4, 2), 16) };
                if (options.onChange) options.onChange(hsb(rgb.r, rgb.g, rgb.b), hex, rgb);
            });
            el.on('click', function (e) {
                e.stopPropagation();
                var o = el.offset();
                picker.css({ left: o.left, top: o.top + el.outerHeight() });
                if (!options.onShow || options.onShow(picker.get(0)) !== false) picker.show();
            });
            $(document).on('click', function (e) {
                if (!picker.is(':visible') || $(e.target).closest(picker).length) return;
                if (!options.onHide || options.onHide(picker.get(0)) !== false) picker.hide();
            });
        });
    };
})(jQuery);
