// api.aspx's gate: the API answers only on a server given the special setup. The first commit holds no such setup
// (no setting, table or file names it), so no server has it and every request is refused with 400.
namespace LS
{
    public static class PWConfig
    {
        public static bool IsServerSpecial() => false;
    }
}
