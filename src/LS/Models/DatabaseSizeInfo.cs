namespace LS.Models
{
    /// <summary>The database's size in MB: used, and for a size-limited edition the limit (Totalsize), what is free and the fill
    /// bar (Barsize pixels of 140, Barcolor an image under images/); Totalsize 0 when there is no limit.</summary>
    public class DatabaseSizeInfo
    {
        public long Totalsize { get; set; }
        public long Used { get; set; }
        public long Free { get; set; }
        public long Barsize { get; set; }
        public string Barcolor { get; set; } = "";
    }
}
