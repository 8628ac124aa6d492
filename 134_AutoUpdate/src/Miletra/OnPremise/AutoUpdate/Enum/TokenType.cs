/*
 * Gives token types wire names through Description attributes; values start at 1, so 0 names no
 * member.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace Miletra.OnPremise.AutoUpdate.Enum;

public enum TokenType
{
    [Description("recognition")] Recognition = 1,
    [Description("auto-update")] AutoUpdate = 2
}
