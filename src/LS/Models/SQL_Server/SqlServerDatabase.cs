namespace LS.Models.SQL_Server
{
    /// <summary>A database of a SQL Server instance with the sizes of its data and log files in KB.</summary>
    public class SqlServerDatabase
    {
        public string Name { get; set; }
        public long? DataFilesSizeKb { get; set; }
        public long? LogFilesSizeKb { get; set; }
        public long? LogFilesUsedSizeKb { get; set; }
    }
}
