/*
 * Gives names to the bits of the userAccountControl value, so a stored integer can be cast to this
 * type and tested with HasFlag or a bitwise AND.
 */
namespace Miletra.ActiveDirectoryScanning.Enums;

/// <summary>
/// Flags over uint lets bits combine: NormalAccount | AccountDisabled is 0x200 | 0x2 = 0x202 (514).
/// Bits that have no member still survive a cast but match no name.
/// </summary>
[Flags]
public enum ActiveDirectoryUserAccountControls : uint
{
    Script = 0x0000001,
    AccountDisabled = 0x0000002,
    HomedirRequired = 0x0000008,
    Lockout = 0x0000010,
    PasswdNotRequired = 0x0000020,
    PasswdCantChange = 0x0000040,
    EncryptedTextPasswordAllowed = 0x0000080,
    TempDuplicateAccount = 0x0000100,
    NormalAccount = 0x0000200,
    InterdomainTrustAccount = 0x0000800,
    WorkstationTrustAccount = 0x0001000,
    ServerTrustAccount = 0x0002000,
    Unused1 = 0x0004000,
    Unused2 = 0x0008000,
    DontExpirePasswd = 0x0010000,
    MnsLogonAccount = 0x0020000,
    SmartcardRequired = 0x0040000,
    TrustedForDelegation = 0x0080000,
    NotDelegated = 0x0100000,
    UseDesKeyOnly = 0x0200000,
    DontRequirePreauth = 0x0400000,
    PasswordExpired = 0x0800000,
    TrustedToAuthenticateForDelegation = 0x1000000,
    PartialSecretsAccount = 0x04000000,
    UseAesKeys = 0x08000000
}
