// HTML the helpdesk keeps (knowledge base messages) cleaned of script and other unsafe markup: the HtmlSanitizer package's
// default rules (allowed tags, attributes and URL schemes); the rest of the markup stays.
namespace PrineMex.BL.Mailing.Sanitizer;

public static partial class HtmlSanitizer
{
    public static string SanitizeHtml(string html) => new Ganss.Xss.HtmlSanitizer().Sanitize(html ?? "");
}
