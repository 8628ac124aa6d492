/*
 * Base for typed value holders. Each holder carries a fixed type code and an optional runtime Type
 * and supports get, set, assign and clone. Wrap builds the holder for a raw object: it picks a
 * subclass from the number ab.xt gives for the resolved type, then stores the value.
 */
using System;

internal abstract class Element {

    /// <summary>
    /// Fixed at construction; ArrayElement2 passes 24 and checks that code in Assign before
    /// casting.
    /// </summary>
    private readonly Int32 typeCode;

    private Type valueType;

    protected Element(Int32 a) {
        typeCode = a;
    }

    public Int32 GetTypeCode() {
        return typeCode;
    }

    public Type GetValueType() {
        return valueType;
    }

    public void SetValueType(Type a) {
        valueType = a;
    }

    public static Element Wrap(System.Object a, Type b) {
        Element e;
        // An existing Element is returned as is, not cloned, so callers share it.
        if ((a is Element)) {
            return ((Element)a);
        }
        // With no type and a null value there is nothing to inspect, so an empty SingleVariant is
        // returned.
        if ((b == null)) {
            if ((a != null)) {
                b = a.GetType();
            }
            else {
                return new SingleVariant();
            }
        }
        b = ab.xp(b);
        switch (ab.xt(b)) {
            case 10:
            e = new StringValueState();
            break;
            case 8:
            e = new DoubleVariant();
            break;
            case 22:
            e = new FloatValue();
            break;
            case 15:
            e = new SByteVariant2();
            break;
            case 6:
            e = new bg();
            break;
            case 14:
            e = new UShortVariant();
            break;
            case 3:
            e = new UIntVariant();
            break;
            case 16:
            e = new UInt16ValueState();
            break;
            case 13:
            e = new LongValue();
            break;
            case 1:
            e = new IntVariant2();
            break;
            case 26:
            e = new ShortVariant();
            break;
            case 12:
            e = new ByteVariant();
            break;
            case 17:
            e = new SByteVariant();
            break;
            case 0:
            e = new IntPtrVariant();
            break;
            case 20:
            e = new UIntPtrVariant();
            break;
            case 7:
            e = new SingleVariant();
            // The runtime type of the object is kept when it differs from ab.xh.
            if (((a != null) 
                        && (a.GetType() != ab.xh))) {
                e.SetValueType(a.GetType());
            }
            break;
            case 9:
            e = new af();
            break;
            case 19:
            System.Enum enumValue;
            // A null enum gets its zero value. Types nested in open generic declarations use
            // Enum.Parse with "0", since Activator.CreateInstance cannot instantiate them; all
            // other enum types use the default instance.
            if ((a == null)) {
                if ((b.IsNested 
                            && b.DeclaringType.ContainsGenericParameters)) {
                    enumValue = ((System.Enum)(System.Enum.Parse(b, "0")));
                }
                else {
                    enumValue = ((System.Enum)(System.Activator.CreateInstance(b)));
                }
            }
            else {
                enumValue = ((System.Enum)(System.Enum.ToObject(b, a)));
            }
            // Enum and object holders return early and skip the final SetValue.
            e = new EnumVariant(enumValue);
            return e;
            case 5:
            SingleVariant single = new SingleVariant();
            single.SetValueType(b);
            e = single;
            break;
            case 25:
            // A null value becomes a new instance of the type unless the type is ab.xl. A value of
            // another type is converted; if conversion fails, the original object is stored.
            if ((a == null)) {
                if ((b != ab.xl)) {
                    a = System.Activator.CreateInstance(b);
                }
            }
            else if ((a.GetType() != b)) {
                try {
                    a = System.Convert.ChangeType(a, b);
                }
                catch {
                }
            }
            e = new ObjectValueState(a);
            return e;
            default:
            e = new SingleVariant();
            break;
        }
        // Only non-null values are set, so holders for a null value keep their default state.
        if ((a != null)) {
            e.SetValue(a);
        }
        return e;
    }

    public abstract System.Object GetValue();

    public abstract void SetValue(System.Object p0);

    public abstract Element Assign(Element p0);

    public abstract Element Clone();
}
