/*
 * Decides whether a recognised value should replace a field on the scanned asset and, when an
 * AssetCustom record is present, the matching custom field. Old values, setters, a lock flag and a
 * predicate on the last update source are all supplied through the constructor, so one instance
 * handles one field. ReplaceWhenNeeded is the entry point and returns whether anything was set. A
 * value replaces an old one only if it is non-empty and different, and only if the old value is
 * empty or the source predicate allows overriding.
 */
using PrineMex.Domain;
using PrineMex.Domain.Scanning;
using PrineMex.Logging;
using PrineMex.Utilities;
using static PrineMex.Logging.Logger;
using LogSection = PrineMex.Logging.LogSection;

namespace PrineMex.Recognition;

public class AssetCustomFieldReplacer(IScanningAsset myDevice, bool? lockFlag, string? newValue, string oldValueAsset,
    string oldValueAssetCustom, Action<string?> setAssetField, Action<string?> setAssetCustomField, string fieldName, AssetCustom assetCustom,
    Func<bool> isFieldLastUpdatedByAllowedSource, IDateTimeService dateTimeService)
{
    /// <summary>
    /// The lock is honoured only when a custom record exists, and a null flag counts as unlocked.
    /// </summary>
    private readonly bool? _lockFlag = lockFlag;
    private readonly string? _newValue = newValue;
    private readonly IScanningAsset _myDevice = myDevice;
    private readonly string fieldName = fieldName;
    private readonly Action<string?> _setAssetField = setAssetField;
    private readonly Action<string?> _setAssetCustomField = setAssetCustomField;
    private readonly string _oldValueAsset = oldValueAsset;
    private readonly string _oldValueAssetCustom = oldValueAssetCustom;
    private readonly AssetCustom _assetCustom = assetCustom;
    /// <summary>
    /// The predicate is evaluated at most once per ReplaceWhenNeeded call, and only when the new
    /// value is non-empty.
    /// </summary>
    private readonly Func<bool> _isFieldLastUpdatedByAllowedSource = isFieldLastUpdatedByAllowedSource;
    private readonly IDateTimeService _dateTimeService = dateTimeService;

    public bool ReplaceWhenNeeded()
    {
        var hasReplaced = false;
        if (!string.IsNullOrEmpty(_newValue))
        {
            var isAllowedToOverrideExistingValues = _isFieldLastUpdatedByAllowedSource();
            // Either old value being replaceable is enough to proceed; the helpers below then
            // decide which fields are actually written.
            if (IsEmptyOrOverridable(_oldValueAsset, isAllowedToOverrideExistingValues) ||
                (_assetCustom is not null && IsEmptyOrOverridable(_oldValueAssetCustom, isAllowedToOverrideExistingValues)))
            {
                // A locked custom record blocks the change even when only the asset field would
                // have been replaceable.
                if (_assetCustom is not null && (_lockFlag ?? false))
                {
                    LogSection(LogSection.Recognition, LogLevel.Debug1, _myDevice,
                        $"Recognition could not change {fieldName} due to lock for asset '{_myDevice.AssetUnique}'");
                    return false;
                }

                // Without a custom record, only the asset field's old value matters; with one, the
                // custom field's old value decides.
                hasReplaced = _assetCustom == null
                    ? ReplaceAssetField(isAllowedToOverrideExistingValues)
                    : ReplaceAssetCustomField(isAllowedToOverrideExistingValues);
            }
        }

        return hasReplaced;
    }

    private bool ReplaceAssetField(bool allowedToOverrideExistingValues)
    {
        if (IsEmptyOrOverridable(_oldValueAsset, allowedToOverrideExistingValues))
        {
            SetAssetFieldWithLogging();
            return true;
        }

        return false;
    }

    private bool ReplaceAssetCustomField(bool allowedToOverrideExistingValues)
    {
        // Both fields are written together, so the asset field follows the custom field.
        if (IsEmptyOrOverridable(_oldValueAssetCustom, allowedToOverrideExistingValues))
        {
            SetAssetFieldWithLogging();
            SetAssetCustomFieldAndLogToDatabase();
            return true;
        }

        // The custom field already holds the new value and is left untouched, while the asset
        // field is still set to match it. If the custom value differs and cannot be overridden,
        // nothing is written, even when the asset field alone would have been replaceable.
        if (_oldValueAssetCustom == _newValue)
        {
            SetAssetFieldWithLogging();
            return true;
        }

        return false;
    }

    private void SetAssetFieldWithLogging()
    {
        _setAssetField(_newValue);
        LogSection(LogSection.Recognition, LogLevel.Debug1, _myDevice,
            $"Recognition changed {fieldName} field from '{_oldValueAsset}' to '{_newValue}' for asset being scanned '{_myDevice.AssetUnique}'");
    }

    private void SetAssetCustomFieldAndLogToDatabase()
    {
        _setAssetCustomField(_newValue);
        // Each custom field write stamps the record with the database's time rather than the local
        // time.
        _assetCustom.Lastchanged = _dateTimeService.GetDatabaseDateTime();

        LogSection(LogSection.Recognition, LogLevel.Debug1, _myDevice,
            $"Recognition changed {fieldName} field from '{_oldValueAssetCustom}' to '{_newValue}' for asset custom in DB '{_myDevice.AssetUnique}'");
    }

    /// <summary>
    /// A null old value counts as empty. For example, old "A" and new "B" without override gives
    /// false, old null and new "B" gives true, and old "B" and new "B" gives false.
    /// </summary>
    private bool IsEmptyOrOverridable(string oldValue, bool allowedToOverrideExistingValues)
    {
        return !string.IsNullOrEmpty(_newValue) &&
               (oldValue ?? string.Empty) != _newValue &&
               (string.IsNullOrEmpty(oldValue) || allowedToOverrideExistingValues);
    }
}
