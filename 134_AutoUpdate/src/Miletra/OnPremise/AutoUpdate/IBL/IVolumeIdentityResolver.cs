/*
 * Declares resolving a path to a VolumeIdentity and listing the local volume keys.
 */
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.IBL;

public interface IVolumeIdentityResolver
{
    VolumeIdentity Resolve(string path);
    IReadOnlySet<string> GetLocalVolumeKeys();
}
