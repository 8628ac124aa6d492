/*
 * Holds a labelled Regex together with inverted and anchored flags as a mutable object with value
 * equality over all four fields. Equals, GetHashCode and the == and != operators agree with one
 * another. Clone copies the fields into a new instance through the private copy constructor, and
 * Deconstruct returns them as out values. ToString builds its text from resource strings, and
 * PrintMembers appends each field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class RegexRule : IEquatable<RegexRule>
{
    private string _label;
    private Regex _expression;
    private bool _inverted;
    private bool _anchored;

    public RegexRule(string label, Regex expression, bool inverted = false, bool anchored = false)
    {
        _label = label;
        _expression = expression;
        _inverted = inverted;
        _anchored = anchored;
    }

    /// <summary>
    /// Copies references, so a clone shares the same Regex instance as its original.
    /// </summary>
    private RegexRule(RegexRule original)
    {
        _label = original._label;
        _expression = original._expression;
        _inverted = original._inverted;
        _anchored = original._anchored;
    }

    /// <summary>
    /// Compared in Equals and hashed first, so two instances match only when both report the same
    /// type.
    /// </summary>
    private Type GetEqualityContract() => typeof(RegexRule);

    public string GetLabel() => _label;

    public void SetLabel(string label) => _label = label;

    public Regex GetExpression() => _expression;

    public void SetExpression(Regex expression) => _expression = expression;

    public bool GetInverted() => _inverted;

    public void SetInverted(bool inverted) => _inverted = inverted;

    public bool GetAnchored() => _anchored;

    public void SetAnchored(bool anchored) => _anchored = anchored;

    public override string ToString()
    {
        var builder = new StringBuilder(ResourceStrings.GetString(-526300773));
        builder.Append(ResourceStrings.GetString(-526302977));
        if (PrintMembers(builder))
        {
            // PrintMembers always returns true, so the space before the closing brace is always
            // written.
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    private bool PrintMembers(StringBuilder builder)
    {
        // Throws InsufficientExecutionStackException when the stack is nearly exhausted, which
        // stops deeply nested printing.
        RuntimeHelpers.EnsureSufficientExecutionStack();

        // Each resource string precedes the value it labels; a null label or expression appends
        // nothing.
        builder.Append(ResourceStrings.GetString(-526300746));
        builder.Append((object?)GetLabel());
        builder.Append(ResourceStrings.GetString(-526300732));
        builder.Append((object?)GetExpression());
        builder.Append(ResourceStrings.GetString(-526300712));
        builder.Append(GetInverted().ToString());
        builder.Append(ResourceStrings.GetString(-526300678));
        builder.Append(GetAnchored().ToString());

        return true;
    }

    public static bool operator !=(RegexRule? left, RegexRule? right) => !(left == right);

    /// <summary>
    /// Reference equality covers the case where both sides are null; otherwise a non-null left
    /// defers to Equals, and a null left with a non-null right gives false.
    /// </summary>
    public static bool operator ==(RegexRule? left, RegexRule? right) =>
        ReferenceEquals(left, right) || left is not null && left.Equals(right);

    /// <summary>
    /// Mixes the type and then each field in the same order that Equals compares them, multiplying
    /// the running hash by a constant before adding each one. Because the setters change these
    /// fields, a rule must not be modified while it is stored in a hashed collection.
    /// </summary>
    public override int GetHashCode()
    {
        const int multiplier = -1521134295;

        var hash = EqualityComparer<Type>.Default.GetHashCode(GetEqualityContract());
        hash = hash * multiplier + EqualityComparer<string>.Default.GetHashCode(_label!);
        hash = hash * multiplier + EqualityComparer<Regex>.Default.GetHashCode(_expression!);
        hash = hash * multiplier + EqualityComparer<bool>.Default.GetHashCode(_inverted);
        hash = hash * multiplier + EqualityComparer<bool>.Default.GetHashCode(_anchored);
        return hash;
    }

    /// <summary>
    /// Any object that is not a RegexRule becomes null here and compares unequal.
    /// </summary>
    public override bool Equals(object? obj) => Equals(obj as RegexRule);

    public bool Equals(RegexRule? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The label and expression are compared with the default comparers for string and Regex,
        // and the flags are compared directly.
        return other is not null
               && GetEqualityContract() == other.GetEqualityContract()
               && EqualityComparer<string>.Default.Equals(_label, other._label)
               && EqualityComparer<Regex>.Default.Equals(_expression, other._expression)
               && _inverted == other._inverted
               && _anchored == other._anchored;
    }

    public RegexRule Clone() => new(this);

    public void Deconstruct(out string label, out Regex expression, out bool inverted, out bool anchored)
    {
        label = GetLabel();
        expression = GetExpression();
        inverted = GetInverted();
        anchored = GetAnchored();
    }
}
