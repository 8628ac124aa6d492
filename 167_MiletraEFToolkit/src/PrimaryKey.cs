/*
 * Immutable pair of a key property's reflection info and its value, both set in the constructor.
 */
using System.Reflection;

namespace Miletra.EF.Toolkit;

public class PrimaryKey
{
    private readonly object value;
    private readonly PropertyInfo propertyInfo;

    public PrimaryKey(PropertyInfo propertyInfo, object value)
    {
        this.value = value;
        this.propertyInfo = propertyInfo;
    }

    public object Value => value;

    public PropertyInfo PropertyInfo => propertyInfo;
}
