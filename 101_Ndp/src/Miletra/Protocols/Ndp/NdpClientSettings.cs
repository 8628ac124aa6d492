/*
 * Per-call lookup tuning: the retry count and timeout per try, in milliseconds.
 */
namespace Miletra.Protocols.Ndp;
public record NdpClientSettings (
    byte NumberOfRetries = 1,
    ushort TimeoutInMillisecondsPerTry = 1000) {
    public static NdpClientSettings Default { get; } = new(NumberOfRetries: 1, TimeoutInMillisecondsPerTry: 1000);
}
