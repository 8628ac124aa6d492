namespace LS
{
    /// <summary>The server a crash report is about (Generic.Crash), with its mail settings.</summary>
    public class Server
    {
        public Email emailinfo { get; set; }
    }
}
