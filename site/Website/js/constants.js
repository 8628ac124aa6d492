/* constants.js: loaded by the main master and ReportInsert.aspx. reportColumnRenames (column title -> title shown) is
   read by every report table (Report, Software and Scanning report pages, ReportInsert, the one-report widget); no
   file names a renamed column, so it holds none. */
var reportColumnRenames = {};

/* changeCulumnNames(id): the report pages call it on their table (#id) once drawn: each header cell whose text
   reportColumnRenames names gets the title shown. */
function changeCulumnNames(id) {
    $('#' + id + ' th').each(function () {
        var title = $(this).text();
        if (reportColumnRenames[title] !== undefined) $(this).text(reportColumnRenames[title]);
    });
}
