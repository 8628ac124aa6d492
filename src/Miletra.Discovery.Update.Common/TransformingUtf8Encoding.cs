// The other half of 223's TransformingUtf8Encoding (missing): zip entry names are brought to the composed Unicode form,
// so a name written decomposed (as macOS writes them) and its composed twin are one file.
using System.Text;

internal sealed partial class TransformingUtf8Encoding
{
    private static string Transform(string s) => s.Normalize(NormalizationForm.FormC);
}
