/* $(textareas).TextAreaExpander(minHeight, maxHeight): each textarea grows with its text between the two heights
   (pixels), as the helpdesk, calendar and dashboard pages call it. */
(function ($) {
    $.fn.TextAreaExpander = function (minHeight, maxHeight) {
        function resize() {
            var min = minHeight || 0, max = maxHeight || 99999;
            this.style.height = 'auto';
            this.style.height = Math.min(max, Math.max(min, this.scrollHeight)) + 'px';
            this.style.overflow = this.scrollHeight > max ? 'auto' : 'hidden';
        }
        return this.filter('textarea').each(function () {
            $(this).on('keyup focus input', resize);
            resize.call(this);
        });
    };
})(jQuery);
