/* The console's custom controls in the browser. LsPasswordControl (LS.CustomControls): its "show" sign swaps the
   password input for the look-alike text input (the value goes along), and Enter in either clicks the button named in
   the password input's data-trigger. */
$(function () {
    $(document).on('click', '.LsPasswordControl .makePassVisible', function () {
        var box = $(this).closest('.LsPasswordControl');
        var real = box.find('input[type=password]').first();
        var fake = box.find('input[type=text]').first();
        if (real.is(':visible')) { fake.val(real.val()).show().focus(); real.hide(); }
        else { real.val(fake.val()).show().focus(); fake.hide(); }
    });
    $(document).on('input', '.LsPasswordControl input[type=text]', function () {
        $(this).closest('.LsPasswordControl').find('input[type=password]').val($(this).val());
    });
    $(document).on('keydown', '.LsPasswordControl input', function (e) {
        if (e.which !== 13) return;
        var trigger = $(this).closest('.LsPasswordControl').find('input[type=password]').data('trigger');
        if (trigger) { e.preventDefault(); $('#' + trigger).trigger('click'); }
    });
});
