/*
 * Enumerates 20 VDI operations through VdiOperationsConverter. The numbers differ from
 * StorageOperations' Vdi members, for example Clone 2 here against VdiClone 11 there, so map them
 * by name.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miletra.XenApi.Model;

[JsonConverter(typeof(VdiOperationsConverter))]
public enum VdiOperations
{
    Unknown = 0,
    Scan,
    Clone,
    Copy,
    Resize,
    ResizeOnline,
    Snapshot,
    Destroy,
    Forget,
    Update,
    ForceUnlock,
    GenerateConfig,
    Blocked,
    Mirror,
    EnableCbt,
    DisableCbt,
    DataDestroy,
    ListChangedBlocks,
    SetOnBoot,
    RevertTo,
    RevertFrom
}
