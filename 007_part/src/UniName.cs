using System;

// The name shown for a field in the inspector.
[AttributeUsage(AttributeTargets.Field)]
public class UniName : Attribute
{
    public string name;

    public UniName(string name)
    {
        this.name = name;
    }
}
