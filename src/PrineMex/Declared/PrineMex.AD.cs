// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.AD;

public enum ExtraAdUserParameter { DomainControllers, LastLogons, LastUserLogonData, MaximumPasswordAge, MaxPwdAge, MinimalPasswordAge, MinPwdAge }
