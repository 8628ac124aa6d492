namespace LS
{
    /// <summary>Mail settings a crash report is sent with (Server.emailinfo); this installation has none, so reports go to the log.</summary>
    public class Email
    {
    }
}
