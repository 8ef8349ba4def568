/*
 * Marks fields and parameters with a property attribute that carries no data.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field |
                       System.AttributeTargets.Parameter)]
public sealed class EnumFlagsAttribute : PropertyAttribute
{
	public EnumFlagsAttribute()
	{
	}
}
