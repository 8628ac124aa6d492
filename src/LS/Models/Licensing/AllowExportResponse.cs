namespace LS.Models.Licensing
{
    /// <summary>Whether the licence lets reports be exported by mail; the e-mail alerts page's script reads both members.</summary>
    public class AllowExportResponse
    {
        public bool IsAllowed { get; set; }
        public string Message { get; set; } = "";
    }
}
