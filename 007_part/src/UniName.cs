/*
 * Field-only attribute storing one display name, readable through reflection.
 */
using System;

/// <summary>
/// 字段在Inspector中显示的名称
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class UniName : Attribute
{
    public string name;

    public UniName(string name)
    {
        this.name = name;
    }
}
