// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.BL.Mailing.Sanitizer;

public static partial class HtmlSanitizer
{
    public static object SanitizeHtml(string arg0) => throw new NotImplementedException();
}
