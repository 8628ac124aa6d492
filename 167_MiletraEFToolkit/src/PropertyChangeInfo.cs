/*
 * Immutable pair of a property name and its current value, the entry type of
 * IChange.ChangedProperties.
 */
namespace Miletra.EF.Toolkit;

public class PropertyChangeInfo
{
    private readonly object currentValue;
    private readonly string propertyName;

    public PropertyChangeInfo(string propertyName, object currentValue)
    {
        this.currentValue = currentValue;
        this.propertyName = propertyName;
    }

    public object CurrentValue => currentValue;

    public string PropertyName => propertyName;
}
