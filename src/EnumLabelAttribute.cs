/*
 * Field attribute that captures the given enum type's member names through Enum.GetNames.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class EnumLabelAttribute : PropertyAttribute
{
    public string[] EnumNames { get; private set; }

    public EnumLabelAttribute(Type enumType)
    {
        this.EnumNames = Enum.GetNames(enumType);
    }
}
