/*
 * Turns property-collector results into typed model objects by reflection. GetData keeps only
 * results whose reference type equals the entity's class name. For each one it builds an instance
 * and writes each dotted property path into it. Values arrive as XML node arrays, as a
 * ManagedObjectReference or as objects that already have a type. XML is resolved through its
 * xsi:type into a primitive, a model class from the reference's namespace, or a list, and complex
 * values recurse through LoadObject and GetPropertyValue. Per-type reflection data sits in a
 * static concurrent cache shared by all instances, so each type is inspected once.
 */
using Miletra.VCenterScanning.Vim.Model;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace Miletra.VCenterScanning.Vim;

[ExcludeFromCodeCoverage(Justification = "Not able to mock")]
public class ViewMapper
{
    /// <summary>
    /// Prefix for GetVimType, so only types in the same namespace as ManagedObjectReference can be
    /// resolved from XML type names.
    /// </summary>
    private static readonly string NameSpace = typeof(ManagedObjectReference).Namespace!;
    /// <summary>
    /// Shared across instances and threads; GetOrAdd may build a TypeInfo twice under a race, which
    /// is harmless because it depends only on the type.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, TypeInfo> TypeInfoCache = new();
    private static readonly Type StringType = typeof(string);
    private static readonly Type ListFieldType = typeof(List<>);
    private static readonly Type NullableType = typeof(Nullable<>);
    private static readonly Type MoRefType = typeof(ManagedObjectReference);
    private static readonly Type DateTimeType = typeof(DateTime);
    private readonly ILogger _logger;
    /// <summary>
    /// Attribute lookups by this name match only when the XML uses the prefix "xsi" exactly.
    /// </summary>
    private const string XsiType = "xsi:type";

