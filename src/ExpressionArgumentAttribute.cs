using System;

/// <summary>
/// Names an argument of a formula field for the inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class ExpressionArgumentAttribute : Attribute
{
    public readonly string name;
    public readonly float defaultValue;
    public readonly string description;

    public ExpressionArgumentAttribute(string _name, float _defaultValue, string _description)
    {
        name = _name;
        defaultValue = _defaultValue;
        description = _description;
    }
}
