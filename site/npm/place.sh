#!/bin/bash
# Places the third-party scripts and styles the web console's pages load (site/Website/js, css, …) from the npm
# registry, at the versions package.json names: `npm ci` in the work folder given (src/WebConsole's obj/npm, out of the
# site folder the tests copy), then each file is copied to the
# path the pages load. Scripts the pages load as `.js.aspx` are placed beside that page (site/Website/…/X.js.aspx,
# which writes X.js out). Run by src/WebConsole's build when package.json is newer than the last placement.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
work=${1:?work folder}
mkdir -p "$work"
cp "$here/package.json" "$here/package-lock.json" "$work/"
(cd "$work" && npm ci --ignore-scripts --no-audit --no-fund --loglevel=error)
m=$work/node_modules
w=$here/../Website
put() { mkdir -p "$(dirname "$w/$2")"; cp "$m/$1" "$w/$2"; }
page() { put "$1" "${2%.aspx}"; }
put jquery/dist/jquery.min.js                                js/jquery.min.js
put jquery.browser/dist/jquery.browser.min.js                js/jquery.browser.min.js
put jquery-ui/dist/jquery-ui.min.js                          js/jquery-ui.min.js
put jquery-ui/dist/themes/base/jquery-ui.min.css             css/miletra/jquery-ui-1.14.1.custom.css
for f in $m/jquery-ui/dist/themes/base/images/*.png; do put "${f#$m/}" "css/miletra/images/$(basename "$f")"; done
put datatables.net/js/jquery.dataTables.js                   js/dataTables-1.11.5.js
put datatables.net/js/jquery.dataTables.js                   js/jquery.dataTables.js
page jquery-validation/dist/jquery.validate.js               js/jquery.validate.js.aspx
put jquery-validation/dist/additional-methods.js             js/Validate-additional-methods-v6.js
put jquery-form/dist/jquery.form.min.js                      js/jquery.form.min.js
page block-ui/jquery.blockUI.js                              js/jquery.blockUI.js.aspx
put jquery.maskedinput/src/jquery.maskedinput.js             js/jquery.maskedinput-1.3.min.js
page jquery-ui-timepicker-addon/dist/jquery-ui-timepicker-addon.js js/jquery-ui-timepicker-addon-1.6.3.js.aspx
put jquery-ui-timepicker-addon/dist/jquery-ui-timepicker-addon.css css/jquery-ui-timepicker-addon-1.6.3.css
put slim-select/dist/slimselect.min.js                       js/slimselect.min-1.27.1.js
put slim-select/dist/slimselect.min.css                      css/slimselect.min-1.27.1.css
put select2/dist/js/select2.js                               js/select2.js
put select2/dist/css/select2.css                             css/select2.css
put moment/min/moment.min.js                                 js/moment.min.js
put chart.js/dist/chart.umd.js                               js/Chart.min.js
put chartjs-plugin-datalabels/dist/chartjs-plugin-datalabels.js js/chartjs-plugin-datalabels.js
put chartjs-chart-treemap/dist/chartjs-chart-treemap.min.js  js/chartjs-chart-treemap.min.js
put lightbox2/dist/js/lightbox.js                            js/lightbox.js
put lightbox2/dist/css/lightbox.css                          css/lightbox.css
for f in close.png loading.gif next.png prev.png; do put lightbox2/dist/images/$f images/$f; done
put multiselect/js/jquery.multi-select.js                    js/jquery.multi-select.js
put multiselect/css/multi-select.css                         css/multi-select.css
put jquery-ui-multiselect-widget/src/jquery.multiselect.js   js/jquery.multiselect.js
put jquery-ui-multiselect-widget/src/jquery.multiselect.filter.js js/jquery.multiselect.filter.js
put jquery-ui-multiselect-widget/jquery.multiselect.css      css/jquery.multiselect.css
put jquery-ui-multiselect-widget/jquery.multiselect.filter.css css/jquery.multiselect.filter.css
put jquery-smooth-scroll/jquery.smooth-scroll.min.js         js/jquery.smooth-scroll.min.js
put sorttable/sorttable.js                                   js/sorttable.js
put json2/lib/JSON2/static/json2.js                          js/JSON2.js
put globalize/lib/globalize.js                               js/globalize.js
put jquery-jeditable/dist/jquery.jeditable.min.js            js/jquery.jeditable.js
put visibilityjs/lib/visibility.core.js                      js/visibility.core.js
put visibilityjs/lib/visibility.fallback.js                  js/visibility.fallback.js
put visibilityjs/lib/visibility.timers.js                    js/visibility.timers.js
page jquery-multifile/jquery.MultiFile.js                    js/jquery.MultiFile.js.aspx
put jquery-dateformat/dist/dateFormat.js                     js/dateFormat.js
put jquery-dateformat/dist/jquery-dateformat.js              js/jquery.dateFormat.js
page fullcalendar/dist/fullcalendar.js                       fullcalendar/fullcalendar.js.aspx
put fullcalendar/dist/fullcalendar.css                       fullcalendar/fullcalendar.css
put fullcalendar/dist/fullcalendar.print.css                 fullcalendar/fullcalendar.print.css
put jquery-highlight/jquery.highlight.js                     js/jquery.highlight-5.js
put jquery-numeric/jquery.numeric.js                         js/jquery.numeric.js
# CLEditor is not on the npm registry: its stand-in (stubs/CLEditor) goes where the pages load it
mkdir -p "$w/cleditor"
cp "$here/../../stubs/CLEditor/jquery.cleditor.js" "$w/cleditor/jquery.cleditor.min.js"
cp "$here/../../stubs/CLEditor/jquery.cleditor.css" "$w/cleditor/jquery.cleditor.css"
# the top bar's autosuggest library (hainraja.ajlist) is named nowhere: its stand-in (stubs/AjList), which js/eventHandlers.js loads
cp "$here/../../stubs/AjList/ajlist.js" "$w/js/ajlist.js"
put codemirror/lib/codemirror.js                             js/codemirror.js
put codemirror/lib/codemirror.css                            css/codemirror.css
put codemirror/mode/javascript/javascript.js                 js/javascript.js
put codemirror/mode/http/http.js                             js/http.js
put codemirror/mode/clike/clike.js                           js/clike.js
put jquery-ui-multidatespicker/jquery-ui.multidatespicker.js  js/jquery-ui.multidatespicker.js
put jquery-ui-multidatespicker/jquery-ui.multidatespicker.css css/jquery-ui.multidatespicker.css
touch "$work/.placed"
