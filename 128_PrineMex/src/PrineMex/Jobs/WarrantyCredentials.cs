namespace PrineMex.Jobs;

/// <summary>
/// The credentials for a warranty API pass.
/// </summary>
public sealed class WarrantyCredentials
{
    private readonly string key;
    private readonly string secret;
    private readonly bool isFallback;

    /// <summary>
    /// Instances come only from Customer and SharedFallback, so IsFallback is always true for the
    /// shared instance and false for customer ones.
    /// </summary>
    private WarrantyCredentials(string key, string secret, bool isFallback)
    {
        this.key = key;
        this.secret = secret;
        this.isFallback = isFallback;
    }

    /// <summary>
    /// The shared Miletra credentials, used as fallback.
    /// </summary>
    public static readonly WarrantyCredentials SharedFallback = new WarrantyCredentials(null, null, isFallback: true);


    /// <summary>
    /// The configured credentials of one customer.
    /// </summary>
    public static WarrantyCredentials Customer(string key, string secret) => new WarrantyCredentials(key, secret, isFallback: false);

    public string Key => key;

    public string Secret => secret;

    public bool IsFallback => isFallback;
}
