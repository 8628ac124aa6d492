/*
 * Declares nullable password encoding and decoding. One encode overload also passes out the key
 * hash that decoding takes, and CanDecodeWithKeyHash tests such a hash.
 */
namespace Miletra.OnPremise.AutoUpdate.Encryption;

internal interface IPasswordEncoder
{
    string? EncodePassword(string? password);
    string? EncodePassword(string? password, out int? keyHash);
    bool CanDecodeWithKeyHash(int? keyHash);
    string? DecodePassword(string? encoded, int? keyHash);
}
