/*
 * Enumerates 28 storage operations besides Unknown, with JSON handled by
 * StorageOperationsConverter. Values are implicit, so Scan is 1 and VdiRevert is 28. Inserting a
 * member renumbers every later one.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(StorageOperationsConverter))]
public enum StorageOperations
{
    Unknown = 0,
    Scan,
    Destroy,
    Forget,
    Plug,
    Unplug,
    Update,
    VdiCreate,
    VdiIntroduce,
    VdiDestroy,
    VdiResize,
    VdiClone,
    VdiSnapshot,
    PbdCreate,
    PbdDestroy,
    VdiEnableCbt,
    VdiDisableCbt,
    VdiListChangedBlocks,
    VdiDataDestroy,
    VdiMirror,
    VdiSetOnBoot,
    VdiBlocked,
    VdiCopy,
    VdiForceUnlock,
    VdiForget,
    VdiGenerateConfig,
    VdiResizeOnline,
    VdiUpdate,
    VdiRevert
}
