namespace LS.Enums
{
    /// <summary>The console's file folders (FolderMethods.GetPath gives their place on disk).</summary>
    public enum LSFolder { uploadsLogos, TempAttachments, Templates, Settings_Templates, Tickets, EmailTemplates }
}
