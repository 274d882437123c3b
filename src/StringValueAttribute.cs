using System;

/// <summary>
/// A string carried by an enum value, such as a string-table id or a reply's message id; read it
/// with CommonFunc.GetStringValue.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class StringValueAttribute : Attribute
{
    public string StringValue { get; protected set; }

    public StringValueAttribute(string value)
    {
        StringValue = value;
    }
}
