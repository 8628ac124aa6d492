// Ticket text templates as the template dialogs show them for editing.
namespace LS.CF.Helpdesk
{
    public static class TicketTemplateActions
    {
        /// <summary>The template's text for the editor: images the text points at with a site-relative path (src="helpdesk/…",
        /// "images/…") get the site's path prefix, so the editor shows them from any page depth.</summary>
        public static string ParseImagesInText(string text, int templateId) =>
            System.Text.RegularExpressions.Regex.Replace(text ?? "", "(<img[^>]*\\ssrc=\")(?![a-zA-Z]+:|/)", "$1" + General.PathPrefix(),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    }
}
