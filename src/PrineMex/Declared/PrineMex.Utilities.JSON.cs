// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.JSON;

public partial interface IJsonToFileSaver
{
}

public static partial class JsonHelper
{
    // the outer characters only, as EchoManager.IsJson: {...} or [...]
    public static bool IsJson(object scanData) => scanData.ToString().Trim() is var input && (input.StartsWith('{') && input.EndsWith('}') || input.StartsWith('[') && input.EndsWith(']'));
}

public partial class JsonToFileSaver : PrineMex.Utilities.JSON.IJsonToFileSaver
{
}
