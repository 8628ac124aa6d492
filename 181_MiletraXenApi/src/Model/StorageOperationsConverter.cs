/*
 * Converts StorageOperations between the enum and its snake_case wire strings; SR uses it for its
 * AllowedOperations list and the values of its CurrentOperations map. The mapping is kept as two
 * hand-written switches with the same 28 pairs in the same order. ToWireValue is the forward
 * direction, and the converter's Format delegates to it. Parse is the reverse direction. A member
 * added to only one switch formats as "unknown" or parses as Unknown, with no error to reveal the
 * gap.
 */
#nullable enable
namespace Miletra.XenApi.Model
{
    /// <summary>
    /// Helper to convert the enum into the string expected by the API.
    /// </summary>
    public static class StorageOperationsWireValue
    {
        /// <summary>
        /// Enum member names are the wire names in PascalCase, so VdiListChangedBlocks becomes
        /// "vdi_list_changed_blocks" and PbdCreate becomes "pbd_create". Any value not listed,
        /// including Unknown itself and any integer cast to the enum outside the named members,
        /// formats as "unknown".
        /// </summary>
        public static string ToWireValue(this StorageOperations value)
            => value switch
            {
                StorageOperations.Scan => "scan",
                StorageOperations.Destroy => "destroy",
                StorageOperations.Forget => "forget",
                StorageOperations.Plug => "plug",
                StorageOperations.Unplug => "unplug",
                StorageOperations.Update => "update",
                StorageOperations.VdiCreate => "vdi_create",
                StorageOperations.VdiIntroduce => "vdi_introduce",
                StorageOperations.VdiDestroy => "vdi_destroy",
                StorageOperations.VdiResize => "vdi_resize",
                StorageOperations.VdiClone => "vdi_clone",
                StorageOperations.VdiSnapshot => "vdi_snapshot",
                StorageOperations.PbdCreate => "pbd_create",
                StorageOperations.PbdDestroy => "pbd_destroy",
                StorageOperations.VdiEnableCbt => "vdi_enable_cbt",
                StorageOperations.VdiDisableCbt => "vdi_disable_cbt",
                StorageOperations.VdiListChangedBlocks => "vdi_list_changed_blocks",
                StorageOperations.VdiDataDestroy => "vdi_data_destroy",
                StorageOperations.VdiMirror => "vdi_mirror",
                StorageOperations.VdiSetOnBoot => "vdi_set_on_boot",
                StorageOperations.VdiBlocked => "vdi_blocked",
                StorageOperations.VdiCopy => "vdi_copy",
                StorageOperations.VdiForceUnlock => "vdi_force_unlock",
                StorageOperations.VdiForget => "vdi_forget",
                StorageOperations.VdiGenerateConfig => "vdi_generate_config",
                StorageOperations.VdiResizeOnline => "vdi_resize_online",
                StorageOperations.VdiUpdate => "vdi_update",
                StorageOperations.VdiRevert => "vdi_revert",
                _ => "unknown",
            };
    }

    #pragma warning disable CA1812 // Instantiated by the JSON converter declared in the StaticConverters attribute
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class StorageOperationsConverter : Miletra.XenApi.Json.XenEnumConverter<StorageOperations>
    {
        /// <summary>
        /// Each arm compares the whole string ordinally and case-sensitively, so "destroy" and
        /// "vdi_destroy" never collide, and "VDI_CLONE" or any unlisted operation name yields
        /// StorageOperations.Unknown instead of throwing. Example: "vdi_resize_online" parses to
        /// VdiResizeOnline, and Format turns that back into "vdi_resize_online".
        /// </summary>
        protected override StorageOperations Parse(string value)
            => value switch
            {
                "scan" => StorageOperations.Scan,
                "destroy" => StorageOperations.Destroy,
                "forget" => StorageOperations.Forget,
                "plug" => StorageOperations.Plug,
                "unplug" => StorageOperations.Unplug,
                "update" => StorageOperations.Update,
                "vdi_create" => StorageOperations.VdiCreate,
                "vdi_introduce" => StorageOperations.VdiIntroduce,
                "vdi_destroy" => StorageOperations.VdiDestroy,
                "vdi_resize" => StorageOperations.VdiResize,
                "vdi_clone" => StorageOperations.VdiClone,
                "vdi_snapshot" => StorageOperations.VdiSnapshot,
                "pbd_create" => StorageOperations.PbdCreate,
                "pbd_destroy" => StorageOperations.PbdDestroy,
                "vdi_enable_cbt" => StorageOperations.VdiEnableCbt,
                "vdi_disable_cbt" => StorageOperations.VdiDisableCbt,
                "vdi_list_changed_blocks" => StorageOperations.VdiListChangedBlocks,
                "vdi_data_destroy" => StorageOperations.VdiDataDestroy,
                "vdi_mirror" => StorageOperations.VdiMirror,
                "vdi_set_on_boot" => StorageOperations.VdiSetOnBoot,
                "vdi_blocked" => StorageOperations.VdiBlocked,
                "vdi_copy" => StorageOperations.VdiCopy,
                "vdi_force_unlock" => StorageOperations.VdiForceUnlock,
                "vdi_forget" => StorageOperations.VdiForget,
                "vdi_generate_config" => StorageOperations.VdiGenerateConfig,
                "vdi_resize_online" => StorageOperations.VdiResizeOnline,
                "vdi_update" => StorageOperations.VdiUpdate,
                "vdi_revert" => StorageOperations.VdiRevert,
                _ => StorageOperations.Unknown,
            };

        /// <summary>
        /// Reusing ToWireValue means the serialised form and the extension method always agree on
        /// the forward mapping.
        /// </summary>
        protected override string Format(StorageOperations value)
            => StorageOperationsWireValue.ToWireValue(value);
    }
    #pragma warning restore CA1812
}
