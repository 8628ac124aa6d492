/// <summary>
/// Hands the enabled flag and settings to a new ProviderSettingsHolder at construction, then reads
/// two integers from it once and keeps them fixed.
/// </summary>
internal sealed class DeviceScanSession : IRandomCipher
{
    private ProviderSettingsHolder _holder;
    private readonly int _primaryValue;
    private readonly int _secondaryValue;

    public DeviceScanSession(bool enabled, ProviderSettings settings)
    {
        _holder = new ProviderSettingsHolder();
        _holder.ajy(enabled, settings);
        _primaryValue = _holder.ajy();
        _secondaryValue = _holder.ajz();
    }
}
