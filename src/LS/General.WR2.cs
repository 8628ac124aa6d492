namespace LS
{
    public static partial class General
    {
        /// <summary>The text (markup) of one source's status in a user's scan history (the Entra ID audit tab): 0 the source was not
        /// part of the scan, 1 it was scanned (with the rows the scan changed), any other value it failed.</summary>
        public static string ScanStatusText(int status, int changedRows) =>
            status == 0 ? "-" : status == 1 ? (changedRows > 0 ? "OK, " + changedRows + " changed" : "OK") : "<span class=\"rred\">failed</span>";
    }
}
