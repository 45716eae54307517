// Stand-in for Heavy-Duty Inspector's HideConditional attribute (an editor hint that hides a field
// unless the named field has one of the given values): it keeps its arguments, nothing more.
using System;

namespace HeavyDutyInspector
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideConditionalAttribute : Attribute
	{
		public readonly string conditionVariableName;
		public readonly int[] enumValues;

		public HideConditionalAttribute(string conditionVariableName, int[] enumValues)
		{
			this.conditionVariableName = conditionVariableName;
			this.enumValues = enumValues;
		}
	}
}
