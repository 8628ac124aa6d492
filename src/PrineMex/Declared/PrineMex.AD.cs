// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.AD;

public static partial class ExtraAdUserParameter
{
    public static dynamic DomainControllers { get; set; }
    public static dynamic LastLogons { get; set; }
    public static dynamic LastUserLogonData { get; set; }
    public static dynamic MaximumPasswordAge { get; set; }
    public static dynamic MaxPwdAge { get; set; }
    public static dynamic MinimalPasswordAge { get; set; }
    public static dynamic MinPwdAge { get; set; }
}
