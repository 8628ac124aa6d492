// Members 128 sets and reads on the declared classes, typed from their use.
namespace PrineMex.Domain.Helper
{
    partial class TsysOidLookupCache
    {
        public global::PrineMex.BL.MacAddress.TsysOidLookupCachedRow GetData(string arg0) => throw new NotImplementedException();
    }
}
