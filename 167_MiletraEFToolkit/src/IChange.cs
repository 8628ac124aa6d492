/*
 * Describes one changed entity, its change state and its changed property values.
 */
using System.Collections.Generic;

namespace Miletra.EF.Toolkit;

public interface IChange
{
    object ChangedEntity { get; }
    ChangeState State { get; }
    IReadOnlyList<PropertyChangeInfo> ChangedProperties { get; }
}
