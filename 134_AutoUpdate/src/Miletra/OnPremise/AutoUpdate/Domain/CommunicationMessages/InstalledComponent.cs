using Miletra.OnPremise.AutoUpdate.Enum;
using System;
using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;
/// <summary>
/// Contains information about a specific component to be updated
/// </summary>
public record InstalledComponent
{
    /// <param name="componentUpdateType">Describes the type of update to perform for a specific component</param>
    /// <param name="componentType">Describes the type of component</param>
    /// <param name="componentId">Contains the global componentId</param>
    /// <param name="componentName">The name of this component</param>
    /// <param name="paths">A collection of paths where the component is installed</param>
    /// <param name="componentVersion">The component's version</param>
    public InstalledComponent(ComponentUpdateType componentUpdateType, ComponentType componentType, Guid componentId, string componentName, ICollection<string> paths, Version componentVersion)
    {
        ComponentUpdateType = componentUpdateType;
        ComponentType = componentType;
        ComponentId = componentId;
        ComponentName = componentName;
        // Record equality compares Paths by reference, so two components with the same path
        // contents are still unequal unless they share one collection.
        Paths = paths;
        ComponentVersion = componentVersion;
    }

    /// <summary>
    /// These two stay settable after construction; changing them changes the record's equality and
    /// hash code, so don't mutate an instance used as a dictionary key or set member.
    /// </summary>
    public ComponentUpdateType ComponentUpdateType { get; set; }

    public ComponentType ComponentType { get; set; }

    public Guid ComponentId { get; private set; }

    public string ComponentName { get; private set; }

    public Version ComponentVersion { get; private set; }

    /// <summary>
    /// The initializer is always overwritten by the constructor argument, so Paths is null if null
    /// is passed in.
    /// </summary>
    public ICollection<string> Paths { get; init; } = new List<string>();
}
