// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Recognition;

public static partial class NegotiatedTerms
{
    public static object NoDataProcessing { get; set; }
    public static object Yes { get; set; }
}