    public ViewMapper(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Lazy iterator: nothing is mapped until enumeration, and results of other types or ones that
    /// cannot be constructed are silently dropped.
    /// </summary>
    public IEnumerable<TEntity> GetData<TEntity>(IVimClient client, IEnumerable<ObjectContent> objectContents) where TEntity : class
    {
        foreach (var objectContent in objectContents)
        {
            var entity = LoadObject<TEntity>(client, objectContent);


            if (entity is not null)
            {
                yield return entity;
            }
        }
    }

    private TEntity? LoadObject<TEntity>(IVimClient client, ObjectContent objectContent) where TEntity : class
    {
        var t = typeof(TEntity);

        // Exact, case-sensitive match on the CLR class name, not on TypeInfo.TypeName; a reference
        // of type "Folder" maps only to a class named Folder.
        if (objectContent.Obj?.Type == null || objectContent.Obj.Type != t.Name)
        {
            return null;
        }

        var typeInfo = TypeInfoCache.GetOrAdd(t, static type => new TypeInfo(type));
        // Null when the type has neither usable constructor; every path then stops at the null
        // check in SetPropertyByPath and null is returned, so GetData skips it.
        var item = CreateInstance<TEntity>(client, objectContent.Obj, typeInfo);

        foreach (var dynamicProperty in objectContent.PropSet.Where(x => !string.IsNullOrWhiteSpace(x.Name)))
        {
            // A name such as "summary.config.name" becomes the segments summary, config and name,
            // resolved case-insensitively against property names.
            SetPropertyByPath(item, typeInfo, dynamicProperty.Name.Split('.'), dynamicProperty);
        }

        return item;
    }

    private void SetPropertyByPath(object instance, TypeInfo typeInfo, string[] path, DynamicProperty dynamicProperty)
    {
        var current = instance;
        var currentType = typeInfo;

        // Walks every segment but the last, creating missing intermediate objects so later paths
        // sharing a prefix reuse the same object.
        for (var i = 0; i < path.Length - 1; i++)
        {
            if (current == null || !currentType.Properties.TryGetValue(path[i], out var segmentProperty) || !segmentProperty.CanWrite)
            {
                _logger.LogDebug("Could not map vCenter property path '{Path}': no writable property for segment '{Segment}'.", dynamicProperty.Name, path[i]);
                return;
            }

            var next = segmentProperty.GetValue(current);
            if (next == null)
            {
                next = Activator.CreateInstance(segmentProperty.PropertyType);
                if (next == null)
                {
                    _logger.LogDebug("Could not map vCenter property path '{Path}': unable to instantiate '{Type}'.", dynamicProperty.Name, segmentProperty.PropertyType.Name);
                    return;
                }

                segmentProperty.SetValue(current, next);
            }

            current = next;
            // Descends by the declared property type, not the runtime type of the value found.
            currentType = TypeInfoCache.GetOrAdd(segmentProperty.PropertyType, static type => new TypeInfo(type));
        }

        // A single-segment name with no matching writable property is skipped without logging;
        // only nested paths log.
        if (current == null || !currentType.Properties.TryGetValue(path[^1], out var property) || !property.CanWrite)
        {
            if (path.Length > 1)
            {
                _logger.LogDebug("Could not map vCenter property path '{Path}': no writable property for '{Leaf}'.", dynamicProperty.Name, path[^1]);
            }
            return;
        }

        // Val has three shapes: raw XML nodes needing conversion, a reference to store directly,
        // or an already typed value.
        if (dynamicProperty.Val is XmlNode[] valueNodeArray)
        {
            var value = GetPropertyValue(property, valueNodeArray);
            SetPropertyValue(value, property, current);
        }
        else if (dynamicProperty.Val is ManagedObjectReference moRef)
        {
            SetPropertyValue(moRef, property, current);
        }
        else if (dynamicProperty.Val is not null)
        {
            SetPropertyValue(dynamicProperty.Val, property, current);
        }
        else
        {
            _logger.LogDebug("Property {Property} has no value!", dynamicProperty.Name);
        }
    }

    /// <summary>
    /// Resolves xsd primitives first, then model classes by case-insensitive name. References are
    /// built from the first node's type attribute and text. Other classes are filled from the
    /// element nodes whose names match writable properties, each converted recursively. Returns
    /// null for an unknown type or a reference with no nodes.
    /// </summary>
    private object? LoadObject(string typeName, IList<XmlNode> xmlNodes)
    {
        if (TryGetPrimitiveType(typeName, xmlNodes, out var primitiveTypeValue))
        {
            return primitiveTypeValue;
        }

        var type = GetVimType(typeName);

        if (type == null)
        {
            _logger.LogError("Type {typeName} wasn't found", typeName);
            return null;
        }

        var typeInfo = TypeInfoCache.GetOrAdd(type, static t => new TypeInfo(t));

        // Handle ManagedObjectReference
        if (type == MoRefType)
        {
            var moRefNode = xmlNodes.FirstOrDefault();
            if (moRefNode != null)
            {
                return new ManagedObjectReference
                {
                    Type = moRefNode.Attributes?["type"]?.Value,
                    Value = moRefNode.InnerText
                };
            }
        }
        else
        {
            // Model classes reached here must have a public parameterless constructor.
            var instance = Activator.CreateInstance(type)!;

            foreach (var xmlNode in xmlNodes.Where(x => x.NodeType == XmlNodeType.Element))
            {
                if (!typeInfo.Properties.TryGetValue(xmlNode.Name, out var property) || !property.CanWrite)
                {
                    continue;
                }

                object? xmlNodeValue = GetPropertyValue(property, xmlNode);
                SetPropertyValue(xmlNodeValue, property, instance);
            }

            return instance;
        }

        return null;
    }

    /// <summary>
    /// Prefers the (IVimClient, ManagedObjectReference) constructor so the entity is bound to its
    /// client and reference, and falls back to the parameterless one; "as" yields null on a type
    /// mismatch.
    /// </summary>
    private static TEntity? CreateInstance<TEntity>(IVimClient client, ManagedObjectReference moRef, TypeInfo typeInfo) where TEntity : class
    {
        TEntity? item = null;

        if (typeInfo.ManagedEntityConstructor is not null)
        {
            item = typeInfo.ManagedEntityConstructor.Invoke([client, moRef]) as TEntity;
        }
        else if (typeInfo.DefaultConstructor is not null)
        {
            item = typeInfo.DefaultConstructor.Invoke(null) as TEntity;
        }

        return item;
    }

    /// <summary>
    /// Returns true for any recognised xsd name, even when there are no nodes or parsing fails,
    /// leaving the value null. Returns false for names without the prefix and for unknown xsd names
    /// after logging, which lets the caller try a model type.
    /// </summary>
    private bool TryGetPrimitiveType(string typeName, IEnumerable<XmlNode> xmlNodes, out object? primitiveTypeValue)
    {
        primitiveTypeValue = null;

        if (!typeName.StartsWith("xsd:", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var xmlNode = xmlNodes.FirstOrDefault();

        if (xmlNode == null)
        {
            return true;
        }

        if (string.Equals(typeName, "xsd:string", StringComparison.OrdinalIgnoreCase))
        {
            primitiveTypeValue = xmlNode.InnerText;
        }
        else if (string.Equals(typeName, "xsd:boolean", StringComparison.OrdinalIgnoreCase))
        {
            // bool.TryParse accepts only "true" or "false" in any case, so other text yields null
            // rather than throwing.
            primitiveTypeValue = bool.TryParse(xmlNode.InnerText, out var tmp) ? tmp : null;
        }
        else if (string.Equals(typeName, "xsd:double", StringComparison.OrdinalIgnoreCase))
        {
            primitiveTypeValue = double.TryParse(xmlNode.InnerText, out var tmp) ? tmp : null;
        }
        else if (string.Equals(typeName, "xsd:float", StringComparison.OrdinalIgnoreCase))
        {
            primitiveTypeValue = float.TryParse(xmlNode.InnerText, out var tmp) ? tmp : null;
        }
        else if (string.Equals(typeName, "xsd:decimal", StringComparison.OrdinalIgnoreCase))
        {
            primitiveTypeValue = decimal.TryParse(xmlNode.InnerText, out var tmp) ? tmp : null;
        }
        else if (string.Equals(typeName, "xsd:date", StringComparison.OrdinalIgnoreCase)
                || string.Equals(typeName, "xsd:datetime", StringComparison.OrdinalIgnoreCase)
                || string.Equals(typeName, "xsd:time", StringComparison.OrdinalIgnoreCase))
        {
            // The three xsd date and time names all parse into DateTime.
            primitiveTypeValue = DateTime.TryParse(xmlNode.InnerText, out var tmp) ? tmp : null;
        }
        else
        {
            _logger.LogError("Unknown primitive type {TypeName} with value {Value}.", typeName, xmlNode.InnerText);
            return false;
        }

        return true;
    }
    /// <summary>
    /// Converts one nested element. An element with element children becomes an object whose type
    /// comes from xsi:type or else from the property type. A reference property is built from the
    /// type attribute and the text. Anything else stays as raw text for SetPropertyValue to
    /// convert.
    /// </summary>
    private object? GetPropertyValue(PropertyInfo property, XmlNode xmlNode)
    {
        object? xmlNodeValue = null;
        var propertyType = property.PropertyType;
        var childNodes = xmlNode.HasChildNodes ? xmlNode.ChildNodes.OfType<XmlNode>().ToArray() : [];
        if (childNodes.Any(x => x.NodeType == XmlNodeType.Element))
        {
            var typeName = xmlNode.Attributes?[XsiType]?.Value ?? propertyType.Name;

            // if returning list, get type from list
            if (typeName == "List`1")
            {
                // A property declared as List<X> reports its name as "List`1", so the element
                // class name X is used instead.
                typeName = propertyType.GetGenericArguments()[0].Name;
            }
            // Only the children are passed, so LoadObject matches their names against the target
            // type's properties.
            xmlNodeValue = LoadObject(typeName, childNodes);
        }
        else if (propertyType == MoRefType)
        {
            xmlNodeValue = new ManagedObjectReference
            {
                Type = xmlNode.Attributes?["type"]?.Value,
                Value = xmlNode.InnerText
            };
        }
        else
        {
            xmlNodeValue = xmlNode.InnerText;
        }

        return xmlNodeValue;
    }

    /// <summary>
    /// Converts a top-level Val array, which holds attribute nodes alongside content. Without an
    /// xsi:type attribute it returns null, and SetPropertyValue then writes nothing.
    /// </summary>
    private object? GetPropertyValue(PropertyInfo property, IList<XmlNode> valueNodeArray)
    {
        object? valueProperty = null;
        var xsiTypeAttributeNode = valueNodeArray.FirstOrDefault(x => x.NodeType == XmlNodeType.Attribute && x.Name.Equals(XsiType, StringComparison.OrdinalIgnoreCase));

        if (xsiTypeAttributeNode?.Value == null)
        {
            return valueProperty;
        }

        var xsiTypeValue = xsiTypeAttributeNode.Value;
        if (xsiTypeValue.StartsWith("ArrayOf", StringComparison.OrdinalIgnoreCase))
        {
            // For "ArrayOf…" types the property type is instantiated and must implement IList;
            // otherwise nothing is produced.
            if (Activator.CreateInstance(property.PropertyType) is IList list)
            {
                foreach (var valueNode in valueNodeArray.Where(x => x.NodeType == XmlNodeType.Element))
                {
                    // Each element is resolved by its own xsi:type, passed as a single-node list.
                    list.Add(LoadObject(valueNode.Attributes?[XsiType]?.Value!, [valueNode]));
                }

                valueProperty = list;
            }
        }
        else if (valueNodeArray.Any(x => x.NodeType == XmlNodeType.Text))
        {
            // Simple values come back as the raw text of the first text node; conversion to the
            // property type happens in SetPropertyValue.
            valueProperty = valueNodeArray.FirstOrDefault(x => x.NodeType == XmlNodeType.Text)?.Value;
        }
        else
        {
            valueProperty = LoadObject(xsiTypeValue, valueNodeArray);
        }

        return valueProperty;
    }

    /// <summary>
    /// Checks the conversions in a fixed order: list append, Nullable unwrapping, enum, primitive
    /// or string, DateTime, array, then direct assignment. Null values and read-only properties are
    /// ignored.
    /// </summary>
    private void SetPropertyValue(object? value, PropertyInfo property, object instance)
    {
        if (value == null || !property.CanWrite)
        {
            return;
        }

        var propertyType = property.PropertyType;

        // Skip setting empty strings for non-string types
        if (propertyType != StringType && value.Equals(string.Empty))
        {
            return;
        }

        // Handle list fields
        if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == ListFieldType)
        {
            // Lists are appended to, never replaced, so the getter must return an existing list;
            // if it returns null nothing is stored. A list value is flattened item by item, and a
            // single value is added as one item.
            if (property.GetValue(instance) is IList list)
            {
                if (value is IList fromList)
                {
                    foreach (var item in fromList)
                    {
                        list.Add(item);
                    }
                }
                else
                {
                    list.Add(value);
                }
            }
            return;
        }

        // Handle nullable types
        if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == NullableType)
        {
            // Unwraps Nullable<T>, so an int? property is handled by the int branch below.
            propertyType = propertyType.GetGenericArguments()[0];
        }

        // Set enum values
        if (propertyType.IsEnum)
        {
            // Case-insensitive parse of the value's text; "poweredon" matches a member named
            // PoweredOn.
            property.SetValue(instance, Enum.Parse(propertyType, value.ToString()!, true));
            return;
        }

        // Handle primitive types
        if (propertyType.IsPrimitive || propertyType == StringType)
        {
            // Convert.ChangeType turns text such as "42" into 42 for an int property.
            property.SetValue(instance, Convert.ChangeType(value, propertyType), null);
            return;
        }

        // Handle DateTime
        if (propertyType == DateTimeType)
        {
            // Goes through ToString, so both text and DateTime values end up parsed.
            if (DateTime.TryParse(value.ToString(), out var dt))
            {
                property.SetValue(instance, dt);
            }
            else
            {
                _logger.LogError("Could not convert value {Value} to a datetime", value.ToString());
            }
            return;
        }

        // Handle arrays
        if (propertyType.IsArray)
        {
            try
            {
                // Direct assignment succeeds when the value is already an array of the right type.
                property.SetValue(instance, value);
            }
            catch
            {
                if (propertyType.IsArray)
                {
                    // A single value is converted to the element type and wrapped; text "a" for a
                    // string[] property becomes a one-element array.
                    var elementType = propertyType.GetElementType() ?? propertyType;
                    var convertedValue = Convert.ChangeType(value, elementType);
                    var singleElementArray = Array.CreateInstance(elementType, 1);
                    singleElementArray.SetValue(convertedValue, 0);

                    property.SetValue(instance, singleElementArray, null);
                }
            }
        }
        else
        {
            // Model objects and references are assigned as they are, so the value must be
            // assignable to the property type.
            property.SetValue(instance, value);
        }
    }

    private static Type? GetVimType(string typeName)
    {
        if (string.IsNullOrEmpty(typeName)) return null;

        // Case-insensitive lookup with no assembly name, so only the calling assembly and the core
        // library are searched; a miss returns null rather than throwing.
        return Type.GetType($"{NameSpace}.{typeName}", false, true);
    }

    /// <summary>
    /// Cached type metadata to avoid repeated reflection calls
    /// </summary>
    private sealed class TypeInfo
    {
        /// <summary>XML type name of the type, or its CLR name when none is declared</summary>
        public string TypeName { get; set; }

        /// <summary>Property name to PropertyInfo mapping for fast lookups</summary>
        public IDictionary<string, PropertyInfo> Properties { get; }

        /// <summary>Default parameterless constructor if available</summary>
        public ConstructorInfo? DefaultConstructor { get; set; }

        /// <summary>Managed entity constructor for ManagedEntity types</summary>
        public ConstructorInfo? ManagedEntityConstructor { get; set; }

        /// <summary>Constructor parameter types for managed entities</summary>
        private static readonly Type[] ManagedEntityConstructorTypes =
        [
            typeof(IVimClient),
            typeof(ManagedObjectReference)
        ];

        /// <summary>
        /// Property keys ignore case so XML and path names such as "name" match a property Name.
        /// </summary>
        public TypeInfo(Type t)
        {
            // Cache all public instance properties with their Name as key for fast lookups
            Properties = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                          .ToDictionary(x => x.Name, x => x, StringComparer.OrdinalIgnoreCase);

            // Get the name for this type
            var typeNameAttr = t.GetCustomAttribute<XmlTypeAttribute>(true);
            TypeName = typeNameAttr!=null? typeNameAttr.TypeName:t.Name;

            // Cache constructors
            DefaultConstructor = t.GetConstructor(Type.EmptyTypes);
            // Matches only a public constructor whose parameters are exactly IVimClient then
            // ManagedObjectReference.
            ManagedEntityConstructor = t.GetConstructor(ManagedEntityConstructorTypes);
        }
    }
}
