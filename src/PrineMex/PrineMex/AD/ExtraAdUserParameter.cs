// 128's keys of the extra values a user search hands to AdUser (missing). ActiveDirectory sets a value under one member and AdUser
// reads it under another (MinimalPasswordAge / MinPwdAge, LastLogons / LastUserLogonData), and one line reads "domainControllers"
// and the log lines "minpwdage"/"maxpwdage" as text: the key is the [Description] both members share.
using System.ComponentModel;

namespace PrineMex.AD;

public enum ExtraAdUserParameter
{
    [Description("domainControllers")] DomainControllers,
    [Description("lastLogons")] LastLogons,
    [Description("lastLogons")] LastUserLogonData,
    [Description("maxpwdage")] MaximumPasswordAge,
    [Description("maxpwdage")] MaxPwdAge,
    [Description("minpwdage")] MinimalPasswordAge,
    [Description("minpwdage")] MinPwdAge
}
