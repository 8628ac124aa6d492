// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Utilities.JSON;

public static partial class AgentScanXmlUtils
{
    public static object GetComputerUniqueFromXml(object decompressedData) => throw new NotImplementedException();
}

public partial interface IJsonToFileSaver
{
}

public static partial class JsonHelper
{
    public static bool IsJson(object scanData) => throw new NotImplementedException();
}

public partial class JsonToFileSaver : PrineMex.Utilities.JSON.IJsonToFileSaver
{
}
